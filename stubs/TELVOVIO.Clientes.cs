// Stand-in for the maker's TELVOVIO.Clientes library (not this project's code): the installation's client,
// read from the application's settings (appSettings key "Sigla").
using System;
using System.Configuration;
using System.Linq;

namespace TELVOVIO.Clientes
{
    public static class Sigla
    {
        public enum Clientes
        {
            CYRENOR,
            TESTES,
            MIDALIN,
            SOLDATO
        }

        /// <summary>
        /// Verdadeiro quando o cliente desta instalação está entre os informados
        /// </summary>
        public static bool Any(Clientes[] pClientes)
        {
            return Enum.TryParse(ConfigurationManager.AppSettings["Sigla"], true, out Clientes cliente) && pClientes.Contains(cliente);
        }
    }
}
