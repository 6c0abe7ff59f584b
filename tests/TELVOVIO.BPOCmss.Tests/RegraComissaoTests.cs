/*
 * Checks commission rules and the per-party sub-rules built on them. RegraComissaoTests creates
 * rules through Cenario and checks the stored details and tables, the new version made when an
 * existing code is reused, and that a failed insert leaves nothing. It also checks the paged list
 * filtered by name prefix and validity, and the promoter query by date. RegraComissaoSubTests
 * saves a percentage and calculation kind for a substabelecido party against a rule. It then
 * checks the list that merges saved and unsaved rules and the per-field change log.
 */
using System;
using System.Linq;
using TELVOVIO.BPOCmss.BLL;
using TELVOVIO.BPOCmss.DML;
using Xunit;
using static TELVOVIO.BPOCmss.DML.TiposCmss;

namespace TELVOVIO.BPOCmss.Tests
{
    public class RegraComissaoTests
    {
        private readonly BoRegraComissao bo = new BoRegraComissao();

        [Fact]
        public void IncluiComProximoCodigoEConsultaDetalhesETabelas()
        {
            // A new back office keeps the existence checks free of rules made by other tests.
            int backOffice = Cenario.NovoBackOffice();
            RegraComissao regra = Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice, 5, "T1"),
                Cenario.Detalhe(TipoCalculoComissao.Flat_FaixaTaxa, 2.5, pPrazoIni: 12, pPrazoFim: 24, pFaixaIni: 1.1, pFaixaFim: 1.9),
                Cenario.Detalhe(TipoCalculoComissao.ValorFixo, 30, TipoValorRegraComissao.ValorFixo));

