/*
 * Splits a cell's text into jsParametrVBunce pieces: '&name' becomes ePromenna, '#text' becomes
 * eText, and text around them becomes eTextBezID. The text and a cursor live in fields that
 * RozparsovatBunku resets on each call, and the private readers advance that shared cursor, so one
 * instance parses one cell at a time.
 */
using System;
using System.Collections;

namespace evriVan
{                 
	/// <summary>
	/// Zajišťuje rozpoznávaní obsahu buňky.
	/// </summary>
	public class jsParserBunky
	{
		private string m_obsahBunky;
		private int pozice; // pozice pro parsování


		public jsParserBunky()
		{
			m_obsahBunky="";
			pozice=00;
		}

		private bool IsEnd()
		{
			return (pozice>=m_obsahBunky.Length);
		}
		
		/// <summary>
		/// Reads from the cursor up to, not including, the next '&amp;' or '#', leaving the cursor
		/// on that marker or at the end.
		/// </summary>
		private string PrecistRetezecPredParametrem()
		{
			int pozicePom=pozice;

			while(!IsEnd())
			{
				if (JeIdentifikatorParametru())
					break;
				pozice++;
			}
			if (pozicePom==pozice)
				return "";
			return m_obsahBunky.Substring(pozicePom, pozice-pozicePom);
		}
		
		private bool JeIdentifikatorParametru()
		{
			if (m_obsahBunky[pozice]==jsParametrVBunce.IDParametrPromenna || m_obsahBunky[pozice]==jsParametrVBunce.IDParametrText )
				return true;
			return false;
		}

		/// <summary>
		/// Variables are shared through mapaPromennych, keyed by name plus pridavekKpromenneVxls,
		/// so every occurrence of a variable is the same object and one NovaHodnota assignment
		/// reaches all of them. Text without any '&amp;' yields an empty list, even if it contains
		/// '#'.
		/// </summary>
		public ArrayList RozparsovatBunku(ref Hashtable mapaPromennych, string pridavekKpromenneVxls, string obsahBunky)			
		{
			if (obsahBunky==null)
				m_obsahBunky="";
			else
				m_obsahBunky=obsahBunky;
			pozice=0;

			ArrayList rsl=new ArrayList();
			if (m_obsahBunky.IndexOf(jsParametrVBunce.IDParametrPromenna)==-1)
				return rsl;

			string text;

			text=PrecistRetezecPredParametrem();
			if (text!="")
				rsl.Add(new jsParametrVBunce(TypParametruVBunce.eTextBezID, text));

			// Trace for 'L=&a mm' with suffix '_1': 'L=' becomes eTextBezID, the name 'a' stops at
			// the space and is stored as 'a_1', then ' mm' becomes eTextBezID.
			while (!IsEnd())
			{
				jsParametrVBunce par=null;
				if (m_obsahBunky[pozice]==jsParametrVBunce.IDParametrPromenna)
				{
					pozice++;
					string text2=PrecistNazevPromenne();
					// An '&' with no name is kept as literal text: '5 & 6' gives '5 ', then '& 6'
					// is appended to that piece, ending as one piece '5 & 6'.
					if (text2=="")
					{
						text=jsParametrVBunce.IDParametrPromenna+PrecistRetezecPredParametrem();
						if (rsl.Count>0)
						{
							if (((jsParametrVBunce)rsl[rsl.Count-1]).TypParametruVBunce==TypParametruVBunce.eText || 
								((jsParametrVBunce)rsl[rsl.Count-1]).TypParametruVBunce==TypParametruVBunce.eTextBezID)
							{
								((jsParametrVBunce)rsl[rsl.Count-1]).Text+=text;
							}
							else
								rsl.Add(new jsParametrVBunce(TypParametruVBunce.eTextBezID, text));
						}
						else
							rsl.Add(new jsParametrVBunce(TypParametruVBunce.eTextBezID, text));
					}
					else
					{
						if (mapaPromennych.ContainsKey(text2+pridavekKpromenneVxls))
							rsl.Add((jsParametrVBunce)mapaPromennych[text2+pridavekKpromenneVxls]);
						else
						{
							rsl.Add(new jsParametrVBunce(TypParametruVBunce.ePromenna, text2+pridavekKpromenneVxls));
							mapaPromennych.Add(text2+pridavekKpromenneVxls, rsl[rsl.Count-1]);
						}
					}
				}
				else if (m_obsahBunky[pozice]==jsParametrVBunce.IDParametrText)
				{
					// Text after '#' runs up to the next '&' only, so it may contain spaces and
					// more '#'.
					pozice++;
					string text2=PrecistTextKPromenne();
					rsl.Add(new jsParametrVBunce(TypParametruVBunce.eText, text2));
				}

				text=PrecistRetezecPredParametrem();
				if (text!="")
					rsl.Add(new jsParametrVBunce(TypParametruVBunce.eTextBezID, text));
			}
			return rsl;
		}

		private string PrecistNazevPromenne()
		{
			int pozicePom=pozice;
			while (!IsEnd())
			{
				if (KonecParametruPromenne())
					break;
				pozice++;
			}
			if (pozicePom==pozice)
				return "";

			return m_obsahBunky.Substring(pozicePom, pozice-pozicePom);
			
		}

		private bool KonecParametruPromenne()
		{
			if (m_obsahBunky[pozice]=='&' || 
			m_obsahBunky[pozice]=='#' ||
			m_obsahBunky[pozice]==' ' ||
			m_obsahBunky[pozice]=='\n' ||
			m_obsahBunky[pozice]=='\t')
				return true;
			return false;
		}

		private string PrecistTextKPromenne()
		{
			int pozicePom=pozice;
			while (!IsEnd())
			{
				if (m_obsahBunky[pozice]=='&') // konec tetu
					break;
				pozice++;
			}			
			if (pozicePom==pozice)
				return "";

			return m_obsahBunky.Substring(pozicePom, pozice-pozicePom);
		}
	}
}
