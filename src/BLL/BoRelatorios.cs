/*
 * Forwards commission and rule report queries to a new DispatcherRelatorios on each call and
 * returns its DataSet unchanged, keeping no state between calls.
 */
using TELVOVIO.BPOCmss.DAL;
using System;
using System.Data;
 
namespace TELVOVIO.BPOCmss.BLL
{
    public class BoRelatorios
    {
        /// <summary>
        /// Arguments are passed through without checks, so date-range order and pTipoData values
        /// are left to the dispatcher.
        /// </summary>
        public DataSet ConsultarRelatorioDeComissoes(string pTipoData, DateTime pDataInicio, DateTime pDataFim, int pCodigoComissionado)
        {
            DispatcherRelatorios dispatcher = new DispatcherRelatorios();
            return dispatcher.ConsultarRelatorioDeComissoes(pTipoData, pDataInicio, pDataFim, pCodigoComissionado);
        }
 
        public DataSet ConsultarRelatorioDeRegras(DateTime pDataReferencia)
        {
            DispatcherRelatorios dispatcher = new DispatcherRelatorios();
            return dispatcher.ConsultarRelatorioDeRegras(pDataReferencia);
        }
    }
}
