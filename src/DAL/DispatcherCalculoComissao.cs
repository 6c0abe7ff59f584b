/*
 * Runs the commission stored procedures through AcessoTabelasCMSS, each time passing an object
 * array by ref. One procedure computes candidate commissions for a proposal from its financial
 * data, and another reads back the commissions already stored for a proposal. Four write calls
 * insert, settle PMT, reverse or cancel commission entries. The two reads map the first returned
 * table into a CalculosComissao collection of CalculoComissao items, using TiposCmss to turn
 * stored codes into enums; the insert uses TiposCmss the other way, turning enums back into codes.
 */
using System;
using TELVOVIO.BPOCmss.DML;

namespace TELVOVIO.BPOCmss.DAL
{
    internal class DispatcherCalculoComissao : DispatcherBaseJD
    {
        /// <summary>
        /// Calcular Comissão
        /// </summary>
        private const string PROC_CALCULAR_COMISSAO = "JD_SP_BPOCMSS_CALCULAR_COMISSAO_V7";

        /// <summary>
        /// Retornar comissões de uma proposta
        /// </summary>
        private const string PROC_COMISSOES_PROPOSTA = "JD_SP_BPOCMSS_COMISSOES_PROPOSTA_V1";

        /// <summary>
        /// Incluir as comissões calculada
        /// </summary>
        private const string PROC_COMISSAO_INCLUIR = "JD_SP_BPOCMSS_COMISSAO_INCLUIR_V3";

        /// <summary>
        /// Baixar Comissões PMT
        /// </summary>
        private const string PROC_COMISSAO_BAIXAR_PMT = "JD_SP_BPOCMSS_COMISSAO_BAIXAR_PMT";

        /// <summary>
        /// Estornar Comissões
        /// </summary>
        private const string PROC_COMISSAO_ESTORNAR = "JD_SP_BPOCMSS_COMISSAO_ESTORNAR";

        /// <summary>
        /// Cancelar Comissão
        /// </summary>
        private const string PROC_COMISSAO_CANCELAR = "JD_SP_BPOCMSS_COMISSAO_CANCELAR";

        /// <summary>
        /// Calcular Comissçao
        /// </summary>
        public CalculosComissao CalcularComissao(Int32 pCodigoBackOffice, Int32 pCodigoPromotora, Int32 pCodigoEmpregador, Int32 pTipoProposta, Int32 pNumeroProposta, System.DateTime pDataDeCadastroProp,
            String pCodigoTabela, Double pValorFinanciado, Double pValorLiquido, Int32 pPrazo, Double pTaxaAP)
        {
            // Eleven values in this order; the date and the doubles go out as their CLR types,
            // with no conversion.
            Object[] paramSql = new Object[] { pCodigoBackOffice, pCodigoPromotora, pCodigoEmpregador, pTipoProposta, pNumeroProposta, pDataDeCadastroProp,
                                               pCodigoTabela, pValorFinanciado, pValorLiquido, pPrazo, pTaxaAP };

            System.Data.DataSet dsRetorno = AcessoTabelasCMSS.ObterRegistros(PROC_CALCULAR_COMISSAO, ref paramSql);

            CalculosComissao retorno = new CalculosComissao();
            // Only the table count is checked. An empty first table simply leaves the collection
            // empty, and a result with no table at all does the same.
            if (dsRetorno.Tables.Count > 0)
            {
                foreach (System.Data.DataRow row in dsRetorno.Tables[0].Rows)
                {
                    // Prazo is copied from the argument, not from the row, so every item carries
                    // the same term. RDTPCALC is an integer code (2 becomes PMT_Linear, anything
                    // outside 1–7 becomes NaoDefinido), while RDTPVLRCMSS is a letter, "P" or "V".
                    // A DBNull in any numeric column makes its Convert call throw.
                    retorno.Add(new CalculoComissao() { CodigoRegra = Convert.ToInt32(row["RCCODREGRA"]), NomeRegra = Convert.ToString(row["RCNOMEREGRA"]),
                        Sequencial = Convert.ToInt32(row["RCNRSEQ"]), CodigoBackOffice = Convert.ToInt32(row["RCCODBACK"]),
                        IDRegraDetalhe = Convert.ToInt32(row["RDID"]), IDRegraTabela = Convert.ToInt32(row["RTID"]), 
                        TipoDeCalculo = TiposCmss.ConverterTipoCalculoComissao(Convert.ToInt32(row["RDTPCALC"])), Prazo = pPrazo,
                        ValorRegraComissao = Convert.ToDouble(row["RDVLRCMSS"]), TipoValorRegraComissao = TiposCmss.ConverterTipoValorRegraComissao(Convert.ToString(row["RDTPVLRCMSS"])),
                        ValorBaseCalculo = Convert.ToDouble(row["BASECALCCMSS"]), ValorComissao = Convert.ToDouble(row["VALOR_COMISSAO"])
                    });
                }
            }
            return retorno;
        }

