/*
 * Reads and writes commission-earner records through stored procedures: create, update, status
 * change, links to promotoras, several list queries, a paginated list with a separate count, and a
 * raw CSV extract. Every method builds an object array in the order its procedure expects and
 * passes it by ref to AcessoTabelasCMSS. Methods that return a code or a count read it back from
 * the last slot of that array after the call. Row-to-object mapping goes through two private
 * helpers, so the list queries share column handling. The paginated list and its count both use
 * PROC_COMISSIONADO_LISTA_PAG and differ only in an "S"/"N" flag and the paging values.
 */
using TELVOVIO.BPOCmss.DML;
using TELVOVIO.BPOPadrao.Interfaces;
using TELVOVIO.Modulos.DAL;
using TELVOVIO.Modulos.DML;
using TELVOVIO.Util.Tipos;
using System;
using System.Data;
using static TELVOVIO.BPOCmss.DML.TiposCmss;

namespace TELVOVIO.BPOCmss.DAL
{
    internal class DispatcherComissionado : DispatcherBaseJD, IExtrairDadosCSV
    {
        /// <summary>
        /// Each procedure name is paired with a fixed parameter layout in the methods below.
        /// Changing one without the other shifts every argument into the wrong position.
        /// </summary>
        private const string PROC_COMISSIONADO_LISTA = "JD_SP_BPOCMSS_COMISSIONADO_LISTA_V5";
        private const string PROC_COMISSIONADO_LISTA_PROMOTORA = "JD_SP_BPOCMSS_COMISSIONADO_LISTA_PROMOTORA_V5";
        private const string PROC_COMISSIONADO_LISTA_PAG = "JD_SP_BPOCMSS_COMISSIONADO_LISTA_PAG_V6";
        private const string PROC_COMISSIONADO_CONSULTA_PROMOTORA = "JD_SP_BPOCMSS_COMISSIONADO_CONSULTA_PROMOTORA_V4";
        private const string PROC_COMISSIONADO_EXISTE_BACKOFFICE = "JD_SP_BPOCMSS_COMISSIONADO_EXISTE_BACKOFFICE";
        private const string PROC_COMISSIONADO_CONSULTA = "JD_SP_BPOCMSS_COMISSIONADO_CONSULTA_V6";
        private const string PROC_COMISSIONADO_INCLUIR = "JD_SP_BPOCMSS_COMISSIONADO_INCLUIR_V5";
        private const string PROC_COMISSIONADO_ALTERAR = "JD_SP_BPOCMSS_COMISSIONADO_ALTERAR_V5";
        private const string PROC_COMISSIONADO_PROMOTORA_INCLUIR = "JD_SP_BPOCMSS_COMISSIONADO_PROMOTORA_INCLUIR_V1";
        private const string PROC_COMISSIONADO_PROMOTORA_EXCLUIR = "JD_SP_BPOCMSS_COMISSIONADO_PROMOTORA_EXCLUIR_V1";
        private const string PROC_COMISSIONADO_PROMOTORA_CONSULTA = "JD_SP_BPOCMSS_COMISSIONADO_PROMOTORA_CONSULTA_V1";
        private const string PROC_COMISSIONADO_ALTERARSTATUS = "JD_SP_BPOCMSS_COMISSIONADO_ALTERARSTATUS_V1";
        private const string PROC_COMISSIONADO_DATASET_CSV = "JD_SP_BPOCMSS_COMISSIONADO_DATASET_CSV_V1";

