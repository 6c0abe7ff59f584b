/*
 * Reads the audit log of a fiscal note and writes single log entries, each through a new
 * DispatcherNotaFiscalLog.
 */
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;
using System;

namespace TELVOVIO.BPOCmss.BLL
{
    public class BoNotaFiscalLog
    {
        public NotaFiscaisLog ListarLogs(int pIdNota)
        {
            DispatcherNotaFiscalLog dispatcher = new DispatcherNotaFiscalLog();
            return dispatcher.ConsultarLogs(pIdNota);
        }

        /// <summary>
        /// The arguments reach the dispatcher in the same order: note ID, timestamp, IP, user,
        /// field name, old value, new value. BoNotaFiscal writes its rows with the same layout.
        /// </summary>
        public void IncluirLog(int pNFLIDNOTA,
                               DateTime pNFLDATA,
                               string pNFLIP,
                               string pNFLUSUARIO,
                               string pNFLCAMPO,
                               string pNFLANTERIOR,
                               string pNFLNOVO)
        {
            DispatcherNotaFiscalLog dispNotaFiscalLog = new DispatcherNotaFiscalLog();
            dispNotaFiscalLog.IncluirLog(pNFLIDNOTA,
                                         pNFLDATA,
                                         pNFLIP,
                                         pNFLUSUARIO,
                                         pNFLCAMPO,
                                         pNFLANTERIOR,
                                         pNFLNOVO);
        }
    }
}
