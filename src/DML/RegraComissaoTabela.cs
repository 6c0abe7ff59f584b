using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{
    /// <summary>
    /// Classe de tabelas vinculadas a uma regra
    /// </summary>
    [Serializable()]
    public class RegraComissaoTabela
    {
        #region [ PROPRIEDADES ]

        /// <summary>
        /// Código do backoffice
        /// </summary>
        public int CodigoBackOffice { get; set; }

        /// <summary>
        /// Código da promotora
        /// </summary>
        public int CodigoPromotora { get; set; }

        /// <summary>
        /// Nome da promotora
        /// </summary>
        public string NomePromotora { get; set; }

        /// <summary>
        /// Código do empregador
        /// </summary>
        public int CodigoEmpregador { get; set; }

        /// <summary>
        /// Nome do empregador
        /// </summary>
        public string NomeEmpregador { get; set; }

        /// <summary>
        /// Tipo de proposta (Novo, Portabilidade, Refin, Outros ect)
        /// </summary>
        public int TipoProposta { get; set; }

        /// <summary>
        /// Nome da tipo proposta
        /// </summary>
        public string NomeTipoProposta { get; set; }

        /// <summary>
        /// CodigoTabela
        /// </summary>
        public string CodigoTabela { get; set; }

        /// <summary>
        /// Nome Tabela
        /// </summary>
        public string NomeTabela { get; set; }

        #endregion
    }

    /// <summary>
    /// Lista de RegraComissaoTabela
    /// </summary>
    [Serializable()]
    public class RegraComissaoTabelas : List<RegraComissaoTabela>
    {
        #region [ CONSTRUTORES ]

        public RegraComissaoTabelas() { }

        public RegraComissaoTabelas(List<RegraComissaoTabela> pList) : base(pList) { }

        #endregion
    }
}