            // A new code starts at version 1, active, and the rule ends tomorrow.
            Assert.Equal((1, backOffice, true), (regra.Sequencial, regra.CodigoBackOffice, regra.Ativo));
            Assert.Equal(DateTime.Today.AddDays(1), regra.DataFim);
            RegraComissaoDetalhe faixa = regra.Detalhes[0];
            // With no value type or operation given, a detail is stored as Porcentagem and
            // Credito.
            Assert.Equal((TipoCalculoComissao.Flat_FaixaTaxa, 12, 24, 1.1, 1.9, 2.5, TipoValorRegraComissao.Porcentagem, TipoOperacaoComissao.Credito),
                (faixa.TipoCalculo, faixa.PrazoInicial, faixa.PrazoFinal, faixa.TaxaInicial, faixa.TaxaFinal, faixa.ValorRegraComissao, faixa.TipoValorRegraComissao, faixa.TipoOperacaoComissao));
            Assert.Equal(TipoValorRegraComissao.ValorFixo, regra.Detalhes[1].TipoValorRegraComissao);
            // For table code T1 the stored name is "Tabela T1".
            Assert.Equal((5, "T1", "Tabela T1"), (regra.Tabelas.Single().CodigoPromotora, regra.Tabelas.Single().CodigoTabela, regra.Tabelas.Single().NomeTabela));
            Assert.Contains(bo.ConsultarListaRegraComissao(), r => r.CodigoRegra == regra.CodigoRegra);
            Assert.True(bo.ExisteRegraComissaoBackOffice(backOffice));
            Assert.False(bo.ExisteRegraComissaoBackOffice(Cenario.NovoBackOffice()));
            // An unknown code returns null.
            Assert.Null(bo.ConsultarRegraComissao(-1));
        }

        [Fact]
        public void IncluirComCodigoExistenteCriaNovaVersaoAtiva()
        {
            int backOffice = Cenario.NovoBackOffice();
            RegraComissao v1 = Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice), Cenario.Detalhe(TipoCalculoComissao.Flat, 1));

            // Reusing v1's code with a new name and detail creates version 2 of the same rule.
            bo.IncluirRegraComissao(v1.CodigoRegra, backOffice, v1.NomeRegra + " v2", new RegraComissaoTabelas { Cenario.Tabela(backOffice) },
                new RegraComissaoDetalhes { Cenario.Detalhe(TipoCalculoComissao.Flat, 2) }, "teste", DateTime.Today, DateTime.Today);

            RegraComissao v2 = bo.ConsultarRegraComissao(v1.CodigoRegra);
            Assert.Equal((2, v1.NomeRegra + " v2", 2.0), (v2.Sequencial, v2.NomeRegra, v2.Detalhes.Single().ValorRegraComissao));
            // The list holds one entry per code, and a lookup by code returns the newest version.
            Assert.Single(bo.ConsultarListaRegraComissao(), r => r.CodigoRegra == v1.CodigoRegra);
        }

        [Fact]
        public void InclusaoQueFalhaNaoDeixaNada()
        {
            int backOffice = Cenario.NovoBackOffice();
            string nome = Cenario.Unico("Falha");
            // A 50-character table code makes the insert fail. The error comes back as a plain
            // Exception with a fixed message prefix.
            var ex = Assert.Throws<Exception>(() => bo.IncluirRegraComissao(0, backOffice, nome,
                new RegraComissaoTabelas { Cenario.Tabela(backOffice, 0, new string('x', 50)) },
                new RegraComissaoDetalhes(), "teste", DateTime.Today, DateTime.Today));

            Assert.StartsWith("Erro na inclusão do Regra de Comissão: ", ex.Message);
            // Neither the rule name nor the back office is found afterwards, so the rule and its
            // tables are saved together or not at all.
            Assert.Equal(0, bo.ConsultarRegraComissao_QtdListaPaginada(nome, 'T'));
            Assert.False(bo.ExisteRegraComissaoBackOffice(backOffice));
        }

        [Fact]
        public void ListaPaginadaPorNomeEVigencia()
        {
            int backOffice = Cenario.NovoBackOffice();
            string prefixo = Cenario.Unico("Vig");
            var tabelas = new RegraComissaoTabelas { Cenario.Tabela(backOffice) };
            // Three rules: one valid today only, one that ended yesterday, and one that starts
            // tomorrow.
            bo.IncluirRegraComissao(0, backOffice, prefixo + " B vigente", tabelas, new RegraComissaoDetalhes(), "teste", DateTime.Today, DateTime.Today);
            bo.IncluirRegraComissao(0, backOffice, prefixo + " A vencida", tabelas, new RegraComissaoDetalhes(), "teste", DateTime.Today.AddDays(-9), DateTime.Today.AddDays(-1));
            bo.IncluirRegraComissao(0, backOffice, prefixo + " C futura", tabelas, new RegraComissaoDetalhes(), "teste", DateTime.Today.AddDays(1), DateTime.Today.AddDays(9));

            Assert.Equal(3, bo.ConsultarRegraComissao_QtdListaPaginada(prefixo, 'T'));
            // 'T' counts all three rules and 'N' counts two of them. 'S' returns only the one
            // valid today.
            Assert.Equal(2, bo.ConsultarRegraComissao_QtdListaPaginada(prefixo, 'N'));
            Assert.Equal(prefixo + " B vigente", bo.ConsultarRegraComissao_ListaPaginada(prefixo, 'S', 0, 10).Single().NomeRegra);
            // The list is sorted by name (A, B, C), and the third argument skips rows. Skipping 2
            // leaves only "C futura".
            Assert.Equal(new[] { prefixo + " C futura" }, bo.ConsultarRegraComissao_ListaPaginada(prefixo, 'T', 2, 10).Select(r => r.NomeRegra));
        }

        [Fact]
        public void RegrasDaPromotoraVigentesNaData()
        {
            int backOffice = Cenario.NovoBackOffice();
            // Rules for promoter 77, promoter 0 and promoter 78, all on the same back office.
            RegraComissao daPromotora = Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice, 77), Cenario.Detalhe(TipoCalculoComissao.Flat, 1));
            RegraComissao qualquer = Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice, 0), Cenario.Detalhe(TipoCalculoComissao.Flat, 1));
            Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice, 78), Cenario.Detalhe(TipoCalculoComissao.Flat, 1));

            var linhas = bo.ConsultarRegrasComissaoPromotora(backOffice, 77, DateTime.Today).Tables[0].Rows.Cast<System.Data.DataRow>();
            // The query for 77 returns the 77 rule and the promoter-0 rule, in creation order, and
            // leaves out the 78 rule.
            Assert.Equal(new[] { daPromotora.CodigoRegra, qualquer.CodigoRegra }, linhas.Select(r => Convert.ToInt32(r["RCCODREGRA"])));
            // Five days ahead no rule is valid, because each one ends tomorrow.
            Assert.Empty(bo.ConsultarRegrasComissaoPromotora(backOffice, 77, DateTime.Today.AddDays(5)).Tables[0].Rows);
        }
    }

    public class RegraComissaoSubTests
    {
        private readonly BoRegraComissaoSub bo = new BoRegraComissaoSub();

        [Fact]
        public void ListaTodasAsRegrasComAsSalvasEAsNovas()
        {
            int backOffice = Cenario.NovoBackOffice();
            int comissionado = Cenario.NovoComissionado(pTipo: TipoComissionado.Substabelecido).CodigoComissionado;
            RegraComissao salva = Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice), Cenario.Detalhe(TipoCalculoComissao.Flat, 1));
            RegraComissao nova = Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice), Cenario.Detalhe(TipoCalculoComissao.Flat, 1));

            // Returns the id of the sub-rule row, which is also the key for its log.
            int id = bo.AtualizarOuInserir(comissionado, salva.CodigoRegra, backOffice, 2.5, "usuario", "C");

            // Lists every rule of the back office. Rules without a saved sub-rule come back with
            // id 0, percentage 0 and kind "P".
            RegraComissaoSubs lista = bo.Listar(comissionado, backOffice);
            RegraComissaoSub s = lista.Single(r => r.CodigoRegra == salva.CodigoRegra);
            // CodigoNomeRegra joins the code and name with "-".
            Assert.Equal((id, 2.5, "C", salva.CodigoRegra + "-" + salva.NomeRegra), (s.IdRegraSub, s.Percentual, s.RegraCalculo, s.CodigoNomeRegra));
            RegraComissaoSub n = lista.Single(r => r.CodigoRegra == nova.CodigoRegra);
            Assert.Equal((0, 0.0, "P"), (n.IdRegraSub, n.Percentual, n.RegraCalculo));

            var logs = new BoRegraComissaoSubLog().ListarLogs(id);
            // An insert logs two rows: REGRA from "" to the label for "C", then % from "0" to the
            // percentage in the current culture.
            Assert.Equal(new[] { ("REGRA", "", "2 - VALOR DA COMISSÃO"), ("%", "0", 2.5.ToString()) }, logs.Select(l => (l.Campo, l.Anterior, l.Novo)));
        }

        [Fact]
        public void AlteracaoDeUmCampoLogaSoEsseCampo()
        {
            int backOffice = Cenario.NovoBackOffice();
            int comissionado = Cenario.NovoComissionado(pTipo: TipoComissionado.Substabelecido).CodigoComissionado;
            int regra = Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice), Cenario.Detalhe(TipoCalculoComissao.Flat, 1)).CodigoRegra;
            int id = bo.AtualizarOuInserir(comissionado, regra, backOffice, 1, "usuario", "P");

            // The same party, rule and back office return the same id, so this call updates the
            // row. Only the kind changes, from P to C.
            Assert.Equal(id, bo.AtualizarOuInserir(comissionado, regra, backOffice, 1, "usuario", "C"));
            RegraComissaoSub salva = bo.Consultar(comissionado, regra, backOffice);
            Assert.Equal((1.0, "C"), (salva.Percentual, salva.RegraCalculo));

            var logs = new BoRegraComissaoSubLog().ListarLogs(id);
            // Rows 0 and 1 come from the insert. Row 2 is the REGRA change, and the unchanged
            // percentage adds no row.
            Assert.Equal(("REGRA", "1 - VALOR DA PROPOSTA", "2 - VALOR DA COMISSÃO"), (logs[2].Campo, logs[2].Anterior, logs[2].Novo));
            Assert.Equal(3, logs.Count);

            // The manual row is dated a minute ahead and is read back last, at index 3, after the
            // three automatic rows.
            new BoRegraComissaoSubLog().IncluirLog(id, DateTime.Now.AddMinutes(1), "manual", "OBS", "a", "b");
            RegraComissaoSubLog manual = new BoRegraComissaoSubLog().ListarLogs(id)[3];
            Assert.Equal(("OBS", "manual"), (manual.Campo, manual.Usuario));
        }
    }
}
