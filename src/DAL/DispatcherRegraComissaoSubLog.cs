using TELVOVIO.BPOCmss.DML;
using System;
using System.Data;

namespace TELVOVIO.BPOCmss.DAL
{
    /// <summary>
    /// Classe que executa chamadas de SPs no banco de dados que envolvem todas da tabela log das regras de substituição (cópia).
    /// </summary>
    internal class DispatcherRegraComissaoSubLog : DispatcherBaseJD
    {
        //define as constantes das stored procedures
        private const string PROC_REGRASUB_LOG_LISTA = "JD_SP_BPOCMSS_REGRACOMISSAOSUB_LOG_LISTA";
        private const string PROC_REGRASUB_LOG_INCLUIR = "JD_SP_BPOCMSS_REGRACOMISSAOSUB_LOG_INCLUIR";



        /// <summary>
        /// Consulta os logs da tabela tb_jd_cmss_td0362_regra_comissionado_sub_log para o código passado como parametro
        /// </summary>
        /// <param name="pIdRegraSub"></param>
        /// <returns></returns>
        public RegraComissaoSubLogs ConsultarLogs(int pIdRegraSub)
        {
            // The procedure receives the rule id as its only positional parameter.
            var parametros = new object[]
            {
                pIdRegraSub
            };

            // If the procedure returns no rows, the result is an empty collection, not null.
            var ds = AcessoTabelasCMSS.ObterRegistros(PROC_REGRASUB_LOG_LISTA, ref parametros);

            var retorno = new RegraComissaoSubLogs();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // A null RCSID or RCSLDATA makes Convert throw. A null text column becomes an
                // empty string.
                retorno.Add(new RegraComissaoSubLog
                {
                    IdRegraSub = Convert.ToInt32(dr["RCSID"]),
                    Data = Convert.ToDateTime(dr["RCSLDATA"]),
                    Campo = Convert.ToString(dr["RCSLCAMPO"]),
                    Anterior = Convert.ToString(dr["RCSLANTERIOR"]),
                    Novo = Convert.ToString(dr["RCSLNOVO"]),
                    Usuario = Convert.ToString(dr["RCSLUSUARIO"])
                });
            }

            return retorno;
        }


        /// <summary>
        /// Inclui o Log na tabela de Logs de substituição (cópia)
        /// </summary>
        /// <param name="pRCSID"></param>
        /// <param name="pRCSLDATA"></param>
        /// <param name="pRCSLUSUARIO"></param>
        /// <param name="pRCSLCAMPO"></param>
        /// <param name="pRCSLANTERIOR"></param>
        /// <param name="pRCSLNOVO"></param>
        /// <returns></returns>
        public int IncluirLog(int pRCSID, DateTime pRCSLDATA, string pRCSLUSUARIO, string pRCSLCAMPO, string pRCSLANTERIOR, string pRCSLNOVO)
        {
            // The order must match the procedure's parameters. The trailing 0 seeds the last slot,
            // which is read back after the call.
            var parametros = new object[]
            {
                pRCSID,
                pRCSLDATA,
                pRCSLUSUARIO,
                pRCSLCAMPO,
                pRCSLANTERIOR,
                pRCSLNOVO,
                0
            };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_REGRASUB_LOG_INCLUIR, ref parametros);
            // The last slot is read, so the seed must stay last. If nothing is written back there,
            // the method returns 0.
            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

    }
}
