using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{
    /// <summary>
    /// Promotora vinculada a um comissionado em um back office
    /// </summary>
    [Serializable()]
    public class CmssPromotora
    {
        #region [ PROPRIEDADES ]

        public int CodigoBackOffice { get; set; }
        public int CodigoComissionado { get; set; }
        public int CodigoPromotora { get; set; }
        public string NomePromotora { get; set; }

        #endregion
    }

    /// <summary>
    /// Lista de CmssPromotora
    /// </summary>
    [Serializable()]
    public class CmssPromotoras : List<CmssPromotora>
    {
        #region [ CONSTRUTORES ]

        public CmssPromotoras() { }

        public CmssPromotoras(List<CmssPromotora> pList) : base(pList) { }

        #endregion
    }
}
