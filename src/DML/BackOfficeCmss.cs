/*
 * Holds one back-office record with a derived display label, plus a List-based collection type;
 * both classes are marked Serializable and store properties only.
 */
using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{       
    /// <summary>
    /// Cadastro de BackOffice
    /// </summary>
    [Serializable()]
    public class BackOfficeCmss
    {
        #region [ PROPRIEDADES ]

        public int CodigoBackOffice { get; set; }
        public string NomeBackOffice { get; set; }
        /// <summary>
        /// Recomputed on every read, e.g. code 12 and name "Centro" give "12 - Centro"; a null name
        /// yields "12 - ".
        /// </summary>
        public string CodigoENomeBackOffice => CodigoBackOffice + " - " + NomeBackOffice;
        public TiposCmss.TipoBackOffice TipoBackOffice { get; set; }
        public bool Ativo { get; set; }

        #endregion
    }

    /// <summary>
    /// Lista de BackOfficeCmss
    /// </summary>
    [Serializable()]
    public class BackOfficesCmss : List<BackOfficeCmss>
    {
        #region [ CONSTRUTORES ]

        public BackOfficesCmss() { }

        public BackOfficesCmss(List<BackOfficeCmss> pList) : base(pList) { }

        #endregion
    }


}
