/*
 * Holds a parameter name and, when built from a Parametr, that object too; the name-only
 * constructor leaves Parametr null, and the copy constructor takes both fields.
 */
namespace evriVan
{
	/// <summary>
	/// Popisuje přiřazení parametru k novému tělesu.
	/// </summary>
	public class Prirazeni
	{
		public Parametr Parametr=null;
		public string NazevParametru="";

		public Prirazeni(string nazevParametru)
		{
			NazevParametru=nazevParametru;
			Parametr=null;
		}
		public Prirazeni(Parametr par)
		{
			NazevParametru=par.Nazev;
			Parametr=par;
		}
		public Prirazeni(Prirazeni kopie)
		{
			NazevParametru=kopie.NazevParametru;
			Parametr=kopie.Parametr;
		}
	}
}
