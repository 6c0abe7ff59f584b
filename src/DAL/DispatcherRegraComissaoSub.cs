using TELVOVIO.BPOCmss.DML;
using System;
using System.Data;
using System.Linq;

namespace TELVOVIO.BPOCmss.DAL
{
    /// <summary>
    /// Classe que executa chamadas de SPs no banco de dados que envolvem todas as Regras de Comissão Sub (cópia)
    /// Dispatcher = classe que é o próprio executor das stored procedures
    /// </summary>
    internal class DispatcherRegraComissaoSub : DispatcherBaseJD
    {
        //define as constantes das stored procedures
        private const string PROC_REGRACOMISSAO_SUB_LISTA = "JD_SP_BPOCMSS_REGRACOMISSAO_SUB_LISTA_V2";
        private const string PROC_REGRACOMISSAO_SUB_ATUALIZAR = "JD_SP_BPOCMSS_REGRACOMISSAO_SUB_ATUALIZAR";
        private const string PROC_REGRACOMISSAO_SUB_CONSULTAR = "JD_SP_BPOCMSS_REGRACOMISSAO_SUB_CONSULTAR";


        /// <summary>
        /// Consulta todas as regras de comissão Sub (separadas pelo código de backoffice, código do comissionado e o nome da regra) 
        /// </summary>
        /// <returns></returns>
        public RegraComissaoSubs Listar(int pCodCom, int pCodBack)
        {
            // These are the saved sub-rules for the commissioned and backoffice. Only their stored
            // values are kept, and the names come from the full rule list below.
            var parametros = new object[]
            {
                pCodCom,
                pCodBack
            };

            var ds = AcessoTabelasCMSS.ObterRegistros(PROC_REGRACOMISSAO_SUB_LISTA, ref parametros);

            RegraComissaoSubs retorno = new RegraComissaoSubs();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // NomeRegra stays empty here. It is filled in only in retornoCompleto.
                retorno.Add(new RegraComissaoSub
                {
                    IdRegraSub = Convert.ToInt32(dr["RSID"]),
                    CodigoComissionado = Convert.ToInt32(dr["RSCODCOM"]),
                    CodigoBack = Convert.ToInt32(dr["RSCODBACK"]),
                    NomeRegra = "",
                    CodigoRegra = Convert.ToInt32(dr["RSCODREGRA"]),
                    Percentual = Convert.ToDouble(dr["RSPERC"]),
                    DataCadastro = Convert.ToDateTime(dr["RSDTCAD"]),
                    Usuario = Convert.ToString(dr["RSUSUARIO"]),
                    RegraCalculo = Convert.ToString(dr["RSREGCALC"])
                });
            }

