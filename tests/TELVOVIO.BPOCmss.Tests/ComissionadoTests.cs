/*
 * Runs BoComissionado against the database. It includes a comissionado with promotoras and reads
 * every field back, and checks that a failed inclusion leaves nothing behind. It alters data so
 * that the promotora list is replaced, changes status and lists by status, and pages and counts
 * with filters. It also checks the lookups by promotora and by back office type and the CSV
 * export. FuncionalidadesTests rewrites the installation's Sigla in the config file and checks
 * that each Funcionalidades flag follows it, restoring the value at the end.
 */
using System;
using System.Configuration;
using System.Linq;
using TELVOVIO.BPOCmss.BLL;
using TELVOVIO.BPOCmss.DML;
using TELVOVIO.Modulos.DML;
using Xunit;

namespace TELVOVIO.BPOCmss.Tests
{
    public class ComissionadoTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so bo is never shared between tests.
        /// </summary>
        private readonly BoComissionado bo = new BoComissionado();

        [Fact]
        public void IncluiComPromotorasEConsultaTodosOsCampos()
        {
            int backOffice = Cenario.NovoBackOffice();
            string nome = Cenario.Unico("Incluir");
            bo.IncluirComissionado(nome, "11.222.333/0001-44", "237", "1234", "98765", "X", 1.5, 2.25, TiposCmss.TipoComissionado.Substabelecido,
                7, "usuario", Cenario.Promotoras(backOffice, 10, 20), TiposCmss.TipoChavePix.CNPJ, TipoContaBancaria.POUPANCA, true, "observação",
                TiposCmss.TipoFechamentoComissao.PorOperacao);
            // The generated code is found through the unique name, with filters Nenhum and
            // NaoDefinido that exclude no type and no status.
            int codigo = bo.ConsultarComissionado_ListaPaginada(nome, "", TiposCmss.TipoComissionado.Nenhum, TiposCmss.Status.NaoDefinido, 0, 10).Single().CodigoComissionado;

            Comissionado c = bo.ConsultarComissionado(codigo);
            Assert.Equal(("11.222.333/0001-44", "237", "1234", "98765", "X"), (c.CNPJ, c.NumeroBanco, c.NumeroAgencia, c.NumeroConta, c.NumeroContaDV));
            Assert.Equal((1.5, 2.25), (c.TaxaIR, c.TaxaISS));
            Assert.Equal((TiposCmss.TipoComissionado.Substabelecido, 7), (c.TipoComissionado, c.CodigoComissionadoMaster));
            Assert.Equal((TiposCmss.TipoChavePix.CNPJ, TipoContaBancaria.POUPANCA), (c.TipoChavePix, c.TipoContaBancaria));
            Assert.Equal((true, "observação", TiposCmss.TipoFechamentoComissao.PorOperacao, true), (c.BloqueiaPagamento, c.Observacoes, c.TipoFechamento, c.Ativo));
            // Only the day is compared because DataCadastro also holds the time of inclusion.
            Assert.Equal(DateTime.Today, c.DataCadastro.Date);
            // The comparison is ordered, so promotoras must come back as 10 then 20.
            Assert.Equal(new[] { 10, 20 }, bo.ConsultarPromotorasComissionado(codigo).Select(p => p.CodigoPromotora));
            Assert.Equal("Promotora 20", bo.ConsultarPromotorasComissionado(codigo)[1].NomePromotora);
            Assert.Null(bo.ConsultarComissionado(-1));
        }

        [Fact]
        public void InclusaoQueFalhaNaoDeixaNada()
        {
            string nome = Cenario.Unico("Falha");
            // Back office -1 on the promotora makes the inclusion fail. NovoComissionado's lookup
            // is never reached because the exception comes first.
            var ex = Assert.Throws<Exception>(() => Cenario.NovoComissionado(nome, Cenario.Promotoras(-1, 1)));
            Assert.StartsWith("Erro na inclusão do Comissionado: ", ex.Message);
            // A count of zero shows that the comissionado row itself was not kept when the
            // promotora part failed.
            Assert.Equal(0, bo.ConsultarComissionado_QdeListaPaginada(nome, "", TiposCmss.TipoComissionado.Nenhum, TiposCmss.Status.NaoDefinido));
        }

