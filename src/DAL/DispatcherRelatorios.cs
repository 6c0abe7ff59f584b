/*
 * Runs two report procedures and returns their data sets unmapped, so callers read the procedures'
 * own column names.
 */
using System;


namespace TELVOVIO.BPOCmss.DAL
{
   internal class DispatcherRelatorios:DispatcherBaseJD
    {
        public DispatcherRelatorios()
        {
        }

        #region Constants
        private const string PROC_RELATORIO_COMISSOES = "JD_SP_BPOCMSS_RL_COMISSOES_V7";
        private const string PROC_RELATORIO_REGRAS = "JD_SP_BPOCMSS_RL_REGRAS_V3";        
        #endregion

        #region Métodos Públicos da Classe
        public System.Data.DataSet ConsultarRelatorioDeComissoes(string pTipoData, System.DateTime pDataInicio, System.DateTime pDataFim, int pCodigoComissionado)
        {
            // pTipoData is passed through as given; the method checks neither it nor that
            // pDataInicio precedes pDataFim.
            object[] chave = new object[] { pTipoData, pDataInicio,pDataFim, pCodigoComissionado };
            System.Data.DataSet ds = this.AcessoTabelasCMSS.ObterRegistros(PROC_RELATORIO_COMISSOES, ref chave);
            return ds;
        }
        public System.Data.DataSet ConsultarRelatorioDeRegras(System.DateTime pDataReferencia)
        {
            // Only a reference date is sent; rows are neither filtered nor mapped here.
            object[] chave = new object[] { pDataReferencia };
            System.Data.DataSet ds = this.AcessoTabelasCMSS.ObterRegistros(PROC_RELATORIO_REGRAS, ref chave);
            return ds;
        }
        #endregion
    }
}
