// Stand-in for the attribute library of external calculation DLLs: evriVan (ExterniVypocet.cs)
// finds these attributes on the public static methods of such DLLs by type identity.
using System;

namespace vklExterniFunkce
{
    /// <summary>
    /// Označuje veřejnou statickou metodu jako funkci externího výpočtu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class vklFunkceAttribute : Attribute
    {
        public string Nazev { get; set; }
        public string Popis { get; set; }
        public string Autor { get; set; }
    }

    /// <summary>
    /// Popisuje parametr funkce externího výpočtu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class vklParametrAttribute : Attribute
    {
        public string Nazev { get; set; }
        public string Popis { get; set; }
    }

    /// <summary>
    /// Popisuje návratovou hodnotu funkce externího výpočtu.
    /// </summary>
    [AttributeUsage(AttributeTargets.ReturnValue)]
    public class vklReturnAttribute : Attribute
    {
        public string Nazev { get; set; }
        public string Popis { get; set; }
    }
}
