/*
 * Holds the registration data of one commissioned party (tax id, bank account, IR and ISS rates,
 * PIX key type, master code, closing type) as serializable properties with no logic of their own.
 * Comissionados is a list of these records.
 */
using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{
    /// <summary>
    /// Classe Comissionado
    /// </summary>
    [Serializable()]
    public class Comissionado
    {
        #region [ ATRIBUTOS ]

        /// <summary>
        /// Backing field for DataCadastro. It holds DateTime.MinValue until a value is assigned.
        /// </summary>
        private DateTime _dataCadastro;

        #endregion

        #region [ PROPRIEDADES ]

        public int CodigoComissionado { get; set; }
        public int CodigoSubstabelecido { get; set; }
        public string NomeComissionado { get; set; }
        /// <summary>
        /// Computed on each read and never stored. For example, code 15 with name "Loja" gives "15
        /// - Loja". A null name gives "15 - ".
        /// </summary>
        public string CodigoENomeComissionado => CodigoComissionado + " - " + NomeComissionado;
        public string CNPJ { get; set; }
        public string NumeroBanco { get; set; }
        public string NumeroAgencia { get; set; }
        public string NumeroConta { get; set; }
        public string NumeroContaDV { get; set; }
        public double TaxaIR { get; set; }
        public double TaxaISS { get; set; }
        public bool Ativo { get; set; }
        public TiposCmss.TipoComissionado TipoComissionado { get; set; }
        public int CodigoComissionadoMaster { get; set; }
        public TiposCmss.TipoChavePix TipoChavePix { get; set; }
        public TELVOVIO.Modulos.DML.TipoContaBancaria TipoContaBancaria { get; set; }
        public bool BloqueiaPagamento { get; set; }
        public string Observacoes { get; set; }
        public TiposCmss.TipoFechamentoComissao TipoFechamento { get; set; }

        public DateTime DataCadastro {get => _dataCadastro; set => _dataCadastro = value; }
         
        
        #endregion


    }

    /// <summary>
    /// Lista de Comissionado
    /// </summary>
    [Serializable()]
    public class Comissionados : List<Comissionado>
    {
        #region [ CONSTRUTORES ]

        public Comissionados() { }

        /// <summary>
        /// Copies the element references of pList into a new list, so later adds or removes on
        /// pList do not affect this one. A null pList throws ArgumentNullException.
        /// </summary>
        public Comissionados(List<Comissionado> pList) : base(pList) { }

        #endregion
    }
}
