/*
 * Reads and appends field-change history for an invoice through two stored procedures. Each entry
 * records the changed field, its old and new values, the user, the IP and the time.
 */
using TELVOVIO.BPOCmss.DML;
using System;
using System.Data;

namespace TELVOVIO.BPOCmss.DAL
{
    internal class DispatcherNotaFiscalLog : DispatcherBaseJD
    {
        private const string PROC_NOTAFISCAL_LOG_LISTA = "JD_SP_BPOCMSS_NOTAFISCAL_LOG_LISTA";
        private const string PROC_NOTAFISCAL_LOG_INCLUIR = "JD_SP_BPOCMSS_NOTAFISCAL_LOG_INCLUIR";

        /// <summary>
        /// Maps every row of the first result table, in returned order, and returns an empty
        /// collection when no rows exist.
        /// </summary>
        public NotaFiscaisLog ConsultarLogs(int pidNota)
        {
            object[] parametros = { pidNota };
            DataSet dsLogs = AcessoTabelasCMSS.ObterRegistros(PROC_NOTAFISCAL_LOG_LISTA, ref parametros);

            NotaFiscaisLog logs = new NotaFiscaisLog();
            foreach (DataRow dr in dsLogs.Tables[0].Rows)
            {
                logs.Add(new NotaFiscalLog
                {
                    IdNota = Convert.ToInt32(dr["NFLIDNOTA"]),
                    Data = Convert.ToDateTime(dr["NFLDATA"]),
                    Ip = Convert.ToString(dr["NFLIP"]),
                    Campo = Convert.ToString(dr["NFLCAMPO"]),
                    Anterior = Convert.ToString(dr["NFLANTERIOR"]),
                    Novo = Convert.ToString(dr["NFLNOVO"]),
                    Usuario = Convert.ToString(dr["NFLUSUARIO"])
                });
            }
            return logs;
        }

        /// <summary>
        /// Values go to the procedure in the order id, date, IP, user, field, old value, new value,
        /// which differs from the parameter order of this method. The trailing 0 is the slot read
        /// back after the call as the returned int.
        /// </summary>
        public int IncluirLog(int pNFLIDNOTA, DateTime pNFLDATA, string pNFLIP, string pNFLUSUARIO, string pNFLCAMPO, string pNFLANTERIOR, string pNFLNOVO)
        {
            object[] parametros = { pNFLIDNOTA, pNFLDATA, pNFLIP, pNFLUSUARIO, pNFLCAMPO, pNFLANTERIOR, pNFLNOVO, 0 };
            AcessoTabelasCMSS.ExecutarRequisicao(PROC_NOTAFISCAL_LOG_INCLUIR, ref parametros);

            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }
    }
}