            //Caso não exista uma regra ativa para um comissionado, Cria uma nova que é pega pelo Select list de regra de comissão
            //Execução da chamada da SP para consulta de todas as regras de comissão
            RegraComissaoSubs retornoCompleto = new RegraComissaoSubs();
            var parametrosRegras = new object[] { };
            // This is the same list procedure DispatcherRegraComissao uses as
            // PROC_REGRACOMISSAO_LISTA, written as a literal, so renaming one means renaming the
            // other. The result has exactly one entry per rule in that list, in its order. Saved
            // sub-rules whose rule code is not in the list are dropped.
            foreach (DataRow dr in AcessoTabelasCMSS.ObterRegistros("JD_SP_BPOCMSS_REGRACOMISSAO_LISTA", ref parametrosRegras).Tables[0].Rows)
            {
                int codigoRegra = Convert.ToInt32(dr["RCCODREGRA"]);
                // A match needs both the rule code and pCodBack. If there are duplicates, the
                // first saved row wins.
                RegraComissaoSub item = retorno.FirstOrDefault(rs => rs.CodigoRegra == codigoRegra && rs.CodigoBack == pCodBack);

                if (item != null)
                {
                    // CodigoNomeRegra joins code and name. For example, rule 12 named "Base" gives
                    // "12-Base".
                    retornoCompleto.Add(new RegraComissaoSub
                    {
                        IdRegraSub = item.IdRegraSub,
                        CodigoComissionado = item.CodigoComissionado,
                        CodigoBack = item.CodigoBack,
                        NomeRegra = Convert.ToString(dr["RCNOMEREGRA"]),
                        CodigoRegra = codigoRegra,
                        CodigoNomeRegra = String.Format("{0}-{1}", codigoRegra, Convert.ToString(dr["RCNOMEREGRA"])),
                        Percentual = item.Percentual,
                        DataCadastro = item.DataCadastro,
                        Usuario = item.Usuario,
                        RegraCalculo = item.RegraCalculo
                    });
                }
                else
                {
                    // A rule with no saved sub-rule gets a placeholder with IdRegraSub 0,
                    // Percentual 0, RegraCalculo "P" and the current time, so every rule can still
                    // be listed and edited.
                    retornoCompleto.Add(new RegraComissaoSub
                    {
                        IdRegraSub = 0,
                        CodigoComissionado = pCodCom,
                        CodigoBack = pCodBack,
                        NomeRegra = Convert.ToString(dr["RCNOMEREGRA"]),
                        CodigoRegra = codigoRegra,
                        CodigoNomeRegra = String.Format("{0}-{1}", codigoRegra, Convert.ToString(dr["RCNOMEREGRA"])),
                        Percentual = 0,
                        DataCadastro = DateTime.Now,
                        Usuario = "",
                        RegraCalculo = "P"
                    });
                }
            }

            return retornoCompleto;
        }

        /// <summary>
        /// Inclui ou atualiza um registro na tabela das regras de substituição (cópia).
        /// </summary>
        /// <param name="pCodigoComissionado"></param>
        /// <param name="pCodigoRegra"></param>
        /// <param name="pCodigoBack"></param>
        /// <param name="pPercentual"></param>
        /// <returns></returns>
        public int AtualizarOuInserir(int pCodigoComissionado, int pCodigoRegra, int pCodigoBack, double pPercentual, string pUsuarioLogado, string pRegraCalculo)
        {
            // The trailing 0 is the slot read back after the call. The procedure decides whether
            // to update or insert.
            var parametros = new object[]
            {
                pCodigoComissionado,
                pCodigoRegra,
                pCodigoBack,
                pPercentual,
                DateTime.Now,
                pUsuarioLogado,
                pRegraCalculo,
                0
            };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_REGRACOMISSAO_SUB_ATUALIZAR, ref parametros);
            return Convert.ToInt32(parametros[parametros.Length - 1]);

        }


        /// <summary>
        /// Consulta as Regras de Comissão do comissionado e regra  passado como parâmetro
        /// </summary>
        /// <returns></returns>
        public RegraComissaoSub Consultar(int pCodigoComissionado, int pCodigoRegra, int pCodigoBack)
        {
            var parametros = new object[]
            {
                pCodigoComissionado,
                pCodigoRegra,
                pCodigoBack
            };

            var ds = AcessoTabelasCMSS.ObterRegistros(PROC_REGRACOMISSAO_SUB_CONSULTAR, ref parametros);

            // This starts as an empty instance, so the method never returns null. When several
            // rows come back, the last one wins.
            RegraComissaoSub itemRetorno = new RegraComissaoSub();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                itemRetorno = new RegraComissaoSub
                {
                    IdRegraSub = Convert.ToInt32(dr["RSID"]),
                    CodigoComissionado = Convert.ToInt32(dr["RSCODCOM"]),
                    CodigoBack = Convert.ToInt32(dr["RSCODBACK"]),
                    NomeRegra = "",
                    CodigoRegra = Convert.ToInt32(dr["RSCODREGRA"]),
                    Percentual = Convert.ToDouble(dr["RSPERC"]),
                    DataCadastro = Convert.ToDateTime(dr["RSDTCAD"]),
                    Usuario = Convert.ToString(dr["RSUSUARIO"]),
                    RegraCalculo = Convert.ToString(dr["RSREGCALC"])
                };
            }

            return itemRetorno;
        }

    }
}
