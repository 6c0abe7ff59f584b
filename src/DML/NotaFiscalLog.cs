/*
 * Property bag for one nota fiscal change entry, holding Campo with its Anterior and Novo values
 * plus when, from which Ip and by whom, with a serializable List wrapper.
 */
using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{
    /// <summary>
    /// Classe NotaFiscalLog
    /// </summary>
    public class NotaFiscalLog
    {
        #region [ PROPRIEDADES ]

        public int IdNota { set; get; }
        public DateTime Data { set; get; }
        public string Ip { set; get; }
        public string Usuario { set; get; }
        public string Campo { set; get; }
        public string Anterior { set; get; }
        public string Novo { set; get; }

        #endregion
    }

    /// <summary>
    /// Lista de NotaFiscalLog
    /// </summary>
    [Serializable()]
    public class NotaFiscaisLog : List<NotaFiscalLog>
    {
        #region [ CONSTRUTORES ]

        public NotaFiscaisLog() { }

        /// <summary>
        /// Copies pList's references into a new, independent list.
        /// </summary>
        public NotaFiscaisLog(List<NotaFiscalLog> pList) : base(pList) { }

        #endregion
    }
}
