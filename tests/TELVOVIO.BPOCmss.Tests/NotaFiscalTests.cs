/*
 * Checks the fiscal-note business object against real storage and the audit log it writes. Each
 * NotaFiscalTests test creates a note through NovaNota, then checks listing, the duplicate-number
 * check, update or delete, and the log rows each step leaves, read back in the order they were
 * written. RelatoriosTests builds a back office, a rule, a commissioned party and a posting
 * through Cenario. It then reads the commission and rule reports as DataSets.
 */
using System;
using System.Data;
using System.Linq;
using TELVOVIO.BPOCmss.BLL;
using TELVOVIO.BPOCmss.DML;
using Xunit;
using static TELVOVIO.BPOCmss.DML.TiposCmss;

namespace TELVOVIO.BPOCmss.Tests
{
    public class NotaFiscalTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// business object and a newly created commissioned party.
        /// </summary>
        private readonly BoNotaFiscal bo = new BoNotaFiscal();
        private readonly Comissionado comissionado = Cenario.NovoComissionado();

        private NotaFiscal NovaNota(string pNumero)
        {
            bo.IncluirNota(pNumero, comissionado.CodigoComissionado, TipoStatusNotaFiscal.Pendente, 10.5, DateTime.Today, TipoNotaFiscal.Pagar,
                "obs", "nota.pdf", "usuario", "10.0.0.1");
            return bo.ListarNotas().Single(n => n.NumNota == pNumero && n.CodComissionado == comissionado.CodigoComissionado);
        }

        [Fact]
        public void IncluiListaEChecaONumero()
        {
            NotaFiscal nota = NovaNota("NF1");

            // Comparing tuples checks every field in one assertion and shows both sides when any
            // field differs.
            Assert.Equal((comissionado.NomeComissionado, TipoStatusNotaFiscal.Pendente, 10.5, TipoNotaFiscal.Pagar, "nota.pdf", "usuario"),
                (nota.NomeComissionado, nota.Status, nota.Valor, nota.TipoNota, nota.ArquivoNota, nota.Usuario));
            // Creating a note writes exactly one log row, with field "REGISTRO" and an empty
            // previous value.
            NotaFiscalLog log = new BoNotaFiscalLog().ListarLogs(nota.IdNota).Single();
            Assert.Equal(("REGISTRO", "", "CRIOU REGISTRO", "10.0.0.1", "usuario"), (log.Campo, log.Anterior, log.Novo, log.Ip, log.Usuario));
            // With 0 as the excluded id, the new note counts as a duplicate. Passing its own
            // IdNota leaves it out, so a note being edited can keep its number.
            Assert.True(bo.ChecarNotaExisteNumNota("NF1", comissionado.CodigoComissionado, 0));
            Assert.False(bo.ChecarNotaExisteNumNota("NF1", comissionado.CodigoComissionado, nota.IdNota));
            Assert.False(bo.ChecarNotaExisteNumNota("NF2", comissionado.CodigoComissionado, 0));
        }

        [Fact]
        public void AtualizaELogaCadaCampoAlterado()
        {
            NotaFiscal nota = NovaNota("NF1");

            // Only Status (Pendente to Paga), Valor (10.5 to 20) and the user change here. Number,
            // date, type, observation and file stay the same.
            bo.AtualizarNota(nota.IdNota, "NF1", comissionado.CodigoComissionado, comissionado.NomeComissionado, TipoStatusNotaFiscal.Paga, 20,
                DateTime.Today, TipoNotaFiscal.Pagar, "obs", "nota.pdf", "outro", "10.0.0.2");

            NotaFiscal alterada = bo.ListarNotas().Single(n => n.IdNota == nota.IdNota);
            Assert.Equal((TipoStatusNotaFiscal.Paga, 20.0, "outro"), (alterada.Status, alterada.Valor, alterada.Usuario));
            // Skip(1) drops the creation row. Exactly two rows must follow, VALOR before STATUS,
            // so unchanged fields get no row and neither does the new user. 10.5.ToString() uses
            // the current culture, so the expected text has the same decimal separator the log
            // writes.
            Assert.Equal(new[] { ("VALOR", 10.5.ToString(), "20"), ("STATUS", "Pendente", "Paga") },
                new BoNotaFiscalLog().ListarLogs(nota.IdNota).Skip(1).Select(l => (l.Campo, l.Anterior, l.Novo)));
        }

