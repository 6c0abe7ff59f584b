using TELVOVIO.BPOCmss.DML;
using System;
using System.Data;

namespace TELVOVIO.BPOCmss.DAL
{
    /// <summary>
    /// Camada de acesso a banco de dados do controle dos pagamentos de comissão
    /// </summary>
    internal class DispatcherPagamentoComissao : DispatcherBaseJD
    {
        //Constantes para as Stored procedures.
        #region SPs

        //Inclui um pagamento para o comissionado.
        private const string PROC_PAGAMENTO_INCLUSAO = "JD_SP_BPOCMSS_PAGAMENTO_INCLUIR";
        //Verifica se existe uma transferência QI para a Id informada
        private const string PROC_PAGAMENTO_EXISTE_TRANSFER_QI = "JD_SP_BPOCMSS_PAGAMENTO_EXISTE_TRANSFER_QI";
        //Consulta a transferência QI pela Id informada.
        private const string PROC_PAGAMENTO_CONSULTAR_TRANSFER_QI = "JD_SP_BPOCMSS_PAGAMENTO_CONSULTAR_TRANSFER_QI";
        //Atualiza o status da transferência QI consultado pela Id.
        private const string PROC_PAGAMENTO_ATUALIZAR_TRANSFER_QI = "JD_SP_BPOCMSS_PAGAMENTO_ATUALIZAR_TRANSFER_QI";
        //A partir de um agrupamento por comissionado, data fechamento e data pagamento, este SP irá atualizar todas as comissões correspondentes.
        private const string PROC_PAGAMENTO_ATUALIZAR_PGTO_COMISSAO = "JD_SP_BPOCMSS_PAGAMENTO_ATUALIZAR_COMISSAO_V3";
        //Cancela um pagamento específico e as comissões que foram pagas com esta transação.
        private const string PROC_PAGAMENTO_CANCELAR = "JD_SP_BPOCMSS_PAGAMENTO_CANCELAR_V2";
        //Consulta os pagamentos por comissionado identificado.
        private const string PROC_PAGAMENTO_CONSULTAR_COMISSIONADO = "JD_SP_BPOCMSS_PAGAMENTO_CONSULTAR_COMISSIONADO";
        //Faz a consulta sintética de todas as comissões e totaliza por agrupamento, no caso de ser apenas de um comissionado, passa um comissionado selecionado.
        private const string PROC_PAGAMENTO_COMISSAO_SINTETICA = "JD_SP_BPOCMSS_PAGAMENTO_COMISSAO_SINTETICA";
        #endregion SPs

        public DispatcherPagamentoComissao() : base() { }

        /// <summary>
        /// Insere um registro no banco de dados para os pagamentos de comissão.
        /// </summary>
        /// <param name="pCodigoComissionado">Código do comissionado de referência para o pagamento.</param>
        /// <param name="pValorPagamento">Valor do pagamento de comissão a ser feito</param>
        /// <param name="pDataPagamento">Data do Efetivo Pagamento.</param>
        /// <param name="pChavePix">Código Pix do Pagamento.</param>
        /// <param name="pChaveQI">Código QI para realizar o Pagamento.</param>
        /// <param name="pUsuarioPagamento">Este campo é utilizado para identificar qual usuário realizou a ação do pagamento.</param>
        /// <param name="pStatusQI">Status do Pagamento identificado no sistema da QI.</param>
        /// <param name="pObservacao">Informações diversas como texto.</param>
        /// <returns></returns>
        public int IncluirPagamento(int pCodigoComissionado, double pValorPagamento, DateTime pDataPagamento, Guid? pChavePix, Guid? pChaveQI, string pUsuarioPagamento, TiposCmss.StatusPixQI? pStatusQI, string pObservacao)
        {

            // A null key would become an empty string through ToString, so it is replaced with
            // Guid.Empty and the procedure always receives GUID-formatted text; PreencheObjeto
            // later parses these columns back with new Guid.
            if (pChavePix == null)
                pChavePix = Guid.Empty;

            if (pChaveQI == null)
                pChaveQI = Guid.Empty;

            // Defaulting the status is required because pStatusQI.Value below throws
            // InvalidOperationException on a null.
            if (pStatusQI == null)
                pStatusQI = TiposCmss.StatusPixQI.NaoDefinido;

            // Null or whitespace-only text is stored as an empty string, so the procedure never
            // receives null here.
            if (string.IsNullOrWhiteSpace(pObservacao))
                pObservacao = string.Empty;

            // Values are positional and must follow the procedure's parameter order. The trailing
            // 0 fills the slot whose value is read back after the call as the method's result.
            var parametros = new object[]
            {
                pCodigoComissionado,
                pValorPagamento,
                pDataPagamento,
                pChavePix.ToString(),
                pChaveQI.ToString(),
                pUsuarioPagamento,
                (int)pStatusQI.Value,
                pObservacao,
                0
            };


            AcessoTabelasCMSS.ExecutarRequisicao(PROC_PAGAMENTO_INCLUSAO, ref parametros);
            // The array is passed by ref, so the result is read only after the call; if the
            // procedure leaves the slot untouched, 0 is returned.
            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        /// <summary>
        /// Atualiza o valor da comissão para pago e com a data do pagamento efetiva.
        /// </summary>
        /// <param name="pCodigoComissionado">Código do Comissionado a ser alterado.</param>
        /// <param name="pDataFechamento">Data das Comissões a serem alteradas.</param>
        /// <param name="pDataPagamento">Data do Efetivo Pagamento.</param>
        public void AtualizarPagamentoComissao(int pCodigoComissionado, DateTime pDataFechamento, DateTime pDataPagamento, int pIdPagamento)
        {
            // Positional values: swapping the two DateTime arguments still compiles but selects
            // different commissions.
            var parametros = new object[]
            {
                pCodigoComissionado,
                pDataFechamento,
                pDataPagamento,
                pIdPagamento
            };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_PAGAMENTO_ATUALIZAR_PGTO_COMISSAO, ref parametros);
        }

