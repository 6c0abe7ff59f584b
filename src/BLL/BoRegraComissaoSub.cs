/*
 * Business rules for commission sub-rules: reads and writes go through DispatcherRegraComissaoSub,
 * and field changes are recorded through DispatcherRegraComissaoSubLog. AtualizarOuInserir reads
 * the current rule before saving, so it can log old and new values. For a rule that did not exist
 * yet, it reads the rule back after saving to get the id its log entries need.
 */
using System;
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;
 
namespace TELVOVIO.BPOCmss.BLL
{
    public class BoRegraComissaoSub
    {
        public RegraComissaoSubs Listar(int pCodCom, int pCodBack)
        {
            DispatcherRegraComissaoSub dispatcher = new DispatcherRegraComissaoSub();
            return dispatcher.Listar(pCodCom, pCodBack);
        }

        public int AtualizarOuInserir(int pCodigoComissioado, int pCodigoRegra, int pCodBack, double pPercentual, string pUsuarioLogado, string pRegraCalculo)
        {
            DispatcherRegraComissaoSub dispatcher = new DispatcherRegraComissaoSub();
            RegraComissaoSub regra = dispatcher.Consultar(pCodigoComissioado, pCodigoRegra, pCodBack);
            DispatcherRegraComissaoSubLog dispatcherLog = new DispatcherRegraComissaoSubLog();
            bool novaRegra = false;

            // An IdRegraSub above zero marks an existing rule; anything else counts as new. Change
            // entries are logged before the save, while regra still holds the old values.
            if (regra.IdRegraSub > 0)
            {
                novaRegra = false;
                if (regra.RegraCalculo != pRegraCalculo)
                {
                    dispatcherLog.IncluirLog(regra.IdRegraSub, DateTime.Now, pUsuarioLogado, "REGRA", converteRegraStr(regra.RegraCalculo), converteRegraStr(pRegraCalculo));
                }
                // The doubles are compared with !=, so any difference, however small, writes a "%"
                // entry.
                if (regra.Percentual != pPercentual)
                {
                    dispatcherLog.IncluirLog(regra.IdRegraSub, DateTime.Now, pUsuarioLogado, "%", regra.Percentual.ToString(), pPercentual.ToString());
                }
            }
            else
            {
                novaRegra = true;
            }

            int retorno = dispatcher.AtualizarOuInserir(pCodigoComissioado, pCodigoRegra, pCodBack, pPercentual, pUsuarioLogado, pRegraCalculo);

            // A new rule has no id until it is saved, so it is read again after the upsert. Its
            // entries log "" and "0" as the prior values.
            if (novaRegra)
            {
                regra = dispatcher.Consultar(pCodigoComissioado, pCodigoRegra, pCodBack);
                dispatcherLog.IncluirLog(regra.IdRegraSub, DateTime.Now, pUsuarioLogado, "REGRA", "", converteRegraStr(pRegraCalculo));
                dispatcherLog.IncluirLog(regra.IdRegraSub, DateTime.Now, pUsuarioLogado, "%", "0", pPercentual.ToString());
            }

            return retorno;
        }

        /// <summary>
        /// "C" maps to the commission label. "P" and any other value, including null, map to the
        /// proposal label.
        /// </summary>
        public string converteRegraStr(string pregra)
        {
            if (pregra == "P")
            {
                return "1 - VALOR DA PROPOSTA";
            }
            if (pregra == "C")
            {
                return "2 - VALOR DA COMISSÃO";
            }
            return "1 - VALOR DA PROPOSTA";
        }

        public RegraComissaoSub Consultar(int CodigoComissionado, int pCodigoRegra, int pCodigoBack)
        {
            DispatcherRegraComissaoSub dispatcher = new DispatcherRegraComissaoSub();
            RegraComissaoSub regra = dispatcher.Consultar(CodigoComissionado, pCodigoRegra, pCodigoBack);
            return regra;
        }
    }
}
