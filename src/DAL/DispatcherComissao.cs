/*
 * Runs two commission reports over a closing period, one summary and one detailed, by calling a
 * stored procedure for each and turning every row of the first result table into a Comissao added
 * to a Comissoes collection. Both methods extend the end date to the last second of that day
 * before the call. The summary method can also, per row, ask BLL.BoPagamentoComissao for a
 * payment-validation message and for the matching payment record. The detailed method builds
 * payment details from columns of the same row, so it makes no extra calls per row.
 */
using TELVOVIO.BPOCmss.DML;
using TELVOVIO.Modulos.DAL;
using TELVOVIO.Util;
using TELVOVIO.Util.Tipos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static TELVOVIO.BPOCmss.DML.TiposCmss;

namespace TELVOVIO.BPOCmss.DAL
{
    internal class DispatcherComissao : DispatcherBaseJD
    {
        /// <summary>
        /// Stored procedure names are fixed strings, and each parameter array built below must
        /// follow the order that procedure expects.
        /// </summary>
        private const string PROC_CONSULTAR_COMISSAO_SINTETICA = "JD_SP_BPOCMSS_CALCULAR_COMISSAO_SINTETICA_V7";
        private const string PROC_CONSULTAR_COMISSAO_ANALITICA = "JD_SP_BPOCMSS_CALCULAR_COMISSAO_ANALITICA_V4";

        /// <summary>
        /// Consulta síntetica da comissão
        /// </summary>
        /// <param name="pCodigoComissionado">Código comissionado</param>
        /// <param name="pDataInicial">Periodo inicial</param>
        /// <param name="pDataFinal">Periodo final</param>
        public Comissoes ConsultarComissaoSintetica(int pCodigoComissionado, DateTime pDataInicial, DateTime pDataFinal,
                                                    string pTipoData, StatusPagamentoComissao pStatusPgto,
                                                    bool pCarregaDetalhesPgto,
                                                    bool pPreencheMensagemValidacaoPagamentoComissao = false,
                                                    Dictionary<string, string> pBancosISPB = null, int pNumeroProposta = 0)
        {
            // Moves the end date to the end of its day so that records on the last day are
            // included: a value at 00:00:00 becomes 23:59:59 on the same day. A value that already
            // has a time is moved further, so 12:00 becomes 11:59:59 on the next day.
            pDataFinal = pDataFinal.AddHours(23).AddMinutes(59).AddSeconds(59);
            // Status goes through ToDefaultValue, and pNumeroProposta is passed even when it is
            // left at its default of 0.
            object[] parametros = { pCodigoComissionado, pDataInicial, pDataFinal, pTipoData, pStatusPgto.ToDefaultValue(), pNumeroProposta};

            // The array is passed by ref, so the data-access call may write values back into it.
            DataSet dtsComissao = AcessoTabelasCMSS.ObterRegistros(PROC_CONSULTAR_COMISSAO_SINTETICA, ref parametros);

            // One business object serves the whole loop, so any cache or bank dictionary it is
            // given below applies to every row.
            var boPagamentos = new BLL.BoPagamentoComissao();

            // Validation messages are filled only when the caller asks for them and the
            // PagamentoComissaoQI feature flag is also on. If either is false,
            // MensagemValidacaoPagamento is left untouched.
            bool preencheMensagemValidacaoPagamentoComissao = pPreencheMensagemValidacaoPagamentoComissao && Funcionalidades.PagamentoComissaoQI;
            if (preencheMensagemValidacaoPagamentoComissao)
            {
                // The cache is cleared once, before any row is validated, so this query does not
                // reuse data cached by an earlier call.
                boPagamentos.LimparCacheComissionado();

                // A null dictionary is skipped, and whatever bank data the object already holds is
                // used instead.
                if (pBancosISPB != null)
                {
                    boPagamentos.CarregarDicionarioBancoISPB(pBancosISPB);
                }
            }

            Comissoes comissoes = new Comissoes();
            // Rows come only from the first table in the DataSet, and their order is the order the
            // procedure returns.
            foreach (DataRow dr in dtsComissao.Tables[0].Rows)
            {
                Comissao comissao = new Comissao
                {
                    CodigoComissionado = Convert.ToInt32(dr["CCCODCOM"]),
                    NomeComissionado = Convert.ToString(dr["CMNOMECOM"]),
                    DataDeFechamento = Convert.ToDateTime(dr["CCDTFECH"]),
                    TaxaIR = Convert.ToDouble(dr["CMTXIR"]),
                    TaxaISS = Convert.ToDouble(dr["CMTXISS"]),
                    ValorComissao = Convert.ToDouble(dr["CCVLRCMSS"]),
                    DataPagamento = Convert.ToDateTime(dr["CCDTPGTO"])
                };

                if (preencheMensagemValidacaoPagamentoComissao)
                {
                    // The message comes back through the out parameter, and the third argument is
                    // always true here.
                    boPagamentos.ValidaPagamentoComissao(comissao, out string mensagemValidacaoPagamento, true);
                    comissao.MensagemValidacaoPagamento = mensagemValidacaoPagamento;

                    // An empty or whitespace message is replaced with a fixed text, so every
                    // validated row ends up with a message to show.
                    if (string.IsNullOrWhiteSpace(comissao.MensagemValidacaoPagamento))
                        comissao.MensagemValidacaoPagamento = "Comissão apta ao pagamento.";
                }

                // Payment details are looked up only when the caller asks for them and the row has
                // a real payment date. This means one extra lookup per paid row.
                if (pCarregaDetalhesPgto
                    && comissao.DataPagamento != Constantes.DataIndeterminada)
                {
                    PagamentosComissao pagamentosComissao = boPagamentos.ConsultarPagamentosComissionado(comissao.CodigoComissionado, comissao.DataPagamento);
                    // Picks the first payment whose ValorPagamento exactly equals the commission's
                    // ValorLiquido, compared as doubles. If nothing matches, or the lookup returns
                    // null, DetalhePagamento is null.
                    comissao.DetalhePagamento = pagamentosComissao?.FirstOrDefault(p => p.ValorPagamento == comissao.ValorLiquido);
                }

                comissoes.Add(comissao);
            }

            return comissoes;
        }

