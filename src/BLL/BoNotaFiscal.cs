/*
 * Manages fiscal notes (notas fiscais) and writes an audit trail for them. Each insert, update and
 * delete is paired with rows written through DispatcherNotaFiscalLog, holding the field name, old
 * value and new value. No transaction wraps a note write and its log writes, so they run as
 * separate dispatcher calls.
 */
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;
using static TELVOVIO.BPOCmss.DML.TiposCmss;
using System;

namespace TELVOVIO.BPOCmss.BLL
{
    public class BoNotaFiscal
    {
        public NotasFiscais ListarNotas()
        {
            DispatcherNotaFiscal dispatcher = new DispatcherNotaFiscal();
            return dispatcher.ConsultarNotasFiscais();            
        }

        /// <summary>
        /// The number, comissionado code and note ID are passed unchanged to ExisteNumNota, which
        /// decides the result.
        /// </summary>
        public Boolean ChecarNotaExisteNumNota(string pNfNunNota, int pCodCom, int pNFID)
        {
            DispatcherNotaFiscal dispatcher = new DispatcherNotaFiscal();
            return dispatcher.ExisteNumNota(pNfNunNota, pCodCom, pNFID);
        }

        public void IncluirNota(string pNunNota, int pCodComissionado, TipoStatusNotaFiscal pStatus, double pvalor, DateTime pDataAgendamento, TipoNotaFiscal pTipoNota, string pObs, string pFile, string pUsuarioLogado, string pIp)
        {
            DispatcherNotaFiscal dispNotaFiscal = new DispatcherNotaFiscal();

            // CID is the ID returned by the insert. It keys the "REGISTRO" log row written next,
            // whose old value is empty.
            int CID = dispNotaFiscal.IncluirNotaFiscal(pNunNota, pCodComissionado, pStatus, pDataAgendamento, pvalor, pTipoNota, pObs, pFile, pUsuarioLogado);

            DispatcherNotaFiscalLog dispNotaFiscalLog = new DispatcherNotaFiscalLog();
            dispNotaFiscalLog.IncluirLog(CID,
                                         DateTime.Now,
                                         pIp,
                                         pUsuarioLogado,
                                         "REGISTRO",
                                         "",
                                         "CRIOU REGISTRO"
                                         );
        }

        public void AtualizarNota(int pCid, string pNunNota, int pCodComissionado, string pNomeComissionado, TipoStatusNotaFiscal pStatus, double pvalor, DateTime pDataAgendamento, TipoNotaFiscal pTipoNota, string pObs, string pFile, string pUsuarioLogado, string pIp)
        {
            DispatcherNotaFiscal dispNotaFiscal = new DispatcherNotaFiscal();

            // The stored note is loaded first so each field can be compared with its new value. If
            // no note has this ID, the method returns without logging or updating anything.
            NotaFiscal nf = dispNotaFiscal.SelecionaNotasFiscal(pCid);
            if (nf == null)
                return;

            DispatcherNotaFiscalLog dispNotaFiscalLog = new DispatcherNotaFiscalLog();

            // Every field check runs before AlterarNotaFiscal, while nf still holds the stored
            // values. Each difference writes its own log row, so changing three fields gives three
            // rows.
            if (nf.NumNota != pNunNota)
            {
                dispNotaFiscalLog.IncluirLog(pCid, DateTime.Now, pIp, pUsuarioLogado, "NÚM NOTA", nf.NumNota.ToString(), pNunNota);
            }

            if (nf.ArquivoNota != pFile)
            {
                dispNotaFiscalLog.IncluirLog(pCid, DateTime.Now, pIp, pUsuarioLogado, "NOTA PDF", nf.ArquivoNota, pFile);
            }

            // The comparison uses the comissionado name, but the update below writes
            // pCodComissionado. A changed code with the same name logs nothing here.
            if (nf.NomeComissionado != pNomeComissionado)
            {
                dispNotaFiscalLog.IncluirLog(pCid, DateTime.Now, pIp, pUsuarioLogado, "COMISSIONADO", nf.NomeComissionado, pNomeComissionado);
            }

            // The two doubles must be exactly equal. The log stores both values through ToString
            // with the current culture.
            if (nf.Valor != pvalor)
            {
                dispNotaFiscalLog.IncluirLog(pCid, DateTime.Now, pIp, pUsuarioLogado, "VALOR", nf.Valor.ToString(), pvalor.ToString());
            }

            // Comparing ToShortDateString output ignores time of day. For example, 10:00 and 15:00
            // on the same date count as unchanged and write no log row.
            if (nf.DataAgendamento.ToShortDateString() != pDataAgendamento.ToShortDateString())
            {
                dispNotaFiscalLog.IncluirLog(pCid, DateTime.Now, pIp, pUsuarioLogado, "DT AGENDAMENTO", nf.DataAgendamento.ToShortDateString(), pDataAgendamento.ToShortDateString());
            }

            if (nf.Status != pStatus)
            {
                dispNotaFiscalLog.IncluirLog(pCid, DateTime.Now, pIp, pUsuarioLogado, "STATUS", nf.Status.ToString(), pStatus.ToString());
            }

            if (nf.TipoNota != pTipoNota)
            {
                dispNotaFiscalLog.IncluirLog(pCid, DateTime.Now, pIp, pUsuarioLogado, "TIPO", nf.TipoNota.ToString(), pTipoNota.ToString());
            }

            if (nf.Obs != pObs)
            {
                dispNotaFiscalLog.IncluirLog(pCid, DateTime.Now, pIp, pUsuarioLogado, "OBS", nf.Obs, pObs);
            }

            // The update runs whether or not any field differed.
            dispNotaFiscal.AlterarNotaFiscal(pCid, pNunNota, pCodComissionado, pStatus, pDataAgendamento, pvalor, pTipoNota, pObs, pFile, pUsuarioLogado);
        }

        public void ExcluirNota(int pId, string pIp, string pUsuarioLogado)
        {
            DispatcherNotaFiscal dispNotaFiscal = new DispatcherNotaFiscal();

            // The delete runs first. The "APAGOU O  REGISTRO" log row is then written against the
            // same ID.
            dispNotaFiscal.ExcluirNotaFiscal(pId, pUsuarioLogado);

            DispatcherNotaFiscalLog dispNotaFiscalLog = new DispatcherNotaFiscalLog();
            dispNotaFiscalLog.IncluirLog(pId, DateTime.Now, pIp, pUsuarioLogado, "REGISTRO", "", "APAGOU O  REGISTRO");
        }
    }
}
