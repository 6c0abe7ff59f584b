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
        public static string Unico(string pPrefixo) => pPrefixo + " " + Guid.NewGuid().ToString("N");

        public static int NovoBackOffice(TiposCmss.TipoBackOffice pTipo = TiposCmss.TipoBackOffice.Emprestimo)
        {
            string nome = Unico("BO");
            var bo = new BoBackOffice();
            bo.IncluirBackOffice(nome, pTipo);
            return bo.ConsultarListaBackOffice(TiposCmss.Status.NaoDefinido).Single(b => b.NomeBackOffice == nome).CodigoBackOffice;
        }

        public static Comissionado NovoComissionado(string pNome = null, CmssPromotoras pPromotoras = null, string pCNPJ = "12.345.678/0001-90",
            TiposCmss.TipoComissionado pTipo = TiposCmss.TipoComissionado.Master, bool pBloqueia = false,
            TipoContaBancaria pTipoConta = TipoContaBancaria.CORRENTE, string pBanco = "341", double pTaxaIR = 1.5, double pTaxaISS = 5)
        {
            string nome = pNome ?? Unico("Comissionado");
            var bo = new BoComissionado();
            bo.IncluirComissionado(nome, pCNPJ, pBanco, "0001", "12345", "6", pTaxaIR, pTaxaISS, pTipo, 0, "teste",
                pPromotoras ?? new CmssPromotoras(), TiposCmss.TipoChavePix.CNPJ, pTipoConta, pBloqueia, "obs",
                TiposCmss.TipoFechamentoComissao.PorDia);
            return bo.ConsultarComissionado_ListaPaginada(nome, "", TiposCmss.TipoComissionado.Nenhum, TiposCmss.Status.NaoDefinido, 0, 10).Single();
        }

        public static CmssPromotoras Promotoras(int pCodigoBackOffice, params int[] pCodigosPromotora)
        {
            return new CmssPromotoras(pCodigosPromotora.Select(p => new CmssPromotora
            { CodigoBackOffice = pCodigoBackOffice, CodigoPromotora = p, NomePromotora = "Promotora " + p }).ToList());
        }
    }
}
