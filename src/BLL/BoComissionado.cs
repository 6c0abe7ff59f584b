/*
 * Business-layer entry point for commissioned parties (comissionados): reads, status changes,
 * inserts, updates and a CSV data set, each handed to a new DispatcherComissionado. Most methods
 * are single pass-through calls and hold no state between calls. Insert and update are the
 * exceptions: they open a DispatcherTransacionalJD, write the comissionado row and its promotora
 * links through the same dispatcher, and commit only when every write succeeds. On any failure
 * they roll back and rethrow a plain Exception carrying a Portuguese prefix and the inner message.
 */
using System.Data;
using TELVOVIO.Modulos.DML;
using TELVOVIO.Util;
using TELVOVIO.Util.Tipos;
using TELVOVIO.Modelos.QITech.Pix;
using TELVOVIO.BPOPadrao.Interfaces;
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;
using static TELVOVIO.BPOCmss.DML.TiposCmss;
using System;

namespace TELVOVIO.BPOCmss.BLL
{
    /// <summary>
    /// Keeps no fields, so an instance can be created per call and shared freely; every method
    /// builds its own dispatcher.
    /// </summary>
    public class BoComissionado : IExtrairDadosCSV
    {
        public Comissionados ConsultarListaComissionado(Status pStatus)
        {
            DispatcherComissionado dispatcher = new DispatcherComissionado();
            return dispatcher.ConsultarListaComissionado(pStatus);
        }

        /// <summary>
        /// pStartRow and pMaxRows go to the dispatcher unchanged. Use the same four filters with
        /// ConsultarComissionado_QdeListaPaginada so the total matches the page contents.
        /// </summary>
        public Comissionados ConsultarComissionado_ListaPaginada(string pNomeComissionado, string pCNPJComissionado, 
            TipoComissionado pTipoComissionado, Status pStatus,
            int pStartRow, int pMaxRows)
        {
            DispatcherComissionado dispatcher = new DispatcherComissionado();
            return dispatcher.ConsultarComissionado_ListaPaginada(pNomeComissionado, pCNPJComissionado, pTipoComissionado, pStatus, 
                                                         pStartRow, pMaxRows);
        }

        /// <summary>
        /// Returns only the row count for the given filters, which a pager needs to work out how
        /// many pages exist.
        /// </summary>
        public int ConsultarComissionado_QdeListaPaginada(string pNomeComissionado, string pCNPJComissionado, 
            TipoComissionado pTipoComissionado, Status pStatus)
        {
            DispatcherComissionado dispatcher = new DispatcherComissionado();
            return dispatcher.ConsultarComissionado_QtdListaPaginada(pNomeComissionado, pCNPJComissionado, pTipoComissionado, pStatus);
        }

        public Comissionados ConsultarComissionadoPromotora(int pCodigoBackOffice, int pCodigoPromotora)
        {
            DispatcherComissionado dispatcher = new DispatcherComissionado();
            return dispatcher.ConsultarComissionadoPromotora(pCodigoBackOffice, pCodigoPromotora);
        }

        public Comissionados ConsultarListaComissionadoPromotora(TipoBackOffice pTipoBackOffice, int pCodigoPromotora)
        {
            DispatcherComissionado dispatcher = new DispatcherComissionado();
            return dispatcher.ConsultarListaComissionadoPromotora(pTipoBackOffice, pCodigoPromotora);
        }

        public bool ExisteComissionadoBackOffice(int pCodigoBackOffice)
        {
            DispatcherComissionado dispatcher = new DispatcherComissionado();
            return dispatcher.ExisteComissionadoBackOffice(pCodigoBackOffice);
        }

        public Comissionado ConsultarComissionado(int pCodigoComissionado)
        {
            DispatcherComissionado dispatcher = new DispatcherComissionado();
            return dispatcher.ConsultarComissionado(pCodigoComissionado);
        }

        public CmssPromotoras ConsultarPromotorasComissionado(int pCodigoComissionado)
        {
            DispatcherComissionado dispatcher = new DispatcherComissionado();
            return dispatcher.ConsultarPromotorasComissionado(pCodigoComissionado);
        }

        /// <summary>
        /// Runs without a DispatcherTransacionalJD, so the status change is a single dispatcher
        /// call with no rollback path here.
        /// </summary>
        public void AlterarStatus(int pCodigoComissionado, bool pStatus)
        {
            new DispatcherComissionado().AlterarStatus(pCodigoComissionado, pStatus);
        }

