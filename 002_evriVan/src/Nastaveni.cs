/*
 * Saves Windows Forms layout to the registry under HKEY_CURRENT_USER and restores it: window
 * state, position and size, ListView and DataGridView column widths, Splitter positions,
 * SplitContainer distances, plus loose string values. Every key path starts from c_Klic, and
 * window data goes under \\Forms\\ plus the window's Name. Save methods create keys as needed and
 * load methods open them read-only, so a load finds data only after the matching save ran for the
 * same names. Most methods trace any error and return false instead of throwing; the string save
 * lets errors through.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace evriVan
{
	/// <summary>
	/// Práce s registry.
	/// </summary>
	public class Nastaveni
	{
		public Nastaveni()
		{
		}
		
		static public string c_Klic="Software\\SYLAVIO\\CAD\\";

		internal static Jazyk m_Jazyk=Jazyk.eCJ;


		internal static byte[] key=new byte[32];
		internal static byte[] IV=new byte[16];

		public const CADTyp DEFAULTNI_CAD=CADTyp.e3D_NX;

		#region Nastaveni pro DXF

			internal static bool m_bPouzivatZvlastnihoRuskehoFontuVdxf=false;
			internal static string m_cestaDxfObrazku="";
		#endregion

		
		/// <summary>
		/// Writes WindowState as an int plus the raw Location and Size; NactiStavOkna reads the
		/// same five value names back, so the two lists must stay in step. Returns false for a null
		/// form or any traced registry error.
		/// </summary>
		public static bool UlozStavOkna(Form okno)
		{
			if (okno==null)
			{
				System.Diagnostics.Trace.WriteLine("Do registrů se nepodařilo uložit stav okna.");
				return false;
			}
			
			bool uspesnostOperace=true;

			try
			{
				string klic=String.Format("{0}\\Forms\\{1}", c_Klic, okno.Name);

				// CreateSubKey opens the key or creates it with any missing parent keys, so the
				// first save for a window needs no setup.
				using (RegistryKey RegKlic=Registry.CurrentUser.CreateSubKey(klic))
				{					
					RegKlic.SetValue("WindowState", (int)okno.WindowState);
					RegKlic.SetValue("frmLeftX", okno.Location.X);
					RegKlic.SetValue("frmLeftY", okno.Location.Y);
					RegKlic.SetValue("frmWidth", okno.Size.Width);
					RegKlic.SetValue("frmHeight", okno.Size.Height);
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při ukládání stavu okna '{0}' do registrů. Výjimka: {1}", okno, e.Message));
			}
			return uspesnostOperace;
		}

		public static bool NactiStavOkna(Form okno)
		{
			if (okno==null)
			{
				System.Diagnostics.Trace.WriteLine("Z registrů se nepodařilo se načíst stav okna.");
				return false;
			}

			bool uspesnostOperace=true;

			try
			{
				// Centering is the fallback when nothing is stored; it is switched to Manual once
				// a stored X is found, so the loaded Location actually takes effect when the form
				// is shown.
				okno.StartPosition=FormStartPosition.CenterParent;

				string klic=String.Format("{0}\\Forms\\{1}", c_Klic, okno.Name);

				// OpenSubKey opens read-only and yields null when this window was never saved,
				// which the next check turns into false.
				using (RegistryKey RegKlic=Registry.CurrentUser.OpenSubKey(klic))
				{
					if (RegKlic==null)
						return false;
					// Position and size are gathered into copies and applied only after all four
					// values are read, so a missing value returns false without moving or resizing
					// the form.
					Point pom=okno.Location;
					Size pomSize=okno.Size;

					object hodnota;
		
					// nacteni dat z registru
					hodnota=RegKlic.GetValue("WindowState");					
					// A missing WindowState value makes this unboxing cast throw, and the catch
					// reports it as false.
					okno.WindowState=(FormWindowState)hodnota;

					hodnota=RegKlic.GetValue("frmLeftX");
					if (hodnota==null)
						return false;
					okno.StartPosition = FormStartPosition.Manual;
					pom.X=(int)hodnota;
					
					hodnota=RegKlic.GetValue("frmLeftY");
					if (hodnota==null)
						return false;
					pom.Y=(int)hodnota;

					hodnota=RegKlic.GetValue("frmWidth");
					if (hodnota==null)
						return false;
					pomSize.Width=(int)hodnota;
					hodnota=RegKlic.GetValue("frmHeight");
					if (hodnota==null)
						return false;
					pomSize.Height=(int)hodnota;

					RegKlic.Close();

					okno.Location=pom;
					okno.Size=pomSize;
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při načítání stavu okna '{0}' z registrů. Výjimka: {1}", okno.Name, e.Message));
			}
			return uspesnostOperace;
		}

		#region ListView

		/// <summary>
		/// The Form and UserControl overloads only check for null and delegate by the control's
		/// Name, so both kinds share one key layout.
		/// </summary>
		public static bool UlozListView(Form okno, ListView lv)
		{
			if (okno==null || lv==null)
			{
				System.Diagnostics.Trace.WriteLine("Do registrů se nepodařilo uložit stav ListView.");
				return false;
			}
			return UlozListView(okno.Name, lv);
		}
		public static bool UlozListView(UserControl okno, ListView lv)
		{
			if (okno==null || lv==null)
			{
				System.Diagnostics.Trace.WriteLine("Do registrů se nepodařilo uložit stav ListView.");
				return false;
			}
			return UlozListView(okno.Name, lv);
		}
		/// <summary>
		/// Column widths go into their own subkey \\Forms\\&lt;window&gt;\\&lt;ListView name&gt;:
		/// 'pocet' holds the column count and values '1' to 'n' hold the widths in column order.
		/// For three columns of 120, 80 and 40 it writes pocet=3, 1=120, 2=80, 3=40.
		/// </summary>
		public static bool UlozListView(string nazevOkna, ListView lv)
		{
			if (nazevOkna==null || nazevOkna.Length==0 ||  lv==null)
			{
				System.Diagnostics.Trace.WriteLine("Do registrů se nepodařilo uložit stav ListView.");
				return false;
			}

			bool uspesnostOperace=true;
			try
			{
				string klic=String.Format("{0}\\Forms\\{1}\\{2}", c_Klic, nazevOkna, lv.Name);
				using (RegistryKey RegKlic=Registry.CurrentUser.CreateSubKey(klic))
				{
					if (RegKlic==null)
						return false;
					RegKlic.SetValue("pocet", lv.Columns.Count);
					int i=0;
					foreach (ColumnHeader ch in lv.Columns)
					{
						RegKlic.SetValue((++i).ToString(), ch.Width);
					}
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při ukládání stavu ListView '{0}' do registrů. Výjimka: {1}", lv.Name, e.Message));
			}
			return uspesnostOperace;
		}

		public static bool NactiListView(Form okno, ListView lv)
		{
			if (okno==null || lv==null)
			{
				System.Diagnostics.Trace.WriteLine("Z registrů se nepodařilo načíst stav ListView.");
				return false;
			}
			return NactiListView(okno.Name, lv);
		}
		public static bool NactiListView(UserControl okno, ListView lv)
		{
			if (okno==null || lv==null)
			{
				System.Diagnostics.Trace.WriteLine("Z registrů se nepodařilo načíst stav ListView.");
				return false;
			}
			return NactiListView(okno.Name, lv);
		}
		public static bool NactiListView(string nazevOkna, ListView lv)
		{
			if (nazevOkna==null || nazevOkna.Length==0 ||  lv==null)
			{
				System.Diagnostics.Trace.WriteLine("Z registrů se nepodařilo načíst stav ListView.");
				return false;
			}
			
			bool uspesnostOperace=true;

			try
			{
				string klic=String.Format("{0}\\Forms\\{1}\\{2}", c_Klic, nazevOkna, lv.Name);

				using (RegistryKey RegKlic=Registry.CurrentUser.OpenSubKey(klic))
				{
					if (RegKlic==null)
						return false;
					// A missing count reads as 0, so no width changes. If more widths are stored
					// than the list now has columns, the indexer throws after the earlier widths
					// were already set, and the method returns false.
					int pocet=(int)RegKlic.GetValue("pocet", 0);
				
					for (int i=1; i<=pocet; i++)
						lv.Columns[i-1].Width=(int)RegKlic.GetValue(i.ToString());
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při načítání stavu ListView '{0}' z registrů. Výjimka: {1}", lv.Name, e.Message));
			}
			return uspesnostOperace;
		}

		#endregion

		#region Splitter

		/// <summary>
		/// The position is one value named after the splitter in the window's own key, beside the
		/// window-state values, so it is found only if UlozSplitter ran with the same window and
		/// splitter names.
		/// </summary>
		public static bool NactiSplitter(Form okno, Splitter splitter)
		{
			if (okno==null || splitter==null)
			{
				System.Diagnostics.Trace.WriteLine("Z registrů se nepodařilo načíst stav splitteru.");
				return false;
			}

			bool uspesnostOperace=true;

			try
			{
				string klic=String.Format("{0}\\Forms\\{1}", c_Klic, okno.Name);
				
				using (RegistryKey RegKlic=Registry.CurrentUser.OpenSubKey(klic))
				{
					if (RegKlic==null)
						return false;
					object hodnota;
					
					hodnota=RegKlic.GetValue(splitter.Name);
					if (hodnota==null)
						return false;
					splitter.SplitPosition=(int)hodnota;
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při načítání stavu splitteru '{0}' z registrů. Výjimka: {1}", splitter.Name, e.Message));
			}
			return uspesnostOperace;
		}
		/// <summary>
		/// Same as the Form overload, keyed by the UserControl's Name.
		/// </summary>
		public static bool NactiSplitter(UserControl okno, Splitter splitter)
		{
			if (okno==null || splitter==null)
			{
				System.Diagnostics.Trace.WriteLine("Z registrů se nepodařilo načíst stav splitteru.");
				return false;
			}
			bool uspesnostOperace=true;

			try
			{
				string klic=String.Format("{0}\\Forms\\{1}", c_Klic, okno.Name);
				
				using (RegistryKey RegKlic=Registry.CurrentUser.OpenSubKey(klic))
				{
					if (RegKlic==null)
						return false;
					object hodnota;
					
					hodnota=RegKlic.GetValue(splitter.Name);
					if (hodnota==null)
						return false;
					splitter.SplitPosition=(int)hodnota;
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při načítání stavu splitteru '{0}' z registrů. Výjimka: {1}", splitter.Name, e.Message));
			}
			return uspesnostOperace;
		}
		/// <summary>
		/// Stores SplitPosition under the splitter's Name in the window key, creating the key if
		/// needed; NactiSplitter reads it back.
		/// </summary>
		public static bool UlozSplitter(Form okno, Splitter splitter)
		{
			if (okno==null || splitter==null)
			{
				System.Diagnostics.Trace.WriteLine("Do registrů se nepodařilo uložit stav splitteru.");
				return false;
			}
			bool uspesnostOperace=true;
			try
			{
				string klic=String.Format("{0}\\Forms\\{1}", c_Klic, okno.Name);

				using (RegistryKey RegKlic=Registry.CurrentUser.CreateSubKey(klic))
				{
					if (RegKlic==null)
						return false;

					RegKlic.SetValue(splitter.Name, splitter.SplitPosition);
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při ukládání stavu splitteru '{0}' do registrů. Výjimka: {1}", splitter.Name, e.Message));
			}
			return uspesnostOperace;
		}
		public static bool UlozSplitter(UserControl okno, Splitter splitter)
		{
			if (okno==null || splitter==null)
			{
				System.Diagnostics.Trace.WriteLine("Do registrů se nepodařilo uložit stav splitteru.");
				return false;
			}
			bool uspesnostOperace=true;
			try
			{
				string klic=String.Format("{0}\\Forms\\{1}", c_Klic, okno.Name);
				
				using (RegistryKey RegKlic=Registry.CurrentUser.CreateSubKey(klic))
				{
					if (RegKlic==null)
						return false;

					RegKlic.SetValue(splitter.Name, splitter.SplitPosition);
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při ukládání stavu splitteru '{0}' do registrů. Výjimka: {1}", splitter.Name, e.Message));
			}
			return uspesnostOperace;
		}
		/// <summary>
		/// SplitContainer uses the same key and value naming as Splitter but stores
		/// SplitterDistance; the string overloads let callers give the window name directly.
		/// </summary>
		public static bool NactiSplitContainer(UserControl okno, SplitContainer splitCont)
		{
			if (okno==null || splitCont==null)
			{
				System.Diagnostics.Trace.WriteLine("Z registrů se nepodařilo načíst stav splitteru.");
				return false;
			}
			bool uspesnostOperace=true;

			try
			{
				string klic=String.Format("{0}\\Forms\\{1}", c_Klic, okno.Name);
				
				using (RegistryKey RegKlic=Registry.CurrentUser.OpenSubKey(klic))
				{
					if (RegKlic==null)
						return false;
					object hodnota;
					
					hodnota=RegKlic.GetValue(splitCont.Name);
					if (hodnota==null)
						return false;
					splitCont.SplitterDistance=(int)hodnota;
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při načítání stavu SplitContainer '{0}' z registrů. Výjimka: {1}", splitCont.Name, e.Message));
			}
			return uspesnostOperace;
		}
		public static bool NactiSplitContainer(string jmenoOkna, SplitContainer splitCont)
		{
			if (jmenoOkna==null || splitCont==null)
			{
				System.Diagnostics.Trace.WriteLine("Z registrů se nepodařilo načíst stav splitteru.");
				return false;
			}
			bool uspesnostOperace=true;

			try
			{
				string klic=String.Format("{0}\\Forms\\{1}", c_Klic, jmenoOkna);
				
				using (RegistryKey RegKlic=Registry.CurrentUser.OpenSubKey(klic))
				{
					if (RegKlic==null)
						return false;
					object hodnota;
					
					hodnota=RegKlic.GetValue(splitCont.Name);
					if (hodnota==null)
						return false;
					splitCont.SplitterDistance=(int)hodnota;
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při načítání stavu SplitContainer '{0}' z registrů. Výjimka: {1}", splitCont.Name, e.Message));
			}
			return uspesnostOperace;
		}
		/// <summary>
		/// Writes the current SplitterDistance under the container's Name; NactiSplitContainer with
		/// the same window name restores it.
		/// </summary>
		public static bool UlozSplitContainer(UserControl okno, SplitContainer splitCont)
		{
			if (okno==null || splitCont==null)
			{
				System.Diagnostics.Trace.WriteLine("Do registrů se nepodařilo uložit stav splitteru.");
				return false;
			}
			bool uspesnostOperace=true;
			try
			{
				string klic=String.Format("{0}\\Forms\\{1}", c_Klic, okno.Name);
				
				using (RegistryKey RegKlic=Registry.CurrentUser.CreateSubKey(klic))
				{
					if (RegKlic==null)
						return false;

					RegKlic.SetValue(splitCont.Name, splitCont.SplitterDistance);
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při ukládání stavu SplitContainer '{0}' do registrů. Výjimka: {1}", splitCont.Name, e.Message));
			}
			return uspesnostOperace;
		}
		public static bool UlozSplitContainer(string jmenoOkna, SplitContainer splitCont)
		{
			if (jmenoOkna==null || splitCont==null)
			{
				System.Diagnostics.Trace.WriteLine("Do registrů se nepodařilo uložit stav splitteru.");
				return false;
			}
			bool uspesnostOperace=true;
			try
			{
				string klic=String.Format("{0}\\Forms\\{1}", c_Klic, jmenoOkna);
				
				using (RegistryKey RegKlic=Registry.CurrentUser.CreateSubKey(klic))
				{
					if (RegKlic==null)
						return false;

					RegKlic.SetValue(splitCont.Name, splitCont.SplitterDistance);
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při ukládání stavu SplitContainer '{0}' do registrů. Výjimka: {1}", splitCont.Name, e.Message));
			}
			return uspesnostOperace;
		}

		#endregion

		#region Ulozeni/nacitani strings z/do registry

		public static void UlozUdaj(string hodnota, string klic)
		{
			string klicStr=String.Format("{0}\\udaje", c_Klic);

			using (RegistryKey RegKlic=Registry.CurrentUser.CreateSubKey(klicStr))
			{
				if (hodnota!=null)
					RegKlic.SetValue(klic, hodnota);
				RegKlic.Close();
			}
		}

		/// <summary>
		/// hodnota changes only on success: a missing value gives an empty string, while a missing
		/// key, a non-string value or any other error is swallowed and leaves the caller's string
		/// as it was.
		/// </summary>
		public static void NactiUdaj(ref string hodnota, string klic)
		{
			try
			{
				string klicStr=String.Format("{0}\\udaje", c_Klic);
				using (RegistryKey RegKlic=Registry.CurrentUser.OpenSubKey(klicStr))
				{
					hodnota=(string)RegKlic.GetValue(klic, "");

					RegKlic.Close();
				}
			}
			catch
			{}
		}
		#endregion

		#region DataGridView

		/// <summary>
		/// Uses the ListView layout for DataGridView columns, pocet plus 1-based widths in
		/// collection order, under \\Forms\\&lt;window&gt;\\&lt;grid name&gt;; NactiDataGridView
		/// restores it the same way and returns false if the grid has fewer columns than stored.
		/// </summary>
		public static bool UlozDataGridView(string nazevOkna, DataGridView dgv)
		{
			bool uspesnostOperace=true;

			try
			{
				string klic=String.Format("{0}\\Forms\\{1}\\{2}", c_Klic, nazevOkna, dgv.Name);
				using (RegistryKey RegKlic=Registry.CurrentUser.CreateSubKey(klic))
				{
					if (RegKlic==null)
						return false;
					RegKlic.SetValue("pocet", dgv.Columns.Count);
					int i=0;
					foreach (DataGridViewColumn ch in dgv.Columns)
					{
						RegKlic.SetValue((++i).ToString(), ch.Width);
					}
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při ukládání stavu DataGridView '{0}' do registrů. Výjimka: {1}", dgv.Name, e.Message));
			}
			return uspesnostOperace;
		}
		public static bool NactiDataGridView(string nazevOkna, DataGridView dgv)
		{
			bool uspesnostOperace=true;

			try
			{
				string klic=String.Format("{0}\\Forms\\{1}\\{2}", c_Klic, nazevOkna, dgv.Name);

				using (RegistryKey RegKlic=Registry.CurrentUser.OpenSubKey(klic))
				{
					if (RegKlic==null)
						return false;
					int pocet=(int)RegKlic.GetValue("pocet", 0);
				
					for (int i=1; i<=pocet; i++)
						dgv.Columns[i-1].Width=(int)RegKlic.GetValue(i.ToString());
					RegKlic.Close();
				}
			}
			catch (Exception e)
			{
				uspesnostOperace=false;
				System.Diagnostics.Trace.WriteLine(String.Format("Chyba při načítání stavu DataGridView '{0}' z registrů. Výjimka: {1}", dgv.Name, e.Message));
			}
			return uspesnostOperace;
		}
		#endregion
	}
}
