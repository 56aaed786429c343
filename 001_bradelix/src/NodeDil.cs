/*
 * Defines a TreeNode subclass that stores a fixed set of strings, ArrayLists, a count and a
 * NodeProdukt reference, all supplied through one internal constructor and then exposed through
 * properties. Within this class the NodeProdukt is read only when resolving the image path: if it
 * is set and its PrepnoutNaHlavniFoto flag is true, its CestaFoto replaces the node's own path.
 * VratCestuVeStromu builds a slash-joined string from the Text of each ancestor, so its result
 * depends on where the node sits in the tree at call time. Apart from these two methods, the class
 * only stores values.
 */
using System.Collections;
using System.Windows.Forms;


namespace bradelix
{
	/// <summary>
	/// Because it inherits TreeNode, an instance can be added straight to a TreeView, but the
	/// constructor never sets the inherited Text, so callers must set it if the node should show a
	/// label.
	/// </summary>
	public class NodeDil : TreeNode
	{
		/// <summary>
		/// Every field initializer in this class is overwritten by the only constructor, so the
		/// empty-string, 1 and new ArrayList defaults never survive construction, and a null
		/// argument leaves its field null.
		/// </summary>
		private string m_cestaObrazek = "";
		private string m_pozice = "";
		/// <summary>
		/// Stored as given; nothing in this class checks that it is positive or non-zero.
		/// </summary>
		private int m_pocetKusu = 1;
		private string m_nazev = "";
		private string m_objednavkoveCislo = "";
		private string m_tiskovaPoznamka = "";

		/// <summary>
		/// May be null; VratCestuNaObrazekSeZohlednenimPrepnuti tests for that before reading it,
		/// but the NodeProduct getter returns it unchecked.
		/// </summary>
		private NodeProdukt m_nodeProdukt;

		/// <summary>
		/// The constructor stores the caller's ArrayList reference, not a copy, so later changes
		/// the caller makes to that list show through PoleUzivVstupu; the same holds for every list
		/// field below.
		/// </summary>
		private ArrayList m_poleUzivVstupu;

		private string m_t_provedeni = "";
		private string m_t_prutok = "";
		private string m_t_rychlost = "";
		private string m_t_tlakztrata = "";
		private string m_t_rozmery = "";
		private string m_t_lwa = "";
		private string m_t_hmotnost = "";
		private string m_t_plocha = "";
		private string m_t_rozsahTlakCidla = "";
		private string m_t_maxRychlostMedia = "";

		/// <summary>
		/// Eight strings, one per suffix from 63 to 8000, kept as text; this class does no parsing
		/// or format check on them.
		/// </summary>
		private string m_rel63 = "";
		private string m_rel125 = "";
		private string m_rel250 = "";
		private string m_rel500 = "";
		private string m_rel1000 = "";
		private string m_rel2000 = "";
		private string m_rel4000 = "";
		private string m_rel8000 = "";

		/// <summary>
		/// A title string plus six lists that the class passes through without reading their
		/// contents.
		/// </summary>
		private string m_t_nadpisHlakustiky = "";
		private ArrayList m_t_pole0akustiky = new ArrayList();
		private ArrayList m_t_pole1akustiky = new ArrayList();
		private ArrayList m_t_pole2akustiky = new ArrayList();
		private ArrayList m_t_pole3akustiky = new ArrayList();
		private ArrayList m_t_pole4akustiky = new ArrayList();
		private ArrayList m_t_pole5akustiky = new ArrayList();

		/// <summary>
		/// Three title strings and ten lists numbered 11 to 13, 21 to 26 and 31, stored only; this
		/// class never inspects them.
		/// </summary>
		private string m_t_nadpisRegulace = "";
		private string m_t_podnadpis2Regulace = "";
		private string m_t_podnadpis3Regulace = "";
		private ArrayList m_t_pole11regulace = new ArrayList();
		private ArrayList m_t_pole12regulace = new ArrayList();
		private ArrayList m_t_pole13regulace = new ArrayList();
		private ArrayList m_t_pole21regulace = new ArrayList();
		private ArrayList m_t_pole22regulace = new ArrayList();
		private ArrayList m_t_pole23regulace = new ArrayList();
		private ArrayList m_t_pole24regulace = new ArrayList();
		private ArrayList m_t_pole25regulace = new ArrayList();
		private ArrayList m_t_pole26regulace = new ArrayList();
		private ArrayList m_t_pole31regulace = new ArrayList();

