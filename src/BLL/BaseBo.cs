/*
 * Stores an installation code and a transactional dispatcher for business objects to read and set;
 * both start null, and nothing here validates or uses them.
 */
namespace TELVOVIO.BPOCmss.BLL
{
    internal class BaseBo
    {
        #region Property
        public string CodigoInstalacao
        {
            get { return codInstalacao; }
            set { codInstalacao = value; }
        }

        

        public DAL.DispatcherTransacionalJD DSPTransacional
        {
            get { return dspTransacional; }
            set { dspTransacional = value; }
        }

        #endregion

        #region Campos Privados
        private string codInstalacao;
        private DAL.DispatcherTransacionalJD dspTransacional;
        #endregion
    }
}
