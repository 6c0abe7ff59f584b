/*
 * Holds the environment name passed to the data factory and table wrapper.
 */
namespace TELVOVIO.BPOCmss.DAL
{
    internal class Ambiente
    {
        #region Constants
        public const string SISTEMA_BPO_COMISSAO = "BPOCMSS";
        #endregion
    }
}
