/*
 * Runs the stored procedures behind notas fiscais: each method packs its arguments into a
 * positional object array, passes it to AcessoTabelasCMSS (ObterRegistros for reads,
 * ExecutarRequisicao for writes) and, for reads, maps the rows of the first returned table to
 * NotaFiscal objects by column name. The array order must match the procedure's parameter order.
 * For insertion, the method reads the id back from the last array slot after the call, which
 * relies on the array being passed by ref.
 */
using TELVOVIO.BPOCmss.DML;
using System;
using System.Data;
using System.Linq;

namespace TELVOVIO.BPOCmss.DAL
{
    /// <summary>
    /// Classe que executa chamadas de SPs no banco de dados que envolvem todas as Notas Fiscais
    /// Dispatcher = classe que é o próprio executor das stored procedures
    /// </summary>
    internal class DispatcherNotaFiscal : DispatcherBaseJD
    {
        //define as constantes das stored procedures
        private const string PROC_NOTAFISCAL_LISTA = "JD_SP_BPOCMSS_NOTAFISCAL_LISTA";
        private const string PROC_NOTAFISCAL_INCLUIR = "JD_SP_BPOCMSS_NOTAFISCAL_INCLUIR";
        private const string PROC_NOTAFISCAL_ALTERAR = "JD_SP_BPOCMSS_NOTAFISCAL_ALTERAR";
        private const string PROC_NOTAFISCAL_EXCLUIR = "JD_SP_BPOCMSS_NOTAFISCAL_EXCLUIR";
        private const string PROC_NOTAFISCAL_SELECIONA = "JD_SP_BPOCMSS_NOTAFISCAL_SELECIONA";
        /// <summary>
        /// Used only by ExisteNumNota to fetch the notas that share a number for a comissionado.
        /// </summary>
        private const string PROC_NOTAFISCAL_CHECKNUM = "JD_SP_BPOCMSS_NOTAFISCAL_CHECKNUM";

        /// <summary>
        /// Consulta se o número de nota existe já no sistema
        /// </summary>
        /// <param name="pNfNunNota"></param>
        /// <param name="pCodCom"></param>
        /// <returns></returns>
        public bool ExisteNumNota(string pNfNunNota, int pCodCom, int pNFID)
        {
            // pNFID is not sent to the procedure; it filters the returned rows here instead.
            var parametros = new object[]
            {
                pNfNunNota,
                pCodCom
            };

            var ds = AcessoTabelasCMSS.ObterRegistros(PROC_NOTAFISCAL_CHECKNUM, ref parametros);

            bool retorno = false;

            // Returns true if any returned row belongs to a different nota. With rows NFID 5 and 9
            // and pNFID 5 the result is true, with only row 5 it is false, and with no rows it is
            // false. This way, saving a nota again under its own number is not counted as a
            // duplicate.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (pNFID != Convert.ToInt32(dr["NFID"]))
                {
                    retorno = true;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Consulta das notas fiscais
        /// </summary>
        /// <returns></returns>
        public NotasFiscais ConsultarNotasFiscais()
        {
            var parametros = new object[]
            {
            };

            // The list procedure takes no parameters, so an empty array is passed.
            var ds = AcessoTabelasCMSS.ObterRegistros(PROC_NOTAFISCAL_LISTA, ref parametros);

            var retorno = new NotasFiscais();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                retorno.Add(new NotaFiscal
                {
                    IdNota = Convert.ToInt32(dr["NFID"]),
                    NumNota = Convert.ToString(dr["NFNUNNOTA"]),
                    CodComissionado = Convert.ToInt32(dr["NFCODCOM"]),
                    NomeComissionado = Convert.ToString(dr["CMNOMECOM"]),
                    Status = TiposCmss.ConverterStatusTipoNotaFiscal(Convert.ToString(dr["NFSTATUS"])),
                    DataAgendamento = Convert.ToDateTime(dr["NFDTAGEND"]),
                    Valor = Convert.ToDouble(dr["NFVALOR"]),
                    TipoNota = TiposCmss.ConverterTipoNotaFiscal(Convert.ToString(dr["NFTPNOTA"])),
                    DataInclusao = Convert.ToDateTime(dr["NFDTLANC"]),
                    Usuario = Convert.ToString(dr["NFUSUARIO"]),
                    Obs = Convert.ToString(dr["NFOBS"]),
                    ArquivoNota = Convert.ToString(dr["NFFILE"])
                });
            }
            return retorno;
        }

        public NotaFiscal SelecionaNotasFiscal(int pNFId)
        {
            var parametros = new object[]
            {
                pNFId
            };

            var ds = AcessoTabelasCMSS.ObterRegistros(PROC_NOTAFISCAL_SELECIONA, ref parametros);

            // Uses the same row mapping as ConsultarNotasFiscais, collected into a list so that
            // FirstOrDefault can pick the result.
            var retorno = new NotasFiscais();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                retorno.Add(new NotaFiscal
                {
                    IdNota = Convert.ToInt32(dr["NFID"]),
                    NumNota = Convert.ToString(dr["NFNUNNOTA"]),
                    CodComissionado = Convert.ToInt32(dr["NFCODCOM"]),
                    NomeComissionado = Convert.ToString(dr["CMNOMECOM"]),
                    Status = TiposCmss.ConverterStatusTipoNotaFiscal(Convert.ToString(dr["NFSTATUS"])),
                    DataAgendamento = Convert.ToDateTime(dr["NFDTAGEND"]),
                    Valor = Convert.ToDouble(dr["NFVALOR"]),
                    TipoNota = TiposCmss.ConverterTipoNotaFiscal(Convert.ToString(dr["NFTPNOTA"])),
                    DataInclusao = Convert.ToDateTime(dr["NFDTLANC"]),
                    Usuario = Convert.ToString(dr["NFUSUARIO"]),
                    Obs = Convert.ToString(dr["NFOBS"]),
                    ArquivoNota = Convert.ToString(dr["NFFILE"])
                });
            }
            // Returns the first row's nota, or null when the id matched nothing.
            return retorno.FirstOrDefault();
        }

