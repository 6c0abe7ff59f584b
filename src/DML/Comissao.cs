using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{
    public class Comissao 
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
        /// Código do comissionado
        /// </summary>
        public int CodigoComissionado { get; set; }

        /// <summary>
        /// Nome do comissionado
        /// </summary>
        public string NomeComissionado { get; set; }

        /// <summary>
        /// The rates are percentages, not fractions, so 1.5 means 1.5%.
        /// </summary>
        public double TaxaIR { get; set; }
        public double TaxaISS { get; set; }

        /// <summary>
        /// Número do Contrato
        /// </summary>
        public string NumeroContrato { get; set; }

        /// <summary>
        /// Tipo de cálculo comissão: Valor ou Porcentagem
        /// </summary>
        public TiposCmss.TipoCalculoComissao TipoDeCalculo { get; set; }

        /// <summary>
        /// Data do Cálculo
        /// </summary>
        public DateTime DataDeCalculo { get; set; }

        /// <summary>
        /// Data do Fechamento
        /// </summary>
        public DateTime DataDeFechamento { get; set; }

        /// <summary>
        /// Porcentagem
        /// </summary>
        public double Porcentagem { get; set; }

        /// <summary>
        /// Tipo de Comissão (Fixo, Valor, Porcentagem)
        /// </summary>
        public TiposCmss.TipoValorComissao TipoValorComissao { get; set; }

        /// <summary>
        /// Valor de Base para o cálculo
        /// </summary>
        public double ValorBaseCalculo { get; set; }

        /// <summary>
        /// Valor da comissão
        /// </summary>
        public double ValorComissao { get; set; }

        public double ValorIR {
            get {
                // Example: ValorComissao 1000.00 at TaxaIR 1.5 gives 15.00. Math.Round uses its
                // default midpoint-to-even rounding.
                return Math.Round(this.ValorComissao * this.TaxaIR / 100, 2);
            }
        }
        public double ValorISS
        {
            get
            {
                return Math.Round(this.ValorComissao * this.TaxaISS / 100, 2);
            }
        }
        /// <summary>
        /// This subtracts the already rounded taxes and then rounds again. Example: 1000.00 - 15.00
        /// (IR 1.5) - 50.00 (ISS 5) = 935.00. It is derived on every read, so changing the value or
        /// a rate changes all three results.
        /// </summary>
        public double ValorLiquido {
            get {
                return Math.Round(this.ValorComissao - this.ValorIR - this.ValorISS, 2);
            }
        }
        public DateTime DataPagamento { get; set; }
        public int IdPagamento { get; set; }
        public PagamentoComissao DetalhePagamento { get; set; }
        public string MensagemValidacaoPagamento { get; set; }

        #endregion
    }

    /// <summary>
    /// Lista de Comissao
    /// </summary>
    [Serializable()]
    public class Comissoes : List<Comissao>
    {
        #region [ CONSTRUTORES ]

        public Comissoes() { }

        public Comissoes(List<Comissao> pList) : base(pList) { }

        #endregion
    }
}
