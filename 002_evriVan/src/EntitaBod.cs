using System;
using System.Collections.Generic;
using System.Text;

namespace evriVan
{
	/// <summary>
	/// Bod - reprezentuje jeden bod v entity.
	/// </summary>
	public class EntitaBod
	{
		/// <summary>
		/// The arc loader matches these markers literally, with a point ID appended, so changing
		/// them breaks reading of saved files.
		/// </summary>
		public const string UKLADANI_START = "[BOD_START]";
		public const string UKLADANI_KONEC = "[BOD_KONEC]";

		/// <summary>Souradnicovy system entity</summary>
		public EntitySouradnicovySystem SouradSystem;

		/// <summary>Vzorec a hodnota</summary>
		public Parametr X;
		public Parametr Y;
		public Parametr Delka;
		public Parametr Uhel;
		public bool bRelativne;

		/// <summary>
		/// Vznik bodu NE POUZIVAT.
		/// </summary>
		private EntitaBod()
		{ }

		/// <summary>
		/// Kopie bodu.
		/// </summary>
		public EntitaBod(EntitaBod bod)
		{
			X = new Parametr(bod.X);
			Y = new Parametr(bod.Y);
			Delka = new Parametr(bod.Delka);
			Uhel = new Parametr(bod.Uhel);
			SouradSystem = bod.SouradSystem;
			bRelativne = bod.bRelativne;
		}

		/// <summary>
		/// A polar point keeps X and Y at "0" until VratBodXY or
		/// PrepocitatKartezskeSouradniceDlePol fills them from Delka and Uhel.
		/// </summary>
		public static EntitaBod BodPolarni(string delkaVzorec, string uhelVzorec)
		{
			EntitaBod bod = new EntitaBod();
			bod.SouradSystem = EntitySouradnicovySystem.ePol;
			bod.Delka = new Parametr(TypParametru.eParametr, "", delkaVzorec, "", false, false);
			bod.Uhel = new Parametr(TypParametru.eParametr, "", uhelVzorec, "", false, false);
			bod.X = new Parametr(TypParametru.eParametr, "", "0", "", false, false);
			bod.Y = new Parametr(TypParametru.eParametr, "", "0", "", false, false);

			return bod;
		}

		/// <summary>
		/// vypocitat delku z karteziskych souradnic.
		/// </summary>
		public double VratDelkuZKarSouradnic()
		{
			// For example, (3, 4) gives 5.
			return Math.Sqrt(Global.ToDouble(X.Vysledek) * Global.ToDouble(X.Vysledek) +
				Global.ToDouble(Y.Vysledek) * Global.ToDouble(Y.Vysledek));
		}

		/// <summary>
		/// vypocitat uhel z karteziskych souradnic.
		/// </summary>
		public double VratUhelZKarSouradnic()
		{
			// Returns degrees in [0, 360), and the origin gives 0. For example, (-1, -1) gives
			// 225.
			double y = Global.ToDouble(Y.Vysledek);
			if (Global.ToDouble(X.Vysledek) == 0)
			{
				if (y == 0)
				{
					return 0;
				}
				else if (y > 0)
				{
					return 90;
				}
				else
				{
					return 270;
				}
			}

			return RadToStupne(ArcTag2(Global.ToDouble(X.Vysledek), Global.ToDouble(Y.Vysledek)));
		}

		/// <summary>
		/// Fce ArcTag2.
		/// </summary>
		public static double ArcTag2(double x, double y)
		{
			// Returns radians in [0, 2π) by moving Math.Atan into the right quadrant. Any negative
			// x adds π, and positive x with negative y adds 2π. For example, (1, -1) gives 7π/4.
			// Positive x with y = 0 falls through to the final Atan and gives 0.
			if (x > 0 && y > 0)
			{
				return Math.Atan(y / x);
			}
			else if (x < 0)
			{
				return Math.Atan(y / x) + Math.PI;
			}
			else if (x > 0 && y < 0)
			{
				return Math.Atan(y / x) + 2 * Math.PI;
			}
			else if (x == 0)
			{
				if (y == 0)
				{
					return 0;
				}
				else if (y > 0)
				{
					return (Math.PI / 2.0d);
				}
				else
				{
					return ((3.0d / 2.0d) * Math.PI);
				}
			}

			return Math.Atan(y / x);
		}

