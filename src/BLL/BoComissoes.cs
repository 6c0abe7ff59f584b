/*
 * Reads commission data for a comissionado over a date range, in summary form and in detailed
 * form. Both methods pass their arguments unchanged to a new DispatcherComissao.
 */
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;
using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.BLL
{
    public class BoComissoes
    {
        /// <summary>
        /// The optional arguments default to no validation message, no bank dictionary and proposal
        /// 0. Callers that want payment-validation text supply pBancosISPB together with
        /// pPreencheMensagemValidacaoPagamentoComissao.
        /// </summary>
        public Comissoes ConsultarComissaoSintetica(int pCodigoComissionado, DateTime pDataInicial, DateTime pDataFinal, string pTipoData,
            TiposCmss.StatusPagamentoComissao pStatusPgto, bool pCarregaDetalhesPgto, bool pPreencheMensagemValidacaoPagamentoComissao = false,
            Dictionary<string, string> pBancosISPB = null, int pNumeroProposta = 0)
        {
            DispatcherComissao dispatcher = new DispatcherComissao();
            return dispatcher.ConsultarComissaoSintetica(pCodigoComissionado, pDataInicial, pDataFinal, pTipoData, pStatusPgto, pCarregaDetalhesPgto,
                pPreencheMensagemValidacaoPagamentoComissao, pBancosISPB, pNumeroProposta);
        }

        public Comissoes ConsultarComissaoAnalitica(int pCodigoComissionado, DateTime pDataInicial, DateTime pDataFinal, string pTipoData)
        {
            DispatcherComissao dispatcher = new DispatcherComissao();
            return dispatcher.ConsultarComissaoAnalitica(pCodigoComissionado, pDataInicial, pDataFinal, pTipoData);            
        }
    }
}
