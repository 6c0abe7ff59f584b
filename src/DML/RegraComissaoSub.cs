/*
 * Property bag for a substabelecimento rule linking a comissionado, back office and rule code to a
 * percentage, with a serializable List wrapper; nothing here validates or derives any value.
 */
using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{
    /// <summary>
    /// Classe RegraComissaoSub 
    /// </summary>
    [Serializable()]
    public class RegraComissaoSub
    {
        #region [ PROPRIEDADES ]

        /// <summary>
        /// Id da regra de substabelecimento
        /// </summary>
        public int IdRegraSub { get; set; }
        public string NomeRegra { get; set; }
        public int CodigoComissionado { get; set; }
        public int CodigoBack { get; set; }
        public int CodigoRegra { get; set; }
        /// <summary>
        /// Set independently of CodigoRegra and NomeRegra; nothing here keeps the three in step.
        /// </summary>
        public string CodigoNomeRegra { get; set; }
        /// <summary>
        /// Stored as a double with no range check, so any value, negative included, is accepted.
        /// </summary>
        public double Percentual { get; set; }
        public DateTime DataCadastro { get; set; }
        public string Usuario { get; set; }
        public string RegraCalculo { get; set; }

        #endregion
    }

    /// <summary>
    /// Lista de RegraComissaoSubs
    /// </summary>
    [Serializable()]
    public class RegraComissaoSubs : List<RegraComissaoSub>
    {
        #region [ CONSTRUTORES ]

        public RegraComissaoSubs() { }

        public RegraComissaoSubs(List<RegraComissaoSub> pList) : base(pList) { }

        #endregion
    }
}
