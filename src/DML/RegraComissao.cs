using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{
    /// <summary>
    /// Classe RegraComissao 
    /// </summary>
    public class RegraComissao
    {
        #region [ PROPRIEDADES ]

        /// <summary>
        /// Codigo da regra
        /// </summary>
        public int CodigoRegra { get; set; }

        /// <summary>
        /// Sequencial dentro da propria regra
        /// </summary>
        public int Sequencial { get; set; }

        /// <summary>
        /// Código do backoffice
        /// </summary>
        public int CodigoBackOffice { get; set; }

        /// <summary>
        /// Nome da regra
        /// </summary>
        public string NomeRegra { get; set; }

        /// <summary>
        /// Data de vigência de cálculo: Do dia
        /// </summary>
        public DateTime DataInicio { get; set; }

        /// <summary>
        /// Data de vigência de cálculo: Até o Dia
        /// </summary>
        public DateTime DataFim { get; set; }

        /// <summary>
        /// Determina se regra está ativa
        /// </summary>
        public bool Ativo { get; set; }

        /// <summary>
        /// Data de cadastro
        /// </summary>
        public DateTime DataDeCadastro { get; set; }

        /// <summary>
        /// Login de cadastro da regra
        /// </summary>
        public string LoginCadastro { get; set; }

        /// <summary>
        /// Lista de tabelas vinculadas a regra
        /// </summary>
        public RegraComissaoTabelas Tabelas { get; set; }

        /// <summary>
        /// Lista de detalhes da regra
        /// </summary>
        public RegraComissaoDetalhes Detalhes { get; set; }

        #endregion
    }

    /// <summary>
    /// Lista de RegraComissao
    /// </summary>
    [Serializable()]
    public class RegrasComissao : List<RegraComissao>
    {
        #region [ CONSTRUTORES ]

        public RegrasComissao() { }

        public RegrasComissao(List<RegraComissao> pList) : base(pList) { }

        #endregion
    }
}
