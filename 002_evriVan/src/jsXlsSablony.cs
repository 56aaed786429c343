using System;

namespace evriVan
{
	/// <summary>
	/// Spravuje vsechny Xls sablony.
	/// </summary>
	public class jsXlsSablony
	{	
		public jsXlsSablony()
		{			
		}
		
		/// <summary>
		/// Writes a copy, and the template stays the open file. Returns false on any error.
		/// </summary>
		public bool UlozJako(jsXls xls, string cestaKSouboru)
		{
			try
			{
				if (xls.WorkBook!=null)
					xls.WorkBook.SaveCopyAs(cestaKSouboru);
			}
			catch
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Overwrites the template itself. Returns true also when nothing is open.
		/// </summary>
		public bool Uloz(jsXls xls, String cestaKSouboru)
		{
			try
			{
				if (xls.WorkBook!=null)
				xls.WorkBook.Save();
			}
			catch
			{
				return false; // byl otevren v excelu atp.
			}
			return true;
		}
	}
}
