using TELVOVIO.BPOCmss.DAL;
using TELVOVIO.BPOCmss.DML;

namespace TELVOVIO.BPOCmss.BLL
{
    public class BoParametrosComissao
    {        
        public ParametrosComissao ConsultarParametrosComissao()
        {
            var q = new DispatcherParametrosComissao();
            return q.ConsultarParametrosComissao();
        }               

        public void AtualizarParametrosComissao(ParametrosComissao pParametros)
        {
            DispatcherParametrosComissao r = new DispatcherParametrosComissao();

            r.AtualizarParametrosComissao(pParametros);             
        }
    }
}
