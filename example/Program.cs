// Exemplo: o fluxo principal do back office de comissionamento pelas classes Bo, contra o banco local
// (./db/start-db.sh antes): back office, comissionado, regra, cálculo, lançamento, fechamento e consulta.
using System;
using System.Linq;
using TELVOVIO.BPOCmss.BLL;
using TELVOVIO.BPOCmss.DML;
using TELVOVIO.Modulos.DML;
using TELVOVIO.Util;
using static TELVOVIO.BPOCmss.DML.TiposCmss;

// The timestamp suffix makes each run's back office, comissionado and rule names unique, so the
// later lookups by name find only the records created in this run.
string sufixo = DateTime.Now.ToString("yyyyMMddHHmmss");

var boBackOffice = new BoBackOffice();
boBackOffice.IncluirBackOffice("Empréstimos " + sufixo, TipoBackOffice.Emprestimo);
// The result of IncluirBackOffice is not used; the new record is read back from the active list by
// its suffixed name, and Last throws if no entry matches.
BackOfficeCmss backOffice = boBackOffice.ConsultarListaBackOffice(Status.Ativo).Last(b => b.NomeBackOffice == "Empréstimos " + sufixo);
Console.WriteLine($"Back office: {backOffice.CodigoENomeBackOffice}");

var boComissionado = new BoComissionado();
// Promotora code 10 links the comissionado to this back office, and the rule table and the
// calculation below use the same code 10, so all three must stay in step.
var promotoras = new CmssPromotoras { new CmssPromotora { CodigoBackOffice = backOffice.CodigoBackOffice, CodigoPromotora = 10, NomePromotora = "Promotora Dez" } };
boComissionado.IncluirComissionado("Corretora " + sufixo, "12.345.678/0001-90", "341", "0001", "12345", "6", 1.5, 5, TipoComissionado.Master, 0,
    "exemplo", promotoras, TipoChavePix.CNPJ, TipoContaBancaria.CORRENTE, false, "", TipoFechamentoComissao.PorDia);
// Single throws unless the paged query returns exactly one comissionado, which the unique name
// should ensure.
Comissionado comissionado = boComissionado.ConsultarComissionado_ListaPaginada("Corretora " + sufixo, "", TipoComissionado.Nenhum, Status.Ativo, 0, 1).Single();
Console.WriteLine($"Comissionado: {comissionado.CodigoENomeComissionado}, promotora {boComissionado.ConsultarPromotorasComissionado(comissionado.CodigoComissionado).Single().NomePromotora}");

var boRegra = new BoRegraComissao();
var tabelas = new RegraComissaoTabelas { new RegraComissaoTabela { CodigoBackOffice = backOffice.CodigoBackOffice, CodigoPromotora = 10, CodigoTabela = "" } };
var detalhes = new RegraComissaoDetalhes { new RegraComissaoDetalhe { TipoCalculo = TipoCalculoComissao.Flat, ValorRegraComissao = 2.5,
    TipoValorRegraComissao = TipoValorRegraComissao.Porcentagem, TipoOperacaoComissao = TipoOperacaoComissao.Credito } };
// The validity window runs from one month before today to one month after, so the calculation
// dated today falls inside the rule.
boRegra.IncluirRegraComissao(0, backOffice.CodigoBackOffice, "Flat 2,5% " + sufixo, tabelas, detalhes, "exemplo", DateTime.Today.AddMonths(-1), DateTime.Today.AddMonths(1));
Console.WriteLine($"Regra: {boRegra.ConsultarRegraComissao_ListaPaginada("Flat 2,5% " + sufixo, 'S', 0, 1).Single().NomeRegra}");

var boCalculo = new BoCalculoComissao();
// Single expects exactly one matching rule result; its rule, detail, table and values are then
// passed unchanged to IncluirComissao.
CalculoComissao calculo = boCalculo.CalcularComissao(backOffice.CodigoBackOffice, 10, 0, 1, 1001, DateTime.Today, "TAB1", 12000, 11500, 24, 1.8).Single();
Console.WriteLine($"Comissão calculada: {ConverterDescricaoTipoCalculoComissao(calculo.TipoDeCalculo)} de {calculo.ValorRegraComissao}% sobre {calculo.ValorBaseCalculo:N2} = {calculo.ValorComissao:N2}");

boCalculo.IncluirComissao(comissionado.CodigoComissionado, 1001, "CT-1001", 1, calculo.CodigoRegra, calculo.Sequencial, calculo.CodigoBackOffice,
    calculo.IDRegraDetalhe, calculo.IDRegraTabela, calculo.TipoDeCalculo, calculo.ValorRegraComissao, calculo.ValorBaseCalculo, calculo.ValorComissao,
    DateTime.Today, DateTime.Today, Constantes.DataIndeterminada, TipoValorComissao.Credito, TipoLancamento.Automatico, "", "Cliente", "123.456.789-00");

// Closing goes to the day after the last closing, but never before today: a last closing ten days
// ago gives today, while a last closing today gives tomorrow.
DateTime fechamento = new BoParametrosComissao().ConsultarParametrosComissao().DataUltimoFechamento.Date.AddDays(1);
fechamento = fechamento > DateTime.Today ? fechamento : DateTime.Today;
new BoFechamento().FecharComissao(fechamento);
Console.WriteLine($"Fechamento: {fechamento:dd/MM/yyyy}");

// The start and end dates are both the closing date, so only totals from the closing just run are
// listed.
foreach (Comissao total in new BoComissoes().ConsultarComissaoSintetica(comissionado.CodigoComissionado, fechamento, fechamento, "F", StatusPagamentoComissao.Todos, false))
    Console.WriteLine($"Sintética: {total.NomeComissionado} fechada em {total.DataDeFechamento:dd/MM/yyyy}: comissão {total.ValorComissao:N2}, IR {total.ValorIR:N2}, ISS {total.ValorISS:N2}, líquido {total.ValorLiquido:N2}");