        [Fact]
        public void ExcluiEGuardaOLog()
        {
            NotaFiscal nota = NovaNota("NF1");
            // A manual log row with new value "b" falls between the creation row and the deletion
            // row.
            new BoNotaFiscalLog().IncluirLog(nota.IdNota, DateTime.Now, "10.0.0.3", "usuario", "OBS", "a", "b");

            bo.ExcluirNota(nota.IdNota, "10.0.0.4", "usuario");
            // This update targets the deleted id. The assertions below show the note stays out of
            // the listing and no fourth log row appears.
            bo.AtualizarNota(nota.IdNota, "NF2", comissionado.CodigoComissionado, comissionado.NomeComissionado, TipoStatusNotaFiscal.Paga, 20,
                DateTime.Today, TipoNotaFiscal.Pagar, "obs", "nota.pdf", "usuario", "10.0.0.4");

            Assert.DoesNotContain(bo.ListarNotas(), n => n.IdNota == nota.IdNota);
            Assert.Equal(new[] { "CRIOU REGISTRO", "b", "APAGOU O  REGISTRO" }, new BoNotaFiscalLog().ListarLogs(nota.IdNota).Select(l => l.Novo));
        }
    }

    /// <summary>
    /// xUnit runs classes that share this collection one after another, so this class never runs
    /// alongside PagamentoTests, which also posts and closes commissions.
    /// </summary>
    [Collection("Comissoes")]
    public class RelatoriosTests
    {
        [Fact]
        public void RelatoriosDeComissoesEDeRegras()
        {
            int backOffice = Cenario.NovoBackOffice();
            // The rule has two details: Flat 2 with the default value type and ValorFixo 7. The
            // rule report further down shows them as "%" and "Valor".
            RegraComissao regra = Cenario.NovaRegra(backOffice, Cenario.Tabela(backOffice), Cenario.Detalhe(TipoCalculoComissao.Flat, 2),
                Cenario.Detalhe(TipoCalculoComissao.ValorFixo, 7, TipoValorRegraComissao.ValorFixo));
            Comissionado comissionado = Cenario.NovoComissionado();
            DateTime calculo = Cenario.ProximoFechamento();
            Cenario.Lancar(comissionado.CodigoComissionado, 12, calculo, backOffice, "CT9");

            // Report "C" returns the single posting of 12 on contract CT9 as a decimal. Report "F"
            // returns no rows, because nothing was closed in this test.
            DataRow linha = new BoRelatorios().ConsultarRelatorioDeComissoes("C", calculo, calculo, comissionado.CodigoComissionado).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal((comissionado.NomeComissionado, "CT9", 12m), (linha["Comissionado"], linha["Contrato"], linha["Valor"]));
            Assert.Empty(new BoRelatorios().ConsultarRelatorioDeComissoes("F", calculo, calculo, comissionado.CodigoComissionado).Tables[0].Rows);

            var regras = new BoRelatorios().ConsultarRelatorioDeRegras(DateTime.Today).Tables[0].Select("Regra = '" + regra.NomeRegra + "'");
            Assert.Equal(new[] { "%", "Valor" }, regras.Select(r => r["Tipo de Valor"]));
            // Five days ahead the rule no longer appears. Its end date is tomorrow, as
            // RegraComissaoTests also asserts.
            Assert.Empty(new BoRelatorios().ConsultarRelatorioDeRegras(DateTime.Today.AddDays(5)).Tables[0].Select("Regra = '" + regra.NomeRegra + "'"));
        }
    }
}