		/// <summary>
		/// Every value is positional and many neighbouring parameters are strings, so swapping two
		/// of them still compiles and only shows up as wrong property values. Parameter order does
		/// not follow field order: for example tiskovaPoznamka, rozsahTlakCidla and
		/// maxRychlostMedia come after pole5akustiky, not beside the other fields they sit with.
		/// </summary>
		internal NodeDil(	int pocetKusu,
							string nazev,
							string objednavkoveCislo,
							NodeProdukt nodeP,
							ArrayList poleUzivVstupu,
							string pozice,
							string cestaObrazek,
							string provedeni,
							string prutok,
							string rychlost,
							string tlakZtrata,
							string rozmery,
							string lwa,
							string hmotnost,
							string plocha,
							string rel63,
							string rel125,
							string rel250,
							string rel500,
							string rel1000,
							string rel2000,
							string rel4000,
							string rel8000,
							string nadpisHlakustiky,
							ArrayList pole0akustiky,
							ArrayList pole1akustiky,
							ArrayList pole2akustiky,
							ArrayList pole3akustiky,
							ArrayList pole4akustiky,
							ArrayList pole5akustiky,
							string tiskovaPoznamka,
							string rozsahTlakCidla,
							string maxRychlostMedia,
							string nadpisRegulace,
							string podnadpis2Regulace,
							string podnadpis3Regulace,
							ArrayList pole11regulace,
							ArrayList pole12regulace,
							ArrayList pole13regulace,
							ArrayList pole21regulace,
							ArrayList pole22regulace,
							ArrayList pole23regulace,
							ArrayList pole24regulace,
							ArrayList pole25regulace,
							ArrayList pole26regulace,
							ArrayList pole31regulace)
		{
			m_nodeProdukt = nodeP;

			m_pocetKusu = pocetKusu;
			m_nazev = nazev;
			m_objednavkoveCislo = objednavkoveCislo;
			m_poleUzivVstupu = poleUzivVstupu;
			m_pozice = pozice;
			m_cestaObrazek = cestaObrazek;
			m_tiskovaPoznamka = tiskovaPoznamka;

			m_t_provedeni = provedeni;
			m_t_prutok = prutok;
			m_t_rychlost = rychlost;
			m_t_tlakztrata = tlakZtrata;
			m_t_rozmery = rozmery;
			m_t_lwa = lwa;
			m_t_hmotnost = hmotnost;
			m_t_plocha = plocha;
			m_t_rozsahTlakCidla = rozsahTlakCidla;
			m_t_maxRychlostMedia = maxRychlostMedia;

			m_rel63 = rel63;
			m_rel125 = rel125;
			m_rel250 = rel250;
			m_rel500 = rel500;
			m_rel1000 = rel1000;
			m_rel2000 = rel2000;
			m_rel4000 = rel4000;
			m_rel8000 = rel8000;

			m_t_nadpisHlakustiky = nadpisHlakustiky;
			m_t_pole0akustiky = pole0akustiky ;
			m_t_pole1akustiky = pole1akustiky ;
			m_t_pole2akustiky = pole2akustiky ;
			m_t_pole3akustiky = pole3akustiky ;
			m_t_pole4akustiky = pole4akustiky ;
			m_t_pole5akustiky = pole5akustiky ;

			m_t_nadpisRegulace = nadpisRegulace;
			m_t_podnadpis2Regulace = podnadpis2Regulace;
			m_t_podnadpis3Regulace = podnadpis3Regulace;
			m_t_pole11regulace = pole11regulace;
			m_t_pole12regulace = pole12regulace;
			m_t_pole13regulace = pole13regulace;
			m_t_pole21regulace = pole21regulace;
			m_t_pole22regulace = pole22regulace;
			m_t_pole23regulace = pole23regulace;
			m_t_pole24regulace = pole24regulace;
			m_t_pole25regulace = pole25regulace;
			m_t_pole26regulace = pole26regulace;
			m_t_pole31regulace = pole31regulace;
		}
		/// <summary>
		/// Vrací celou cestu do adresáře pro zpracované obrázky. Pokud produkt požaduje i tisk
		/// fotografie dílu na VCK, koriguje cestu ke zpracované fotce VK
		/// </summary>
		public string VratCestuNaObrazekSeZohlednenimPrepnuti()
		{
			// The && short-circuits, so a null m_nodeProdukt is never dereferenced. Example: with
			// a product whose PrepnoutNaHlavniFoto is true, the product's CestaFoto is returned
			// even if m_cestaObrazek is non-empty; with no product or the flag false,
			// m_cestaObrazek is returned unchanged.
			if( m_nodeProdukt != null && m_nodeProdukt.PrepnoutNaHlavniFoto )
			{
				return m_nodeProdukt.CestaFoto;
			}
			else
			{
				return m_cestaObrazek;
			}
		}



