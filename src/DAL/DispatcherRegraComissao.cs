/*
 * Reads and writes commission rules through named stored procedures, using the base class's lazily
 * built table wrapper for every call. A rule is a header identified by code and sequence, with
 * detail rows (calculation type, term and rate ranges, value) and table rows (back office,
 * promoter, employer, proposal type, table) attached. Lookups build key arrays, fetch a data set
 * and map rows through the private Preencher methods. Inserts send key arrays and, where a value
 * is needed back, read it from the array after the call. Header, table and detail inserts are
 * separate calls, so the caller chooses their order and any transaction around them.
 */
using TELVOVIO.BPOCmss.DML;
using System;

namespace TELVOVIO.BPOCmss.DAL
{
    internal class DispatcherRegraComissao:DispatcherBaseJD
    {
        #region Constants
        /// <summary>
        /// Procedure names; the paged-list procedure serves both the paged list and its count.
        /// </summary>
        private const string PROC_REGRACOMISSAO_OBTER_CODIGO = "JD_SP_BPOCMSS_REGRACOMISSAO_OBTER_CODIGO";
        private const string PROC_REGRACOMISSAO_LISTA = "JD_SP_BPOCMSS_REGRACOMISSAO_LISTA";
        private const string PROC_REGRACOMISSAO_LISTA_PAG = "JD_SP_BPOCMSS_REGRACOMISSAO_LISTA_PAG";
        private const string PROC_REGRACOMISSAO_CONSULTA = "JD_SP_BPOCMSS_REGRACOMISSAO_CONSULTA";
        private const string PROC_REGRACOMISSAO_INCLUIR = "JD_SP_BPOCMSS_REGRACOMISSAO_INCLUIR";
        private const string PROC_REGRACOMISSAO_TABELAS_INCLUIR = "JD_SP_BPOCMSS_REGRACOMISSAO_TABELAS_INCLUIR";
        private const string PROC_REGRACOMISSAO_TABELAS_CONSULTA = "JD_SP_BPOCMSS_REGRACOMISSAO_TABELAS_CONSULTA";
        private const string PROC_REGRACOMISSAO_DETALHES_INCLUIR = "JD_SP_BPOCMSS_REGRACOMISSAO_DETALHES_INCLUIR_V3";
        private const string PROC_REGRACOMISSAO_DETALHES_CONSULTA = "JD_SP_BPOCMSS_REGRACOMISSAO_DETALHES_CONSULTA_V4";
        private const string PROC_REGRACOMISSAO_EXISTE_BACKOFFICE = "JD_SP_BPOCMSS_REGRACOMISSAO_EXISTE_BACKOFFICE";
        private const string PROC_REGRACOMISSAO_PROMOTORA = "JD_SP_BPOCMSS_REGRACOMISSAO_PROMOTORA";
        
        #endregion

        public DispatcherRegraComissao()
        {
        }
        #region Métodos Públicos da Classe
        public int ObterProximoCodigoRegra()
        {
            // The single slot is seeded with 0 and read back after the call, so the next code is
            // whatever the procedure leaves in it; the command's own int result is ignored.
            object[] chave = new object[1] { 0 };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_REGRACOMISSAO_OBTER_CODIGO, ref chave);

            return Convert.ToInt32(chave[0]);
        }
       
        public RegraComissao ConsultarRegraComissao(int pCodigoRegra)
        {
            object[] chave = new object[1] { pCodigoRegra };

            System.Data.DataSet ds = this.AcessoTabelasCMSS.ObterRegistros(PROC_REGRACOMISSAO_CONSULTA, ref chave);         

            // Stays null when no table or no row comes back, so callers must handle a missing
            // rule.
            RegraComissao regraComissao = null;
            if (ds.Tables.Count > 0)
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is used; details and tables are then loaded by separate
                    // queries keyed on the code and sequence just read.
                    regraComissao = this.PreencherDataSetRegraComissao(ds.Tables[0].Rows[0]);
                    regraComissao.Detalhes = this.ConsultarRegraComissaoDetalhes(regraComissao.CodigoRegra, regraComissao.Sequencial);
                    regraComissao.Tabelas = this.ConsultarRegraComissaoTabelas(regraComissao.CodigoRegra, regraComissao.Sequencial);
                }