        [Fact]
        public void AlteraDadosESubstituiPromotoras()
        {
            int backOffice = Cenario.NovoBackOffice();
            Comissionado c = Cenario.NovoComissionado(pPromotoras: Cenario.Promotoras(backOffice, 1, 2));

            // A new list holding only promotora 3 is passed, together with NENHUM and NaoDefinido,
            // to show that "no value" enums are accepted and stored.
            bo.AlterarComissionado(c.CodigoComissionado, c.NomeComissionado + " novo", "99", "001", "2", "3", "4", 3, 4,
                TiposCmss.TipoComissionado.Master, 0, "outro", Cenario.Promotoras(backOffice, 3), TiposCmss.TipoChavePix.NaoDefinido,
                TipoContaBancaria.NENHUM, false, "nova obs", TiposCmss.TipoFechamentoComissao.NaoDefinido);

            Comissionado alterado = bo.ConsultarComissionado(c.CodigoComissionado);
            Assert.Equal((c.NomeComissionado + " novo", "99", "001", 3.0, TipoContaBancaria.NENHUM, "nova obs"),
                (alterado.NomeComissionado, alterado.CNPJ, alterado.NumeroBanco, alterado.TaxaIR, alterado.TipoContaBancaria, alterado.Observacoes));
            Assert.Equal(TiposCmss.TipoFechamentoComissao.NaoDefinido, alterado.TipoFechamento);
            // Single proves that promotoras 1 and 2 were replaced, not added to.
            Assert.Equal(3, bo.ConsultarPromotorasComissionado(c.CodigoComissionado).Single().CodigoPromotora);
        }

        [Fact]
        public void AlteraStatusEListaPorStatus()
        {
            Comissionado c = Cenario.NovoComissionado();
            bo.AlterarStatus(c.CodigoComissionado, false);

            Assert.False(bo.ConsultarComissionado(c.CodigoComissionado).Ativo);
            Assert.Contains(bo.ConsultarListaComissionado(TiposCmss.Status.Inativo), x => x.CodigoComissionado == c.CodigoComissionado);
            Assert.DoesNotContain(bo.ConsultarListaComissionado(TiposCmss.Status.Ativo), x => x.CodigoComissionado == c.CodigoComissionado);
            // NaoDefinido lists comissionados of every status, including the inactive one.
            Assert.Contains(bo.ConsultarListaComissionado(TiposCmss.Status.NaoDefinido), x => x.CodigoComissionado == c.CodigoComissionado);
        }

        [Fact]
        public void ListaPaginadaEQuantidadeComFiltros()
        {
            string prefixo = Cenario.Unico("Pag");
            // Fourteen Guid characters give a CNPJ filter value that no other comissionado has.
            string cnpj = Guid.NewGuid().ToString("N").Substring(0, 14);
            Cenario.NovoComissionado(prefixo + " C", pTipo: TiposCmss.TipoComissionado.Master);
            Cenario.NovoComissionado(prefixo + " A", pTipo: TiposCmss.TipoComissionado.Substabelecido, pCNPJ: cnpj);
            int inativo = Cenario.NovoComissionado(prefixo + " B", pTipo: TiposCmss.TipoComissionado.Master).CodigoComissionado;
            bo.AlterarStatus(inativo, false);
            var todos = TiposCmss.Status.NaoDefinido;

            // All three names begin with the prefix, so a name filter built from it finds each of
            // them, active or not.
            Assert.Equal(3, bo.ConsultarComissionado_QdeListaPaginada(prefixo, "", TiposCmss.TipoComissionado.Nenhum, todos));
            // With 1 and 5 the test expects B and C: the name-ordered list with its first row, A,
            // skipped. So 1 works as a count of rows to skip, not as a page number.
            Assert.Equal(new[] { prefixo + " B", prefixo + " C" },
                bo.ConsultarComissionado_ListaPaginada(prefixo, "", TiposCmss.TipoComissionado.Nenhum, todos, 1, 5).Select(c => c.NomeComissionado));
            Assert.Equal(2, bo.ConsultarComissionado_QdeListaPaginada(prefixo, "", TiposCmss.TipoComissionado.Master, todos));
            // Of the two Masters, B was made inactive, which leaves C alone under Ativo.
            Assert.Equal(1, bo.ConsultarComissionado_QdeListaPaginada(prefixo, "", TiposCmss.TipoComissionado.Master, TiposCmss.Status.Ativo));
            // An empty name with the CNPJ alone finds the Substabelecido A.
            Assert.Equal(prefixo + " A", bo.ConsultarComissionado_ListaPaginada("", cnpj, TiposCmss.TipoComissionado.Nenhum, todos, 0, 5).Single().NomeComissionado);
        }

