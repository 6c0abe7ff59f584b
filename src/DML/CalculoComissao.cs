using System;
using System.Collections.Generic;


namespace TELVOVIO.BPOCmss.DML
{
    public class CalculoComissao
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
        /// ID do detalhe de cálculo para regra
        /// </summary>
        public int IDRegraDetalhe { get; set; }

        /// <summary>
        /// ID da tabela para comissionamento
        /// </summary>
        public int IDRegraTabela { get; set; }

        /// <summary>
        /// Código do backoffice
        /// </summary>
        public int CodigoBackOffice { get; set; }

        /// <summary>
        /// Nome da regra
        /// </summary>
        public string NomeRegra { get; set; }

        /// <summary>
        /// Tipo de cálculo comissão: Valor ou Porcentagem
        /// </summary>
        public TiposCmss.TipoCalculoComissao TipoDeCalculo { get; set; }

        /// <summary>
        /// Quantidade de prazos
        /// </summary>
        public int Prazo { get; set; }

        /// <summary>
        /// Valor da Comissao dependendo da TipoValorRegraComissao
        /// </summary>
        public double ValorRegraComissao { get; set; }

        /// <summary>
        /// Tipo de valor desta regra
        /// </summary>
        public TiposCmss.TipoValorRegraComissao TipoValorRegraComissao { get; set; }

        /// <summary>
        /// Base do Cálculo
        /// </summary>
        public double ValorBaseCalculo { get; set; }

        /// <summary>
        /// Valor da Comissao
        /// </summary>
        public double ValorComissao { get; set; }
        #endregion
    }

    /// <summary>
    /// Lista de CalculosComissao
    /// </summary>
    [Serializable()]
    public class CalculosComissao : List<CalculoComissao>
    {
        #region [ CONSTRUTORES ]

        public CalculosComissao() { }

        public CalculosComissao(List<CalculoComissao> pList) : base(pList) { }

        #endregion
    }
}
