// Stand-in for Microsoft Excel automation (Microsoft.Office.Interop.Excel): cell ranges read and
// written through NPOI. Formulas are computed by NPOI's evaluator, not by Excel.
using System;
using System.Collections;
using System.Globalization;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCellType
    {
        xlCellTypeConstants = 2
    }

    public enum XlSpecialCellsValue
    {
        xlTextValues = 2
    }

    public class Comment
    {
        private string m_text;

        internal Comment(string text)
        {
            m_text = text;
        }

        /// <summary>
        /// The arguments are ignored and the stored text is returned, whereas Excel's Comment.Text
        /// with a Text argument replaces the comment's text.
        /// </summary>
        public string Text(object Text, object Start, object Overwrite)
        {
            return m_text;
        }
    }

    /// <summary>
    /// Obdélník buněk listu (řádky a sloupce od 1) nebo výběr jednotlivých buněk ze SpecialCells.
    /// </summary>
    public class Range : IEnumerable
    {
        private Worksheet m_list;
        private int m_r1, m_c1, m_r2, m_c2;
        private ArrayList m_vybraneBunky;

        internal Range(Worksheet list, int r1, int c1, int r2, int c2)
        {
            m_list = list;
            m_r1 = r1;
            m_c1 = c1;
            m_r2 = r2;
            m_c2 = c2;
        }

        public Worksheet Worksheet { get { return m_list; } }
        public int Row { get { return m_r1; } }
        public int Column { get { return m_c1; } }
        public Range Cells { get { return this; } }

        /// <summary>
        /// Buňka na pozici [řádek, sloupec] počítané od levého horního rohu oblasti.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = m_r1 + Convert.ToInt32(RowIndex) - 1, c = m_c1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(m_list, r, c, r, c);
            }
        }

        public IEnumerator GetEnumerator()
        {
            if (m_vybraneBunky != null)
                return m_vybraneBunky.GetEnumerator();
            ArrayList bunky = new ArrayList();
            for (int r = m_r1; r <= m_r2; r++)
                for (int c = m_c1; c <= m_c2; c++)
                    bunky.Add(new Range(m_list, r, c, r, c));
            return bunky.GetEnumerator();
        }

        /// <summary>
        /// Buňky s pevným textem (ne vzorce, čísla ani prázdné); výjimka, když žádná není.
        /// </summary>
        public Range SpecialCells(XlCellType Type, object Value)
        {
            // Type and Value are ignored, so this always picks non-empty string cells. Where
            // nothing matches, it throws InvalidOperationException, whereas Excel raises a COM
            // error.
            ArrayList vybrane = new ArrayList();
            for (int r = m_r1; r <= m_r2; r++)
            {
                IRow radek = m_list.m_list.GetRow(r - 1);
                if (radek == null)
                    continue;
                for (int c = m_c1; c <= m_c2; c++)
                {
                    ICell bunka = radek.GetCell(c - 1);
                    if (bunka != null && bunka.CellType == CellType.String && bunka.StringCellValue != "")
                        vybrane.Add(new Range(m_list, r, c, r, c));
                }
            }
            if (vybrane.Count == 0)
                throw new InvalidOperationException("Nebyly nalezeny žádné buňky.");
            Range vysledek = new Range(m_list, m_r1, m_c1, m_r2, m_c2);
            vysledek.m_vybraneBunky = vybrane;
            return vysledek;
        }

        public object Value
        {
            get { return get_Value(System.Type.Missing); }
        }

        /// <summary>
        /// Hodnota levé horní buňky: string, double, bool nebo DateTime; prázdná buňka null.
        /// Vzorec se vyhodnotí.
        /// </summary>
        public object get_Value(object RangeValueDataType)
        {
            // Only the top-left cell is read, whereas Excel returns a two-dimensional array for a
            // multi-cell range. A formula that evaluates to an error gives null here.
            ICell bunka = Bunka(false);
            if (bunka == null)
                return null;
            CellType typ = bunka.CellType;
            if (typ == CellType.Formula)
            {
                CellValue v = m_list.Workbook.m_sesit.GetCreationHelper().CreateFormulaEvaluator().Evaluate(bunka);
                if (v.CellType == CellType.Numeric) return v.NumberValue;
                if (v.CellType == CellType.Boolean) return v.BooleanValue;
                if (v.CellType == CellType.String) return v.StringValue;
                return null;
            }
            if (typ == CellType.String)
                return bunka.StringCellValue == "" ? null : bunka.StringCellValue;
            if (typ == CellType.Numeric)
                return DateUtil.IsCellDateFormatted(bunka) ? (object)bunka.DateCellValue : bunka.NumericCellValue;
            if (typ == CellType.Boolean)
                return bunka.BooleanCellValue;
            return null;
        }

        /// <summary>
        /// Zápis jako z klávesnice: "=..." je vzorec, číslo s desetinným oddělovačem aplikace je
        /// číslo, "" vymaže buňku, jinak text.
        /// </summary>
        public object FormulaLocal
        {
            set
            {
                string text = value == null ? "" : value.ToString();
                string oddelovac = m_list.Workbook.Application.Oddelovac;
                ICell bunka = Bunka(true);
                double cislo;
                // Function names go to NPOI as written, whereas Excel's FormulaLocal reads
                // localized function names.
                if (text == "")
                    bunka.SetBlank();
                else if (text.StartsWith("=") && text.Length > 1)
                    bunka.SetCellFormula(oddelovac == "," ? text.Substring(1).Replace(",", ".").Replace(";", ",") : text.Substring(1));
                else if (double.TryParse(text, NumberStyles.Float, new NumberFormatInfo { NumberDecimalSeparator = oddelovac }, out cislo))
                    bunka.SetCellValue(cislo);
                else
                    bunka.SetCellValue(text);
            }
        }

        public Comment Comment
        {
            get
            {
                ICell bunka = Bunka(false);
                if (bunka == null || bunka.CellComment == null)
                    return null;
                return new Comment(bunka.CellComment.String.String);
            }
        }

        private ICell Bunka(bool vytvorit)
        {
            ISheet list = m_list.m_list;
            IRow radek = list.GetRow(m_r1 - 1);
            if (radek == null && vytvorit)
                radek = list.CreateRow(m_r1 - 1);
            if (radek == null)
                return null;
            ICell bunka = radek.GetCell(m_c1 - 1);
            if (bunka == null && vytvorit)
                bunka = radek.CreateCell(m_c1 - 1);
            return bunka;
        }
    }
}
