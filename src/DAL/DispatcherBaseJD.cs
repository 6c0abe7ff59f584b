/*
 * Base for data dispatchers: it holds the data-access object and installation code, and lazily
 * builds one table-access wrapper from them on first use. Setting DALDados before that first use
 * is how a dispatcher shares another's connection, as AddDispatcher in the transactional class
 * does.
 */
using System;
using TELVOVIO.Dados;

namespace TELVOVIO.BPOCmss.DAL
{
    /// <summary>
    /// Classe base dos dispatchers de acesso a dados
    /// </summary>
    internal abstract class DispatcherBaseJD:IDispatcherBase
    {
        private IDALDados fDALDados;
        private BaseTabelas acessoTabela;
        private string codInstalacao;

        #region Controle de Acesso a Dados
        internal string CodigoInstalacao
        {
            get { return codInstalacao;}
            set { codInstalacao = value;}
        }

        /// <summary>
        /// Propriedade que acessa a camada de acesso a dados
        /// </summary>
        public IDALDados DALDados
        {
            get { return fDALDados; }
            set { fDALDados = value; }
        }

        /// <summary>
        /// Turns null into DBNull.Value for storage as a database null; other values pass through.
        /// </summary>
        public object TratarValoresNulos(object obj)
        {
            if (obj != null)
                return obj;
            else
                return DBNull.Value;
        }
        #endregion

        #region Acesso a Objeto de Acesso Tabela

        internal BaseTabelas AcessoTabelasCMSS
        {
            get
            {
                return RetornaAcesso(Ambiente.SISTEMA_BPO_COMISSAO);
            }
        }

        private BaseTabelas RetornaAcesso(string pAmbiente)
        {
            // Built once and cached; changes to DALDados or CodigoInstalacao after the first
            // access are not picked up.
            if (acessoTabela == null)
            {
                // A non-empty installation code takes precedence and is passed with the
                // environment name; a null DALDados lets the wrapper create its own.
                if (!string.IsNullOrEmpty(this.codInstalacao))
                    acessoTabela = new BaseTabelas(this.DALDados, pAmbiente, this.codInstalacao);
                else if (pAmbiente == string.Empty)
                    acessoTabela = new BaseTabelas(this.DALDados);
                else
                    acessoTabela = new BaseTabelas(this.DALDados, pAmbiente);
            }

            return acessoTabela;
        }
        #endregion

        #region Construtor

        internal DispatcherBaseJD()
        {
        }
        internal DispatcherBaseJD(string pCodInstalacao)
        {
            codInstalacao = pCodInstalacao;
        }

        #endregion
    }
}