        /// <summary>
        /// Consulta analítica da comissão
        /// </summary>
        /// <param name="pCodigoComissionado">Código comissionado</param>
        /// <param name="pDataInicial">Período inicial</param>
        /// <param name="pDataFinal">Período final</param>
        public Comissoes ConsultarComissaoAnalitica(int pCodigoComissionado, DateTime pDataInicial, DateTime pDataFinal, string pTipoData)
        {
            // Same end-of-day adjustment as the summary query.
            pDataFinal = pDataFinal.AddHours(23).AddMinutes(59).AddSeconds(59);
            object[] parametros = { pCodigoComissionado, pDataInicial, pDataFinal, pTipoData };

            // This procedure receives four parameters, with no payment status or proposal number.
            DataSet dtsComissao = AcessoTabelasCMSS.ObterRegistros(PROC_CONSULTAR_COMISSAO_ANALITICA, ref parametros);

            Comissoes comissoes = new Comissoes();
            foreach (DataRow dr in dtsComissao.Tables[0].Rows)
            {
                // Every column read here must be present and not DBNull, or the conversion fails
                // for that row.
                Comissao comissao = new Comissao
                {
                    CodigoBackOffice = Convert.ToInt32(dr["CCCODBACK"]),
                    CodigoComissionado = Convert.ToInt32(dr["CCCODCOM"]),
                    NomeComissionado = Convert.ToString(dr["CMNOMECOM"]),
                    DataDeCalculo = Convert.ToDateTime(dr["CCDTCALC"]),
                    DataDeFechamento = Convert.ToDateTime(dr["CCDTFECH"]),
                    NumeroContrato = Convert.ToString(dr["CCNROPER"]),
                    NomeRegra = Convert.ToString(dr["RCNOMEREGRA"]),
                    Porcentagem = Convert.ToDouble(dr["CCPRCCMSS"]),
                    TipoDeCalculo = TiposCmss.ConverterTipoCalculoComissao(Convert.ToInt32(dr["CCTPCALC"])),
                    ValorBaseCalculo = Convert.ToDouble(dr["CCBASECALC"]),
                    ValorComissao = Convert.ToDouble(dr["CCVLRCMSS"]),
                    DataPagamento = Convert.ToDateTime(dr["CCDTPGTO"])
                };

                // A DetalhePagamento is created only for rows with a real payment date. It is
                // filled from the PC columns of the same row, and StatusQI is cast straight from
                // its integer value.
                if (comissao.DataPagamento != Constantes.DataIndeterminada)
                {
                    comissao.DetalhePagamento = new PagamentoComissao
                    {
                        ValorPagamento = Convert.ToDouble(dr["PCVLRPGTO"]),
                        StatusQI = (StatusPixQI)Convert.ToInt32(dr["PCSTATUSQI"]),
                        Observacao = Convert.ToString(dr["PCOBSERVACAO"]),
                        UsuarioResponsavel = Convert.ToString(dr["PCCUSUPGTO"])
                    };

                    // Both keys are optional: each is set only when ExisteCampo reports the
                    // column. When the column is present, its text must parse as a Guid.
                    if (dr.ExisteCampo("PCCHAVEPIX"))
                        comissao.DetalhePagamento.ChavePix = Guid.Parse(Convert.ToString(dr["PCCHAVEPIX"]));

                    if (dr.ExisteCampo("PCCHAVEQI"))
                        comissao.DetalhePagamento.ChaveQI = Guid.Parse(Convert.ToString(dr["PCCHAVEQI"]));
                }

                comissoes.Add(comissao);
            }

            return comissoes;
        }
    }
}
