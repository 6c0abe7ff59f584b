/*
 * Business wrapper over DispatcherRegraComissaoSubLog, creating a new dispatcher per call. It
 * lists one rule's change history by rule id, or appends one entry with the caller's date, user,
 * field name, old value and new value.
 */
using System;
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;
 
namespace TELVOVIO.BPOCmss.BLL
{
    public class BoRegraComissaoSubLog
    {
 
        public RegraComissaoSubLogs ListarLogs(int pIdRegraSub)
        {
            DispatcherRegraComissaoSubLog dispatcher = new DispatcherRegraComissaoSubLog();
            RegraComissaoSubLogs logs = dispatcher.ConsultarLogs(pIdRegraSub);
            return logs;
        }
 
        public void IncluirLog(int pRCSID, DateTime pRCSLDATA, string pRCSLUSUARIO, string pRCSLCAMPO, string pRCSLANTERIOR, string pRCSLNOVO)
        {
            DispatcherRegraComissaoSubLog dispatcher = new DispatcherRegraComissaoSubLog();
            dispatcher.IncluirLog(pRCSID, pRCSLDATA, pRCSLUSUARIO, pRCSLCAMPO, pRCSLANTERIOR, pRCSLNOVO);
        }
    }
}
