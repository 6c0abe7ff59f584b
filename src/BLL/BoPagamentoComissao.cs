/*
 * Validates commission payments and records them, either as plain pending payments or as QI PIX
 * transfers. A BoPagamentoComissao instance holds two pieces of state: a cache of comissionados
 * and a bank-number-to-ISPB dictionary. Validation fills the cache, and the scheduling methods
 * later read the comissionado from it. The dictionary must be loaded through
 * CarregarDicionarioBancoISPB before any validation that checks bank data. Each payment and its
 * link to the closed commissions are written in one DispatcherTransacionalJD transaction, and QI
 * status updates can later cancel a payment.
 */
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;
using static TELVOVIO.BPOCmss.DML.TiposCmss;
using TELVOVIO.Modelos.QITech.Pix;
using TELVOVIO.Modulos.DML;
using TELVOVIO.Util;
using TELVOVIO.Util.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVOVIO.BPOCmss.BLL
{
    public class BoPagamentoComissao
    {
        //Uma vez que as informações do comissionado em um fechamento não devem mudar, eu criei um cache de comissionados 
        private Comissionados _cacheComissionados = new Comissionados();
        /// <summary>
        /// Keyed by the comissionado's NumeroBanco. The value becomes the ispb of the QI target
        /// account and must not be empty for bank validation to pass.
        /// </summary>
        private Dictionary<string, string> _bancoISPB = new Dictionary<string, string>();

        /// <summary>
        /// Entries are never refreshed, so clearing the cache is the only way to pick up
        /// comissionado changes made after the first lookup.
        /// </summary>
        public void LimparCacheComissionado()
        {
            _cacheComissionados.Clear();
        }

        /// <summary>
        /// Copies every entry into the instance's own dictionary after clearing it. Later changes
        /// to the caller's dictionary are not seen.
        /// </summary>
        public void CarregarDicionarioBancoISPB(Dictionary<string, string> bancosISPB) 
        {
            _bancoISPB.Clear();
            foreach (var item in bancosISPB)
            {
                _bancoISPB.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Agendar é apenas registrar o pagamento como pendente no DB, exportação do LOTE para pagamento acontece separadamente 
        /// para não sobrecarregar o REST. O pagamento será efetivamente feito pelo pessoal do BackOffice externamente ao sistema.
        /// </summary>
        public void AgendarPagamentoComissao(Comissao pComissao, string pUsuarioResponsavel)
        {
            string critica;
            // Bank data is not checked here (false), since this path creates no transfer request.
            if (!ValidaPagamentoComissao(pComissao, out critica, false))
            {
                throw new ArgumentException(critica);
            }

            // This lookup depends on the validation above, which places the comissionado in the
            // cache. Called without that step, FirstOrDefault would return null.
            var pagamento = new PagamentoComissao(
                    pCodigoComissionado: _cacheComissionados.FirstOrDefault(c => c.CodigoComissionado == pComissao.CodigoComissionado).CodigoComissionado,
                    pValorPagamento: pComissao.ValorLiquido,
                    pUsuarioResponsavel: pUsuarioResponsavel
                    );

            RegistrarPagamento(pagamento, pComissao.DataDeFechamento);

        }

        /// <summary>
        /// requestTransferManual is set to null first, so it stays null when validation throws. The
        /// built request is returned to the caller and not sent by this method.
        /// </summary>
        public void AgendarPagamentoComissaoQI(Comissao pComissao, string pUsuarioResponsavel, out RequestTransferManual requestTransferManual)
        {
            requestTransferManual = null;
            string critica;
            if (!ValidaPagamentoComissao(pComissao, out critica, true))
            {
                throw new ArgumentException(critica);
            }

            // After ValidaPagamentoComissao with true, the comissionado is cached and has complete
            // bank data, a CNPJ and a bank present in _bancoISPB.
            var comissionado = _cacheComissionados.FirstOrDefault(c => c.CodigoComissionado == pComissao.CodigoComissionado);

            var pagamento = PagamentoComissao.NewPagamentoQI(
                    pCodigoComissionado: pComissao.CodigoComissionado,
                    pValorPagamento: pComissao.ValorLiquido,
                    pUsuarioResponsavel: pUsuarioResponsavel
                    );

            // request_control_key carries the same ChaveQI that is stored with the payment.
            // AtualizarStatusPagamentoQI later finds the payment with this key.
            requestTransferManual = new RequestTransferManual
            {
                pix_message = "Pagamento de comissão cálculada em " + $"{pComissao.DataDeCalculo:dd-MM-yyyy}",
                pix_transfer_type = TransferTypes.MANUALEFT.ToDefaultValue(),
                target_account = new RequestTransferManualTargetAccount
                {
                    account_branch = comissionado.NumeroAgencia,
                    account_number = comissionado.NumeroConta,
                    account_digit = comissionado.NumeroContaDV,
                    account_type = comissionado.TipoContaBancaria.TipoContaQI(),
                    owner_document_number = comissionado.CNPJ.OnlyNumber(),
                    owner_name = comissionado.NomeComissionado,
                    ispb = _bancoISPB[comissionado.NumeroBanco]
                },
                request_control_key = pagamento.ChaveQI.ToString(),
                transaction_amount = pagamento.ValorPagamento
            };

            // The payment is stored after the request object is built. If building it throws,
            // nothing is written.
            RegistrarPagamento(pagamento, pComissao.DataDeFechamento);
        }

        /// <summary>
        /// Inserts the payment row, then calls AtualizarPagamentoComissao with the comissionado,
        /// the closing date, the payment date and the new payment ID. Both writes run in one
        /// transaction.
        /// </summary>
        private void RegistrarPagamento(PagamentoComissao pPagamentoComissao, DateTime pDataFechamento)
        {
            var trans = new DispatcherTransacionalJD();

            DispatcherPagamentoComissao dispPagamentoComissao = new DispatcherPagamentoComissao();
            trans.AddDispatcher(dispPagamentoComissao);
            trans.BeginTrans();

            try
            {
                int IdPagamentoComissao = dispPagamentoComissao.IncluirPagamento(
                    pPagamentoComissao.CodigoComissionado,
                    pPagamentoComissao.ValorPagamento,
                    pPagamentoComissao.DataPagamento,
                    pPagamentoComissao.ChavePix,
                    pPagamentoComissao.ChaveQI,
                    pPagamentoComissao.UsuarioResponsavel,
                    pPagamentoComissao.StatusQI,
                    pPagamentoComissao.Observacao);

                dispPagamentoComissao.AtualizarPagamentoComissao(
                    pPagamentoComissao.CodigoComissionado,
                    pDataFechamento, 
                    pPagamentoComissao.DataPagamento, 
                    IdPagamentoComissao);
            }
            catch (Exception ex)
            {

                trans.Rollback();
                throw ex;
            }
            // Commit sits after the try/catch and is reached only when both writes succeed.
            trans.Commit();
        }

        /// <summary>
        /// Turns the first validation exception into a false result with its message in pCritica.
        /// As a side effect it also fills the comissionado cache.
        /// </summary>
        public bool ValidaPagamentoComissao(Comissao pComissao, out string pCritica, bool pValidarDadosBancarios = true)
        {
            pCritica = string.Empty;
            try
            {
                ValidarComissionado(pComissao.CodigoComissionado, pValidarDadosBancarios);
                ValidarComissao(pComissao);
            }
            catch (Exception ex)
            {
                pCritica = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure. Code 0 or below is
        /// rejected before any lookup. A comissionado found in the database is cached, while a
        /// missing one is not, so each later call for it queries again.
        /// </summary>
        public void ValidarComissionado(int pCodigoComissionado, bool pValidarDadosBancarios = true)
        {
            if (pCodigoComissionado <= 0)
            {
                throw new ArgumentException("Necessário definir o comissionado para qual será realizado o pagamento");
            }

            var encontrado = _cacheComissionados?.FirstOrDefault(c => c.CodigoComissionado == pCodigoComissionado);
            if (encontrado == null)
            {
                encontrado = new BoComissionado().ConsultarComissionado(pCodigoComissionado);
                if (encontrado != null)
                    _cacheComissionados.Add(encontrado);
            }
            if (encontrado == null)
            {
                throw new ArgumentException($"Não foi encontrado código de comissionado informado {pCodigoComissionado}");
            }
            if (encontrado.BloqueiaPagamento)
            {
                throw new ArgumentException("Impossível realizar pagamento para esse comissionado devido ao bloqueio de pagamento em seu cadastro.");
            }
            if (pValidarDadosBancarios)
            {
                if (encontrado.TipoContaBancaria == TipoContaBancaria.NENHUM)
                {
                    throw new ArgumentException("Necessário definir o tipo da conta bancária do comissionado no cadastro.");
                }
                if (string.IsNullOrEmpty(encontrado.NumeroConta) || string.IsNullOrEmpty(encontrado.NumeroContaDV) || string.IsNullOrEmpty(encontrado.NumeroAgencia) || string.IsNullOrEmpty(encontrado.NumeroBanco))
                {
                    throw new ArgumentException("Necessário definir todos os dados bancários do comissionado no cadastro.");
                }
                // An empty dictionary means no banks were loaded through
                // CarregarDicionarioBancoISPB. That is reported before the per-bank checks.
                if (_bancoISPB.Count <= 0)
                {
                    throw new ArgumentException("Necessário realizar o cadastro de bancos em Parametrização > Bancos");
                }
                if (!_bancoISPB.ContainsKey(encontrado.NumeroBanco))
                {
                    throw new ArgumentException("Necessário realizar cadastro do banco " + encontrado.NumeroBanco + " em Parametrização > Bancos.");
                }
                if (string.IsNullOrEmpty(_bancoISPB[encontrado.NumeroBanco]))
                {
                    throw new ArgumentException("Necessário cadastrar CNPJ do banco " + encontrado.NumeroBanco + " em Parametrização > Bancos.");
                }
                if (string.IsNullOrEmpty(encontrado.CNPJ))
                {
                    throw new ArgumentException("Necessário definir o CNPJ do comissionado no cadastro.");
                }
            }
        }

        /// <summary>
        /// A net value of 0 or below fails. A DataPagamento other than Constantes.DataIndeterminada
        /// means the commission was already paid, and the message shows that date.
        /// </summary>
        private void ValidarComissao(Comissao pComissao)
        {
            if (pComissao.ValorLiquido <= 0)
            {
                throw new ArgumentException("Valor para pagamento deve ser maior que zero.");
            }
            if (pComissao.DataPagamento != Constantes.DataIndeterminada)
            {
                throw new ArgumentException($"Comissão paga no dia {pComissao.DataPagamento:dd-MM-yyyy}");
            }
        }

        /// <summary>
        /// Atualizar o status do pagamento e cancelar o pagamento caso a QI envie algo diferente de APROVADO (registrado, em processamento, rejeitado, etc)
        /// </summary>
        public void AtualizarStatusPagamentoQI(Guid pChaveQI, Guid pChavePix, TiposCmss.StatusPixQI pStatusQI, string pObservacao = null)
        {
            var dispPagamentoComissao = new DispatcherPagamentoComissao();

            // AtualizarStatus returns the payment ID used for cancellation. The code cancels only
            // for Rejeitada and Erro; every other status is just stored.
            int idPagamento = dispPagamentoComissao.AtualizarStatus(pChaveQI, pChavePix, pStatusQI, pObservacao);
            if (pStatusQI == TiposCmss.StatusPixQI.Rejeitada ||
                pStatusQI == TiposCmss.StatusPixQI.Erro)
            {
                dispPagamentoComissao.CancelarPagamentoComissao(idPagamento);
            }
        }

        public void CancelarPagamentoComissao(int pIdPagamento)
        {
            var dispPagamentoComissao = new DispatcherPagamentoComissao();

            dispPagamentoComissao.CancelarPagamentoComissao(pIdPagamento);
        }

        /// <summary>
        /// ChaveQI is nullable, so both null and Guid.Empty are rejected before the uniqueness
        /// check in the database.
        /// </summary>
        public void ValidarIntegracaoQI(PagamentoComissao pPagamentoComissao)
        {
            if (pPagamentoComissao.ChaveQI == null || pPagamentoComissao.ChaveQI == Guid.Empty)
            {
                throw new ArgumentException("Uma chave única deve ser gerada para comunicação com a QI");
            }

            if (ExistePagamentoQI(pPagamentoComissao.ChaveQI.Value))
            {
                throw new ArgumentException("Já existe um pagamento com essa chave QI.");
            }
        }

        public bool ExistePagamentoQI(Guid pChaveQI)
        {
            var dispPagamentoComissao = new DispatcherPagamentoComissao();

            return dispPagamentoComissao.ExistePagamentoQI(pChaveQI);
        }

        public PagamentosComissao ConsultarPagamentosComissionado(int pCodigoComissionado, DateTime pDataPgto)
        {
            var dispPag = new DispatcherPagamentoComissao();
            return dispPag.ConsultarPagamentosComissionado(pCodigoComissionado, pDataPgto);
        }

        /// <summary>
        /// Passes the comissionado and the end closing date unchanged to the dispatcher.
        /// </summary>
        public Comissoes ConsultarComissoesPgtoSintetica(int pCodigoComissionado, DateTime pDataFechamentoFim)
        {
            var dispPag = new DispatcherPagamentoComissao();
            return dispPag.ConsultarComissoesPgtoSintetica(pCodigoComissionado, pDataFechamentoFim);
        }
    }
}
