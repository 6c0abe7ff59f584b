/*
 * Closes commissions for a date through one stored procedure, and raises an error when that date
 * is already closed.
 */
using TELVOVIO.BPOCmss.DML;
using TELVOVIO.Util;
using System;

namespace TELVOVIO.BPOCmss.DAL
{
    internal class DispatcherFechamento : DispatcherBaseJD
    {
        private const string PROC_FECHAMENTO_COMISSAO = "JD_SP_BPOCMSS_FECHAMENTO_COMISSAO_V5";

        public void FecharComissao(DateTime pDataFechamento)
        {
            object[] parametros = { pDataFechamento };

            var resultado = AcessoTabelasCMSS.ExecutarRequisicao(PROC_FECHAMENTO_COMISSAO, ref parametros);

            // A result of 1 means the date was already closed, and the message shows the date as
            // dd/MM/yyyy. Any other result returns normally.
            if (resultado == 1)
                throw new Exception(string.Format("Fechamento não executado. Sistema já está fechado para a data {0}!", pDataFechamento.ToString("dd/MM/yyyy")));
        }
    }
}
