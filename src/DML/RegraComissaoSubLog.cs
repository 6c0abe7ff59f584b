/*
 * Property bag for one logged change to a substabelecimento rule: which Campo changed, its
 * Anterior and Novo values, when and by whom, plus a serializable List wrapper.
 */
using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{
    /// <summary>
    /// Classe RegraComissaoSubLog
    /// </summary>
    public class RegraComissaoSubLog
    {
        #region [ PROPRIEDADES ]

        public int IdRegraSub { set; get; }
        public DateTime Data { set; get; }
        public string Usuario { set; get; }
        public string Campo { set; get; }
        public string Anterior { set; get; }
        public string Novo { set; get; }

        #endregion
    }

    /// <summary>
    /// Lista de RegraComissaoSubLog
    /// </summary>
    [Serializable()]
    public class RegraComissaoSubLogs : List<RegraComissaoSubLog>
    {
        #region [ CONSTRUTORES ]

        public RegraComissaoSubLogs() { }

        /// <summary>
        /// Copies pList's references; later changes to pList do not reach this list.
        /// </summary>
        public RegraComissaoSubLogs(List<RegraComissaoSubLog> pList) : base(pList) { }

        #endregion
    }
}
