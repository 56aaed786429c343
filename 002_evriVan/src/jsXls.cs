/*
 * Opens an Excel template through Office interop, scans every worksheet for text cells containing
 * '&' variables, and records those cells as jsBunka objects. Otevri must succeed first;
 * Zkonkretizuj then sets values on the shared variable objects from a name-to-value table and asks
 * each recorded cell to update itself, VolatMakra runs named macros, and Zavri closes the workbook
 * without saving. m_mapaPromennych and m_editovaneBunky are rebuilt on every Otevri, and the map
 * holds the same variable objects that sit inside the cells, which is how one assignment reaches
 * every cell using that variable.
 */
using System;
using System.Collections;
using Microsoft.Office.Interop.Excel;
using solderoSEOvladac;

namespace evriVan
{
	/// <summary>
	/// Zajišťuje otevření, uzavření uložení xls souboru.
	/// </summary>
	public class jsXls
	{
		private Workbook m_workbook;
		public System.Collections.Hashtable m_mapaPromennych; // datový typ parametrVBunce
		ArrayList m_editovaneBunky;
		private string m_cestaSablony="";

		public jsXls(string cestaSablony)
		{
			m_cestaSablony=cestaSablony;
		}

		public bool Otevri(Microsoft.Office.Interop.Excel.Application excAplikace, string pridavekKpromenneVxls)
		{
			// The decimal separator Excel uses is published to jsBunka.DESETINNY_ODDELOVAC_EXCEL:
			// with system separators it comes from the current culture, after clearing cached
			// culture data so changed regional settings are seen; otherwise from Excel's own
			// setting.
			if (excAplikace.UseSystemSeparators==true)
			{
				System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
				System.Globalization.CultureInfo ci=System.Globalization.CultureInfo.CurrentCulture;
				jsBunka.DESETINNY_ODDELOVAC_EXCEL=ci.NumberFormat.NumberDecimalSeparator;
			}
			else
			{
				jsBunka.DESETINNY_ODDELOVAC_EXCEL=excAplikace.DecimalSeparator;
			}

			// kolekce parametru
			m_mapaPromennych=new Hashtable();
			m_editovaneBunky=new ArrayList();
		
			// otevření
			try
			{
				if (excAplikace==null)
					return false;

				m_workbook=excAplikace.Workbooks.Open(m_cestaSablony, 
					System.Type.Missing, System.Type.Missing, System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing, System.Type.Missing,  System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing,  System.Type.Missing, System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing, System.Type.Missing);
			}
			catch
			{
				// Closing on failure leaves m_workbook null, so later calls see no open workbook.
				Zavri();
				return false;
			}
		
			// procházet od prvního listu
			foreach(Worksheet xlsList in m_workbook.Worksheets)
			{
				ZpracovatList(xlsList, pridavekKpromenneVxls);
			}
			return true;
		}

		private void ZpracovatList(Worksheet xlsList, string pridavekKpromenneVxls)
		{
			Range range=xlsList.UsedRange;
			Range cellRange;
			try
			{
				// Limits the scan to cells holding typed text, skipping formulas and numbers;
				// Excel throws when a sheet has no such cells, and that sheet is then skipped.
				cellRange=range.SpecialCells(XlCellType.xlCellTypeConstants, 
					XlSpecialCellsValue.xlTextValues);
			}
			catch
			{				
				return;
			}

			jsParserBunky parser=new jsParserBunky();
			
			foreach (Range c in cellRange.Cells)
			{
				if (c.get_Value(System.Reflection.Missing.Value)!=null)
				{
					ArrayList jsparametryVbunce=parser.RozparsovatBunku(ref m_mapaPromennych, pridavekKpromenneVxls, c.get_Value(System.Reflection.Missing.Value).ToString());
					// Only cells whose text gives pieces, meaning it contains at least one '&',
					// are kept, with their sheet, row and column.
					if (jsparametryVbunce.Count > 0)
					{
						m_editovaneBunky.Add(new jsBunka(xlsList, 
							jsparametryVbunce, 
							c.Row, c.Column));
					}
				}
			}
		}

		public void Zavri()
		{
			try
			{
				if (m_workbook!=null)
					m_workbook.Close(false, System.Type.Missing, System.Type.Missing);
			}
			catch
			{}
			m_workbook=null;
		}

		/// <summary>
		/// Names not found in the template are ignored. Each cell whose update fails is appended to
		/// chyby as Sheet.ColumnRow='value'; , e.g. sheet List1, column 3, row 5 gives List1.C5.
		/// The result is true whenever it does not throw, so callers must check chyby.
		/// </summary>
		public bool Zkonkretizuj(Hashtable mapaHodnotPromennych, ref string chyby)
		{
			// vyhleda zadane promenne
			if (m_workbook==null)
				throw new Exception("Exception: metoda Zkonkretizuj() je volána před úspěšným otevřením XLS šablony nebo nad už uzavřenou šablonou.");


			foreach(string nazevPromenne in mapaHodnotPromennych.Keys)
			{
				if (m_mapaPromennych.ContainsKey(nazevPromenne))
					((jsParametrVBunce)m_mapaPromennych[nazevPromenne]).NovaHodnota=mapaHodnotPromennych[nazevPromenne].ToString();
			}

			//nahradit hodnoty v bunkách hodnotami promenných
			foreach (jsBunka b in m_editovaneBunky)
			{
				if (!b.AktulizovatBunku())
				{
					chyby+=b.List.Name+"."+NalezeniSloupceXls(b.Sloupec)+b.Radka+"='"+b.NovaHodnota+"'; ";
				}
			}
			return true;
		}

		public bool VolatMakra(ArrayList makra, ref string chyby)
		{
			// chyby is reset first; a failing macro adds a message and the remaining macros still
			// run, so the result is false if any one failed. The Missing values fill the optional
			// argument slots of Application.Run.
			chyby="";
			foreach (object makro in makra)
			{
				try
				{
					m_workbook.Application.Run(
						makro, 
						System.Reflection.Missing.Value,
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value,
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value, 
						System.Reflection.Missing.Value);
				}
				catch
				{
					chyby+="Nepodařilo se zavolat nad dokumentem XLS makro '"+makro+"'.";
				}
			}
			if (chyby=="")
				return true;
			return false;
		}

		public string VratCestu()
		{
			return m_cestaSablony;
		}
		
		/// <summary>
		/// Converts a 1-based column number to Excel letters by recursing on the higher digit: 28
		/// gives 27/26=1, so 'A', then 27%26=1 gives 'B', so 'AB'; 26 gives 25/26=0 and just 'Z'.
		/// </summary>
		public static string NalezeniSloupceXls(int sloupec)
		{
			string Sloupecek="";
			
			int prvniZa=(sloupec-1)/26;
			if (prvniZa>0)
				Sloupecek=NalezeniSloupceXls(prvniZa);
			Sloupecek+=(((char)(((sloupec-1) % 26)+(int)'A'))).ToString();
			return Sloupecek;
		}
		public Workbook WorkBook
		{
			get { return m_workbook; }
		}
	}
}
