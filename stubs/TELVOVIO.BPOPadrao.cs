// Stand-in for the maker's TELVOVIO.BPOPadrao library (not this project's code): only the interface this project implements.
using System.Data;

namespace TELVOVIO.BPOPadrao.Interfaces
{
    public interface IExtrairDadosCSV
    {
        DataSet GetDataSetToCSV(string pLoginUsuario);
    }
}
