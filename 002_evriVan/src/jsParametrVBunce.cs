/*
 * Holds one parsed piece of a cell's text with its kind. VratitHodnotuParametru returns what goes
 * back into the cell: for ePromenna the NovaHodnota once set, otherwise '&' plus the name, so an
 * unset variable keeps its marker; other kinds return their text unchanged.
 */
using solderoSEOvladac;

namespace evriVan
{
	/// <summary>
	/// Parametr z obsahu buňky v excelu.
	/// </summary>
	public class jsParametrVBunce
	{
	    public const char IDParametrPromenna='&';
	    public const char IDParametrText='#';

		private TypParametruVBunce m_typParametru;
		private string m_text;
		private string m_novaHodnota;

		public jsParametrVBunce(TypParametruVBunce typParametru, string text)
		{
			m_typParametru=typParametru;
			m_text=text;
		}

		public string Text
		{
			get { return m_text; }
			set { m_text=value; }
		}
		public TypParametruVBunce TypParametruVBunce
		{
			get { return m_typParametru; }
		}

		public string NovaHodnota
		{
			get { return m_novaHodnota; }
			set { m_novaHodnota=value; }
		}

		public string VratitHodnotuParametru()
		{
			if (m_typParametru==TypParametruVBunce.ePromenna)
			{
				if (m_novaHodnota==null)
					return IDParametrPromenna+m_text;
				else
					return m_novaHodnota;
			}
			else
				return m_text;
		}
	}
}