        /// <summary>
        /// ExecutarInclusao insere uma nova Nota Fiscal no sistema
        /// </summary>
        /// <param name="pCodComissionado"></param>
        /// <returns></returns>
        public int IncluirNotaFiscal(string pNumNota, int pCodComissionado, TiposCmss.TipoStatusNotaFiscal pStatus, DateTime pDataAgendamento, double pValor, TiposCmss.TipoNotaFiscal pTipoNota, string pObs, string pFile, string pLoginUsuario)
        {
            // Status and type go through TiposCmss to the codes stored in the table, and
            // DateTime.Now becomes the inclusion date. The trailing 0 is the slot the new id is
            // read from.
            var parametros = new object[]
            {
                pNumNota,
                pCodComissionado,
                TiposCmss.ConverterTipoStatusNotaFiscal(pStatus),
                pDataAgendamento,
                pValor,
                TiposCmss.ConverterTipoNotaFiscal(pTipoNota),
                pObs,
                pFile,
                DateTime.Now,
                pLoginUsuario,
                0
            };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_NOTAFISCAL_INCLUIR, ref parametros);

            // The last element is read after the ref call, so this slot must stay last in the
            // array.
            return Convert.ToInt32(parametros[parametros.Length - 1]);

        }

        /// <summary>
        /// ExecutarAlteracao altera um registro da Nota Fiscal
        /// </summary>
        /// <param name="pCid"></param>
        /// <param name="pCodComissionado"></param>
        /// <returns></returns>
        public int AlterarNotaFiscal(int pCid, string pNumNota, int pCodComissionado, TiposCmss.TipoStatusNotaFiscal pStatus, DateTime pDataAgendamento, double pValor, TiposCmss.TipoNotaFiscal pTipoNota, string pObs, string pFile, string pLoginUsuario)
        {
            // Unlike insertion, this array has no inclusion date and no trailing id slot, so
            // DataInclusao is not changed here.
            var parametros = new object[]
            {
                pCid,
                pNumNota,
                pCodComissionado,
                TiposCmss.ConverterTipoStatusNotaFiscal(pStatus),
                pDataAgendamento,
                pValor,
                TiposCmss.ConverterTipoNotaFiscal(pTipoNota),
                pObs,
                pFile,
                pLoginUsuario
            };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_NOTAFISCAL_ALTERAR, ref parametros);

            // Always returns 0; only an exception from the call signals failure.
            return 0;
        }

        /// <summary>
        /// ExecutarExclusao exclui uma Nota Fiscal do sistema
        /// </summary>
        /// <param name="pCid"></param>
        public int ExcluirNotaFiscal(int pCid, string pLoginUsuario)
        {
            // Only the id reaches the delete procedure.
            var parametros = new object[]
            {
                pCid
            };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_NOTAFISCAL_EXCLUIR, ref parametros);

            // Always returns 0, as in AlterarNotaFiscal.
            return 0;
        }
    }
}
