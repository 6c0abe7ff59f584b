// Stand-in for the maker's TELVOVIO.Modulos library (not this project's code): only the members this project calls.
using System.Data;

namespace TELVOVIO.Modulos.DML
{
    public enum TipoContaBancaria
    {
        NENHUM = 0,
        CORRENTE = 1,
        POUPANCA = 2
    }
}

namespace TELVOVIO.Modulos.DAL
{
    public static class DataRowExtensoes
    {
        public static bool ExisteCampo(this DataRow pLinha, string pCampo)
        {
            return pLinha.Table.Columns.Contains(pCampo);
        }
    }
}