        /// <summary>
        /// Returns the new earner's code, which is read from the array after the procedure runs.
        /// </summary>
        public int IncluirComissionado(string pNomeComissionado, string pCNPJ, string pNumeroBanco,
                                        string pNumeroAgencia, string pNumeroConta, string pContaDV, double pTaxaIR,
                                        double pTaxaISS, TipoComissionado pTipoComissionado,
                                        int pCodigoComissionadoMaster, string pLoginUsuario, TipoChavePix pTipoChavePix,
                                        TipoContaBancaria pTipoContaBancaria, bool pBloqueiaPagamento,
                                        string pObservacao, TipoFechamentoComissao pTipoFechamento)
        {
            // Booleans are sent as "S"/"N" and enums as ints or converted codes, and DateTime.Now
            // is the timestamp. The trailing 0 fills the slot that is read back as the new code.
            object[] parametros = { pNomeComissionado, pCNPJ, pNumeroBanco, pNumeroAgencia, pNumeroConta, pContaDV,
                                    pTaxaIR, pTaxaISS, pTipoComissionado.ConverterTipoComissionado(),
                                    pCodigoComissionadoMaster, pLoginUsuario, DateTime.Now, (int)pTipoChavePix,
                                    (int)pTipoContaBancaria, pBloqueiaPagamento ? "S" : "N", pObservacao,
                                    pTipoFechamento.ToDefaultValue(), 0};
            AcessoTabelasCMSS.ExecutarRequisicao(PROC_COMISSIONADO_INCLUIR, ref parametros);

            // The value is taken from the last position. Adding a parameter after it would change
            // which value is returned.
            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        /// <summary>
        /// Uses the same layout as the insert, except that the earner code comes first and there is
        /// no trailing return slot, so nothing is read back.
        /// </summary>
        public void AlterarComissionado(int pCodigoComissionado, string pNomeComissionado, string pCNPJ,
                                        string pNumeroBanco, string pNumeroAgencia, string pNumeroConta,
                                        string pContaDV, double pTaxaIR, double pTaxaISS,
                                        TipoComissionado pTipoComissionado, int pCodigoComissionadoMaster,
                                        string pLoginUsuario, TipoChavePix pTipoChavePix, TipoContaBancaria pTipoContaBancaria,
                                        bool pBloqueiaPagamento, string pObservacao, TipoFechamentoComissao pTipoFechamento)
        {
            object[] parametros = { pCodigoComissionado, pNomeComissionado, pCNPJ, pNumeroBanco, pNumeroAgencia,
                                   pNumeroConta, pContaDV, pTaxaIR, pTaxaISS, pTipoComissionado.ConverterTipoComissionado(),
                                   pCodigoComissionadoMaster, pLoginUsuario, DateTime.Now, (int)pTipoChavePix,
                                   (int)pTipoContaBancaria, pBloqueiaPagamento ? "S" : "N", pObservacao,
                                   pTipoFechamento.ToDefaultValue()};
            AcessoTabelasCMSS.ExecutarRequisicao(PROC_COMISSIONADO_ALTERAR, ref parametros);
        }

        /// <summary>
        /// Adds a single link between an earner and a promotora under the given back office.
        /// </summary>
        public void IncluirComissionadoPromotora(int pCodigoBackOffice, int pCodigoComissionado,
                                                 int pCodigoPromotora, string pNomePromotora)
        {
            object[] parametros = { pCodigoBackOffice, pCodigoComissionado, pCodigoPromotora, pNomePromotora };
            AcessoTabelasCMSS.ExecutarRequisicao(PROC_COMISSIONADO_PROMOTORA_INCLUIR, ref parametros);
        }

        /// <summary>
        /// Only the earner code is passed, so it is the procedure that decides which of that
        /// earner's promotora links are removed.
        /// </summary>
        public void ExcluirComissionadoPromotora(int pCodigoComissionado)
        {
            object[] parametros = { pCodigoComissionado };
            AcessoTabelasCMSS.ExecutarRequisicao(PROC_COMISSIONADO_PROMOTORA_EXCLUIR, ref parametros);
        }

        /// <summary>
        /// true is sent as "S" and false as "N", the same encoding PreencherDataSetComissionado
        /// reads back from CMATIVO.
        /// </summary>
        public void AlterarStatus(int pCodigoComissionado, bool pStatus)
        {
            object[] parametros = { pCodigoComissionado, pStatus ? "S" : "N" };
            AcessoTabelasCMSS.ExecutarRequisicao(PROC_COMISSIONADO_ALTERARSTATUS, ref parametros);
        }

        /// <summary>
        /// Returns null when the procedure returns no table or no rows. If several rows come back,
        /// only the first is mapped.
        /// </summary>
        public Comissionado ConsultarComissionado(int pCodigoComissionado)
        {
            object[] parametros = { pCodigoComissionado };
            DataSet dsComissionado = AcessoTabelasCMSS.ObterRegistros(PROC_COMISSIONADO_CONSULTA, ref parametros);

            Comissionado comissionado = null;
            if (dsComissionado.Tables.Count > 0 && dsComissionado.Tables[0].Rows.Count > 0)
            {
                comissionado = PreencherDataSetComissionado(dsComissionado.Tables[0].Rows[0]);
            }
            return comissionado;
        }

        /// <summary>
        /// Returns an empty collection, never null, when nothing matches.
        /// </summary>
        public Comissionados ConsultarListaComissionado(Status pStatus)
        {
            object[] parametros = { pStatus.ConverterStatus() };
            DataSet dsComissionado = AcessoTabelasCMSS.ObterRegistros(PROC_COMISSIONADO_LISTA, ref parametros);

            Comissionados listaComissionado = new Comissionados();
            if (dsComissionado.Tables.Count > 0 && dsComissionado.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in dsComissionado.Tables[0].Rows)
                {
                    listaComissionado.Add(PreencherDataSetComissionado(dr));
                }
            }
            return listaComissionado;
        }

