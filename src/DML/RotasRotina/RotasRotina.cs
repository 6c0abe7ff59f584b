namespace TELVOVIO.BPOCmss.DML.RotasRotina
{
    using TELVOVIO.Util.Atributos;

    /// <summary>
    /// Values follow declaration order, as the trailing comments show: the uncommented
    /// RegraComissao is 2 and Logout is 13. Inserting or reordering members shifts every later
    /// value, so any stored or compared integer would then name a different route; append new
    /// members at the end instead. Each attribute takes a code and one or two page paths, and
    /// entries with a single path pass no second one.
    /// </summary>
    public enum RotasRotina
    {
        /// <summary>
        /// Back Office
        /// </summary>
        [RotaRotina("BPOCMSS_CMCADBACK", "~/Pages/BackOffice/ICBackOfficeConsulta", "~/Pages/BackOffice/ICBackOfficeCadastro")]
        BackOffice, // 0

        /// <summary>
        /// Comissionado
        /// </summary>
        [RotaRotina("BPOCMSS_CMCADCOMISS", "~/Pages/Comissionado/ICComissionadoConsulta", "~/Pages/Comissionado/ICComissionadoCadastro")]
        Comissionado, // 1

        /// <summary>
        /// Regra de Comissão
        /// </summary>
        [RotaRotina("BPOCMSS_CMCADREGRA", "~/Pages/RegraComissao/ICRegraConsulta", "~/Pages/RegraComissao/ICRegraCadastro")]
        RegraComissao,

        /// <summary>
        /// Regra de Comissão Substabelecido
        /// </summary>
        [RotaRotina("BPOCMSS_CMCADCMSSSUB", "~/Pages/RegraComissaoSub/ICRegraSub")]
        RegraComissaoSubstabelecido, // 3

        /// <summary>
        /// Lançamento Lote
        /// </summary>
        [RotaRotina("BPOCMSS_CMCPCMSS", "~/Pages/Lancamento/ICLancamentoLote", "~/Pages/Arquivos/ICArquivoDetalhes")]
        LancamentoLote, // 4

        /// <summary>
        /// Lançamento Manual
        /// </summary>
        [RotaRotina("BPOCMSS_CMLNCCMSS", "~/Pages/Lancamento/ICLancamentoManual")]
        LancamentoManual, // 5

        /// <summary>
        /// Fechamento de Comissão
        /// </summary>
        [RotaRotina("BPOCMSS_CMFECHCMSS", "~/Pages/Fechamento/ICFechamentoComissao")]
        FechamentoComissao, // 6

        /// <summary>
        /// Pagamento de Comissão
        /// </summary>
        [RotaRotina("BPOCMSS_CMPGTOCMSS", "~/Pages/Lancamento/ICPagamentoComissao")]
        PagamentoComissao, // 7

        /// <summary>
        /// Lançamento de Nota Fiscal
        /// </summary>
        [RotaRotina("BPOCMSS_CMCMSSNF", "~/Pages/Lancamento/ICLancamentoNotaFiscal")]
        LancamentoNotaFiscal, // 8

        /// <summary>
        /// Comissão
        /// </summary>
        [RotaRotina("BPOCMSS_CMCNSCMSS", "~/Pages/Consultas/ICConsultaComissao")]
        Comissao, // 9

        /// <summary>
        /// Comissão Paga
        /// </summary>
        [RotaRotina("BPOCMSS_CMCNSCMSSPAGA", "~/Pages/Consultas/ICConsultaComissaoPaga")]
        ConsultaComissaoPaga, // 10

        /// <summary>
        /// Regras
        /// </summary>
        [RotaRotina("BPOCMSS_CMRLREGRA", "~/Pages/Relatorios/ICRLRegras")]
        Regras, // 11

        /// <summary>
        /// Comissões
        /// </summary>
        [RotaRotina("BPOCMSS_CMRLCMSS", "~/Pages/Relatorios/ICRLComissoes")]
        Comissoes, // 12

        /// <summary>
        /// Sair
        /// </summary>
        [RotaRotina("BPOCMSS_CMSAIR", "~/Login/ICLogout")]
        Logout, 
    }
}