		/// <summary>
		/// Vypocitat X kartezskych souradnic z polarnich souradnic.
		/// </summary>
		public double VratXZPolSouradnic()
		{
			// Uhel is in degrees, and dividing by 180/π converts it to radians. For example, Delka
			// 2 and Uhel 60 give X = 1.
			double temp = (Global.ToDouble(Uhel.Vysledek)) / (180 / Math.PI);

			return Global.ToDouble(Delka.Vysledek) * Math.Cos(temp);
		}

		/// <summary>
		/// Vypocitat Y kartezskych souradnic z polarnich souradnic.
		/// </summary>
		public double VratYZPolSouradnic()
		{
			double temp = (Global.ToDouble(Uhel.Vysledek)) / (180 / Math.PI);

			return Global.ToDouble(Delka.Vysledek) * Math.Sin(temp);
		}

		/// <summary>
		/// Prepocitat kartezke souradnice z polarnich souradnic.
		/// </summary>
		public void PrepocitatKartezskeSouradniceDlePol()
		{
			// Rounding to 4 places removes floating-point noise. For example, Uhel 90 gives a
			// cosine of about 6e-17, which is stored as X = 0.
			double x = Math.Round(VratXZPolSouradnic(), 4);
			double y = Math.Round(VratYZPolSouradnic(), 4);
			X.DosaditHodnotuTypuKonstanta(x);
			Y.DosaditHodnotuTypuKonstanta(y);
		}

		/// <summary>
		/// Vypocitat kartezke souradnice z polarnich souradnic.
		/// </summary>
		public void VypocitatKarSouradniceDlePol(out double x, out double y)
		{
			x = Math.Round(VratXZPolSouradnic(), 4);
			y = Math.Round(VratYZPolSouradnic(), 4);
		}

		/// <summary>
		/// Prepocitat polarni souradnice z karteziskych souradnic.
		/// </summary>
		public void PrepocitatPolarniSouradniceDleKar()
		{
			double d = Math.Round(VratDelkuZKarSouradnic(), 4);
			double u = Math.Round(VratUhelZKarSouradnic(), 4);
			Delka.DosaditHodnotuTypuKonstanta(d);
			Uhel.DosaditHodnotuTypuKonstanta(u);
		}

		/// <summary>
		/// Vypocitat polarni souradnice z karteziskych souradnic.
		/// </summary>
		public void VypocitatPolarniSouradniceDleKar(out double delka, out double uhel)
		{
			delka = Math.Round(VratDelkuZKarSouradnic(), 4);
			uhel = Math.Round(VratUhelZKarSouradnic(), 4);
		}

		/// <summary>
		/// Vytvoreni bodu se souradnicemi 0 a ty jsou karteziske.
		/// </summary>
		public static EntitaBod BodKartez()
		{
			// Unlike BodKartez(string, string), this also sets every result to 0.
			EntitaBod bod = new EntitaBod();
			bod.SouradSystem = EntitySouradnicovySystem.eKar;
			bod.X = new Parametr(TypParametru.eParametr, "", "0", "", false, false);
			bod.X.DosaditHodnotuTypuKonstanta(0.0d);
			bod.Y = new Parametr(TypParametru.eParametr, "", "0", "", false, false);
			bod.Y.DosaditHodnotuTypuKonstanta(0.0d);
			bod.Delka = new Parametr(TypParametru.eParametr, "", "0", "", false, false);
			bod.Delka.DosaditHodnotuTypuKonstanta(0.0d);
			bod.Uhel = new Parametr(TypParametru.eParametr, "", "0", "", false, false);
			bod.Uhel.DosaditHodnotuTypuKonstanta(0.0d);

			return bod;
		}

		public static EntitaBod BodKartez(string xVzorec, string yVzorec)
		{
			EntitaBod bod = new EntitaBod();
			bod.SouradSystem = EntitySouradnicovySystem.eKar;
			bod.X = new Parametr(TypParametru.eParametr, "", xVzorec, "", false, false);
			bod.Y = new Parametr(TypParametru.eParametr, "", yVzorec, "", false, false);
			bod.Delka = new Parametr(TypParametru.eParametr, "", "0", "", false, false);
			bod.Uhel = new Parametr(TypParametru.eParametr, "", "0", "", false, false);

			return bod;
		}