        [Fact]
        public void ComissionadosDaPromotoraPorBackOfficeEPorTipo()
        {
            int emprestimo = Cenario.NovoBackOffice(TiposCmss.TipoBackOffice.Emprestimo);
            int cartao = Cenario.NovoBackOffice(TiposCmss.TipoBackOffice.Cartao);
            // A code of at least 100000 keeps the promotora clear of the small codes (1, 2, 3, 10,
            // 20) that other tests link.
            int promotora = new Random().Next(100000, int.MaxValue);
            Comissionado c = Cenario.NovoComissionado(pPromotoras: Cenario.Promotoras(emprestimo, promotora));

            Assert.Equal(c.CodigoComissionado, bo.ConsultarComissionadoPromotora(emprestimo, promotora).Single().CodigoComissionado);
            // The link exists only under the Emprestimo back office, so the Cartao one finds
            // nothing. The same holds when the lookup is by back office type.
            Assert.Empty(bo.ConsultarComissionadoPromotora(cartao, promotora));
            Assert.Equal(c.CodigoComissionado, bo.ConsultarListaComissionadoPromotora(TiposCmss.TipoBackOffice.Emprestimo, promotora).Single().CodigoComissionado);
            Assert.Empty(bo.ConsultarListaComissionadoPromotora(TiposCmss.TipoBackOffice.Cartao, promotora));
            Assert.True(bo.ExisteComissionadoBackOffice(emprestimo));
            Assert.False(bo.ExisteComissionadoBackOffice(cartao));

            bo.AlterarStatus(c.CodigoComissionado, false);
            // Once deactivated, the comissionado no longer appears in the promotora lookup.
            Assert.Empty(bo.ConsultarComissionadoPromotora(emprestimo, promotora));
        }

        [Fact]
        public void ExportaCSVUmaLinhaPorComissionado()
        {
            Comissionado c = Cenario.NovoComissionado();
            // The export has one table, with columns named Código, Nome, Tipo and Status. Type and
            // status come as text.
            var tabela = bo.GetDataSetToCSV("teste").Tables[0];
            // The Guid name holds no quote, so the filter expression parses; Assert.Single fails
            // if the export gives the comissionado more than one row.
            var linha = Assert.Single(tabela.Select("Nome = '" + c.NomeComissionado + "'"));
            Assert.Equal((c.CodigoComissionado, "Master", "Ativo"), (Convert.ToInt32(linha["Código"]), linha["Tipo"], linha["Status"]));
        }
    }

    /// <summary>
    /// The class shares the Comissoes collection, so xUnit runs it sequentially with ComissaoTests
    /// and ComissionadoTests rather than while those use the configuration it rewrites.
    /// </summary>
    [Collection("Comissoes")]
    public class FuncionalidadesTests
    {
        /// <summary>
        /// The appSettings value is written to the executable's config file. RefreshSection drops
        /// the cached section so that the next AppSettings read returns the new value. The Sigla
        /// key must already exist, or the indexer gives null and setting Value throws.
        /// </summary>
        internal static void DefinirSigla(string pSigla)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["Sigla"].Value = pSigla;
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
        }

        [Fact]
        public void SeguemASiglaDaInstalacao()
        {
            try
            {
                // These first checks rely on the config file holding the Sigla that the finally
                // block writes back, TESTES, for which every flag checked here is expected to be
                // on.
                Assert.True(Funcionalidades.MiddlewareUrlPermitida());
                Assert.True(Funcionalidades.ControlePagamentoComissao && Funcionalidades.PagamentoComissaoQI && Funcionalidades.PossuiTipoFechamentoPorOperacao);

                // CYRENOR turns on the payment screen and payment control but not QI payment or
                // closing per operation.
                DefinirSigla("CYRENOR");
                Assert.Equal((true, true, false, false), (Funcionalidades.ExibeTelaPagamentoComissao, Funcionalidades.ControlePagamentoComissao,
                    Funcionalidades.PagamentoComissaoQI, Funcionalidades.PossuiTipoFechamentoPorOperacao));
                // SOLDATO turns on the screen and QI payment but not payment control or closing
                // per operation.
                DefinirSigla("SOLDATO");
                Assert.Equal((true, false, true, false), (Funcionalidades.ExibeTelaPagamentoComissao, Funcionalidades.ControlePagamentoComissao,
                    Funcionalidades.PagamentoComissaoQI, Funcionalidades.PossuiTipoFechamentoPorOperacao));
                // A Sigla that names no client fails the enum parse in Sigla.Any, so no client
                // matches and both flags are expected off.
                DefinirSigla("OUTRO");
                Assert.False(Funcionalidades.ExibeTelaPagamentoComissao || Funcionalidades.PossuiTipoFechamentoPorOperacao);
            }
            finally
            {
                // The value is restored even when an assertion fails, so later tests and later
                // runs start from TESTES.
                DefinirSigla("TESTES");
            }
        }
    }
}
