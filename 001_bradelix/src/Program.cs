/*
 * With -modinstal as the first argument, Main sets Nastaveni.bUkladatRegDoInit instead of calling
 * NacistInitSoubor, then runs frmAplikace only if both of its checks pass.
 */
namespace bradelix
{
	using System;
	using System.Windows.Forms;

	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			if( args.Length >= 1 && args[0] == "-modinstal" )
			{
				Nastaveni.bUkladatRegDoInit = true;
			}
			else
			{
				Nastaveni.NacistInitSoubor();
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			frmAplikace frmAplika1 = new frmAplikace();
			// The && short-circuits, so KontrolaCislaVerse runs only after KontrolaPrihlaseni
			// returns true; otherwise Main returns without showing the form.
			if( frmAplika1.KontrolaPrihlaseni() &&
				frmAplika1.KontrolaCislaVerse() )
			{
				Application.Run(frmAplika1);// Hlavni_okno
			}


		}

	}
}