            return regraComissao;
        }

        /// <summary>
        /// Fills only the header fields of each rule, leaving details and tables unloaded, unlike
        /// ConsultarRegraComissao; an empty result gives an empty list, not null.
        /// </summary>
        public RegrasComissao ConsultarListaRegraComissao()
        {
            object[] chave = new object[0];
            System.Data.DataSet ds = this.AcessoTabelasCMSS.ObterRegistros(PROC_REGRACOMISSAO_LISTA, ref chave);
           
            RegrasComissao lista = new RegrasComissao();
            if (ds.Tables.Count > 0)
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        lista.Add(this.PreencherDataSetRegraComissao(dr));
                    }
                }

            return lista;
        }

        public RegrasComissao ConsultarRegraComissao_ListaPaginada(string pNomeRegra, char pVigencia, int pStartRow, int pMaxRows)
        {
            // The third slot is N here and S in the count query below, and the trailing 0 is the
            // slot the count query reads back. pStartRow and pMaxRows go through with no range
            // check.
            object[] chave = new object[] {
                pNomeRegra,
                pVigencia,
                "N",
                pStartRow,
                pMaxRows,
                0
            };

            System.Data.DataSet ds = this.AcessoTabelasCMSS.ObterRegistros(PROC_REGRACOMISSAO_LISTA_PAG, ref chave);

            RegrasComissao lista = new RegrasComissao();
            if (ds.Tables.Count > 0)
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        lista.Add(this.PreencherDataSetRegraComissao(dr));
                    }
                }

            return lista;
        }
               
        public int ConsultarRegraComissao_QtdListaPaginada(string pNomeRegra, char pVigencia)
        {
            // Same procedure and filters as the paged list, with the paging slots zeroed.
            object[] chave = new object[] {
                pNomeRegra,
                pVigencia,
                "S",
                0,
                0,
                0
            };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_REGRACOMISSAO_LISTA_PAG, ref chave);

            // The total is taken from the last array element after the call; for example, a
            // trailing 0 replaced by 37 returns 37.
            return Convert.ToInt32(chave[chave.Length - 1]);
        }


        /// <summary>
        /// Returns an empty collection, never null, when nothing matches.
        /// </summary>
        public RegraComissaoTabelas ConsultarRegraComissaoTabelas(int pCodigoRegra, int pSequencial)
        {
            object[] chave = new object[2] { pCodigoRegra, pSequencial };

            System.Data.DataSet ds = this.AcessoTabelasCMSS.ObterRegistros(PROC_REGRACOMISSAO_TABELAS_CONSULTA, ref chave);
            

            RegraComissaoTabelas lista = new RegraComissaoTabelas();
            if (ds.Tables.Count > 0)
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        lista.Add(this.PreencherDataSetRegraComissaoTabela(dr));
                    }
                }

            return lista;
        }

        public RegraComissaoDetalhes ConsultarRegraComissaoDetalhes(int pCodigoRegra, int pSequencial)
        {
            object[] chave = new object[2] { pCodigoRegra, pSequencial };

            System.Data.DataSet ds = this.AcessoTabelasCMSS.ObterRegistros(PROC_REGRACOMISSAO_DETALHES_CONSULTA, ref chave);


            // Same empty-collection behaviour; each row is mapped with the enum converters in
            // PreencherDataSetRegraComissaoDetalhe.
            RegraComissaoDetalhes lista = new RegraComissaoDetalhes();
            if (ds.Tables.Count > 0)
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        lista.Add(this.PreencherDataSetRegraComissaoDetalhe(dr));
                    }
                }

            return lista;
        }

        public int IncluirRegraComissao(int pCodigoRegra, int pCodigoBackOffice, string pNomeRegra, DateTime pDataInicio, DateTime pDataFim, string pLoginUsuario)
        {
            // The sixth slot carries this process's current local time, not a value from the
            // caller. The trailing 0 is the slot returned after the procedure runs, converted with
            // Convert.ToInt32.
            object[] chave = new object[] {
                pCodigoRegra,
                pCodigoBackOffice,
                pNomeRegra,
                pDataInicio,
                pDataFim,
                DateTime.Now,
                pLoginUsuario,
                0
            };

            // The command's int result is ignored; only the array is read afterwards.
            AcessoTabelasCMSS.ExecutarRequisicao(PROC_REGRACOMISSAO_INCLUIR, ref chave);

            return Convert.ToInt32(chave[chave.Length - 1]);
        } 


        public void IncluirRegraComissaoTabelas(int pCodigoRegra, int pSequencial, int pCodigoBackOffice, int pCodigoPromotora, string pNomePromotora, int pCodigoEmpregador, string pNomeEmpregador, int pTipoProposta, string pCodigoTabela, string pNomeTabela)
        {

            // Promoter, employer and table names are sent with their codes as given; nothing is
            // read back from this array after the call.
            object[] chave = new object[] {
                pCodigoRegra,
                pSequencial,
                pCodigoBackOffice,
                pCodigoPromotora,
                pNomePromotora,
                pCodigoEmpregador,
                pNomeEmpregador,
                pTipoProposta,
                pCodigoTabela,
                pNomeTabela
            };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_REGRACOMISSAO_TABELAS_INCLUIR, ref chave);

        }     


        public void IncluirRegraComissaoDetalhes(int pCodigoRegra, int pSequencial, TiposCmss.TipoCalculoComissao pTipoCalculo, int pPrazo,int pPrazoFim, double pFaixaTaxaIni, double pFaixaTaxaFim, double pValorRegraComissao, TiposCmss.TipoValorRegraComissao pTipoValorRegraComissao,TiposCmss.TipoOperacaoComissao ptipoOperacaoComissao)
        {

            // The three enum values are turned into their stored forms by the same TiposCmss
            // converters that PreencherDataSetRegraComissaoDetalhe uses to read them back, so a
            // converter change affects both directions.
            object[] chave = new object[] { 
                pCodigoRegra,
                pSequencial,
                TiposCmss.ConverterTipoCalculoComissao(pTipoCalculo),
                pPrazo,                
                pPrazoFim,
                pFaixaTaxaIni,
                pFaixaTaxaFim,
                pValorRegraComissao,
                TiposCmss.ConverterTipoValorRegraComissao(pTipoValorRegraComissao),
                TiposCmss.ConverterTipoOperacaoComissao(ptipoOperacaoComissao)
            };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_REGRACOMISSAO_DETALHES_INCLUIR, ref chave);

        }


        /// <summary>
        /// True when the command result is nonzero, following VerificarExistenciaDeRegistro.
        /// </summary>
        public bool ExisteRegraComissaoBackOffice(int pCodigoBackOffice)
        {
            object[] chave = new object[1] { pCodigoBackOffice };
            return AcessoTabelasCMSS.VerificarExistenciaDeRegistro(PROC_REGRACOMISSAO_EXISTE_BACKOFFICE, ref chave);
        }

        
        /// <summary>
        /// Returns the raw data set without mapping, so callers depend on the procedure's column
        /// names.
        /// </summary>
        public System.Data.DataSet ConsultarRegrasComissaoPromotora(int pCodigoBackOffice, int pCodigoPromotora, DateTime pDataReferencia)
        {
            object[] chave = new object[3] { pCodigoBackOffice, pCodigoPromotora, pDataReferencia};

            System.Data.DataSet ds = this.AcessoTabelasCMSS.ObterRegistros(PROC_REGRACOMISSAO_PROMOTORA, ref chave); 

            return ds;
        }
        #endregion

        #region Métodos Internos da Classe
        /// <summary>
        /// Maps one row to a rule header; Convert throws on a database null in any numeric or date
        /// column.
        /// </summary>
        private RegraComissao PreencherDataSetRegraComissao(System.Data.DataRow dr)
        {
            RegraComissao regraComissao = new RegraComissao();

            regraComissao.CodigoRegra = Convert.ToInt32(dr["RCCODREGRA"]);            
            regraComissao.Sequencial = Convert.ToInt32(dr["RCNRSEQ"]);
            regraComissao.CodigoBackOffice = Convert.ToInt32(dr["RCCODBACK"]);
            regraComissao.NomeRegra = Convert.ToString(dr["RCNOMEREGRA"]);
            regraComissao.DataInicio = Convert.ToDateTime(dr["RCDTINI"]);
            regraComissao.DataFim = Convert.ToDateTime(dr["RCDTFIM"]);
            // Only the exact string S counts as active; any other value, including a null column
            // (converted to an empty string), gives false.
            regraComissao.Ativo = Convert.ToString(dr["RCATIVO"]) == "S";
            regraComissao.DataDeCadastro = Convert.ToDateTime(dr["RCDTCAD"]);
            regraComissao.LoginCadastro = Convert.ToString(dr["RCUSUCAD"]);

            return regraComissao;
        }

        /// <summary>
        /// Calculation type is converted from an integer column, and value and operation types from
        /// string columns.
        /// </summary>
        private RegraComissaoDetalhe PreencherDataSetRegraComissaoDetalhe(System.Data.DataRow dr)
        {
            RegraComissaoDetalhe rgraCmssDetalhe = new RegraComissaoDetalhe();

            rgraCmssDetalhe.IdRegraDetalhe = Convert.ToInt32(dr["RDID"]);
            rgraCmssDetalhe.CodigoRegra = Convert.ToInt32(dr["RDCODREGRA"]);            
            rgraCmssDetalhe.Sequencial = Convert.ToInt32(dr["RDNRSEQ"]);
            rgraCmssDetalhe.TipoCalculo = TiposCmss.ConverterTipoCalculoComissao(Convert.ToInt32(dr["RDTPCALC"]));
            rgraCmssDetalhe.PrazoInicial = Convert.ToInt32(dr["RDPRAZO"]);
            rgraCmssDetalhe.PrazoFinal = Convert.ToInt32(dr["RDPRAZOFIM"]);
            rgraCmssDetalhe.TaxaInicial = Convert.ToDouble(dr["RDFXTXINI"]);
            rgraCmssDetalhe.TaxaFinal = Convert.ToDouble(dr["RDFXTXFIM"]);
            rgraCmssDetalhe.ValorRegraComissao = Convert.ToDouble(dr["RDVLRCMSS"]);
            rgraCmssDetalhe.TipoValorRegraComissao = TiposCmss.ConverterTipoValorRegraComissao(Convert.ToString(dr["RDTPVLRCMSS"]));
            rgraCmssDetalhe.TipoOperacaoComissao= TiposCmss.ConverterTipoOperacaoComissao(Convert.ToString(dr["RDTPOPCMSS"]));

            return rgraCmssDetalhe;
        }


        /// <summary>
        /// Only back office, promoter, employer, proposal type and table columns are mapped; code
        /// and sequence stay with the query that fetched the rows.
        /// </summary>
        private RegraComissaoTabela PreencherDataSetRegraComissaoTabela(System.Data.DataRow dr)
        {
            RegraComissaoTabela rgraCmssTab = new RegraComissaoTabela();            
            
            rgraCmssTab.CodigoBackOffice = Convert.ToInt32(dr["RTCODBACK"]);
            rgraCmssTab.CodigoPromotora = Convert.ToInt32(dr["RTCODPROM"]);
            rgraCmssTab.NomePromotora = Convert.ToString(dr["RTNOMEPROM"]);
            rgraCmssTab.CodigoEmpregador = Convert.ToInt32(dr["RTCODEMPR"]);            
            rgraCmssTab.NomeEmpregador = Convert.ToString(dr["RTNOMEEMPR"]);           
            rgraCmssTab.TipoProposta = Convert.ToInt32(dr["RTTPPROP"]);
            rgraCmssTab.CodigoTabela = Convert.ToString(dr["RTCODTAB"]);            
            rgraCmssTab.NomeTabela = Convert.ToString(dr["RTNOMETAB"]);            
            
            return rgraCmssTab;
        }

        

        #endregion
    }
}
