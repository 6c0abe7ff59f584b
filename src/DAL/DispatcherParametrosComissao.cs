using TELVOVIO.BPOCmss.DML;
using System;
using System.Data;

namespace TELVOVIO.BPOCmss.DAL
{
    /// <summary>
    /// Classe que executa chamadas de SPs no banco de dados que envolvem os parametros de comissão do controle de comissão.
    /// Dispatcher = classe que é o próprio executor das stored procedures
    /// </summary>
    internal class DispatcherParametrosComissao : DispatcherBaseJD
    {
        //define as constantes das stored procedures
        private const string PROC_PARAMETROS_CONSULTAR = "JD_SP_BPOCMSS_PARAMETROS_CONSULTAR";
        private const string PROC_PARAMETROS_ATUALIZAR = "JD_SP_BPOCMSS_PARAMETROS_ATUALIZAR";

        /// <summary>
        /// Execução da chamada da SP para consulta dos parametros de comissão.
        /// </summary>
        /// <returns></returns>
        public ParametrosComissao ConsultarParametrosComissao()
        {
            // The procedure takes no parameters, but an array is still needed for the ref
            // argument.
            var parametros = new object[]
            {
            };

            //faz a chamada a SP
            var ds = AcessoTabelasCMSS.ObterRegistros(PROC_PARAMETROS_CONSULTAR, ref parametros);

            // If several rows come back, the last one wins; with no rows DataUltimoFechamento
            // keeps its default value.
            var retorno = new ParametrosComissao();
            //para cada registro retornado faz:
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                //atribui a data do último fechamento retornada
                retorno.DataUltimoFechamento = Convert.ToDateTime(dr["PCDTFECH"]);
            }

            return retorno;
        }

        /// <summary>
        /// Execução da chamada da SP para atualizar a tabela de parametros de comissão
        /// </summary>
        /// <param name="pParametros"></param>
        /// <returns></returns>
        public void AtualizarParametrosComissao(ParametrosComissao pParametros)
        {
            // Only DataUltimoFechamento is sent, and pParametros must not be null.
            var parametros = new object[]
            {
                pParametros.DataUltimoFechamento
            };

            //faz a chamada a SP
            AcessoTabelasCMSS.ExecutarRequisicao(PROC_PARAMETROS_ATUALIZAR, ref parametros);
        }
    }
}
