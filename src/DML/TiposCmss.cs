/*
 * Defines the enums the commission module uses and the converters between each enum and the short
 * codes that the database procedures store. Most types have a pair of overloads, one parsing a
 * code into the enum and one producing the code from the enum, and the call site picks one by
 * argument type. Unrecognized, null or empty input falls back to a default member instead of
 * throwing. Several converters are extension methods, so they can be called as value.ConverterX().
 * The codes vary by type: digits shifted one above the enum value, digits equal to the enum value,
 * or single letters.
 */
using System;
using System.ComponentModel;

namespace TELVOVIO.BPOCmss.DML
{
    public static class TiposCmss
    {
        /// <summary>
        /// Stored codes are the enum value plus one: ValorProprosta (0) is code 1, and
        /// ValorComissao (1) is code 2.
        /// </summary>
        public enum TipoRegraCalculo
        {
            ValorProprosta = 0,
            ValorComissao = 1,
        }

        public static TipoRegraCalculo ConverterTipoRegraCalculo(string pTipo)
        {
            TipoRegraCalculo retorno = TipoRegraCalculo.ValorProprosta;

            // Null, empty, or any code other than "1" and "2" gives ValorProprosta, so an unknown
            // code reads the same as a real "1".
            if (String.IsNullOrEmpty(pTipo))
                return retorno;

            if (pTipo == "1")
                retorno = TipoRegraCalculo.ValorProprosta;
            else if (pTipo == "2")
                retorno = TipoRegraCalculo.ValorComissao;

            return retorno;
        }

        public static Int32 ConverterTipoRegraCalculo(TipoRegraCalculo pEnum)
        {
            // Any value outside the two members, such as a cast (TipoRegraCalculo)5, also becomes
            // 1.
            Int32 retorno = 1;

            if (pEnum == TipoRegraCalculo.ValorProprosta)
                retorno = 1;
            else if (pEnum == TipoRegraCalculo.ValorComissao)
                retorno = 2;

            return retorno;
        }

        /// <summary>
        /// Uses the same shift as TipoRegraCalculo: Pagar is code 1 and Receber is code 2, as text
        /// when parsed and as integers when produced.
        /// </summary>
        public enum TipoNotaFiscal
        {
            Pagar = 0,
            Receber = 1,
        }

        public static TipoNotaFiscal ConverterTipoNotaFiscal(string pTipo)
        {
            TipoNotaFiscal retorno = TipoNotaFiscal.Pagar;

            if (String.IsNullOrEmpty(pTipo))
                return retorno;

            if (pTipo == "1")
                retorno = TipoNotaFiscal.Pagar;
            else if (pTipo == "2")
                retorno = TipoNotaFiscal.Receber;

            return retorno;
        }

        public static Int32 ConverterTipoNotaFiscal(TipoNotaFiscal pEnum)
        {
            Int32 retorno = 1;

            if (pEnum == TipoNotaFiscal.Pagar)
                retorno = 1;
            else if (pEnum == TipoNotaFiscal.Receber)
                retorno = 2;

            return retorno;
        }

        /// <summary>
        /// Codes run 1 to 3 against enum values 0 to 2. Unknown or empty text parses to Pendente,
        /// and any unnamed enum value produces 1.
        /// </summary>
        public enum TipoStatusNotaFiscal
        {
            Pendente = 0,
            Recebida = 1,
            Paga = 2,
        }

        /// <summary>
        /// The reverse direction is ConverterTipoStatusNotaFiscal, whose name differs, so the two
        /// are not overloads of one name.
        /// </summary>
        public static TipoStatusNotaFiscal ConverterStatusTipoNotaFiscal(string pTipo)
        {
            TipoStatusNotaFiscal retorno = TipoStatusNotaFiscal.Pendente;

            if (String.IsNullOrEmpty(pTipo))
                return retorno;

            if (pTipo == "1")
                retorno = TipoStatusNotaFiscal.Pendente;
            else if (pTipo == "2")
                retorno = TipoStatusNotaFiscal.Recebida;
            else if (pTipo == "3")
                retorno = TipoStatusNotaFiscal.Paga;

            return retorno;
        }

        public static Int32 ConverterTipoStatusNotaFiscal(TipoStatusNotaFiscal pEnum)
        {
            Int32 retorno = 1;

            if (pEnum == TipoStatusNotaFiscal.Pendente)
                retorno = 1;
            else if (pEnum == TipoStatusNotaFiscal.Recebida)
                retorno = 2;
            else if (pEnum == TipoStatusNotaFiscal.Paga)
                retorno = 3;

            return retorno;
        }