		/// <summary>
		/// Vrati soutanicovy system pro ukladani do souboru.
		/// </summary>
		public string SouradnicovySystemStr
		{
			get
			{
				// Any system other than ePol is written as KAR, and the loader reads any value
				// other than POL back as eKar.
				if (SouradSystem == EntitySouradnicovySystem.ePol)
				{
					return "POL";
				}

				return "KAR";
			}
		}

		/// <summary>
		/// Vrati popis bodu pro ulozeni do souboru.
		/// </summary>
		public string VratInfoProUlozeni(string ID)
		{
			StringBuilder ss = new StringBuilder();
			// All four formulas are written whichever system is active, so both sets survive a
			// save and load.
			ss.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START + ID) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("SOURADNICE\t" + SouradnicovySystemStr) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("X\t" + X.Vzorec) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("Y\t" + Y.Vzorec) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("DELKA\t" + Delka.Vzorec) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("UHEL\t" + Uhel.Vzorec) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("RELATIVNE\t" + (bRelativne ? "1" : "0")) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");

			return ss.ToString();
		}

		/// <summary>
		/// Vrati ze souboru do promennych data.
		/// </summary>
		public void NacistBod(System.Collections.ArrayList data)
		{
			// Only formulas are set here. Lines with fewer than two fields and unknown keys are
			// skipped. Every element must be a string, or the foreach throws InvalidCastException.
			foreach (string s in data)
			{
				string[] parametry = s.Split(new char[] { '\t' });

				if (parametry.Length >= 2)
				{
					if (parametry[0] == "SOURADNICE")
					{
						if (parametry[1] == "POL")
						{
							SouradSystem = EntitySouradnicovySystem.ePol;
						}
						else
						{
							SouradSystem = EntitySouradnicovySystem.eKar;
						}
					}
					else if (parametry[0] == "X")
					{
						X.Vzorec = parametry[1];
					}
					else if (parametry[0] == "Y")
					{
						Y.Vzorec = parametry[1];
					}
					else if (parametry[0] == "DELKA")
					{
						Delka.Vzorec = parametry[1];
					}
					else if (parametry[0] == "UHEL")
					{
						Uhel.Vzorec = parametry[1];
					}
					else if (parametry[0] == "RELATIVNE")
					{
						bRelativne = parametry[1] == "1";
					}
				}
			}
		}

		/// <summary>
		/// Vrati X a Y v karteziske soustave.
		/// </summary>
		public BodXY VratBodXY(float meritko, BodXY bodProRelativni)
		{
			// A polar point overwrites its X and Y from Delka and Uhel on every call.
			if (SouradSystem == EntitySouradnicovySystem.ePol)
			{
				PrepocitatKartezskeSouradniceDlePol();
			}
			// The relative offset is scaled but the base point is not, so the base must already be
			// in output scale. For example, base (10, 0), X = 2 and meritko 5 give (20, 0).
			if (bRelativne)
			{
				return new BodXY(bodProRelativni.X + Global.ToDouble(X.Vysledek) * meritko,
					bodProRelativni.Y + Global.ToDouble(Y.Vysledek) * meritko);
			}

			return new BodXY(Global.ToDouble(X.Vysledek) * meritko,
				Global.ToDouble(Y.Vysledek) * meritko);
		}

		/// <summary>
		/// Ziska data pro zobrazeni bodu v datagridView.
		/// </summary>
		public void PridatBodPopisySloupceDoPole(string popisBodu, List<string> seznamPopisu)
		{
			// A cartesian or polar point always gets four columns. PridatBodHodnotySloupceDoPole
			// must add its values in the same order.
			seznamPopisu.Add(popisBodu + ": typ");
			if (SouradSystem == EntitySouradnicovySystem.eKar)
			{
				seznamPopisu.Add(popisBodu + ": X");
				seznamPopisu.Add(popisBodu + ": Y");
			}
			else if (SouradSystem == EntitySouradnicovySystem.ePol)
			{
				seznamPopisu.Add(popisBodu + ": délka");
				seznamPopisu.Add(popisBodu + ": úhel");
			}
			seznamPopisu.Add(popisBodu + ": relativně");
		}

