/*
 * Holds a single value: the date of the last commission closing.
 */
using System;

namespace TELVOVIO.BPOCmss.DML
{
    public class ParametrosComissao
    {
        public DateTime DataUltimoFechamento { get; set; }
    }
}