        /// <summary>
        /// Codes are the enum values written as text, "1" and "2"; NaoDefinido has no code.
        /// </summary>
        public enum TipoBackOffice
        {
            NaoDefinido = 0,
            Emprestimo = 1,
            Cartao = 2,
        }
        public static TipoBackOffice ConverterTipoBackOffice(string pTipo)
        {
            TipoBackOffice retorno = TipoBackOffice.NaoDefinido;

            if (String.IsNullOrEmpty(pTipo))
                return retorno;

            if (pTipo == "1")
                retorno = TipoBackOffice.Emprestimo;
            else if (pTipo == "2")
                retorno = TipoBackOffice.Cartao;

            return retorno;
        }

        /// <summary>
        /// Extension method returning a string. NaoDefinido, or any unnamed value, gives an empty
        /// string rather than a code, and DispatcherBackOffice passes that result straight to its
        /// procedures.
        /// </summary>
        public static String ConverterTipoBackOffice(this TipoBackOffice pEnum)
        {
            String retorno = String.Empty;

            if (pEnum == TipoBackOffice.Emprestimo)
                retorno = "1";
            else if (pEnum == TipoBackOffice.Cartao)
                retorno = "2";

            return retorno;
        }

        /// <summary>
        /// Inativo has no explicit value and so is 2, one after Ativo. Stored codes are letters:
        /// "S" for Ativo and "N" for Inativo.
        /// </summary>
        public enum Status
        {
            NaoDefinido = 0,
            Ativo = 1,
            Inativo
        }


        public static Status ConverterStatus(string pStatus)
        {
            Status retorno = Status.NaoDefinido;

            if (String.IsNullOrEmpty(pStatus))
                return retorno;

            // The comparison is case-sensitive: "s" or "n" fall through to NaoDefinido.
            if (pStatus == "S")
                retorno = Status.Ativo;
            else if (pStatus == "N")
                retorno = Status.Inativo;

            return retorno;
        }

        /// <summary>
        /// NaoDefinido yields an empty string, which ConsultarListaBackOffice sends to the list
        /// procedure unchanged.
        /// </summary>
        public static String ConverterStatus(this Status pStatus)
        {
            String retorno = String.Empty;

            if (pStatus == Status.Ativo)
                retorno = "S";
            else if (pStatus == Status.Inativo)
                retorno = "N";

            return retorno;
        }

        /// <summary>
        /// Integer codes match the enum values 1 to 7 exactly. The Description texts are metadata
        /// only; none of the converters below read them.
        /// </summary>
        public enum TipoCalculoComissao
        {
            [Description("Não definido")]            
            NaoDefinido = 0,
            [Description("Flat")]
            Flat = 1,
            [Description("PMT Linear")]
            PMT_Linear = 2,
            [Description("Emissão de Cartão")]
            EmissaoCartao = 3,
            [Description("Cálculo Manual")]
            CalculoManual = 4,
            [Description("Flat por Faixa de Taxa")]
            Flat_FaixaTaxa = 5,
            [Description("Flat por Faixa de Valor")]
            Flat_FaixaValor = 6,
            [Description("Valor Fixo")]
            ValorFixo = 7
        }

        /// <summary>
        /// Any integer outside 1–7, including 0 and negatives, gives NaoDefinido; for example, a
        /// stored 5 becomes Flat_FaixaTaxa.
        /// </summary>
        public static TipoCalculoComissao ConverterTipoCalculoComissao(int pTipoCalculo)
        {
            TipoCalculoComissao retorno = TipoCalculoComissao.NaoDefinido;

            if (pTipoCalculo == 1)
                retorno = TipoCalculoComissao.Flat;
            else if (pTipoCalculo == 2)
                retorno = TipoCalculoComissao.PMT_Linear;
            else if (pTipoCalculo == 3)
                retorno = TipoCalculoComissao.EmissaoCartao;
            else if (pTipoCalculo == 4)
                retorno = TipoCalculoComissao.CalculoManual;
            else if (pTipoCalculo == 5)
                retorno = TipoCalculoComissao.Flat_FaixaTaxa;
            else if (pTipoCalculo == 6)
                retorno = TipoCalculoComissao.Flat_FaixaValor;
            else if (pTipoCalculo == 7)
                retorno = TipoCalculoComissao.ValorFixo;

            return retorno;
        }

