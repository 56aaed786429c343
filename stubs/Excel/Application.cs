// Stand-in for Microsoft Excel automation (Microsoft.Office.Interop.Excel): Excel itself is not on this
// machine. Only the members evriVan calls; workbooks are read and written by NPOI. Macros cannot run.
using System;
using System.Globalization;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Aplikace Excel: nastavení oddělovačů a otevírání sešitů.
    /// </summary>
    public class Application
    {
        private Workbooks m_workbooks;

        public Application()
        {
            m_workbooks = new Workbooks(this);
            DisplayAlerts = true;
            UseSystemSeparators = true;
            DecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }

        public bool DisplayAlerts { get; set; }
        public bool UseSystemSeparators { get; set; }
        public string DecimalSeparator { get; set; }
        public Workbooks Workbooks { get { return m_workbooks; } }

        /// <summary>
        /// Oddělovač desetinných míst, se kterým se čtou čísla zapsaná přes FormulaLocal.
        /// </summary>
        internal string Oddelovac
        {
            get { return UseSystemSeparators ? CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator : DecimalSeparator; }
        }

        /// <summary>
        /// Sešity se drží jen v paměti, ukončení aplikace nic neuzavírá.
        /// </summary>
        public void Quit()
        {
        }

        /// <summary>
        /// Makro umí spustit jen Excel sám.
        /// </summary>
        public object Run(object Macro, params object[] argumenty)
        {
            throw new NotSupportedException("Makro '" + Macro + "' nelze spustit: makra spouští jen aplikace Microsoft Excel, která na tomto počítači není.");
        }

        /// <summary>
        /// Cesta zapsaná se zpětnými lomítky platí i tam, kde oddělovačem je '/'.
        /// </summary>
        internal static string Cesta(object cesta)
        {
            return cesta.ToString().Replace('\\', Path.DirectorySeparatorChar);
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        private Application m_aplikace;

        internal Workbooks(Application aplikace)
        {
            m_aplikace = aplikace;
        }

        /// <summary>
        /// Otevře sešit .xls nebo .xlsx; ostatní argumenty volající předává jako Missing.
        /// </summary>
        public Workbook Open(string Filename, params object[] dalsi)
        {
            return new Workbook(m_aplikace, Application.Cesta(Filename));
        }
    }
}
