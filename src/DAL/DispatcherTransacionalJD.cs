using TELVOVIO.Dados;

namespace TELVOVIO.BPOCmss.DAL
{
    /// <summary>
    /// Esta é a classe pai dos DALs que irá conter os metodos 
    /// para o controle de transação
    /// </summary>
    internal class DispatcherTransacionalJD : DispatcherBaseJD
    {
        #region Construtor

        /// <summary>
        /// Popula uma nova instância da classe DispatcherTransacionalJD, 
        /// com o controle de transação para a UDL do BPOCMSS
        /// </summary>
        public DispatcherTransacionalJD() : base()
        {
            // Each instance gets its own DALDados, so separate instances share a transaction only
            // when joined through AddDispatcher.
            this.DALDados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_BPO_COMISSAO);
        }
        #endregion

        #region Transação

        /// <summary>
        /// Faz o dispatcher informado usar o mesmo acesso a dados deste objeto,
        /// para que participe da mesma transação
        /// </summary>
        public void AddDispatcher(IDispatcherBase pDsp)
        {
            // Replaces pDsp's data access outright; anything pDsp did before this call used its
            // previous access object.
            pDsp.DALDados = this.DALDados;
        }
        #endregion

        #region Métodos Publicos da Interface IDALDados
        /// <summary>
        /// Inicia uma transação
        /// </summary>
        public void BeginTrans()
        {
            // These methods only forward to DALDados; pairing BeginTrans with Commit or Rollback
            // is left to the caller.
            this.DALDados.BeginTrans();
        }
        /// <summary>
        /// Confirma a transação em execução
        /// </summary>
        public void Commit()
        {
            this.DALDados.Commit();
        }

        /// <summary>
        /// Desfaz a transação em execução
        /// </summary>
        public void Rollback()
        {
            this.DALDados.Rollback();
        }
        #endregion

       
    }
}
