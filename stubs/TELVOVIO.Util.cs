// Stand-in for the maker's TELVOVIO.Util library (not this project's code): only the members this project calls.
using System;
using System.ComponentModel;
using System.Linq;

namespace TELVOVIO.Util
{
    public static class Constantes
    {
        /// <summary>
        /// Data de um evento que ainda não aconteceu
        /// </summary>
        public static readonly DateTime DataIndeterminada = new DateTime(1900, 1, 1);
    }

    public static class StringExtensoes
    {
        public static string OnlyNumber(this string pTexto)
        {
            return new string((pTexto ?? string.Empty).Where(char.IsDigit).ToArray());
        }
    }
}

namespace TELVOVIO.Util.Tipos
{
    public static class EnumExtensoes
    {
        /// <summary>
        /// O [DefaultValue] do item como texto (o nome do item quando não tem)
        /// </summary>
        public static string ToDefaultValue(this Enum pValor)
        {
            DefaultValueAttribute atributo = (DefaultValueAttribute)Attribute.GetCustomAttribute(
                pValor.GetType().GetField(pValor.ToString()), typeof(DefaultValueAttribute));
            return Convert.ToString(atributo != null ? atributo.Value : pValor);
        }
    }
}

namespace TELVOVIO.Util.Atributos
{
    /// <summary>
    /// Código de acesso e páginas de uma rotina
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RotaRotinaAttribute : Attribute
    {
        public string CodigoAcesso { get; }
        public string[] Paginas { get; }

        public RotaRotinaAttribute(string pCodigoAcesso, params string[] pPaginas)
        {
            CodigoAcesso = pCodigoAcesso;
            Paginas = pPaginas;
        }
    }
}
