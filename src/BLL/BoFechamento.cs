/*
 * Closes commissions for a given date by passing it to a new DispatcherFechamento, with no further
 * logic here.
 */
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;
using static TELVOVIO.BPOCmss.DML.TiposCmss;
using System;

namespace TELVOVIO.BPOCmss.BLL
{
    public class BoFechamento
    {        
        public void FecharComissao(DateTime pDataFechamento)
        {           
            var dispFechamento = new DispatcherFechamento();

            dispFechamento.FecharComissao(pDataFechamento);
        }
    }
}