		/// <summary>
		/// Ziska data pro zobrazeni bodu v datagridView.
		/// </summary>
		public void PridatBodHodnotySloupceDoPole(bool bVzorce, List<string> hodnoty)
		{
			hodnoty.Add(SouradnicovySystemStr);
			if (SouradSystem == EntitySouradnicovySystem.eKar)
			{
				hodnoty.Add(bVzorce ? X.Vzorec : X.VratitVysledekJakoRetezec());
				hodnoty.Add(bVzorce ? Y.Vzorec : Y.VratitVysledekJakoRetezec());
			}
			else if (SouradSystem == EntitySouradnicovySystem.ePol)
			{
				hodnoty.Add(bVzorce ? Delka.Vzorec : Delka.VratitVysledekJakoRetezec());
				hodnoty.Add(bVzorce ? Uhel.Vzorec : Uhel.VratitVysledekJakoRetezec());
			}
			hodnoty.Add(bRelativne ? "ANO" : "NE");
		}

		/// <summary>
		/// Vrati vypocitany uhel mezi 2 vektory pocatku bodB a this d bodu this a úhly ve stupních.
		/// </summary>
		public double VratUhelMeziVektory(EntitaBod bodB, EntitaBod bodC)
		{
			// Computes the angle at this point from B to C, in degrees. It reads the X and Y
			// results directly, so a polar point needs its cartesian values computed first.
			double vzdalenostBodB = Math.Sqrt(Math.Pow(Global.ToDouble(bodB.X.Vysledek) - Global.ToDouble(X.Vysledek), 2.0d) +
				Math.Pow(Global.ToDouble(bodB.Y.Vysledek) - Global.ToDouble(Y.Vysledek), 2.0d));
			double vzdalenostBodC = Math.Sqrt(Math.Pow(Global.ToDouble(bodC.X.Vysledek) - Global.ToDouble(X.Vysledek), 2.0d) +
				Math.Pow(Global.ToDouble(bodC.Y.Vysledek) - Global.ToDouble(Y.Vysledek), 2.0d));

			double skalarniSoucin = (Global.ToDouble(bodB.X.Vysledek) - Global.ToDouble(X.Vysledek)) *
				(Global.ToDouble(bodC.X.Vysledek) - Global.ToDouble(X.Vysledek)) +
				(Global.ToDouble(bodB.Y.Vysledek) - Global.ToDouble(Y.Vysledek)) *
				(Global.ToDouble(bodC.Y.Vysledek) - Global.ToDouble(Y.Vysledek));

			//jmenovatel nesmi byt 0
			if ((vzdalenostBodB * vzdalenostBodC) == 0.0d)
			{
				return 0.0d;
			}

			double uhel = RadToStupne(Math.Acos(skalarniSoucin / (vzdalenostBodB * vzdalenostBodC)));

			double horizontialni = Global.ToDouble(this.Y.Vysledek);

			// Acos alone gives only 0 to 180. When AC turns clockwise from AB (negative cross
			// product), the angle becomes 360 minus it. For example, this (0, 0), B (1,
			// 0) and C (0, -1) turn 90 into 270.
			if ((Global.ToDouble(bodB.X.Vysledek) - Global.ToDouble(X.Vysledek)) * (Global.ToDouble(bodC.Y.Vysledek) - horizontialni) -
				(Global.ToDouble(bodB.Y.Vysledek) - horizontialni) * (Global.ToDouble(bodC.X.Vysledek) - Global.ToDouble(X.Vysledek)) < 0)
			{
				// Uhel mezi bodama prohozen nahradnim uhlem tak aby pripadnetygon byl v jedne polorovine vzhlede k prvni strane
				uhel = 360.0d - uhel;
			}

			return uhel;
		}

		/// <summary>
		/// Prevest z rad na stupne.
		/// </summary>
		public static double RadToStupne(double rad)
		{
			// For example, π gives 180.
			return ((rad) / (Math.PI / 180));
		}

		public override string ToString()
		{
			// Shows only the X and Y results, so a polar point shows real values only after they
			// have been computed.
			return "[" + X.VratitVysledekJakoRetezec() + "; " + Y.VratitVysledekJakoRetezec() + "]";
		}
	}
}
