// Stand-in for the maker's TELVOVIO.Modelos.QITech.Pix library (not this project's code): the PIX transfer
// request that the caller sends to QI, with only the members this project sets.
using System.ComponentModel;
using TELVOVIO.Modulos.DML;

namespace TELVOVIO.Modelos.QITech.Pix
{
    public enum TransferTypes
    {
        [DefaultValue("manual_eft")]
        MANUALEFT
    }

    public class RequestTransferManual
    {
        public string pix_message { get; set; }
        public string pix_transfer_type { get; set; }
        public RequestTransferManualTargetAccount target_account { get; set; }
        public string request_control_key { get; set; }
        public double transaction_amount { get; set; }
    }

    public class RequestTransferManualTargetAccount
    {
        public string account_branch { get; set; }
        public string account_number { get; set; }
        public string account_digit { get; set; }
        public string account_type { get; set; }
        public string owner_document_number { get; set; }
        public string owner_name { get; set; }
        public string ispb { get; set; }
    }

    public static class TipoContaQIExtensoes
    {
        public static string TipoContaQI(this TipoContaBancaria pTipoConta)
        {
            switch (pTipoConta)
            {
                case TipoContaBancaria.CORRENTE: return "checking_account";
                case TipoContaBancaria.POUPANCA: return "savings_account";
                default: return string.Empty;
            }
        }
    }
}