        /// <summary>
        /// NaoDefinido and any unnamed value give 0, which the parser above maps back to
        /// NaoDefinido, so every named member survives the round trip.
        /// </summary>
        public static int ConverterTipoCalculoComissao(TipoCalculoComissao pTipoCalculo)
        {
            int retorno = 0;

            if (pTipoCalculo == TipoCalculoComissao.Flat)
                retorno = 1;
            else if (pTipoCalculo == TipoCalculoComissao.PMT_Linear)
                retorno = 2;
            else if (pTipoCalculo == TipoCalculoComissao.EmissaoCartao)
                retorno = 3;
            else if (pTipoCalculo == TipoCalculoComissao.CalculoManual)
                retorno = 4;
            else if (pTipoCalculo == TipoCalculoComissao.Flat_FaixaTaxa)
                retorno = 5;
            else if (pTipoCalculo == TipoCalculoComissao.Flat_FaixaValor)
                retorno = 6;
            else if (pTipoCalculo == TipoCalculoComissao.ValorFixo)
                retorno = 7;

            return retorno;
        }

        /// <summary>
        /// Returns its own fixed strings, which are not the Description texts: PMT_Linear gives
        /// "PMT - Linear" here against the Description "PMT Linear", and EmissaoCartao gives
        /// "Emissão do Cartão" against "Emissão de Cartão". NaoDefinido yields an empty string.
        /// </summary>
        public static String ConverterDescricaoTipoCalculoComissao(TipoCalculoComissao pTipoCalculo)
        {
            String retorno = String.Empty;

            if (pTipoCalculo == TipoCalculoComissao.Flat)
                retorno = "Flat";
            else if (pTipoCalculo == TipoCalculoComissao.PMT_Linear)
                retorno = "PMT - Linear";
            else if (pTipoCalculo == TipoCalculoComissao.EmissaoCartao)
                retorno = "Emissão do Cartão";
            else if (pTipoCalculo == TipoCalculoComissao.CalculoManual)
                retorno = "Cálculo Manual";
            else if (pTipoCalculo == TipoCalculoComissao.Flat_FaixaTaxa)
                retorno = "Flat por Faixa de Taxa";
            else if (pTipoCalculo == TipoCalculoComissao.Flat_FaixaValor)
                retorno = "Flat por Faixa de Valor";
            else if (pTipoCalculo == TipoCalculoComissao.ValorFixo)
                retorno = "Valor Fixo";

            return retorno;
        }

        /// <summary>
        /// Stored as the letter "C" or "D". Both directions default to Credito and "C", so empty,
        /// null or unknown input never fails.
        /// </summary>
        public enum TipoValorComissao
        {
            Credito = 0,
            Debito = 1
        }

        public static TipoValorComissao ConverterTipoValorComissao(string pTipoValorComissao)
        {
            TipoValorComissao retorno = TipoValorComissao.Credito;

            if (String.IsNullOrEmpty(pTipoValorComissao))
                return retorno;

            if (pTipoValorComissao == "C")
                retorno = TipoValorComissao.Credito;
            else if (pTipoValorComissao == "D")
                retorno = TipoValorComissao.Debito;

            return retorno;
        }

        public static String ConverterTipoValorComissao(TipoValorComissao pTipoValorComissao)
        {
            String retorno = "C";

            if (pTipoValorComissao == TipoValorComissao.Credito)
                retorno = "C";
            else if (pTipoValorComissao == TipoValorComissao.Debito)
                retorno = "D";

            return retorno;
        }

        public enum TipoLancamento
        {
            Automatico = 0,
            Manual = 1
        }

        /// <summary>
        /// Letters "A" and "M"; null, empty or any other letter, lowercase included, parses as
        /// Automatico.
        /// </summary>
        public static TipoLancamento ConverterTipoLancamento(string pTipoLancamento)
        {
            TipoLancamento retorno = TipoLancamento.Automatico;

            if (String.IsNullOrEmpty(pTipoLancamento))
                return retorno;

            if (pTipoLancamento == "A")
                retorno = TipoLancamento.Automatico;
            else if (pTipoLancamento == "M")
                retorno = TipoLancamento.Manual;

            return retorno;
        }

        public static String ConverterTipoLancamento(TipoLancamento pTipoLancamento)
        {
            String retorno = "A";

            if (pTipoLancamento == TipoLancamento.Automatico)
                retorno = "A";
            else if (pTipoLancamento == TipoLancamento.Manual)
                retorno = "M";

            return retorno;
        }

