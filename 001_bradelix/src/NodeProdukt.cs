/*
 * Defines a TreeNode subclass holding values set once through an internal constructor and exposed
 * only through getters, so nothing outside the class can change them after construction. NodeDil
 * reads PrepnoutNaHlavniFoto and CestaFoto from it to choose an image path. VratCestaInfo is the
 * one member that computes anything: it uses the stored info path as a composite format string.
 */
using System;

namespace bradelix
{
	public class NodeProdukt : System.Windows.Forms.TreeNode
	{
		private string m_cestaFoto = "";
		private string m_cestaVCK = "";
		private string m_cestaInfo = "";

        private string m_kod = "";
		private string m_skupina = "";

		/// <summary>
		/// Defaults to true, but like every other initializer here the constructor always
		/// overwrites it.
		/// </summary>
		private bool m_bAktivni = true;

		private string m_nazevKapitoly = "";

		/// <summary>
		/// Both ints are stored and returned as given; nothing in this class reads or combines
		/// them.
		/// </summary>
		private int m_maska = 0;
		private int m_maskaTisk = 0;

		/// <summary>
		/// Exposed as PrepnoutNaHlavniFoto; when true,
		/// NodeDil.VratCestuNaObrazekSeZohlednenimPrepnuti returns CestaFoto instead of the
		/// NodeDil's own path.
		/// </summary>
		private bool m_bTisknoutHlavniObrazek = false;

		private string m_linkPopisCJ = "";
		private string m_linkPopisAJ = "";
		private string m_linkPopisNJ = "";
		private string m_linkPopisFJ = "";

		private string m_linkCADCJ = "";
		private string m_linkCADAJ = "";
		private string m_linkCADNJ = "";
		private string m_linkCADFJ = "";

		private string m_linkZipCJ = "";
		private string m_linkZipAJ = "";
		private string m_linkZipNJ = "";
		private string m_linkZipFJ = "";

		/// <summary>
		/// Parameter order differs from field order: the CAD links come before the Popis links, and
		/// bTisknoutHlavniObrazek sits between them and the Zip links, so positional calls must
		/// follow this list.
		/// </summary>
		internal NodeProdukt(	string kod,
								string skupina,
								string nazevKapitoly,
								string cestaFoto,
								string cestaVCK,
								string cestaInfo,
								bool bAktivni,
								int maska,
								int maskaTisk,
								string linkCADCJ,
								string linkCADAJ,
								string linkCADNJ,
								string linkCADFJ,
								string linkPopisCJ,
								string linkPopisAJ,
								string linkPopisNJ,
								string linkPopisFJ,
								bool bTisknoutHlavniObrazek,
								string linkZipCJ,
								string linkZipAJ,
								string linkZipNJ,
								string linkZipFJ)
		{
			m_kod = kod;
			m_skupina = skupina;
			m_nazevKapitoly = nazevKapitoly;
			m_cestaFoto = cestaFoto;
			m_cestaVCK = cestaVCK;
			m_cestaInfo = cestaInfo;
			m_bAktivni = bAktivni;
			m_maska = maska;
			m_maskaTisk = maskaTisk;
			m_linkPopisCJ = linkPopisCJ;
			m_linkPopisAJ = linkPopisAJ;
			m_linkPopisNJ = linkPopisNJ;
			m_linkPopisFJ = linkPopisFJ;
			m_linkCADCJ = linkCADCJ;
			m_linkCADAJ = linkCADAJ;
			m_linkCADNJ = linkCADNJ;
			m_linkCADFJ = linkCADFJ;

			m_bTisknoutHlavniObrazek = bTisknoutHlavniObrazek;

			m_linkZipCJ = linkZipCJ;
			m_linkZipAJ = linkZipAJ;
			m_linkZipNJ = linkZipNJ;
			m_linkZipFJ = linkZipFJ;
		}

		public bool PrepnoutNaHlavniFoto
		{
			get { return m_bTisknoutHlavniObrazek; }
		}

		public int Maska
		{
			get{ return m_maska; }
		}

		public int MaskaTisk
		{
			get{ return m_maskaTisk; }
		}

		public string CestaFoto
		{
			get{ return m_cestaFoto; }
		}

		public string CestaVck
		{
			get{ return m_cestaVCK; }
		}

		/// <summary>
		/// m_cestaInfo is used as a format string with jazyk as argument {0}. Example: a stored
		/// "info\{0}\a.htm" with jazyk "CJ" gives "info\CJ\a.htm". String.Format throws
		/// FormatException if the stored text uses an index above 0 or has an unbalanced brace, and
		/// ArgumentNullException if m_cestaInfo is null.
		/// </summary>
		public string VratCestaInfo(string jazyk)
		{
			return String.Format(this.m_cestaInfo, jazyk);
		}

		public string NazevKapitoly
		{
			get{ return m_nazevKapitoly; }
		}

		public string Kod
		{
			get { return m_kod; }
		}


		public bool JeAktivni
		{
			get{ return m_bAktivni; }
		}

		/// <summary>
		/// Four language variants each of the Popis, CAD and Zip links follow, and each getter
		/// returns its constructor value unchanged.
		/// </summary>
		public string LinkPopisCJ
		{
			get{ return m_linkPopisCJ; }
		}
		public string LinkPopisAJ
		{
			get{ return m_linkPopisAJ; }
		}

		public string LinkPopisNJ
		{
			get{ return m_linkPopisNJ; }
		}

		public string LinkPopisFJ
		{
			get{ return m_linkPopisFJ; }
		}

		public string LinkCADCJ
		{
			get{ return m_linkCADCJ; }
		}

		public string LinkCADAJ
		{
			get{ return m_linkCADAJ; }
		}

		public string LinkCADNJ
		{
			get{ return m_linkCADNJ; }
		}

		public string LinkCADFJ
		{
			get{ return m_linkCADFJ; }
		}

		public string LinkZipCJ
		{
			get{ return m_linkZipCJ; }
		}

		public string LinkZipAJ
		{
			get{ return m_linkZipAJ; }
		}

		public string LinkZipNJ
		{
			get{ return m_linkZipNJ; }
		}

		public string LinkZipFJ
		{
			get{ return m_linkZipFJ; }
		}

	}
}
