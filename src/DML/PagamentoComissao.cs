/*
 * Models one commission payment and a list of them; Comissao links to one through
 * DetalhePagamento. Two creation paths exist: the constructor stamps the current time for a plain
 * payment, while NewPagamentoQI also assigns a fresh ChaveQI. PermiteCancelarPagamento decides
 * from StatusQI and the payment date whether cancelling is allowed.
 */
using System;
using System.Collections.Generic;

namespace TELVOVIO.BPOCmss.DML
{
    [Serializable]
    public class PagamentoComissao
    {
        public int IdPagamento { get; set; }
        public int CodigoComissionado { get; set; }
        public double ValorPagamento { get; set; }
        public DateTime DataPagamento { get; set; }
        public System.Guid? ChavePix { get; set; }
        public System.Guid? ChaveQI { get; set; }
        public TiposCmss.StatusPixQI? StatusQI { get; set; }
        public string UsuarioResponsavel { get; set; }
        public string Observacao { get; set; }
        public bool PermiteCancelarPagamento
        {
            get
            {
                // In a nullable comparison, a null StatusQI matches neither value, so it does not
                // block cancelling here.
                if (StatusQI == TiposCmss.StatusPixQI.Enviado || StatusQI == TiposCmss.StatusPixQI.Pendente)
                    return false;

                // Uses the local clock; a payment dated yesterday at 23:59 is no longer
                // cancellable today.
                if (this.DataPagamento.Date != DateTime.Now.Date)
                    return false;

                return true;
            }
        }

        public PagamentoComissao() { }
        public PagamentoComissao(int pCodigoComissionado, double pValorPagamento, string pUsuarioResponsavel)
        {
            this.DataPagamento = DateTime.Now;
            this.CodigoComissionado = pCodigoComissionado;
            this.UsuarioResponsavel = pUsuarioResponsavel;
            this.ValorPagamento = pValorPagamento;
        }

        /// <summary>
        /// ChavePix and StatusQI stay null, so a new QI payment is cancellable on the same day.
        /// </summary>
        public static PagamentoComissao NewPagamentoQI(int pCodigoComissionado, double pValorPagamento, string pUsuarioResponsavel)
        {
            return new PagamentoComissao()
            {
                CodigoComissionado = pCodigoComissionado,
                DataPagamento = DateTime.Now,
                UsuarioResponsavel = pUsuarioResponsavel,
                ValorPagamento = pValorPagamento,
                ChaveQI = System.Guid.NewGuid()
            };
        }
    }

    [Serializable]
    public class PagamentosComissao : List<PagamentoComissao>
    {
        #region [ CONSTRUTORES ]

        public PagamentosComissao() { }

        public PagamentosComissao(List<PagamentoComissao> pList) : base(pList) { }

        #endregion

    }
}