		/// <summary>
		/// relativní cesta adresáře z prostředí \aplikace
		/// </summary>
		public string CestaObrazek
		{
			// Returns the stored value directly, without the product switch; callers that want the
			// switched path must call VratCestuNaObrazekSeZohlednenimPrepnuti.
			get{ return m_cestaObrazek; }
			set{ m_cestaObrazek = value; }
		}

		public string Pozice
		{    
			     get{ return m_pozice; }
				 set { m_pozice = value; }
		}
		
		public ArrayList PoleUzivVstupu
		{    
			get{ return m_poleUzivVstupu; }
			set { m_poleUzivVstupu = value; }
		}

		public int PocetKusu
		{
			get{ return m_pocetKusu; } 
			set { m_pocetKusu = value; }
		}

		public string Nazev
		{    
			get{ return m_nazev; }
			set { m_nazev = value; }
		}

		public string ObjednavkoveCislo
		{
			get{ return m_objednavkoveCislo; }
			set { m_objednavkoveCislo = value; }
		}

		public string TiskovaPoznamka
		{
			get{ return m_tiskovaPoznamka; }
			set { m_tiskovaPoznamka = value; }
		}

		/// <summary>
		/// Read-only, so the product link can be set only through the constructor.
		/// </summary>
		public NodeProdukt NodeProduct
		{
			get { return m_nodeProdukt; }
		}

		/// <summary>
		/// Walks from Parent up to the root, so the node's own Text is left out and the result ends
		/// with a slash. Example: with root A and its child B as ancestors, the loop gives "B/"
		/// then "A/B/"; a node with no parent returns an empty string.
		/// </summary>
		public string VratCestuVeStromu()
		{
			string cesta = "";
			TreeNode nodeAkt = Parent;
			while( nodeAkt != null )
			{
				// Prepending rather than appending puts the root first even though the walk starts
				// at the nearest ancestor.
				cesta = nodeAkt.Text + "/" + cesta;
				nodeAkt = nodeAkt.Parent;
			}
			return cesta;
		}


		/// <summary>
		/// This and the following properties are plain get/set pairs with no validation; setting a
		/// list property replaces the reference rather than copying the contents.
		/// </summary>
		public string NadpisHlakustiky
		{
			get{ return m_t_nadpisHlakustiky; }
			set{ m_t_nadpisHlakustiky = value; }			
		}

	    public ArrayList Pole0Akustiky
	    {
		    get{ return m_t_pole0akustiky; }
		    set{ m_t_pole0akustiky = value; }
	    }
	
	    public ArrayList Pole1Akustiky
	    {
		    get{ return m_t_pole1akustiky; }
		    set{ m_t_pole1akustiky = value; }
	    }
	
	    public ArrayList Pole2Akustiky
	    {
		    get{ return m_t_pole2akustiky; }
		    set{ m_t_pole2akustiky = value; }
	    }
	
	    public ArrayList Pole3Akustiky
	    {
		    get{ return m_t_pole3akustiky; }
		    set{ m_t_pole3akustiky = value; }
	    }
	
	    public ArrayList Pole4Akustiky
	    {
		    get{ return m_t_pole4akustiky; }
		    set{ m_t_pole4akustiky = value; }
	    }
	
	    public ArrayList Pole5Akustiky
	    {
		    get{ return m_t_pole5akustiky; }
		    set{ m_t_pole5akustiky = value; }
	    }

		public string Hmotnost
		{
			get{ return m_t_hmotnost; }
			set{ m_t_hmotnost = value; }
		}

		/// <summary>
		/// Lrel63 through Lrel8000 map one to one onto the m_rel fields of the same suffix.
		/// </summary>
		public string Lrel63
		{
			get{ return m_rel63; }
			set{ m_rel63 = value; }
		}

