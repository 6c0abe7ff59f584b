/*
 * Static feature switches: three depend on Sigla.Any over a fixed set of clients, one reads
 * application configuration, and ExibeTelaPagamentoComissao combines the two payment switches.
 */
using TELVOVIO.Clientes;
using System.Configuration;

namespace TELVOVIO.BPOCmss.DML
{
    /// <summary>
    /// Metodos de controle para saber se alguma funcionalidade esta ativa
    /// </summary>
    public static class Funcionalidades
    {
        /// <summary>
        /// True when either payment switch is on; Sigla.Any is called again on every read, since
        /// these are expression-bodied properties.
        /// </summary>
        public static bool ExibeTelaPagamentoComissao => ControlePagamentoComissao || PagamentoComissaoQI;

        public static bool ControlePagamentoComissao => Sigla.Any(new Sigla.Clientes[] { Sigla.Clientes.CYRENOR, Sigla.Clientes.TESTES });

        public static bool PagamentoComissaoQI => Sigla.Any(new Sigla.Clientes[] { Sigla.Clientes.MIDALIN, Sigla.Clientes.TESTES, Sigla.Clientes.SOLDATO });

        public static bool MiddlewareUrlPermitida()
        {
            // A missing key and an empty setting both give false.
            return !string.IsNullOrEmpty(ConfigurationManager.AppSettings["DiretorioRaizSite"]);
        }

        public static bool PossuiTipoFechamentoPorOperacao => Sigla.Any(new Sigla.Clientes[] { Sigla.Clientes.MIDALIN, Sigla.Clientes.TESTES });
    }
}
