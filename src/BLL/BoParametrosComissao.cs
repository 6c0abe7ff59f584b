/*
 * Reads and saves the commission parameter set. Each call uses a new DispatcherParametrosComissao,
 * with no logic of its own.
 */
using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;

namespace TELVOVIO.BPOCmss.BLL
{
    public class BoParametrosComissao
    {        
        public ParametrosComissao ConsultarParametrosComissao()
        {
            var dispatcher = new DispatcherParametrosComissao();
            return dispatcher.ConsultarParametrosComissao();
        }               

        public void AtualizarParametrosComissao(ParametrosComissao pParametros)
        {
            DispatcherParametrosComissao dispatcher = new DispatcherParametrosComissao();

            dispatcher.AtualizarParametrosComissao(pParametros);             
        }
    }
}