		public string Lrel125
		{
			get{ return m_rel125; }
			set{ m_rel125 = value; }
		}

		public string Lrel250
		{
			get{ return m_rel250; }
			set{ m_rel250 = value; }
		}

		public string Lrel500
		{
			get{ return m_rel500; }
			set{ m_rel500 = value; }
		}

		public string Lrel1000
		{
			get{ return m_rel1000; }
			set{ m_rel1000 = value; }
		}

		public string Lrel2000
		{
			get{ return m_rel2000; }
			set{ m_rel2000 = value; }
		}

		public string Lrel4000
		{
			get{ return m_rel4000; }
			set{ m_rel4000 = value; }
		}

		public string Lrel8000
		{
			get{ return m_rel8000; }
			set{ m_rel8000 = value; }
		}


		public string Lwa
		{
			get{ return m_t_lwa; }
			set{ m_t_lwa = value; }
		}

		public string Plocha
		{
			get{ return m_t_plocha; }
			set{ m_t_plocha = value; }
		}

		public string Provedeni
		{
			get{ return m_t_provedeni; }
			set{ m_t_provedeni = value; }
		}

		public string Prutok
		{
			get{ return m_t_prutok; }
			set{ m_t_prutok = value; }
		}

		public string Rozmery
		{
			get{ return m_t_rozmery; }
			set{ m_t_rozmery = value; }
		}

		/// <summary>
		/// RozsahTlakCidla and MaxRychlostMedia are filled from constructor parameters placed after
		/// tiskovaPoznamka, away from the other m_t_ values.
		/// </summary>
		public string RozsahTlakCidla
		{
			get{ return m_t_rozsahTlakCidla; }
			set{ m_t_rozsahTlakCidla = value; }
		}
		
		public string MaxRychlostMedia
		{
			get{ return m_t_maxRychlostMedia; }
			set{ m_t_maxRychlostMedia = value; }
		}

		public string Rychlost
		{
			get{ return m_t_rychlost; }
			set{ m_t_rychlost = value; }
		}

		public string TlakZtrata
		{
			get{ return m_t_tlakztrata; }
			set{ m_t_tlakztrata = value; }
		}

		/// <summary>
		/// These properties carry a Tisk prefix that their fields lack; the 11-13, 21-26 and 31
		/// numbering matches the fields and constructor parameters one to one.
		/// </summary>
		public string TiskNadpisRegulace
		{
			get{ return m_t_nadpisRegulace; }
			set{ m_t_nadpisRegulace = value; }
		}
		
		public string TiskPodnadpis2Regulace
		{
			get{ return m_t_podnadpis2Regulace; }
			set{ m_t_podnadpis2Regulace = value; }
		}

		public string TiskPodnadpis3Regulace
		{
			get{ return m_t_podnadpis3Regulace; }
			set{ m_t_podnadpis3Regulace = value; }
		}


		public ArrayList TiskPole11Regulace
		{
			get{ return m_t_pole11regulace; }
			set{ m_t_pole11regulace = value; }
		}

		public ArrayList TiskPole12Regulace
		{
			get{ return m_t_pole12regulace; }
			set{ m_t_pole12regulace = value; }
		}

		public ArrayList TiskPole13Regulace
		{
			get{ return m_t_pole13regulace; }
			set{ m_t_pole13regulace = value; }
		}

		public ArrayList TiskPole21Regulace
		{
			get{ return m_t_pole21regulace; }
			set{ m_t_pole21regulace = value; }
		}

		public ArrayList TiskPole22Regulace
		{
			get{ return m_t_pole22regulace; }
			set{ m_t_pole22regulace = value; }
		}

		public ArrayList TiskPole23Regulace
		{
			get{ return m_t_pole23regulace; }
			set{ m_t_pole23regulace = value; }
		}

		public ArrayList TiskPole24Regulace
		{
			get{ return m_t_pole24regulace; }
			set{ m_t_pole24regulace = value; }
		}

		public ArrayList TiskPole25Regulace
		{
			get{ return m_t_pole25regulace; }
			set{ m_t_pole25regulace = value; }
		}

		public ArrayList TiskPole26Regulace
		{
			get{ return m_t_pole26regulace; }
			set{ m_t_pole26regulace = value; }
		}


		public ArrayList TiskPole31Regulace
		{
			get{ return m_t_pole31regulace; }
			set{ m_t_pole31regulace = value; }
		}
	}
}