        /// <summary>
        /// Looks up by proposal number alone; no back-office code or date is sent.
        /// </summary>
        public CalculosComissao ConsultarComissoesProposta(Int32 pNumeroProposta)
        {
            Object[] paramSql = new Object[] { pNumeroProposta };

            System.Data.DataSet dsRetorno = AcessoTabelasCMSS.ObterRegistros(PROC_COMISSOES_PROPOSTA, ref paramSql);

            CalculosComissao retorno = new CalculosComissao();
            if (dsRetorno.Tables.Count > 0)
            {
                foreach (System.Data.DataRow row in dsRetorno.Tables[0].Rows)
                {
                    // Stored rows use CC-prefixed columns. NomeRegra, Prazo, ValorRegraComissao
                    // and TipoValorRegraComissao are not filled here, so they keep whatever
                    // defaults CalculoComissao gives them.
                    retorno.Add(new CalculoComissao() { CodigoRegra = Convert.ToInt32(row["CCCODREGRA"]), Sequencial = Convert.ToInt32(row["CCNRSEQ"]), 
                        CodigoBackOffice = Convert.ToInt32(row["CCCODBACK"]), IDRegraDetalhe = Convert.ToInt32(row["CCIDREGRA"]), IDRegraTabela = Convert.ToInt32(row["CCIDREGRATAB"]),
                        TipoDeCalculo = TiposCmss.ConverterTipoCalculoComissao(Convert.ToInt32(row["CCTPCALC"])), ValorBaseCalculo = Convert.ToDouble(row["CCBASECALC"]), ValorComissao = Convert.ToDouble(row["CCVLRCMSS"])
                    });
                }
            }
            return retorno;
        }

        /// <summary>
        /// Incluir uma comissão 
        /// </summary>
        public void IncluirComissao(Int32 pCodigoComissionado, Int32 pNumeroProposta, String pNumeroContrato, Int32 pNumeroParcela,
            Int32 pCodigoRegra, Int32 pSequencial, Int32 pCodigoBackOffice, Int32 pIDRegraDetalhe, Int32 pIDRegraTabela, 
            TiposCmss.TipoCalculoComissao pTipoCalculoComissao, Double pPorcentagem, Double pValorBaseCalculo, Double pValorComissao,
            DateTime pDataCalculo, DateTime pDataAgendamento, DateTime pDataFechamento, TiposCmss.TipoValorComissao pTipoValorComissao, TiposCmss.TipoLancamento pTipoLancamento,
            string obs, string pNomeCliente, string pCpfCliente)
        {
            // Twenty-one values. The three enums are turned into stored codes first: the
            // calculation type into its integer 0–7, TipoValorComissao into "C" or "D", and
            // TipoLancamento into "A" or "M". The contract number goes as a string, while the
            // proposal number goes as an int.
            Object[] paramSql = new Object[] {pCodigoComissionado, pNumeroProposta, pNumeroContrato, pNumeroParcela, pCodigoRegra, pSequencial, pCodigoBackOffice, pIDRegraDetalhe, pIDRegraTabela,
                                              TiposCmss.ConverterTipoCalculoComissao(pTipoCalculoComissao), pPorcentagem, pValorBaseCalculo, pValorComissao, pDataCalculo, pDataAgendamento, pDataFechamento,
                                              TiposCmss.ConverterTipoValorComissao(pTipoValorComissao), TiposCmss.ConverterTipoLancamento(pTipoLancamento), obs, pNomeCliente, pCpfCliente};

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_COMISSAO_INCLUIR, ref paramSql);
        }

        /// <summary>
        /// Baixar Comissões PMT
        /// </summary>
        public void BaixarComissoesPMT(Int32 pCodigoBackOffice, DateTime pDataRefBaixa, DateTime pDataCalculo)
        {
            // Sends the back-office code, the reference date and the calculation date.
            // EstornarComissoes builds the identical array, so the two methods differ only in
            // which procedure runs.
            Object[] paramSql = new Object[] { pCodigoBackOffice, pDataRefBaixa, pDataCalculo };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_COMISSAO_BAIXAR_PMT, ref paramSql);
        }

        /// <summary>
        /// Estornar Comissões  
        /// </summary>
        public void EstornarComissoes(int pCodigoBackOffice, DateTime pDataRefBaixa, DateTime pDataCalculo)
        {
            Object[] paramSql = new Object[] { pCodigoBackOffice, pDataRefBaixa, pDataCalculo };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_COMISSAO_ESTORNAR, ref paramSql);
        }

        /// <summary>
        /// Cancelar Comissões
        /// </summary>
        public void CancelarComissoes(Int32 pCodigoBackOffice, Int32 pCodigoComissionado, Int32 pCodigoRegra, DateTime pDataCancelamento, String pNrOper, Int32 pNrParc)
        {
            // Six values; the operation number goes as a string and the installment number as an
            // int.
            Object[] paramSql = new Object[] { pCodigoBackOffice, pCodigoComissionado, pCodigoRegra, pDataCancelamento, pNrOper, pNrParc };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_COMISSAO_CANCELAR, ref paramSql);
        }
    }
}