        /// <summary>
        /// When read, "P" means Porcentagem and "V" means ValorFixo.
        /// </summary>
        public enum TipoValorRegraComissao
        {
            Porcentagem = 0,
            ValorFixo = 1
        }

        public static TipoValorRegraComissao ConverterTipoValorRegraComissao(string pTipoValorRegraComissao)
        {
            TipoValorRegraComissao retorno = TipoValorRegraComissao.Porcentagem;

            if (String.IsNullOrEmpty(pTipoValorRegraComissao))
                return retorno;

            if (pTipoValorRegraComissao == "P")
                retorno = TipoValorRegraComissao.Porcentagem;
            else if (pTipoValorRegraComissao == "V")
                retorno = TipoValorRegraComissao.ValorFixo;

            return retorno;
        }

        /// <summary>
        /// Produces lowercase "p" for Porcentagem and for any unnamed value, and uppercase "V" for
        /// ValorFixo.
        /// </summary>
        public static String ConverterTipoValorRegraComissao(TipoValorRegraComissao pTipoValorRegraComissao)
        {
            String retorno = "p";

            if (pTipoValorRegraComissao == TipoValorRegraComissao.Porcentagem)
                retorno = "p";
            else if (pTipoValorRegraComissao == TipoValorRegraComissao.ValorFixo)
                retorno = "V";

            return retorno;
        }

        /// <summary>
        /// Derives the value kind from a calculation type rather than from a code. EmissaoCartao,
        /// CalculoManual and ValorFixo give ValorFixo; Flat, PMT_Linear and Flat_FaixaTaxa give
        /// Porcentagem; any other value keeps the Porcentagem default.
        /// </summary>
        public static TipoValorRegraComissao ConverterTipoValorRegraComissao(TipoCalculoComissao pTipoCalculoComissa)
        {
            TipoValorRegraComissao retorno = TipoValorRegraComissao.Porcentagem;

            if (pTipoCalculoComissa == TipoCalculoComissao.Flat)
                retorno = TipoValorRegraComissao.Porcentagem;
            else if (pTipoCalculoComissa == TipoCalculoComissao.PMT_Linear)
                retorno = TipoValorRegraComissao.Porcentagem;
            else if (pTipoCalculoComissa == TipoCalculoComissao.EmissaoCartao)
                retorno = TipoValorRegraComissao.ValorFixo;
            else if (pTipoCalculoComissa == TipoCalculoComissao.CalculoManual)
                retorno = TipoValorRegraComissao.ValorFixo;
            else if (pTipoCalculoComissa == TipoCalculoComissao.Flat_FaixaTaxa)
                retorno = TipoValorRegraComissao.Porcentagem;
            else if (pTipoCalculoComissa == TipoCalculoComissao.Flat_FaixaTaxa)
                retorno = TipoValorRegraComissao.Porcentagem;
            else if (pTipoCalculoComissa == TipoCalculoComissao.ValorFixo)
                retorno = TipoValorRegraComissao.ValorFixo;

            return retorno;
        }

        /// <summary>
        /// Nenhum is the fallback in both directions: it produces an empty string, and it is what
        /// any text other than "M" or "S" parses to.
        /// </summary>
        public enum TipoComissionado
        {
            Nenhum = 0,
            Master = 1,
            Substabelecido = 2
        }

        public static String ConverterTipoComissionado(this TipoComissionado pTipoComissionado)
        {
            String retorno = String.Empty;

            if (pTipoComissionado == TipoComissionado.Master)
                retorno = "M";
            else if (pTipoComissionado == TipoComissionado.Substabelecido)
                retorno = "S";

            return retorno;
        }

        /// <summary>
        /// Extension on String, so it can be called as "M".ConverterTipoComissionado(). A null
        /// receiver is fine because only == is used, and it gives Nenhum.
        /// </summary>
        public static TipoComissionado ConverterTipoComissionado(this String pTipoComissionado)
        {
            TipoComissionado retorno = TipoComissionado.Nenhum;

            if (pTipoComissionado == "M")
                retorno = TipoComissionado.Master;
            else if(pTipoComissionado == "S")
                retorno = TipoComissionado.Substabelecido;

            return retorno;
        }

        /// <summary>
        /// Display names; Nenhum and unnamed values give an empty string.
        /// </summary>
        public static String ConverterDescricaoTipoComissionado(TipoComissionado pTipoComissionado)
        {
            String retorno = String.Empty;

            if (pTipoComissionado == TipoComissionado.Master)
                retorno = "Master";
            else if (pTipoComissionado == TipoComissionado.Substabelecido)
                retorno = "Substabelecido";

            return retorno;
        }