        /// <summary>
        /// Creates the comissionado and links it to every promotora in pPromotoras as one unit of
        /// work. The new code returned by the insert is the key for each link row.
        /// </summary>
        public void IncluirComissionado(string pNomeComissionado, string pCNPJ, string pNumeroBanco, string pNumeroAgencia,
                                        string pNumeroConta, string pContaDV, double pTaxaIR, double pTaxaISS, TipoComissionado pTipoComissionado,
                                        int pCodigoComissionadoMaster, string pLoginUsuario, CmssPromotoras pPromotoras, TipoChavePix pTipoChavePix, TipoContaBancaria pTipoContaBancaria,
                                        bool pBloqueiaPagamento, string pObservacao, TipoFechamentoComissao pTipoFechamento)
        {
            DispatcherComissionado dispComissionado = new DispatcherComissionado();
            DispatcherTransacionalJD trans = new DispatcherTransacionalJD();

            // The dispatcher is registered with the transaction before BeginTrans so its inserts
            // run inside it.
            trans.AddDispatcher(dispComissionado);
            trans.BeginTrans();

            try
            {
                int CodigoComissionado = dispComissionado.IncluirComissionado(pNomeComissionado, pCNPJ, pNumeroBanco, pNumeroAgencia, pNumeroConta, pContaDV,
                                    pTaxaIR, pTaxaISS, pTipoComissionado, pCodigoComissionadoMaster, pLoginUsuario, pTipoChavePix, 
                                    pTipoContaBancaria, pBloqueiaPagamento, pObservacao, pTipoFechamento);           

                // An empty pPromotoras leaves only the comissionado row. A null pPromotoras throws
                // inside the try, so the header insert is rolled back too.
                foreach(CmssPromotora item in pPromotoras)
                {
                    dispComissionado.IncluirComissionadoPromotora(item.CodigoBackOffice, CodigoComissionado, item.CodigoPromotora, item.NomePromotora);
                }

                trans.Commit();
            }
            catch (Exception e)
            {
                // The rollback undoes the header row and any links already written. The new
                // Exception keeps only the inner message, not the inner exception object.
                trans.Rollback();
                throw new Exception("Erro na inclusão do Comissionado: " + e.Message);
            }
        }

        /// <summary>
        /// Replaces all data for an existing comissionado in one transaction: first its own fields,
        /// then its full set of promotora links.
        /// </summary>
        public void AlterarComissionado(int pCodigoComissionado, string pNomeComissionado, string pCNPJ, string pNumeroBanco, string pNumeroAgencia,
                                        string pNumeroConta, string pContaDV, double pTaxaIR, double pTaxaISS, TipoComissionado pTipoComissionado,
                                        int pCodigoComissionadoMaster, string pLoginUsuario, CmssPromotoras pPromotoras, TipoChavePix pTipoChavePix, TipoContaBancaria pTipoContaBancaria,
                                        bool pBloqueiaPagamento, string pObservacao, TipoFechamentoComissao pTipoFechamento)
        {
            DispatcherComissionado dispComissionado = new DispatcherComissionado();
            DispatcherTransacionalJD trans = new DispatcherTransacionalJD();

            trans.AddDispatcher(dispComissionado);
            trans.BeginTrans();

            try
            {
                dispComissionado.AlterarComissionado(pCodigoComissionado, pNomeComissionado, pCNPJ, pNumeroBanco, pNumeroAgencia, pNumeroConta, pContaDV,
                        pTaxaIR, pTaxaISS, pTipoComissionado, pCodigoComissionadoMaster,
                        pLoginUsuario, pTipoChavePix, pTipoContaBancaria, pBloqueiaPagamento, pObservacao, pTipoFechamento);

                // All existing links are deleted before the loop reinserts pPromotoras. A
                // promotora left out of the list is therefore unlinked, and an empty list removes
                // every link.
                dispComissionado.ExcluirComissionadoPromotora(pCodigoComissionado);

                foreach (CmssPromotora item in pPromotoras)
                {
                    dispComissionado.IncluirComissionadoPromotora(item.CodigoBackOffice, pCodigoComissionado, item.CodigoPromotora, item.NomePromotora);
                }

                trans.Commit();
            }
            catch (Exception e)
            {
                trans.Rollback();
                throw new Exception("Erro na alteração do Comissionado: " + e.Message);
            }
        }

        /// <summary>
        /// Returns the export data set for the given login straight from the dispatcher, with no
        /// transaction.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            return new DispatcherComissionado().GetDataSetToCSV(pLoginUsuario);
        }
    }
}
