/*
 * Property bag for one nota fiscal with its status, type, value, scheduling and inclusion data,
 * plus NotasFiscais, a serializable List of these entries; NotaFiscal itself carries no
 * Serializable attribute.
 */
using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{
    /// <summary>
    /// Classe NotaFiscal
    /// </summary>
    public class NotaFiscal
    {
        #region [ PROPRIEDADES ]

        public int IdNota { set; get; }
        public string NumNota { set; get; }
        public int CodComissionado { set; get; }
        public string NomeComissionado { set; get; }
        public TiposCmss.TipoStatusNotaFiscal Status { set; get; }
        public double Valor { set; get; }
        public DateTime DataAgendamento { set; get; }
        public TiposCmss.TipoNotaFiscal TipoNota { set; get; }
        public DateTime DataInclusao { set; get; }
        public string Usuario { set; get; }
        public string Obs { set; get; }
        public string ArquivoNota { set; get; }


        #endregion
    }

    /// <summary>
    /// Lista de NotaFiscal
    /// </summary>
    [Serializable()]
    public class NotasFiscais : List<NotaFiscal>
    {
        #region [ CONSTRUTORES ]

        public NotasFiscais() { }

        /// <summary>
        /// Copies the references from pList into a new list, so later adds or removes on pList do
        /// not affect this collection.
        /// </summary>
        public NotasFiscais(List<NotaFiscal> pList) : base(pList) { }

        #endregion
    }
}
