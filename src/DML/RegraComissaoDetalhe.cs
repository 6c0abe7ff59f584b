using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{
    /// <summary>
    /// Classe RegraComissaoDetalhe 
    /// </summary>
    [Serializable()]
    public class RegraComissaoDetalhe
    {
        #region [ PROPRIEDADES ]

        /// <summary>
        /// ID do detalhe de cálculo para regra
        /// </summary>
        public int IdRegraDetalhe { get; set; }

        /// <summary>
        /// Codigo da regra
        /// </summary>
        public int CodigoRegra { get; set; }

        /// <summary>
        /// Sequencial dentro da propria regra
        /// </summary>
        public int Sequencial { get; set; }

        /// <summary>
        /// Tipo de cálculo comissão: Valor ou Porcentagem
        /// </summary>
        public TiposCmss.TipoCalculoComissao TipoCalculo { get; set; }

        /// <summary>
        /// Informado somente se for Comissão de Valor
        /// </summary>
        public int PrazoInicial { get; set; }

        /// <summary>
        /// Informado somente se for Comissão de Valor
        /// </summary>
        public int PrazoFinal { get; set; }

        /// <summary>
        /// Informado somente se for Comissão de Percentual
        /// </summary>
        public double TaxaInicial { get; set; }

        /// <summary>
        /// Informado somente se for Comissão de Percentual
        /// </summary>
        public double TaxaFinal { get; set; }

        /// <summary>
        /// Valor da Comissao de acordo com a TaxaInicial e TaxaFinal
        /// </summary>
        public double ValorRegraComissao { get; set; }

        /// <summary>
        /// Tipo de valor desta regra
        /// </summary>
        public TiposCmss.TipoValorRegraComissao TipoValorRegraComissao { get; set; }

        /// <summary>
        /// Tipo de Operação para comissão
        /// </summary>
        public TiposCmss.TipoOperacaoComissao TipoOperacaoComissao { get; set; }
        
        #endregion 
    }

    /// <summary>
    /// Lista de RegraComissaoDetalhes
    /// </summary>
    [Serializable()]
    public class RegraComissaoDetalhes : List<RegraComissaoDetalhe>
    {
        #region [ CONSTRUTORES ]

        /// <summary>
        /// Which range pair applies depends on TipoCalculo. The Prazo pair is used for value rules
        /// and the Taxa pair for percentage rules. The unused pair stays at its default of zero
        /// unless it is set.
        /// </summary>
        public RegraComissaoDetalhes() { }

        /// <summary>
        /// Copies the items of the given list. A null argument throws ArgumentNullException.
        /// </summary>
        public RegraComissaoDetalhes(List<RegraComissaoDetalhe> pList) : base(pList) { }

        #endregion
    }
}
