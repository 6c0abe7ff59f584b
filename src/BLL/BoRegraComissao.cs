using System;
using System.Data;
using TELVOVIO.Modulos.DML;
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;
using static TELVOVIO.BPOCmss.DML.TiposCmss;

namespace TELVOVIO.BPOCmss.BLL
{
    public class BoRegraComissao
    {
        public RegrasComissao ConsultarListaRegraComissao()
        {
            DispatcherRegraComissao dispatcher = new DispatcherRegraComissao();
            return dispatcher.ConsultarListaRegraComissao();
        }

        /// <summary>
        /// pVigencia is a single-character filter passed through unchanged. Pair this with
        /// ConsultarRegraComissao_QtdListaPaginada using the same filters to get the total count
        /// for paging.
        /// </summary>
        public RegrasComissao ConsultarRegraComissao_ListaPaginada(string pNomeRegra, char pVigencia, int pStartRow, int pMaxRows)
        {
            DispatcherRegraComissao dispatcher = new DispatcherRegraComissao();
            return dispatcher.ConsultarRegraComissao_ListaPaginada(pNomeRegra, pVigencia, pStartRow, pMaxRows);
        }

        public int ConsultarRegraComissao_QtdListaPaginada(string pNomeRegra, char pVigencia)
        {
            DispatcherRegraComissao dispatcher = new DispatcherRegraComissao();
            return dispatcher.ConsultarRegraComissao_QtdListaPaginada(pNomeRegra, pVigencia);
        }

        public RegraComissao ConsultarRegraComissao(int pCodigoRegra)
        {
            DispatcherRegraComissao dispatcher = new DispatcherRegraComissao();
            return dispatcher.ConsultarRegraComissao(pCodigoRegra);
        }

        public bool ExisteRegraComissaoBackOffice(int pCodigoBackOffice)
        {
            DispatcherRegraComissao dispatcher = new DispatcherRegraComissao();
            return dispatcher.ExisteRegraComissaoBackOffice(pCodigoBackOffice);
        }

        /// <summary>
        /// Writes a commission rule header, its table rows and its detail rows in one transaction.
        /// Any failure rolls all of them back.
        /// </summary>
        public void IncluirRegraComissao(int pCodigoRegra, int pCodigoBackOffice, string pNomeRegra, RegraComissaoTabelas pTabelasRegra,
                                         RegraComissaoDetalhes pDetalhesRegra, string pLoginUsuario, DateTime dtInicio, DateTime dtTermino)
        {
            DispatcherRegraComissao dispRegraComissao = new DispatcherRegraComissao();
            DispatcherTransacionalJD trans = new DispatcherTransacionalJD();

            trans.AddDispatcher(dispRegraComissao);
            trans.BeginTrans();

            try
            {
                // A pCodigoRegra of 0 asks the dispatcher for the next code inside the
                // transaction. Any other value is stored as given.
                if (pCodigoRegra == 0)
                    pCodigoRegra = dispRegraComissao.ObterProximoCodigoRegra();

                // Each table and detail row gets both the rule code and IdRegraComissao, the ID of
                // the header row just inserted.
                int IdRegraComissao = dispRegraComissao.IncluirRegraComissao(pCodigoRegra, pCodigoBackOffice, pNomeRegra, dtInicio, dtTermino, pLoginUsuario);

                foreach (RegraComissaoTabela item in pTabelasRegra)
                {
                    dispRegraComissao.IncluirRegraComissaoTabelas(pCodigoRegra, IdRegraComissao, item.CodigoBackOffice, item.CodigoPromotora, 
                        item.NomePromotora, item.CodigoEmpregador, item.NomeEmpregador, item.TipoProposta, item.CodigoTabela, item.NomeTabela);
                }

                foreach (RegraComissaoDetalhe item in pDetalhesRegra)
                {
                    dispRegraComissao.IncluirRegraComissaoDetalhes(pCodigoRegra, IdRegraComissao, item.TipoCalculo, item.PrazoInicial, 
                        item.PrazoFinal, item.TaxaInicial, item.TaxaFinal, item.ValorRegraComissao, item.TipoValorRegraComissao, item.TipoOperacaoComissao);
                }

                trans.Commit();
            }
            catch (Exception e)
            {
                trans.Rollback();
                // Only the inner message is kept in the new Exception, after the prefix.
                throw new Exception("Erro na inclusão do Regra de Comissão: " + e.Message);
            }
        }

        /// <summary>
        /// Returns a raw DataSet with the rules for a back office and promotora on pDataReferencia,
        /// straight from the dispatcher.
        /// </summary>
        public DataSet ConsultarRegrasComissaoPromotora(int pCodigoBackOffice, int pCodigoPromotora, DateTime pDataReferencia)
        {
            DispatcherRegraComissao dispatcher = new DispatcherRegraComissao();
            return dispatcher.ConsultarRegrasComissaoPromotora(pCodigoBackOffice, pCodigoPromotora, pDataReferencia);
        }
    }
}
