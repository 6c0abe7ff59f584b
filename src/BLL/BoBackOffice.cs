/*
 * Forwards back-office lookups, inserts and updates to a data dispatcher, creating a new
 * dispatcher for each call. No connection or transaction is kept between calls, and arguments pass
 * through unchanged.
 */
using TELVOVIO.BPOCmss;
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;

namespace TELVOVIO.BPOCmss.BLL
{
    public class BoBackOffice
    {

        public TELVOVIO.BPOCmss.DML.BackOfficeCmss ConsultarBackOffice(int pCodigoBackOffice)
        {
            DispatcherBackOffice DSP = new DispatcherBackOffice();
            return DSP.ConsultarBackOffice(pCodigoBackOffice);
        }

        public TELVOVIO.BPOCmss.DML.BackOfficesCmss ConsultarListaBackOffice(TELVOVIO.BPOCmss.DML.TiposCmss.Status pStatus)
        {
            DispatcherBackOffice DSP = new DispatcherBackOffice();
            return DSP.ConsultarListaBackOffice(pStatus);
        }


        /// <summary>
        /// Returns nothing, so the inserted record's code is not available from this call.
        /// </summary>
        public void IncluirBackOffice(string pNomeBackOffice, TELVOVIO.BPOCmss.DML.TiposCmss.TipoBackOffice pTipoBackOffice)
        {
            DispatcherBackOffice DSP = new DispatcherBackOffice();
            DSP.IncluirBackOffice(pNomeBackOffice, pTipoBackOffice);
        }


        /// <summary>
        /// Name and type are replaced for the given code; no existence check is done here.
        /// </summary>
        public void AlterarBackOffice(int pCodigoBackOffice, string pNomeBackOffice, TELVOVIO.BPOCmss.DML.TiposCmss.TipoBackOffice pTipoBackOffice)
        {
            DispatcherBackOffice DSP = new DispatcherBackOffice();
            DSP.AlterarBackOffice(pCodigoBackOffice, pNomeBackOffice, pTipoBackOffice);
        }

      
    }
}
