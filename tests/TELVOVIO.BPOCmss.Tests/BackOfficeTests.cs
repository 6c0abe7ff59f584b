/*
 * Runs BoBackOffice against the database: it includes two back offices under a Guid-suffixed name,
 * finds them in the active list with their types, and checks that neither is in the inactive list.
 * It then alters one, reads it back by code, and expects null for a code with no back office. The
 * unique name lets Single pick out exactly these rows in a database shared with earlier runs.
 */
using System;
using System.Linq;
using TELVOVIO.BPOCmss.BLL;
using TELVOVIO.BPOCmss.DML;
using Xunit;

namespace TELVOVIO.BPOCmss.Tests
{
    public class BackOfficeTests
    {
        [Fact]
        public void IncluiListaConsultaEAltera()
        {
            var bo = new BoBackOffice();
            string nome = "BO " + Guid.NewGuid().ToString("N");
            bo.IncluirBackOffice(nome, TiposCmss.TipoBackOffice.Emprestimo);
            bo.IncluirBackOffice(nome + " cartão", TiposCmss.TipoBackOffice.Cartao);

            var ativos = bo.ConsultarListaBackOffice(TiposCmss.Status.Ativo);
            var incluido = ativos.Single(b => b.NomeBackOffice == nome);
            Assert.True(incluido.Ativo);
            Assert.Equal(TiposCmss.TipoBackOffice.Cartao, ativos.Single(b => b.NomeBackOffice == nome + " cartão").TipoBackOffice);
            // StartsWith(nome) covers both included names, the plain one and the " cartão" one, so
            // neither may appear among inactive back offices.
            Assert.DoesNotContain(bo.ConsultarListaBackOffice(TiposCmss.Status.Inativo), b => b.NomeBackOffice.StartsWith(nome));

            bo.AlterarBackOffice(incluido.CodigoBackOffice, nome + " alterado", TiposCmss.TipoBackOffice.Cartao);
            var alterado = bo.ConsultarBackOffice(incluido.CodigoBackOffice);
            Assert.Equal(nome + " alterado", alterado.NomeBackOffice);
            Assert.Equal(TiposCmss.TipoBackOffice.Cartao, alterado.TipoBackOffice);

            // The test expects a missing code to give null, not an exception.
            Assert.Null(bo.ConsultarBackOffice(-1));
        }
    }
}
