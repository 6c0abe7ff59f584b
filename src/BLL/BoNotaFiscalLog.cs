using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;
using System;

namespace TELVOVIO.BPOCmss.BLL
{
    public class BoNotaFiscalLog
    {
        public NotaFiscaisLog ListarLogs(int pIdNota)
        {
            DispatcheNotaFiscalLog q = new DispatcheNotaFiscalLog();
            return q.ConsultarLogs(pIdNota);
        }

        public void IncluirLog(int pNFLIDNOTA,
                               DateTime pNFLDATA,
                               string pNFLIP,
                               string pNFLUSUARIO,
                               string pNFLCAMPO,
                               string pNFLANTERIOR,
                               string pNFLNOVO)
        {
            DispatcheNotaFiscalLog dispNotaFiscalLog = new DispatcheNotaFiscalLog();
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
