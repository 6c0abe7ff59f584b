/*
 * Wraps one data-access object and exposes its two calls, command execution and data-set
 * retrieval, under several names. The constructors decide where that object comes from: a non-null
 * one passed in is used as is, otherwise the factory builds one from the given name, installation
 * code or connection details. The parameterless form uses the system's environment constant. Every
 * method but ExcluirRegistro passes the key array by reference, so values the data layer writes
 * into it reach the caller.
 */
using TELVOVIO.Dados;

namespace TELVOVIO.BPOCmss
{
    internal class BaseTabelas
    {
        /// <summary>
        /// Set once by a constructor and shared by every method; nothing here replaces it later.
        /// </summary>
        internal IDALDados dados;
        #region Constructors
        public BaseTabelas()
        {
            this.dados = TELVOVIO.Dados.FactoryDados.CreateDALDados(DAL.Ambiente.SISTEMA_BPO_COMISSAO);
        }

        public BaseTabelas(string pNomeUDL)
        {
            this.dados = Dados.FactoryDados.CreateDALDados(pNomeUDL);
        }
        public BaseTabelas(IDALDados pDados)
        {
            if (pDados != null)
            {
                this.dados = pDados;
            }
            else
            {
                this.dados = TELVOVIO.Dados.FactoryDados.CreateDALDados(DAL.Ambiente.SISTEMA_BPO_COMISSAO);
            }
        }

        public BaseTabelas(IDALDados pDados,string pNomeUDL)
        {
            if (pDados != null)
            {
                this.dados = pDados;
            }
            else
            {
                this.dados = TELVOVIO.Dados.FactoryDados.CreateDALDados(pNomeUDL);
            }
        }
        public BaseTabelas(IDALDados pDados,string uDL, string pCodInstalacao)
        {
            if (pDados != null)
            {
                this.dados = pDados;
            }
            else
            {
                this.dados = TELVOVIO.Dados.FactoryDados.CreateDALDados(uDL, pCodInstalacao);
            }
        }

        public BaseTabelas(IDALDados pDados, string pNomeSistema, string pTipoDeRecuperacaoUsuarioSenhaBase, string pCodigoBackOffice, tpBaseConexao pTpBase)
        {
            if (pDados != null)
            {
                this.dados = pDados;
            }
            else
            {
                this.dados = TELVOVIO.Dados.FactoryDados.CreateDALDados(pNomeSistema, pTipoDeRecuperacaoUsuarioSenhaBase, pCodigoBackOffice, pTpBase);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// True when the command returns 0; any other result, including a positive count, gives
        /// false.
        /// </summary>
        public bool GravarRegistro(string pRequisicao, ref object[] pChave)
        {
            int resp = this.dados.ExecuteCmd(pRequisicao, ref pChave);

            if (resp == 0)
                return true;
            else
                return false;
        }

        public System.Data.DataSet ObterRegistros(string pRequisicao, ref object[] pChave)
        {
            return this.dados.GetDataSet(pRequisicao, ref pChave);
        }

        public int ExecutarRequisicao(string pRequisicao, ref object[] pChave)
        {
            return this.dados.ExecuteCmd(pRequisicao, ref pChave);
        }

        /// <summary>
        /// Reads the same command result the other way round: true for any nonzero value, false
        /// only for 0.
        /// </summary>
        public bool VerificarExistenciaDeRegistro(string pRequisicao, ref object[] pChave)
        {
            int resp = this.dados.ExecuteCmd(pRequisicao, ref pChave);

            if (resp != 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// This method takes the key array by value, so if the data layer swaps in a new array, the
        /// caller keeps the old one; only changes to the array's elements are seen outside.
        /// </summary>
        public bool ExcluirRegistro(string pRequisicao, object[] pChave)
        {
            int resp = this.dados.ExecuteCmd(pRequisicao, ref pChave);

            if (resp == 0)
                return true;
            else
                return false;
        }

        public int AlterarRegistro(string pRequisicao, ref object[] pChave)
        {
            return this.dados.ExecuteCmd(pRequisicao, ref pChave);
        }
        #endregion
    }
}
