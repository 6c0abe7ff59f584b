/*
 * Builds each test's data through the Bo classes themselves and gives each record a Guid-suffixed
 * name so it can be found again in a shared database. The include calls' results are not used:
 * each creator includes a record, then searches for its unique name to get the generated code or
 * the full object. Tabela, Detalhe and Promotoras only build objects in memory. NovoBackOffice,
 * NovoComissionado, NovaRegra, Lancar and ProximoFechamento read or write the database.
 */
using System;
using System.Linq;
using TELVOVIO.BPOCmss.BLL;
using TELVOVIO.BPOCmss.DML;
using TELVOVIO.Modulos.DML;

namespace TELVOVIO.BPOCmss.Tests
{
    /// <summary>
    /// Dados que cada teste cria para si, pelas classes Bo
    /// </summary>
    internal static class Cenario
    {
        /// <summary>
        /// Guid format "N" gives 32 hex digits with no hyphens, so Unico("BO") yields "BO "
        /// followed by those digits.
        /// </summary>
        public static string Unico(string pPrefixo) => pPrefixo + " " + Guid.NewGuid().ToString("N");

        public static int NovoBackOffice(TiposCmss.TipoBackOffice pTipo = TiposCmss.TipoBackOffice.Emprestimo)
        {
            string nome = Unico("BO");
            var bo = new BoBackOffice();
            bo.IncluirBackOffice(nome, pTipo);
            // Status.NaoDefinido lists back offices of every status, so the lookup works whatever
            // status a new back office starts with.
            return bo.ConsultarListaBackOffice(TiposCmss.Status.NaoDefinido).Single(b => b.NomeBackOffice == nome).CodigoBackOffice;
        }

        /// <summary>
        /// With the defaults IR 1.5 and ISS 5 are percentages: ComissaoTests expects 150 to give
        /// 2.25 of IR and 7.5 of ISS.
        /// </summary>
        public static Comissionado NovoComissionado(string pNome = null, CmssPromotoras pPromotoras = null, string pCNPJ = "12.345.678/0001-90",
            TiposCmss.TipoComissionado pTipo = TiposCmss.TipoComissionado.Master, bool pBloqueia = false,
            TipoContaBancaria pTipoConta = TipoContaBancaria.CORRENTE, string pBanco = "341", double pTaxaIR = 1.5, double pTaxaISS = 5)
        {
            string nome = pNome ?? Unico("Comissionado");
            var bo = new BoComissionado();
            bo.IncluirComissionado(nome, pCNPJ, pBanco, "0001", "12345", "6", pTaxaIR, pTaxaISS, pTipo, 0, "teste",
                pPromotoras ?? new CmssPromotoras(), TiposCmss.TipoChavePix.CNPJ, pTipoConta, pBloqueia, "obs",
                TiposCmss.TipoFechamentoComissao.PorDia);
            // Single throws unless exactly one comissionado has this name, so a caller that passes
            // pNome must make it unique, as Unico does for the default.
            return bo.ConsultarComissionado_ListaPaginada(nome, "", TiposCmss.TipoComissionado.Nenhum, TiposCmss.Status.NaoDefinido, 0, 10).Single();
        }

        public static RegraComissaoTabela Tabela(int pCodigoBackOffice, int pCodigoPromotora = 0, string pCodigoTabela = "")
        {
            // The tests expect promotora 0 and an empty table code to match any proposal: a table
            // built with both still matches promotora 5 and table "TB".
            return new RegraComissaoTabela { CodigoBackOffice = pCodigoBackOffice, CodigoPromotora = pCodigoPromotora, NomePromotora = "Promotora",
                NomeEmpregador = "Empregador", CodigoTabela = pCodigoTabela, NomeTabela = "Tabela " + pCodigoTabela };
        }

        public static RegraComissaoDetalhe Detalhe(TiposCmss.TipoCalculoComissao pTipo, double pValor,
            TiposCmss.TipoValorRegraComissao pTipoValor = TiposCmss.TipoValorRegraComissao.Porcentagem,
            int pPrazoIni = 0, int pPrazoFim = 0, double pFaixaIni = 0, double pFaixaFim = 0)
        {
            // Zero prazo and faixa bounds leave the detail unrestricted in the tests: Flat 2 with
            // prazo 0 to 0 is chosen for a 12-month proposal.
            return new RegraComissaoDetalhe { TipoCalculo = pTipo, ValorRegraComissao = pValor, TipoValorRegraComissao = pTipoValor,
                PrazoInicial = pPrazoIni, PrazoFinal = pPrazoFim, TaxaInicial = pFaixaIni, TaxaFinal = pFaixaFim };
        }

        /// <summary>
        /// Inclui uma regra vigente de ontem a amanhã (com código 0, o próximo) e devolve a versão ativa
        /// </summary>
        public static RegraComissao NovaRegra(int pCodigoBackOffice, RegraComissaoTabela pTabela, params RegraComissaoDetalhe[] pDetalhes)
        {
            string nome = Unico("Regra");
            var bo = new BoRegraComissao();
            bo.IncluirRegraComissao(0, pCodigoBackOffice, nome, new RegraComissaoTabelas { pTabela }, new RegraComissaoDetalhes(pDetalhes.ToList()),
                "teste", DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1));
            // The rule is found again by its unique name and then loaded in full by code, so the
            // caller gets the stored tables and details with their IDs.
            int codigo = bo.ConsultarRegraComissao_ListaPaginada(nome, 'T', 0, 10).Single().CodigoRegra;
            return bo.ConsultarRegraComissao(codigo);
        }

        /// <summary>
        /// O primeiro dia depois do último fechamento, não antes de hoje
        /// </summary>
        public static DateTime ProximoFechamento()
        {
            DateTime proximo = new BoParametrosComissao().ConsultarParametrosComissao().DataUltimoFechamento.Date.AddDays(1);
            // If the last closing was three days ago, the day after it is already past, so today
            // is used; if the last closing was yesterday, today is used as well; if it was today,
            // tomorrow is returned. A date after the last closing matters because closing a date
            // already closed throws.
            return proximo > DateTime.Today ? proximo : DateTime.Today;
        }

        public static void Lancar(int pComissionado, double pValor, DateTime pDataCalculo, int pBackOffice = 0, string pContrato = "",
            int pParcela = 0, TiposCmss.TipoCalculoComissao pTipo = TiposCmss.TipoCalculoComissao.Flat, int pProposta = 0,
            TiposCmss.TipoValorComissao pTipoValor = TiposCmss.TipoValorComissao.Credito)
        {
            // The call leaves rule, sequence, detail and table at 0 and the rule value at 1. Base
            // and commission come from pValor: 40 gives a base of 4000 and a commission of 40. The
            // last closing-related date is DataIndeterminada, so the entry starts open.
            new BoCalculoComissao().IncluirComissao(pComissionado, pProposta, pContrato, pParcela, 0, 0, pBackOffice, 0, 0, pTipo, 1, pValor * 100,
                pValor, pDataCalculo, pDataCalculo, TELVOVIO.Util.Constantes.DataIndeterminada, pTipoValor, TiposCmss.TipoLancamento.Manual, "obs", "Cliente", "123");
        }

        public static CmssPromotoras Promotoras(int pCodigoBackOffice, params int[] pCodigosPromotora)
        {
            // Each promotora is named after its code: code 20 becomes "Promotora 20", which
            // ComissionadoTests checks.
            return new CmssPromotoras(pCodigosPromotora.Select(p => new CmssPromotora
            { CodigoBackOffice = pCodigoBackOffice, CodigoPromotora = p, NomePromotora = "Promotora " + p }).ToList());
        }
    }
}
