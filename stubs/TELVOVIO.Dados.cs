// Stand-in for the maker's TELVOVIO.Dados library (not this project's code): it calls the
// JD_SP_BPOCMSS_* procedures on MariaDB through MySqlConnector, as ../shared/db-design.md describes.
using System;
using System.Data;
using MySqlConnector;

namespace TELVOVIO.Dados
{
    public enum tpBaseConexao
    {
    }

    public interface IDALDados
    {
        int ExecuteCmd(string pProcedure, ref object[] pParametros);
        DataSet GetDataSet(string pProcedure, ref object[] pParametros);
        void BeginTrans();
        void Commit();
        void Rollback();
    }

    public interface IDispatcherBase
    {
        IDALDados DALDados { get; set; }
    }

    public static class FactoryDados
    {
        /// <summary>
        /// A conexão do link de dados vem da variável de ambiente NOME_CONNECTION (BPOCMSS_CONNECTION);
        /// sem ela, o banco local que db/start-db.sh cria.
        /// </summary>
        public static IDALDados CreateDALDados(string pNomeUDL)
        {
            return new DALDados(Environment.GetEnvironmentVariable(pNomeUDL + "_CONNECTION")
                ?? "Server=127.0.0.1;Port=3306;Database=bpocmss;User ID=bpocmss;Password=bpocmss");
        }

        public static IDALDados CreateDALDados(string pNomeUDL, string pCodInstalacao)
        {
            return CreateDALDados(pNomeUDL);
        }

        public static IDALDados CreateDALDados(string pNomeSistema, string pTipoDeRecuperacaoUsuarioSenhaBase, string pCodigoBackOffice, tpBaseConexao pTpBase)
        {
            return CreateDALDados(pNomeSistema);
        }
    }

    internal class DALDados : IDALDados
    {
        private readonly string stringConexao;
        private MySqlConnection conexao;
        private MySqlTransaction transacao;

        public DALDados(string pStringConexao)
        {
            stringConexao = pStringConexao;
        }

        /// <summary>
        /// Executa a procedure e devolve o seu status: o inteiro da última seleção de uma coluna, 0 se não houver.
        /// </summary>
        public int ExecuteCmd(string pProcedure, ref object[] pParametros)
        {
            int status = 0;
            Executar(pProcedure, pParametros, cmd =>
            {
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount > 0)
                            status = reader.FieldCount == 1 && reader.Read() ? Convert.ToInt32(reader.GetValue(0)) : 0;
                    } while (reader.NextResult());
                }
            });
            return status;
        }

        public DataSet GetDataSet(string pProcedure, ref object[] pParametros)
        {
            DataSet ds = new DataSet();
            Executar(pProcedure, pParametros, cmd => new MySqlDataAdapter(cmd).Fill(ds));
            return ds;
        }

        public void BeginTrans()
        {
            conexao = new MySqlConnection(stringConexao);
            conexao.Open();
            transacao = conexao.BeginTransaction();
        }

        public void Commit()
        {
            transacao.Commit();
            Fechar();
        }

        public void Rollback()
        {
            transacao?.Rollback();
            Fechar();
        }

        private void Fechar()
        {
            conexao?.Dispose();
            conexao = null;
            transacao = null;
        }

        /// <summary>
        /// Parâmetros derivados do servidor, valores ligados por posição, valores OUT copiados de volta.
        /// </summary>
        private void Executar(string pProcedure, object[] pParametros, Action<MySqlCommand> pAcao)
        {
            MySqlConnection con = conexao ?? new MySqlConnection(stringConexao);
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();
                using (MySqlCommand cmd = new MySqlCommand(pProcedure, con, transacao) { CommandType = CommandType.StoredProcedure })
                {
                    MySqlCommandBuilder.DeriveParameters(cmd);
                    for (int i = 0; i < cmd.Parameters.Count && i < pParametros.Length; i++)
                        cmd.Parameters[i].Value = pParametros[i] ?? DBNull.Value;

                    pAcao(cmd);

                    for (int i = 0; i < cmd.Parameters.Count && i < pParametros.Length; i++)
                        if (cmd.Parameters[i].Direction != ParameterDirection.Input)
                            pParametros[i] = cmd.Parameters[i].Value;
                }
            }
            finally
            {
                if (conexao == null)
                    con.Dispose();
            }
        }
    }
}