        /// <summary>
        /// Cancela pagamento de comissão conforme ID passado na parâmetro.
        /// </summary>
        /// <param name="pIdPagamento">Id do pagamento a ser pesquisado e alterado no banco de dados.</param>
        public void CancelarPagamentoComissao(int pIdPagamento)
        {
            var parametros = new object[]
            {
                pIdPagamento
            };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_PAGAMENTO_CANCELAR, ref parametros);
        }

        /// <summary>
        /// Atualiza Status da tabela de Comunicação CMSS e QI da Tabela tb_jd_cmss_td0346_pagto_comissao
        /// </summary>
        /// <param name="pChaveQI"></param>
        /// <param name="pChavePix"></param>
        /// <param name="pStatusQI"></param>
        /// <param name="pObservacao"></param>
        /// <returns></returns>
        public int AtualizarStatus(Guid pChaveQI, Guid pChavePix, TiposCmss.StatusPixQI pStatusQI, string pObservacao = null)
        {
            // Unlike IncluirPagamento, only null or empty is normalized here; whitespace-only text
            // is sent as given.
            if (string.IsNullOrEmpty(pObservacao))
                pObservacao = string.Empty;

            // The QI key comes before the Pix key, the reverse of IncluirPagamento; both are
            // strings, so a swap is not caught at compile time. The last slot carries the value
            // returned below.
            var parametros = new object[]
            {
                pChaveQI.ToString(),
                pChavePix.ToString(),
                (int)pStatusQI,
                pObservacao,
                0
            };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_PAGAMENTO_ATUALIZAR_TRANSFER_QI, ref parametros);
            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        /// <summary>
        /// Consulta Tabela tb_jd_cmss_td0346_pagto_comissao
        /// </summary>
        /// <param name="pChaveQI"></param>
        /// <returns></returns>
        public PagamentoComissao ConsultarPagamentoQI(Guid pChaveQI)
        {
            // The key is passed as a Guid here, while the write methods send it as text.
            var parametros = new object[]
            {
                pChaveQI
            };

            var ds = AcessoTabelasCMSS.ObterRegistros(PROC_PAGAMENTO_CONSULTAR_TRANSFER_QI, ref parametros);

            // Only the first row is mapped; with no table or no rows the method returns null.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return PreencheObjeto(ds.Tables[0].Rows[0]);
            }