        /// <summary>
        /// Uses the same letters as TipoValorComissao, "C" and "D", with Credito as the fallback in
        /// both directions.
        /// </summary>
        public enum TipoOperacaoComissao
        {
            Credito = 0,
            Debito = 1
        }

        public static String ConverterTipoOperacaoComissao(TipoOperacaoComissao pTipoOperacaoComissao)
        {
            String retorno = "C";

            if (pTipoOperacaoComissao == TipoOperacaoComissao.Credito)
                retorno = "C";
            else if (pTipoOperacaoComissao == TipoOperacaoComissao.Debito)
                retorno = "D";

            return retorno;
        }

        /// <summary>
        /// No null check is needed: == with a null string is false, so null gives Credito.
        /// </summary>
        public static TipoOperacaoComissao ConverterTipoOperacaoComissao(String pTipoOperacaoComissao)
        {
            TipoOperacaoComissao retorno = TipoOperacaoComissao.Credito;

            if (pTipoOperacaoComissao == "C")
                retorno = TipoOperacaoComissao.Credito;
            else if (pTipoOperacaoComissao == "D")
                retorno = TipoOperacaoComissao.Debito;

            return retorno;
        }

        /// <summary>
        /// Each DefaultValue holds the same integer as the member's own value, and nothing in this
        /// class reads it.
        /// </summary>
        public enum TipoFechamentoComissao
        {
            [Description("Não definido")]
            [DefaultValue(0)]
            NaoDefinido = 0,
            [Description("Por Dia")]
            [DefaultValue(1)]
            PorDia = 1,
            [Description("Por Operação")]
            [DefaultValue(2)]
            PorOperacao = 2
        }

        /// <summary>
        /// This type has only a parser: "1" gives PorDia, "2" gives PorOperacao, and null, empty or
        /// other text gives NaoDefinido.
        /// </summary>
        public static TipoFechamentoComissao ConverterTipoFechamentoComissao(this String pTipoFechamento)
        {
            TipoFechamentoComissao retorno = TipoFechamentoComissao.NaoDefinido;


            if (pTipoFechamento == "1")
                retorno = TipoFechamentoComissao.PorDia;
            else if (pTipoFechamento == "2")
                retorno = TipoFechamentoComissao.PorOperacao;

            return retorno;
        }

        /// <summary>
        /// Declared with attributes only; no converter in this class handles it.
        /// </summary>
        public enum TipoChavePix
        {
            [Description("Não definido")]
            [DefaultValue(0)]
            NaoDefinido = 0,
            [Description("CNPJ")]
            [DefaultValue(1)]
            CNPJ = 1
        }

        /// <summary>
        /// Has no converter in this class.
        /// </summary>
        public enum TipoPagamentoComissao
        {
            NaoDefinido = 0,
            Manual = 1,
            PIX_QiTech = 2
        }

        /// <summary>
        /// The DefaultValue attributes hold the one-letter strings "T", "P", "C" and "E", while the
        /// enum values are 0 to 3. Nothing in this class reads those letters, so getting them takes
        /// reflection over the attributes.
        /// </summary>
        public enum StatusPagamentoComissao
        {
            [Description("Todos")]
            [DefaultValue("T")]
            Todos = 0,
            [Description("Pendente")]
            [DefaultValue("P")]
            Pendente = 1,
            [Description("Comandado")]
            [DefaultValue("C")]
            Comandado = 2,
            [Description("Erro")]
            [DefaultValue("E")]
            Erro = 3
        }

        /// <summary>
        /// Enum values are spaced by ten (10, 20, 30, 40), so casting a small integer such as 1
        /// gives a value that is not a named member. DefaultValue holds a lowercase English status
        /// word for each member except NaoDefinido, whose DefaultValue is the integer 0.
        /// </summary>
        public enum StatusPixQI
        {
            [Description("Não definido")]
            [DefaultValue(0)]
            NaoDefinido = 0,         

            [Description("Enviado")]
            [DefaultValue("sent")]
            Enviado = 10,

            [Description("Pendente")]
            [DefaultValue("pending")]
            Pendente = 20,

            [Description("Rejeitada")]
            [DefaultValue("rejected")]
            Rejeitada = 30,

            [Description("Erro")]
            [DefaultValue("error")]
            Erro = 40
        }
    }
}
