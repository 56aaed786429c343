/*
 * Talks to a web service over HTTPS with one POST per call. Each public method builds a plain-text
 * body of "key:value" lines that starts with the action name and the token, and Request sends it
 * and returns the response text. Request turns both transport failures and responses starting with
 * "ERROR" into exceptions with translated messages, so the callers' catch blocks handle every
 * failure. The callers then split the response into lines and tab-separated fields.
 */
using System;
using System.Net;
using System.IO;
using System.Threading;
using evriVan;

namespace bradelix
{
	public class webKomunikace
	{
		public frmAplikace aplikace;

		/// <summary>
		/// Default value of the UrlWeb application setting. Request reads the address from that
		/// setting, not from this constant.
		/// </summary>
		internal const string URL_WEB = "https://www.vendor-portal.example/service_https.php";

		private const string RES_OK		= "success";
		private const string RES_FAIL		= "error";
		private const string TOKEN			= "YOUR_API_TOKEN";

		public webKomunikace(frmAplikace aplikace)
		{
			this.aplikace = aplikace;
		}

		/// <summary>
		/// Fills tabVersi with one row per response line that has at least two tab-separated fields
		/// (number, description); extra fields are ignored. Returns true when no rows were added,
		/// and also after an error, which is shown in a message box. tabVersi must not already have
		/// these two columns, since Columns.Add throws on a duplicate name.
		/// </summary>
		public bool KontrolaNaNoveVerseNaWebu(string cisloAktualniVerse, ref System.Data.DataTable tabVersi)
		{
			tabVersi.Columns.Add("verz_cislo");
			tabVersi.Columns.Add("verz_popis");

			int cisloAktualni = 1;
			// Takes the three characters after the first, for example "015" from "v015". This runs
			// outside the try block, so the argument must be at least four characters long.
			cisloAktualni = Global.ToInt(cisloAktualniVerse.Substring(1,3));

			string dataReq = "";

			dataReq += "akce:noveverze\n";
			dataReq += "token:" + TOKEN + "\n";
			dataReq += "verzeod:" + cisloAktualni + "\n";
			dataReq += "jazyk:" + aplikace.m_jazykAplikace + "\n";

			try
			{
				string[] radky = this.Request(dataReq).Split('\n');
				foreach (string s  in radky)
				{
					string[] sloupce = s.Split('\t');
					if (sloupce.Length >= 2)
					{
						tabVersi.Rows.Add(new object[] {sloupce[0], sloupce[1]});
					}
				}
			}
			catch (Exception ex)
			{
				string nadpis = "obecne_chyba";
				aplikace.m_prekladac.PrelozSlovo(ref nadpis, aplikace.m_jazykAplikace);
				System.Windows.Forms.MessageBox.Show(aplikace, ex.Message, nadpis, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return true;
			}

			return (tabVersi.Rows.Count == 0);
		}

		/// <summary>
		/// Outputs the first two tab-separated fields of the trimmed response as id and code, each
		/// left empty if absent. Returns false only when the request fails, after showing the
		/// message.
		/// </summary>
		public bool OveritExistenciUctuDleEmailu(string email, out string idregistrace, out string kodregistrace)
		{
			string dataReq = "";

			dataReq += "akce:existenceuctu\n";
			dataReq += "token:" + TOKEN + "\n";
			dataReq += "email:" + email + "\n";

			idregistrace = "";
			kodregistrace = "";

			try
			{
				string[] vysledek =  this.Request(dataReq).Trim().Split(new string[] {"\t"}, StringSplitOptions.None);
				idregistrace = vysledek[0];
				if (vysledek.Length > 1)
					kodregistrace = vysledek[1];
			}
			catch (Exception ex)
			{
				string nadpis = "obecne_chyba";
				aplikace.m_prekladac.PrelozSlovo(ref nadpis, aplikace.m_jazykAplikace);
				System.Windows.Forms.MessageBox.Show(aplikace, ex.Message, nadpis, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return false;
			}

			return true;
		}

		public bool ProvedRegistraci(string id, string kod, string jmeno, string firma, string email, bool bStudent, out string popisChyby)
		{
			popisChyby = "";

			string dataReq = "";

			dataReq += "akce:novaregistrace\n";
			dataReq += "token:" + TOKEN + "\n";
			dataReq += "idregistrace:" + id + "\n";
			dataReq += "kod:" + kod + "\n";
			dataReq += "jmeno:" + jmeno + "\n";
			dataReq += "firma:" + firma + "\n";
			dataReq += "email:" + email + "\n";
			dataReq += "student:" + (bStudent ? "1" : "0") + "\n";
			dataReq += "jazyk:" + aplikace.m_jazykAplikace + "\n";

			try
			{
				// On success the raw response is passed back in popisChyby; on failure the
				// exception message is, and no message box is shown.
				popisChyby = this.Request(dataReq);
			}
			catch (Exception ex)
			{
				popisChyby = ex.Message;
				return false;
			}

			return true;
		}

		public string Request(string dataReq)
		{
			string response = "";

			// This setting is process-wide, so it also applies to every connection the program
			// opens afterwards.
			System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
			try
			{
				HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new System.Uri(Properties.Settings.Default.UrlWeb));
				webRequest.ContentType = "text/plain; charset=utf-8";
				webRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip");
				webRequest.AutomaticDecompression = System.Net.DecompressionMethods.GZip;
				webRequest.Method = "POST";
				// The 30-second limit covers GetRequestStream and GetResponse.
				webRequest.Timeout = 30000; //ms
				webRequest.KeepAlive=false;
				webRequest.UserAgent = "Bradelix v015.04.25";

				using (StreamWriter swRequestWriter = new StreamWriter(webRequest.GetRequestStream()))
				{
					swRequestWriter.Write(dataReq);
					swRequestWriter.Flush();
				}

				// GetResponse throws on HTTP error statuses, which end up in the catch below just
				// like network failures.
				HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();

				using (StreamReader srReadStream = new StreamReader(webResponse.GetResponseStream()))
				{
					response = srReadStream.ReadToEnd();
				}
			}
			catch (Exception ex)
			{
				string popisChyby = "E_POZADAVEK";
				aplikace.m_prekladac.PrelozSlovo(ref popisChyby, aplikace.m_jazykAplikace);
				throw new Exception(popisChyby + " " + ex.Message);
			}

			// For example, "ERROR\tkey\tdetail" throws the translation of "key", a blank line,
			// then "detail". A bare "ERROR" with no tabs throws the whole response text.
			if (response.StartsWith("ERROR"))
			{
				string[] chyby = response.Split('\t');
				if (chyby.Length > 1)
				{
					string err = chyby[1];
					aplikace.m_prekladac.PrelozSlovo(ref err, aplikace.m_jazykAplikace);
					if (chyby.Length > 2)
					{
						throw new Exception(err + "\n\n" + chyby[2]);
					}
					else
					{
						throw new Exception(err);
					}
				}
				else
				{
					throw new Exception(response);
				}
			}

			return response;
		}
	}
}
