/*
 * Checks commission payment from closing through scheduling, cancellation and QI Pix transfers.
 * TotalFechado posts 100 and 50 for a new commissioned party, closes them, and reads back the
 * single synthetic total to pay. Each test schedules from that total and checks how the pending
 * list, the payment records and the status views change. A cancelled or rejected payment puts the
 * amount back among the pending totals. The last test runs the payment validation on one altered
 * registration or bank map at a time and checks the message each produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVOVIO.BPOCmss.BLL;
using TELVOVIO.BPOCmss.DML;
using TELVOVIO.Modelos.QITech.Pix;
using TELVOVIO.Modulos.DML;
using TELVOVIO.Util;
using Xunit;
using static TELVOVIO.BPOCmss.DML.TiposCmss;

namespace TELVOVIO.BPOCmss.Tests
{
    /// <summary>
    /// Shares the "Comissoes" collection with RelatoriosTests, so xUnit never runs the two classes
    /// in parallel.
    /// </summary>
    [Collection("Comissoes")]
    public class PagamentoTests
    {
        private readonly BoPagamentoComissao bo = new BoPagamentoComissao();
        /// <summary>
        /// Maps bank code 341, the bank of a default test registration, to the ISPB that appears in
        /// the QI request's target account.
        /// </summary>
        private readonly Dictionary<string, string> bancos = new Dictionary<string, string> { { "341", "60701190" } };

        /// <summary>
        /// Comissões de 100 e 50 fechadas, e o seu total a pagar
        /// </summary>
        private Comissao TotalFechado(Comissionado pComissionado)
        {
            DateTime fechamento = Cenario.ProximoFechamento();
            Cenario.Lancar(pComissionado.CodigoComissionado, 100, fechamento);
            Cenario.Lancar(pComissionado.CodigoComissionado, 50, fechamento);
            new BoFechamento().FecharComissao(fechamento);
            // Single requires the two postings to come back as one summed row for this party and
            // closing date.
            return bo.ConsultarComissoesPgtoSintetica(pComissionado.CodigoComissionado, fechamento).Single();
        }

        /// <summary>
        /// Both ends of the date range are the closing date, so only rows from that closing with
        /// the given payment status come back.
        /// </summary>
        private Comissoes Sintetica(Comissao pTotal, StatusPagamentoComissao pStatus) => new BoComissoes().ConsultarComissaoSintetica(
            pTotal.CodigoComissionado, pTotal.DataDeFechamento, pTotal.DataDeFechamento, "F", pStatus, true);

        [Fact]
        public void AgendaPagamentoDoTotalFechado()
        {
            Comissao total = TotalFechado(Cenario.NovoComissionado(pTaxaIR: 1.5, pTaxaISS: 5));
            // Worked example: gross 150; IR 1.5% = 2.25; ISS 5% = 7.5. Net = 150 - 9.75 = 140.25.
            Assert.Equal((150.0, 140.25), (total.ValorComissao, total.ValorLiquido));

            // Scheduling takes the total off the pending list. It records one payment dated today
            // for the net value, with no QI key (Guid.Empty).
            bo.AgendarPagamentoComissao(total, "usuario");

            Assert.Empty(bo.ConsultarComissoesPgtoSintetica(total.CodigoComissionado, total.DataDeFechamento));
            PagamentoComissao pagamento = bo.ConsultarPagamentosComissionado(total.CodigoComissionado, DateTime.Today).Single();
            Assert.Equal((140.25, "usuario", Guid.Empty), (pagamento.ValorPagamento, pagamento.UsuarioResponsavel, pagamento.ChaveQI));
            // After scheduling, the synthetic view lists the commission as Comandado, linked to
            // the new payment and paid today.
            Comissao pago = Sintetica(total, StatusPagamentoComissao.Comandado).Single();
            Assert.Equal((pagamento.IdPagamento, DateTime.Today), (pago.DetalhePagamento.IdPagamento, pago.DataPagamento.Date));
            // Every analytic row carries the same payment detail, the net 140.25 of the whole
            // total.
            Assert.All(new BoComissoes().ConsultarComissaoAnalitica(total.CodigoComissionado, total.DataDeFechamento, total.DataDeFechamento, "F"),
                c => Assert.Equal(("usuario", 140.25), (c.DetalhePagamento.UsuarioResponsavel, c.DetalhePagamento.ValorPagamento)));
            // Scheduling a commission that already has a payment date throws ArgumentException.
            Assert.Throws<ArgumentException>(() => bo.AgendarPagamentoComissao(pago, "usuario"));
        }

        [Fact]
        public void CancelaPagamento()
        {
            Comissao total = TotalFechado(Cenario.NovoComissionado());
            bo.AgendarPagamentoComissao(total, "usuario");

            // Cancelling deletes the payment by its id.
            bo.CancelarPagamentoComissao(bo.ConsultarPagamentosComissionado(total.CodigoComissionado, DateTime.Today).Single().IdPagamento);

            // With no payments left, the query returns null instead of an empty list, so callers
            // must check for null.
            Assert.Null(bo.ConsultarPagamentosComissionado(total.CodigoComissionado, DateTime.Today));
            // The pending total comes back with DataIndeterminada as its payment date, ready to be
            // scheduled again.
            Assert.Equal(Constantes.DataIndeterminada, bo.ConsultarComissoesPgtoSintetica(total.CodigoComissionado, total.DataDeFechamento).Single().DataPagamento);
        }

        [Fact]
        public void AgendaPagamentoQIEAtualizaOStatus()
        {
            // Zero taxes make the transfer amount equal the gross 150.
            Comissao total = TotalFechado(Cenario.NovoComissionado(pTaxaIR: 0, pTaxaISS: 0));
            // The bank map must be loaded before QI scheduling, because the target account's ispb
            // is taken from it.
            bo.CarregarDicionarioBancoISPB(bancos);

            // Schedules the payment and returns, through the out parameter, the transfer request
            // built from the party's bank registration.
            bo.AgendarPagamentoComissaoQI(total, "usuario", out RequestTransferManual request);

            var conta = request.target_account;
            Assert.Equal(("60701190", "12345678000190", "checking_account", "0001", "12345", "6"),
                (conta.ispb, conta.owner_document_number, conta.account_type, conta.account_branch, conta.account_number, conta.account_digit));
            Assert.Equal((150.0, "manual_eft"), (request.transaction_amount, request.pix_transfer_type));
            // The request's control key is a Guid string, and the stored payment can be found by
            // it.
            Guid chaveQI = Guid.Parse(request.request_control_key);
            Assert.True(bo.ExistePagamentoQI(chaveQI));
            Assert.False(bo.ExistePagamentoQI(Guid.NewGuid()));

            Guid chavePix = Guid.NewGuid();
            // Enviado stores the Pix key, the status and the observation on the payment, and the
            // commission is not yet shown as Erro.
            bo.AtualizarStatusPagamentoQI(chaveQI, chavePix, StatusPixQI.Enviado, "enviado");
            PagamentoComissao pagamento = bo.ConsultarPagamentosComissionado(total.CodigoComissionado, DateTime.Today).Single();
            Assert.Equal((chaveQI, chavePix, StatusPixQI.Enviado, "enviado"), (pagamento.ChaveQI.Value, pagamento.ChavePix.Value, pagamento.StatusQI.Value, pagamento.Observacao));
            Assert.Empty(Sintetica(total, StatusPagamentoComissao.Erro));

            // Rejeitada removes the payment. The 150 shows up under Erro and is back among the
            // pending totals, so it can be scheduled again.
            bo.AtualizarStatusPagamentoQI(chaveQI, chavePix, StatusPixQI.Rejeitada, "rejeitada");
            Assert.Null(bo.ConsultarPagamentosComissionado(total.CodigoComissionado, DateTime.Today));
            Assert.Equal(150.0, Sintetica(total, StatusPagamentoComissao.Erro).Single().ValorComissao);
            Assert.Single(bo.ConsultarComissoesPgtoSintetica(total.CodigoComissionado, total.DataDeFechamento));
        }

        [Fact]
        public void ValidaAIntegracaoQI()
        {
            Comissao total = TotalFechado(Cenario.NovoComissionado());
            bo.CarregarDicionarioBancoISPB(bancos);
            bo.AgendarPagamentoComissaoQI(total, "usuario", out RequestTransferManual request);

            // An empty key fails with the first message. A key that is already in use fails with
            // the second. A payment made by NewPagamentoQI passes without throwing.
            Assert.Equal("Uma chave única deve ser gerada para comunicação com a QI",
                Assert.Throws<ArgumentException>(() => bo.ValidarIntegracaoQI(new PagamentoComissao())).Message);
            Assert.Equal("Já existe um pagamento com essa chave QI.", Assert.Throws<ArgumentException>(() =>
                bo.ValidarIntegracaoQI(new PagamentoComissao { ChaveQI = Guid.Parse(request.request_control_key) })).Message);
            bo.ValidarIntegracaoQI(PagamentoComissao.NewPagamentoQI(total.CodigoComissionado, 1, "usuario"));
        }

        [Fact]
        public void ValidacaoDoPagamentoDaCadaMensagem()
        {
            // Builds a new validator for each call, so each case can load its own bank map. An
            // empty message means the commission can be paid.
            Func<Comissionado, Dictionary<string, string>, double, DateTime, string> critica = (c, b, valor, pago) =>
            {
                var validador = new BoPagamentoComissao();
                validador.CarregarDicionarioBancoISPB(b);
                validador.ValidaPagamentoComissao(new Comissao { CodigoComissionado = c.CodigoComissionado, ValorComissao = valor, DataPagamento = pago }, out string mensagem);
                return mensagem;
            };
            // Uses the shared bank map, an amount of 10 and no payment date, so only the
            // registration varies.
            Func<Comissionado, string> criticaDoCadastro = c => critica(c, bancos, 10, Constantes.DataIndeterminada);
            Comissionado valido = Cenario.NovoComissionado();

            // Each following case changes one thing from the valid registration, and most compare
            // only the message prefix.
            Assert.Equal("", criticaDoCadastro(valido));
            Assert.StartsWith("Necessário definir o comissionado", criticaDoCadastro(new Comissionado()));
            // The message for an unknown party ends with the code that was looked up.
            Assert.Equal("Não foi encontrado código de comissionado informado 999999999", criticaDoCadastro(new Comissionado { CodigoComissionado = 999999999 }));
            Assert.StartsWith("Impossível realizar pagamento", criticaDoCadastro(Cenario.NovoComissionado(pBloqueia: true)));
            Assert.StartsWith("Necessário definir o tipo da conta", criticaDoCadastro(Cenario.NovoComissionado(pTipoConta: TipoContaBancaria.NENHUM)));
            Assert.StartsWith("Necessário definir todos os dados bancários", criticaDoCadastro(Cenario.NovoComissionado(pBanco: "")));
            Assert.StartsWith("Necessário definir o CNPJ", criticaDoCadastro(Cenario.NovoComissionado(pCNPJ: "")));
            // An empty map, a map without 341, and a blank ISPB for 341 each give a different
            // message.
            Assert.StartsWith("Necessário realizar o cadastro de bancos", critica(valido, new Dictionary<string, string>(), 10, Constantes.DataIndeterminada));
            Assert.StartsWith("Necessário realizar cadastro do banco 341", critica(valido, new Dictionary<string, string> { { "1", "0" } }, 10, Constantes.DataIndeterminada));
            Assert.StartsWith("Necessário cadastrar CNPJ do banco 341", critica(valido, new Dictionary<string, string> { { "341", "" } }, 10, Constantes.DataIndeterminada));
            Assert.Equal("Valor para pagamento deve ser maior que zero.", critica(valido, bancos, 0, Constantes.DataIndeterminada));
            // The payment date is formatted day-month-year. 10 Dec 2026 becomes "10-12-2026".
            Assert.Equal("Comissão paga no dia 10-12-2026", critica(valido, bancos, 10, new DateTime(2026, 12, 10)));
        }
    }
}
