/*
 * Runs BoCalculoComissao and the classes around it against the database. It covers which rule
 * details apply to a proposal and the values they yield, storing and querying a proposal's
 * commissions, PMT release and reversal, and cancelling before and after a closing. It also covers
 * the closing itself and the synthetic report with taxes and payment status. Each test creates its
 * own back office and comissionado through Cenario and takes its dates from ProximoFechamento, so
 * that a closing never hits a date already closed. Its assertions are filtered down to those
 * records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVOVIO.BPOCmss.BLL;
using TELVOVIO.BPOCmss.DML;
using TELVOVIO.Util;
using Xunit;
using static TELVOVIO.BPOCmss.DML.TiposCmss;

namespace TELVOVIO.BPOCmss.Tests
{
    /// <summary>
    /// Fechamento e parâmetros são do sistema todo: os testes que lançam comissões não correm em paralelo
    /// </summary>
    [Collection("Comissoes")]
    public class ComissaoTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own bo
        /// and proposta.
        /// </summary>
        private readonly BoCalculoComissao bo = new BoCalculoComissao();
        /// <summary>
        /// A random positive proposal number keeps ConsultarComissoesProposta from returning rows
        /// that other runs stored.
        /// </summary>
        private readonly int proposta = new Random().Next(1, int.MaxValue);

        /// <summary>
        /// The fixed arguments form the proposal the assertions are worked out from: 10000 is the
        /// base the Flat rows report, 12 is the prazo every result carries, and 1.5 is the rate
        /// tested against the Flat_FaixaTaxa ranges.
        /// </summary>
        private CalculosComissao Calcular(int pBackOffice, int pPromotora = 5, DateTime? pData = null) =>
            bo.CalcularComissao(pBackOffice, pPromotora, 8, 1, proposta, pData ?? DateTime.Today, "TB", 10000, 9000, 12, 1.5);

        [Fact]
        public void CalculaBaseEValorDeCadaTipoDeCalculo()
        {
            int backOffice = Cenario.NovoBackOffice();
            // Three details must not apply to this proposal: Flat 9 for prazo 36 to 48,
            // Flat_FaixaTaxa 9 for rates 2.01 to 3, and Flat_FaixaValor 9 for 20000.01 to 90000. A
            // 9 in any result would show a range check failed.
            RegraComissao regra = Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice, 0, "TB"),
                Cenario.Detalhe(TipoCalculoComissao.Flat, 2),
                Cenario.Detalhe(TipoCalculoComissao.Flat, 9, pPrazoIni: 36, pPrazoFim: 48),
                Cenario.Detalhe(TipoCalculoComissao.PMT_Linear, 1, pPrazoIni: 12, pPrazoFim: 24),
                Cenario.Detalhe(TipoCalculoComissao.EmissaoCartao, 50, TipoValorRegraComissao.ValorFixo),
                Cenario.Detalhe(TipoCalculoComissao.CalculoManual, 10, TipoValorRegraComissao.ValorFixo),
                Cenario.Detalhe(TipoCalculoComissao.Flat_FaixaTaxa, 3, pFaixaIni: 1, pFaixaFim: 2),
                Cenario.Detalhe(TipoCalculoComissao.Flat_FaixaTaxa, 9, pFaixaIni: 2.01, pFaixaFim: 3),
                Cenario.Detalhe(TipoCalculoComissao.Flat_FaixaValor, 1, pFaixaIni: 5000, pFaixaFim: 20000),
                Cenario.Detalhe(TipoCalculoComissao.Flat_FaixaValor, 9, pFaixaIni: 20000.01, pFaixaFim: 90000),
                Cenario.Detalhe(TipoCalculoComissao.ValorFixo, 25, TipoValorRegraComissao.ValorFixo));

            CalculosComissao calculos = Calcular(backOffice);

            // Worked values: Flat 2% of 10000 is 200. PMT_Linear uses 10000 / 12 = 833.33 as its
            // base and 1% of that is 8.33. The three ValorFixo details give 50, 10 and 25 as they
            // stand, over a 10000 base. Flat_FaixaTaxa 3% gives 300 and Flat_FaixaValor 1% gives
            // 100. The comparison is ordered, so results must also come in this order.
            Assert.Equal(new[] { (TipoCalculoComissao.Flat, 10000.0, 200.0), (TipoCalculoComissao.PMT_Linear, 833.33, 8.33),
                (TipoCalculoComissao.EmissaoCartao, 10000.0, 50.0), (TipoCalculoComissao.CalculoManual, 10000.0, 10.0),
                (TipoCalculoComissao.Flat_FaixaTaxa, 10000.0, 300.0), (TipoCalculoComissao.Flat_FaixaValor, 10000.0, 100.0),
                (TipoCalculoComissao.ValorFixo, 10000.0, 25.0) },
                calculos.Select(c => (c.TipoDeCalculo, c.ValorBaseCalculo, c.ValorComissao)));
            // Every result carries the rule's code and name and the proposal's prazo of 12.
            Assert.All(calculos, c => Assert.Equal((regra.CodigoRegra, regra.NomeRegra, 12), (c.CodigoRegra, c.NomeRegra, c.Prazo)));
            // Positive IDs are needed because IncluirComissao stores them to link the commission
            // to its table and detail rows.
            Assert.All(calculos, c => Assert.True(c.IDRegraTabela > 0 && c.IDRegraDetalhe > 0));
        }

        [Fact]
        public void PropostaQueNenhumaRegraAtendeNaoTemComissao()
        {
            int backOffice = Cenario.NovoBackOffice();
            // The first rule's promotora 99 does not match the proposal's 5, and the second rule's
            // table "OUTRA" does not match "TB". Only the third rule applies, which gives the
            // single result.
            Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice, 99), Cenario.Detalhe(TipoCalculoComissao.Flat, 2));
            Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice, 0, "OUTRA"), Cenario.Detalhe(TipoCalculoComissao.Flat, 2));
            Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice, 5), Cenario.Detalhe(TipoCalculoComissao.Flat, 2));

            Assert.Single(Calcular(backOffice));
            // The remaining three calls each miss the third rule: promotora 6 differs, today + 5
            // falls after the rule's validity, which ends tomorrow, and a fresh back office has no
            // rules.
            Assert.Empty(Calcular(backOffice, pPromotora: 6));
            Assert.Empty(Calcular(backOffice, pData: DateTime.Today.AddDays(5)));
            Assert.Empty(Calcular(Cenario.NovoBackOffice()));
        }

        [Fact]
        public void IncluiComissoesEConsultaAsDaProposta()
        {
            int backOffice = Cenario.NovoBackOffice();
            Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice), Cenario.Detalhe(TipoCalculoComissao.Flat, 2));
            int comissionado = Cenario.NovoComissionado().CodigoComissionado;
            CalculoComissao calculo = Calcular(backOffice).Single();

            // The calculated commission is stored as Automatico with its rule links. Lancar then
            // adds a manual debit of 15 on the same proposal and contract.
            bo.IncluirComissao(comissionado, proposta, "CT1", 1, calculo.CodigoRegra, calculo.Sequencial, backOffice, calculo.IDRegraDetalhe, calculo.IDRegraTabela,
                calculo.TipoDeCalculo, calculo.ValorRegraComissao, calculo.ValorBaseCalculo, calculo.ValorComissao, DateTime.Today, DateTime.Today,
                Constantes.DataIndeterminada, TipoValorComissao.Credito, TipoLancamento.Automatico, "", "Cliente", "123");
            Cenario.Lancar(comissionado, 15, DateTime.Today, backOffice, "CT1", pProposta: proposta, pTipoValor: TipoValorComissao.Debito);

            CalculosComissao daProposta = bo.ConsultarComissoesProposta(proposta);
            Assert.Equal(2, daProposta.Count);
            // The first row must be the automatic one, with its IDs and value 200 kept as
            // calculated.
            Assert.Equal((calculo.IDRegraDetalhe, calculo.IDRegraTabela, 200.0), (daProposta[0].IDRegraDetalhe, daProposta[0].IDRegraTabela, daProposta[0].ValorComissao));
            Comissao total = new BoComissoes().ConsultarComissaoSintetica(comissionado, DateTime.Today, DateTime.Today, "C", StatusPagamentoComissao.Todos, false).Single();
            // 200 credit minus 15 debit gives 185, so the synthetic total is expected to subtract
            // debits.
            Assert.Equal(185.0, total.ValorComissao);
        }

        [Fact]
        public void BaixaDePMTEEstorno()
        {
            int backOffice = Cenario.NovoBackOffice();
            int comissionado = Cenario.NovoComissionado().CodigoComissionado;
            DateTime calculo = Cenario.ProximoFechamento();
            // The PMT entry is dated 30 days before the closing date used here.
            Cenario.Lancar(comissionado, 40, calculo.AddDays(-30), backOffice, "PMT", 1, TipoCalculoComissao.PMT_Linear);
            Func<int> liberadas = () => new BoComissoes().ConsultarComissaoAnalitica(comissionado, calculo.AddDays(-60), calculo, "C").Count;
            // Before release the entry does not appear in the analytic list, even though its date
            // is inside the queried window.
            Assert.Equal(0, liberadas());

            bo.BaixarComissoesPMT(backOffice, calculo.AddDays(-31), calculo);
            // A start one day before the entry's date releases nothing; release is expected only
            // when the start equals that date, as in the next call.
            Assert.Equal(0, liberadas());
            bo.BaixarComissoesPMT(backOffice, calculo.AddDays(-30), calculo);
            Comissao baixada = new BoComissoes().ConsultarComissaoAnalitica(comissionado, calculo, calculo, "C").Single();
            // The released row keeps its type and value but takes the closing date as its
            // calculation date.
            Assert.Equal((TipoCalculoComissao.PMT_Linear, 40.0, calculo), (baixada.TipoDeCalculo, baixada.ValorComissao, baixada.DataDeCalculo));

            bo.EstornarComissoes(backOffice, calculo.AddDays(-30), calculo);
            // Reversal over the same dates takes the entry out of the listing again.
            Assert.Equal(0, liberadas());
        }

        [Fact]
        public void CancelaAntesEDepoisDoFechamento()
        {
            int backOffice = Cenario.NovoBackOffice();
            int comissionado = Cenario.NovoComissionado().CodigoComissionado;
            DateTime fechamento = Cenario.ProximoFechamento();
            Cenario.Lancar(comissionado, 100, fechamento, backOffice, "CTR", 1);
            Cenario.Lancar(comissionado, 30, fechamento, backOffice, "CTR", 2);
            Func<IEnumerable<(DateTime, double)>> totais = () => new BoComissoes().ConsultarComissaoSintetica(comissionado, fechamento, fechamento.AddDays(1), "C",
                StatusPagamentoComissao.Todos, false).Select(c => (c.DataDeFechamento, c.ValorComissao));

            // Before any closing, cancelling parcel 2 removes its 30 outright, leaving only parcel
            // 1's 100 in the open bucket, marked by DataIndeterminada.
            bo.CancelarComissoes(backOffice, comissionado, 0, fechamento, "CTR", 2);
            Assert.Equal(new[] { (Constantes.DataIndeterminada, 100.0) }, totais());

            new BoFechamento().FecharComissao(fechamento);
            // After the closing, cancelling with parcela 0 offsets the closed 100 with a -100 in
            // the open bucket. The repeated call must not add a second -100, as the expected pair
            // shows.
            bo.CancelarComissoes(backOffice, comissionado, 0, fechamento.AddDays(1), "CTR", 0);
            bo.CancelarComissoes(backOffice, comissionado, 0, fechamento.AddDays(1), "CTR", 0);
            Assert.Equal(new[] { (Constantes.DataIndeterminada, -100.0), (fechamento, 100.0) }, totais());
        }

        [Fact]
        public void FechaUmaVezPorDataEGuardaOsParametros()
        {
            int comissionado = Cenario.NovoComissionado().CodigoComissionado;
            DateTime fechamento = Cenario.ProximoFechamento();
            Cenario.Lancar(comissionado, 10, fechamento);
            // The second entry is dated after the closing date, so the closing must leave it open.
            Cenario.Lancar(comissionado, 20, fechamento.AddDays(1));

            new BoFechamento().FecharComissao(fechamento);

            Assert.Equal(fechamento, new BoParametrosComissao().ConsultarParametrosComissao().DataUltimoFechamento);
            // Only the entry on the closing date gets that date; the 20 from the next day stays
            // with DataIndeterminada.
            Assert.Equal(new[] { (Constantes.DataIndeterminada, 20.0), (fechamento, 10.0) }, new BoComissoes().ConsultarComissaoSintetica(comissionado,
                fechamento, fechamento.AddDays(1), "C", StatusPagamentoComissao.Todos, false).Select(c => (c.DataDeFechamento, c.ValorComissao)));
            var ex = Assert.Throws<Exception>(() => new BoFechamento().FecharComissao(fechamento));
            // The message carries the date as dd/MM/yyyy, so a change of format would fail this
            // test.
            Assert.Equal($"Fechamento não executado. Sistema já está fechado para a data {fechamento:dd/MM/yyyy}!", ex.Message);

            // Moving the last closing ahead through the parameters makes closing that later day
            // throw too. A failed closing must leave the parameter as it was. Later tests then
            // start after this date through ProximoFechamento.
            new BoParametrosComissao().AtualizarParametrosComissao(new ParametrosComissao { DataUltimoFechamento = fechamento.AddDays(1) });
            Assert.Throws<Exception>(() => new BoFechamento().FecharComissao(fechamento.AddDays(1)));
            Assert.Equal(fechamento.AddDays(1), new BoParametrosComissao().ConsultarParametrosComissao().DataUltimoFechamento);
        }

        [Fact]
        public void SinteticaComTaxasFiltrosEMensagemDeValidacao()
        {
            var apto = Cenario.NovoComissionado(pTaxaIR: 1.5, pTaxaISS: 5);
            var bloqueado = Cenario.NovoComissionado(pBloqueia: true);
            DateTime fechamento = Cenario.ProximoFechamento();
            Cenario.Lancar(apto.CodigoComissionado, 100, fechamento);
            Cenario.Lancar(apto.CodigoComissionado, 50, fechamento);
            Cenario.Lancar(bloqueado.CodigoComissionado, 10, fechamento);
            new BoFechamento().FecharComissao(fechamento);
            // Bank 341 is the bank Cenario gives every comissionado, so both comissionados here
            // have an entry in the dictionary passed to the report.
            var bancos = new Dictionary<string, string> { { "341", "60701190" } };
            Func<int, StatusPagamentoComissao, Comissoes> sintetica = (c, s) => new BoComissoes().ConsultarComissaoSintetica(c, fechamento, fechamento, "F", s, false, true, bancos);

            Comissao total = sintetica(apto.CodigoComissionado, StatusPagamentoComissao.Pendente).Single();
            // The two entries sum to 150. IR 1.5% is 2.25 and ISS 5% is 7.5, so the net is 150 -
            // 2.25 - 7.5 = 140.25.
            Assert.Equal((apto.NomeComissionado, 150.0, 2.25, 7.5, 140.25), (total.NomeComissionado, total.ValorComissao, total.ValorIR, total.ValorISS, total.ValorLiquido));
            Assert.Equal("Comissão apta ao pagamento.", total.MensagemValidacaoPagamento);
            Assert.Empty(sintetica(apto.CodigoComissionado, StatusPagamentoComissao.Comandado));
            // Nothing has been sent for payment, so the only status with rows is Pendente.
            Assert.Empty(sintetica(apto.CodigoComissionado, StatusPagamentoComissao.Erro));
            // BloqueiaPagamento set at inclusion turns the message into a refusal.
            Assert.StartsWith("Impossível realizar pagamento", sintetica(bloqueado.CodigoComissionado, StatusPagamentoComissao.Todos).Single().MensagemValidacaoPagamento);
            // Comissionado 0 returns every comissionado. Counting only the two created here gives
            // one summed row each.
            Assert.Equal(2, sintetica(0, StatusPagamentoComissao.Todos).Count(c => c.CodigoComissionado == apto.CodigoComissionado || c.CodigoComissionado == bloqueado.CodigoComissionado));
        }
    }
}
