/*
 * Base class holding inclusion and change audit data: two timestamps and two user names, each
 * exposed as a property over its own private field.
 */
using System;

namespace TELVOVIO.BPOCmss.DML
{
    /// <summary>
    /// Classe base para cadastro
    /// </summary>
    [Serializable()]
    public class BaseCadastro
    {
        #region [ ATRIBUTOS ]

        /// <summary>
        /// Nothing here initializes the DateTime fields, so unset ones keep default(DateTime),
        /// which is DateTime.MinValue.
        /// </summary>
        private DateTime _dataCadastro;
        private string _usuarioInclusao;
        private DateTime _dataAlteracao;
        private string _usuarioAlteracao;

        #endregion

        #region [ PROPRIEDADES ]

        public DateTime DataDeCadastro { get => _dataCadastro; set => _dataCadastro = value; }

        public string UsuarioInclusao{ get => _usuarioInclusao; set => _usuarioInclusao = value; }

        public DateTime DataDeAlteracao { get => _dataAlteracao; set => _dataAlteracao = value; }

        public string UsuarioAlteracao { get => _usuarioAlteracao; set => _usuarioAlteracao = value; }

        #endregion
    }
}
