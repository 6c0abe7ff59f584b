/*
 * Wraps four stored procedures that add, change, list and look up back-office records. Enum
 * arguments are turned into the codes the procedures take, and result rows are turned back into
 * BackOfficeCmss objects. Writes go through AcessoTabelasCMSS.ExecutarRequisicao and reads through
 * ObterRegistros, each given an object array by ref. Both read methods pass every row to
 * PreencherDataSetBackOffice, so the list and the code-lookup procedures must return the columns
 * it reads.
 */
using System;
using TELVOVIO.BPOCmss.DML;
using TELVOVIO.Util;

namespace TELVOVIO.BPOCmss.DAL
{
    internal class DispatcherBackOffice : DispatcherBaseJD
    {
        /// <summary>
        /// Incluir BackOffice na tabela de usuario
        /// </summary>
        private const string PROC_BACKOFFICE_INCLUIR = "JD_SP_BPOCMSS_BACKOFFICE_INCLUIR";

        /// <summary>
        /// Alterar BackOffice na tabela de Usuario
        /// </summary>
        private const string PROC_BACKOFFICE_ALTERAR = "JD_SP_BPOCMSS_BACKOFFICE_ALTERAR";

        /// <summary>
        /// Retornar Lista de BackOffice
        /// </summary>
        private const string PROC_BACKOFFICE_LISTA = "JD_SP_BPOCMSS_BACKOFFICE_LISTA";

        /// <summary>
        /// Retornar informações de código BackOffice
        /// </summary>
        private const string PROC_BACKOFFICE_CONSULTA_CODIGO = "JD_SP_BPOCMSS_BACKOFFICE_CONSULTA_CODIGO";

        /// <summary>
        /// Inclui um BackOffice na tabela de Usuarios
        /// </summary>
        public void IncluirBackOffice(String pNomeBackOffice, TiposCmss.TipoBackOffice pTipoBackOffice)
        {
            // The type goes out as the string code from ConverterTipoBackOffice: Emprestimo
            // becomes "1", Cartao becomes "2", and NaoDefinido becomes an empty string rather than
            // a code.
            Object[] paramSql = new Object[] { pNomeBackOffice, TiposCmss.ConverterTipoBackOffice(pTipoBackOffice) };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_BACKOFFICE_INCLUIR, ref paramSql);
        }

        /// <summary>
        ///  Altera Back Office da Table de Usuários
        /// </summary>
        public void AlterarBackOffice(Int32 pCodigoBackOffice, String pNomeBackOffice, TiposCmss.TipoBackOffice pTipoBackOffice)
        {
            // The same values as the insert, with the back-office code placed in front.
            Object[] paramSql = new Object[] { pCodigoBackOffice, pNomeBackOffice, TiposCmss.ConverterTipoBackOffice(pTipoBackOffice) };

            AcessoTabelasCMSS.ExecutarRequisicao(PROC_BACKOFFICE_ALTERAR, ref paramSql);
        }

        /// <summary>
        /// Consulta um BackOffice
        /// </summary>
        public BackOfficeCmss ConsultarBackOffice(Int32 pCodigoBackOffice)
        {
            Object[] paramSql = new Object[] { pCodigoBackOffice };

            System.Data.DataSet dsRetorno = AcessoTabelasCMSS.ObterRegistros(PROC_BACKOFFICE_CONSULTA_CODIGO, ref paramSql);

            // Stays null when the procedure returns no table or no rows, so callers must check for
            // null. If several rows come back, each overwrites the previous one and the last row
            // wins.
            BackOfficeCmss backOffice = null;
            if (dsRetorno.Tables.Count > 0 && dsRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in dsRetorno.Tables[0].Rows)
                {
                    backOffice = PreencherDataSetBackOffice(row);
                }
            }

            return backOffice;
        }

        /// <summary>
        /// Consulta lista de retorno
        /// </summary>
        public BackOfficesCmss ConsultarListaBackOffice(TiposCmss.Status pStatus)
        {
            // Ativo is sent as "S", Inativo as "N", and NaoDefinido as an empty string.
            Object[] paramSql = new Object[] { TiposCmss.ConverterStatus(pStatus) };

            System.Data.DataSet dsRetorno = AcessoTabelasCMSS.ObterRegistros(PROC_BACKOFFICE_LISTA, ref paramSql);

            // Unlike the single lookup, an empty result gives an empty collection, never null.
            BackOfficesCmss listaBackOffices = new BackOfficesCmss();
            if (dsRetorno.Tables.Count > 0 && dsRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in dsRetorno.Tables[0].Rows)
                {
                    listaBackOffices.Add(PreencherDataSetBackOffice(row));
                }
            }

            return listaBackOffices;
        }
        private BackOfficeCmss PreencherDataSetBackOffice(System.Data.DataRow dr)
        {
            // Convert.ToString turns a DBNull column into an empty string, so a null BOTPSIST maps
            // to NaoDefinido and a null BOATIVO to false. Only an exact uppercase "S" counts as
            // active, so "s" reads as inactive. A DBNull BOCODBACK makes Convert.ToInt32 throw.
            return new BackOfficeCmss()
            {
                CodigoBackOffice = Convert.ToInt32(dr["BOCODBACK"]),
                NomeBackOffice = Convert.ToString(dr["BONOMEBACK"]),
                TipoBackOffice = TiposCmss.ConverterTipoBackOffice(Convert.ToString(dr["BOTPSIST"])),
                Ativo = Convert.ToString(dr["BOATIVO"]) == "S"
            };
        }


    }
}