            return null;
        }

        /// <summary>
        /// Consulta os pagamentos para o comissionado pesquisado
        /// </summary>
        /// <param name="pCodigoComissionado">Código do comissionado para o qual se deseja realizar a consulta.</param>
        /// <param name="pDataPgto">Data de pagamento informada</param>
        /// <returns>Coleção de objetos do tipo pagamento comissão ou nulo caso não seja encontrado nenhum registro.</returns>
        public PagamentosComissao ConsultarPagamentosComissionado(int pCodigoComissionado, DateTime pDataPgto)
        {
            // .Date drops the time part, so 14:30 on any day is sent as 00:00 of that same day.
            var parametros = new object[]
            {
                pCodigoComissionado,
                pDataPgto.Date
            };

            var ds = AcessoTabelasCMSS.ObterRegistros(PROC_PAGAMENTO_CONSULTAR_COMISSIONADO, ref parametros);

            // No rows yields null rather than an empty collection, so callers must check for null.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return PreencheObjetos(ds.Tables[0].Rows);
            }

            return null;
        }

        /// <summary>
        /// Consulta se a tabela tem a transferencia
        /// </summary>
        /// <param name="pChaveQI"></param>
        /// <returns></returns>
        public bool ExistePagamentoQI(Guid pChaveQI)
        {
            var parametros = new object[]
            {
                pChaveQI
            };

            var ds = AcessoTabelasCMSS.ObterRegistros(PROC_PAGAMENTO_EXISTE_TRANSFER_QI, ref parametros);

            // Existence depends only on at least one row coming back; the row contents are not
            // read.
            return (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0);
        }

        //Transforma dos DataRows em objetos.
        private PagamentosComissao PreencheObjetos(DataRowCollection pDRs)
        {
            var retorno = new PagamentosComissao();

            foreach (DataRow dr in pDRs)
            {
                retorno.Add(PreencheObjeto(dr));
            }

            return retorno;
        }

        //Trata o DataRow trazendo o objeto.
        private PagamentoComissao PreencheObjeto(DataRow dr)
        {
            // Both key columns must hold GUID text: new Guid throws FormatException otherwise, and
            // a DBNull becomes an empty string through Convert.ToString. The status integer is
            // cast without checking that it is a defined StatusPixQI value.
            return new PagamentoComissao
            {
                IdPagamento = Convert.ToInt32(dr["PCIDPGTO"]),
                CodigoComissionado = Convert.ToInt32(dr["PCCODCOM"]),
                ValorPagamento = Convert.ToDouble(dr["PCVLRPGTO"]),
                DataPagamento = Convert.ToDateTime(dr["PCDTPGTO"]),
                ChavePix = new Guid(Convert.ToString(dr["PCCHAVEPIX"])),
                ChaveQI = new Guid(Convert.ToString(dr["PCCHAVEQI"])),
                StatusQI = (TiposCmss.StatusPixQI)Convert.ToInt32(dr["PCSTATUSQI"]),
                Observacao = Convert.ToString(dr["PCOBSERVACAO"]),
                UsuarioResponsavel = Convert.ToString(dr["PCCUSUPGTO"])
            };
        }

        /// <summary>
        /// Função que mostra na consulta os totalizadores que devem ser pagos aos comissionado.
        /// </summary>
        /// <param name="pCodigoComissionado">Código do comissionado</param>
        /// <param name="pDataFechamentoFim">Data de fim do fechamento</param>
        /// <returns>Objetos sintéticos do tipo comissão.</returns>
        public Comissoes ConsultarComissoesPgtoSintetica(int pCodigoComissionado, DateTime pDataFechamentoFim)
        {
            var parametros = new object[]
            {
                pCodigoComissionado,
                pDataFechamentoFim
            };
            var ds = AcessoTabelasCMSS.ObterRegistros(PROC_PAGAMENTO_COMISSAO_SINTETICA, ref parametros);

            var retorno = new Comissoes();
            // Tables[0] is read without a count check, so the procedure must return a result set;
            // with zero rows the result is an empty collection, not null as in
            // ConsultarPagamentosComissionado.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                Comissao Com = new Comissao()
                {
                    CodigoComissionado = Convert.ToInt32(dr["CCCODCOM"]),
                    NomeComissionado = Convert.ToString(dr["CMNOMECOM"]),
                    DataDeFechamento = Convert.ToDateTime(dr["CCDTFECH"]),
                    TaxaIR = Convert.ToDouble(dr["CMTXIR"]),
                    TaxaISS = Convert.ToDouble(dr["CMTXISS"]),
                    ValorComissao = Convert.ToDouble(dr["CCVLRCMSS"]),
                    DataPagamento = Convert.ToDateTime(dr["CCDTPGTO"])
                };

                retorno.Add(Com);
            }

            return retorno;
        }
    }
}