        /// <summary>
        /// The back-office type is converted to its code before it is sent, followed by the
        /// promotora code.
        /// </summary>
        public Comissionados ConsultarListaComissionadoPromotora(TipoBackOffice pTipoBackOffice, int pCodigoPromotora)
        {
            object[] parametros = { pTipoBackOffice.ConverterTipoBackOffice(), pCodigoPromotora };
            DataSet dsComissionado = AcessoTabelasCMSS.ObterRegistros(PROC_COMISSIONADO_LISTA_PROMOTORA, ref parametros);

            Comissionados listaComissionado = new Comissionados();
            if (dsComissionado.Tables.Count > 0 && dsComissionado.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in dsComissionado.Tables[0].Rows)
                {
                    listaComissionado.Add(PreencherDataSetComissionado(dr));
                }
            }
            return listaComissionado;
        }

        /// <summary>
        /// The "N" flag asks for rows, not a count. pStartRow and pMaxRows set the page window, and
        /// the trailing 0 is not read here.
        /// </summary>
        public Comissionados ConsultarComissionado_ListaPaginada(string pNomeComissionado, string pCNPJComissionado,
                                                                TipoComissionado pTipoComissionado, Status pStatus,
                                                                int pStartRow, int pMaxRows)
        {
            object[] parametros = { pNomeComissionado, pCNPJComissionado, pTipoComissionado.ConverterTipoComissionado(), pStatus.ConverterStatus(), "N", pStartRow, pMaxRows, 0 };
            DataSet dsComissionado = AcessoTabelasCMSS.ObterRegistros(PROC_COMISSIONADO_LISTA_PAG, ref parametros);

            Comissionados listaComissionado = new Comissionados();
            if (dsComissionado.Tables.Count > 0 && dsComissionado.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in dsComissionado.Tables[0].Rows)
                {
                    listaComissionado.Add(PreencherDataSetComissionado(dr));
                }
            }
            return listaComissionado;
        }

        /// <summary>
        /// Uses the same procedure with the "S" flag and zero paging values. It reads no rows and
        /// returns the total from the last slot, so callers can pair it with the paginated list
        /// above using the same filters.
        /// </summary>
        public int ConsultarComissionado_QtdListaPaginada(string pNomeComissionado, string pCNPJComissionado, TipoComissionado pTipoComissionado, Status pStatus)
        {
            object[] parametros = { pNomeComissionado, pCNPJComissionado, pTipoComissionado.ConverterTipoComissionado(), pStatus.ConverterStatus(), "S", 0, 0, 0 };
            AcessoTabelasCMSS.ExecutarRequisicao(PROC_COMISSIONADO_LISTA_PAG, ref parametros);

            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        /// <summary>
        /// Lists earners linked to one promotora within one back office, and is empty when there
        /// are none.
        /// </summary>
        public Comissionados ConsultarComissionadoPromotora(int pCodigoBackOffice, int pCodigoPromotora)
        {
            object[] parametros = { pCodigoBackOffice, pCodigoPromotora };
            DataSet dsComissionado = AcessoTabelasCMSS.ObterRegistros(PROC_COMISSIONADO_CONSULTA_PROMOTORA, ref parametros);

            Comissionados listaComissionado = new Comissionados();
            if (dsComissionado.Tables.Count > 0 && dsComissionado.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in dsComissionado.Tables[0].Rows)
                {
                    listaComissionado.Add(PreencherDataSetComissionado(dr));
                }
            }
            return listaComissionado;
        }

        /// <summary>
        /// Returns the promotora links of one earner, mapped through
        /// PreencherDataSetCmssPromotoras.
        /// </summary>
        public CmssPromotoras ConsultarPromotorasComissionado(int pCodigoComissionado)
        {
            object[] parametros = { pCodigoComissionado };
            DataSet dsPromotoraComissionado = AcessoTabelasCMSS.ObterRegistros(PROC_COMISSIONADO_PROMOTORA_CONSULTA, ref parametros);

            CmssPromotoras promotoras = new CmssPromotoras();
            if (dsPromotoraComissionado.Tables.Count > 0 && dsPromotoraComissionado.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in dsPromotoraComissionado.Tables[0].Rows)
                {
                    promotoras.Add(PreencherDataSetCmssPromotoras(dr));
                }
            }
            return promotoras;
        }

        /// <summary>
        /// The result depends only on whether the procedure finds a record for this back-office
        /// code.
        /// </summary>
        public bool ExisteComissionadoBackOffice(int pCodigoBackOffice)
        {
            object[] parametros = { pCodigoBackOffice };

            return AcessoTabelasCMSS.VerificarExistenciaDeRegistro(PROC_COMISSIONADO_EXISTE_BACKOFFICE, ref parametros);
        }

        /// <summary>
        /// Shared by every earner query, so each of those procedures must return these column
        /// names. Required columns are converted directly and fail on DBNull.
        /// </summary>
        private Comissionado PreencherDataSetComissionado(DataRow dr)
        {
            var comissionado = new Comissionado();
            comissionado.CodigoComissionado = Convert.ToInt32(dr["CMCODCOM"]);
            comissionado.NomeComissionado = Convert.ToString(dr["CMNOMECOM"]);
            comissionado.CNPJ = Convert.ToString(dr["CMCNPJ"]);
            comissionado.NumeroBanco = Convert.ToString(dr["CMNRBCO"]);
            comissionado.NumeroAgencia = Convert.ToString(dr["CMNRAG"]);
            comissionado.NumeroConta = Convert.ToString(dr["CMNRCC"]);
            comissionado.NumeroContaDV = Convert.ToString(dr["CMNRCCDV"]);
            comissionado.TaxaIR = Convert.ToDouble(dr["CMTXIR"]);
            comissionado.TaxaISS = Convert.ToDouble(dr["CMTXISS"]);
            // Any value other than "S", including an empty string, maps to inactive.
            comissionado.Ativo = Convert.ToString(dr["CMATIVO"]) == "S";
            comissionado.Observacoes = Convert.ToString(dr["CMOBS"]);
            // The closing type and the earner type are stored as text codes and converted through
            // TiposCmss extension methods.
            comissionado.TipoFechamento = Convert.ToString(dr["CMTPFECHAMENTO"]).ConverterTipoFechamentoComissao();
            comissionado.DataCadastro = Convert.ToDateTime(dr["CMDTCAD"]);
            comissionado.TipoComissionado = Convert.ToString(dr["CMTPCOM"]).ConverterTipoComissionado();
            comissionado.CodigoComissionadoMaster = Convert.ToInt32(dr["CMCODMASTER"]);

            // These three columns are optional. When ExisteCampo reports them missing, the
            // properties keep their default values, so procedures that do not return them still
            // map.
            if (dr.ExisteCampo("CMTPCHVPIX")) 
                comissionado.TipoChavePix = (TipoChavePix)Convert.ToInt32(dr["CMTPCHVPIX"]);
            if (dr.ExisteCampo("CMTPCONTA"))
                comissionado.TipoContaBancaria = (TipoContaBancaria)Convert.ToInt32(dr["CMTPCONTA"]);
            if (dr.ExisteCampo("CMBLOQPGTO"))
                comissionado.BloqueiaPagamento = Convert.ToString(dr["CMBLOQPGTO"]) == "S";

            return comissionado;
        }

        /// <summary>
        /// Maps one row of the promotora-link query; all four columns are required.
        /// </summary>
        private CmssPromotora PreencherDataSetCmssPromotoras(DataRow dr)
        {
            CmssPromotora promotora = new CmssPromotora();
            promotora.CodigoBackOffice = Convert.ToInt32(dr["CPCODBACK"]);
            promotora.CodigoComissionado = Convert.ToInt32(dr["CPCODCOM"]);
            promotora.CodigoPromotora = Convert.ToInt32(dr["CPCODPROM"]);
            promotora.NomePromotora = Convert.ToString(dr["CPNOMEPROM"]);
            return promotora;
        }

        /// <summary>
        /// Meets the IExtrairDadosCSV contract by returning the procedure's DataSet unchanged, so
        /// callers read whatever columns it returns.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            object[] parametros = { pLoginUsuario };

            return AcessoTabelasCMSS.ObterRegistros(PROC_COMISSIONADO_DATASET_CSV, ref parametros);
        }
    }
}
