/*
 * Passes commission requests straight to a data dispatcher. Each method creates a new one and
 * forwards its arguments in the same order, so no state is kept between calls and no transaction
 * spans two of them. Results and exceptions come back from the dispatcher untouched.
 */
using System;
using TELVOVIO.BPOCmss;
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;

namespace TELVOVIO.BPOCmss.BLL
{
    public class BoCalculoComissao
    {
        /// <summary>
        /// Returns the dispatcher's calculation result as is; the eleven inputs are not checked or
        /// transformed here.
        /// </summary>
        public CalculosComissao CalcularComissao(int pCodigoBackOffice, int pCodigoPromotora, int pCodigoEmpregador, int pTipoProposta, int pNumeroProposta, DateTime pDataDeCadastroProp, string pCodigoTabela,
                                                double pValorFinanciado, double pValorLiquido, int pPrazo, double pTaxaAP)
        {
            DispatcherCalculoComissao DSP = new DispatcherCalculoComissao();
            return DSP.CalcularComissao(pCodigoBackOffice, pCodigoPromotora, pCodigoEmpregador, pTipoProposta, pNumeroProposta,pDataDeCadastroProp, pCodigoTabela, pValorFinanciado, pValorLiquido, pPrazo, pTaxaAP);
                
        }

        public CalculosComissao ConsultarComissoesProposta(int pNumeroProposta)
        {
            DispatcherCalculoComissao DSP = new DispatcherCalculoComissao();
            return DSP.ConsultarComissoesProposta(pNumeroProposta);
        }

        /// <summary>
        /// There are twenty-one positional arguments, and values of the same type sit side by side:
        /// six ints after pNumeroContrato, three doubles, three dates and three trailing strings. A
        /// swapped pair still compiles, so keep the forwarding order in line with the dispatcher's
        /// signature.
        /// </summary>
        public void IncluirComissao(int pCodigoComissionado, int pNumeroProposta, string pNumeroContrato, int pNumeroParcela, int pCodigoRegra,
                                    int pSequencial, int pCodigoBackOffice, int pIDRegraDetalhe, int pIDRegraTabela, TiposCmss.TipoCalculoComissao pTipoCalculoComissao,
                                    double pPorcentagem, double pValorBaseCalculo, double pValorComissao, DateTime pDataCalculo, DateTime pDataAgendamento, DateTime pDataFechamento,
                                    TiposCmss.TipoValorComissao pTipoValorComissao, TiposCmss.TipoLancamento pTipoLancamento, string obs, string pNomeCliente, string pCpfCliente)
        {
            DispatcherCalculoComissao DSP = new DispatcherCalculoComissao();
            DSP.IncluirComissao(pCodigoComissionado , pNumeroProposta, pNumeroContrato, pNumeroParcela, pCodigoRegra, 
                pSequencial , pCodigoBackOffice , pIDRegraDetalhe , pIDRegraTabela , pTipoCalculoComissao , 
                pPorcentagem , pValorBaseCalculo , pValorComissao , pDataCalculo , pDataAgendamento, pDataFechamento, 
                pTipoValorComissao, pTipoLancamento , obs , pNomeCliente, pCpfCliente);
        }

        /// <summary>
        /// BaixarComissoesPMT and EstornarComissoes take identical parameters, so choosing the
        /// wrong one still compiles; both pass the back office and the two dates in the same order.
        /// </summary>
        public void BaixarComissoesPMT(int pCodigoBackOffice, DateTime pDataRefBaixa, DateTime pDataCalculo)
        {
            DispatcherCalculoComissao DSP = new DispatcherCalculoComissao();
            DSP.BaixarComissoesPMT(pCodigoBackOffice, pDataRefBaixa, pDataCalculo);
        }


        public void EstornarComissoes(int pCodigoBackOffice, DateTime pDataRefBaixa, DateTime pDataCalculo)
        {
            DispatcherCalculoComissao DSP = new DispatcherCalculoComissao();
            DSP.EstornarComissoes(pCodigoBackOffice, pDataRefBaixa, pDataCalculo);
        }


        /// <summary>
        /// pNrOper and pNrParc are passed on as given, alongside the other identifiers and
        /// pDataCancelamento.
        /// </summary>
        public void CancelarComissoes(int pCodigoBackOffice,int pCodigoComissionado, int pCodigoRegra, DateTime pDataCancelamento, string pNrOper, int pNrParc)
        {
            DispatcherCalculoComissao DSP = new DispatcherCalculoComissao();
            DSP.CancelarComissoes(pCodigoBackOffice, pCodigoComissionado, pCodigoRegra, pDataCancelamento, pNrOper, pNrParc);
        }

    }
}
