/*
 * Models an arc that can be specified in three ways, and the choice is kept in Zadani: centre,
 * start and end points; centre, start point and swept angle; or centre, radius and start and end
 * angles. Zadani decides which fields the DXF conversion reads, which points are handed out for
 * calculation, and which display columns appear. The conversion resolves each point through
 * EntitaBod.VratBodXY and measures angles with EntitaBod.ArcTag2 and RadToStupne. It then adds the
 * rotation of the drawing transform to those angles. Saving writes tab-separated key and value
 * lines with nested point blocks, and NacistZeSouboru reads the same layout back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace evriVan
{
	/// <summary>
	/// Oblouk jako entita.
	/// </summary>
	public class EntitaOblouk : Entita
	{
		/// <summary>
		/// Meaning of these fields depends on Zadani: BodPocatek and BodKonec are used by the
		/// point-based modes, while Polomer, UhelStart and UhelKonec are used only by
		/// eStredPolomerUhly.
		/// </summary>
		public EntitaBod BodPocatek;
		public EntitaBod BodKonec;
		public Parametr Polomer;
		public Parametr UhelStart;
		public Parametr UhelKonec;
		public Parametr UhelOblouku;

		/// <summary>
		/// Chosen by the constructor that was called; it can be replaced later from the saved
		/// TYPZADANI line or by Kopie.
		/// </summary>
		public EntitaObloukZadani Zadani;
		public ObloukOrientaceUhlu OrientaceUhlu;

		/// <summary>
		/// Vznik oblouku.
		/// </summary>
		public EntitaOblouk(Parametr podminkaPlatnosti, Parametr hladina, string komentar, string region)
			: base(EntitaBod.BodKartez("0", "0"), hladina, podminkaPlatnosti, komentar, region)
		{
			BodPocatek = EntitaBod.BodKartez("0", "0");
			BodKonec = EntitaBod.BodKartez("0", "0");
			TypEntity = TypEntity.eOblouk;
			Zadani = EntitaObloukZadani.eStredPolomerUhly;
			UhelStart = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
			UhelKonec = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
			UhelOblouku = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
			Polomer = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
		}

		/// <summary>
		/// Vznik oblouku.
		/// </summary>
		public EntitaOblouk(EntitaBod bodStred, EntitaBod bodPocatek, EntitaBod bodKonec, ObloukOrientaceUhlu orientaceUhlu, 
			Parametr podminkaPlatnosti, Parametr hladina, string komentar, string region)
			: base(bodStred, hladina, podminkaPlatnosti, komentar, region)
		{
			BodPocatek = bodPocatek;
			BodKonec = bodKonec;
			OrientaceUhlu = orientaceUhlu;
			TypEntity = TypEntity.eOblouk;
			Zadani = EntitaObloukZadani.eStredPocatekKonec;
			UhelStart = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
			UhelKonec = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
			UhelOblouku = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
			Polomer = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
		}

		/// <summary>
		/// Vznik oblouku.
		/// </summary>
		public EntitaOblouk(EntitaBod bodStred, Parametr polomer, Parametr uhelStart, Parametr uhelKonec, ObloukOrientaceUhlu orientaceUhlu,
			Parametr podminkaPlatnosti, Parametr hladina, string komentar, string region)
			: base(bodStred, hladina, podminkaPlatnosti, komentar, region)
		{
			Polomer = polomer;
			UhelStart = uhelStart;
			UhelKonec = uhelKonec;
			OrientaceUhlu = orientaceUhlu;
			TypEntity = TypEntity.eOblouk;
			Zadani = EntitaObloukZadani.eStredPolomerUhly;
			BodPocatek = EntitaBod.BodKartez("0", "0");
			BodKonec = EntitaBod.BodKartez("0", "0");
			UhelOblouku = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
			UhelOblouku.DosaditHodnotuTypuKonstanta(Global.ToDouble(uhelKonec.Vysledek) - Global.ToDouble(uhelStart.Vysledek));
		}

		/// <summary>
		/// Vznik oblouku.
		/// </summary>
		public EntitaOblouk(EntitaBod bodStred, EntitaBod bodPocatek, Parametr uhel, ObloukOrientaceUhlu orientaceUhlu,
			Parametr podminkaPlatnosti, Parametr hladina, string komentar, string region)
			: base(bodStred, hladina, podminkaPlatnosti, komentar, region)
		{
			BodPocatek = bodPocatek;
			UhelOblouku = uhel;
			OrientaceUhlu = orientaceUhlu;
			TypEntity = TypEntity.eOblouk;
			Zadani = EntitaObloukZadani.eStredPocatekUhel;
			BodKonec = EntitaBod.BodKartez("0", "0");
			UhelStart = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
			UhelKonec = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
			Polomer = new Parametr(TypParametru.eParametr, "", "0",
				"", false, false);
		}

		public override string Nazev()
		{
			return "Oblouk";
		}

		/// <summary>
		/// Returns a DXF arc built from the current results, or null when Zadani matches none of
		/// the three modes. Through the ref parameter it hands back the arc's end point, scaled by
		/// meritko, as the new reference point for relative positions.
		/// </summary>
		public override object KonvertovatDoObjektuDxf(System.Drawing.Drawing2D.Matrix transMatice,
			float meritko, ref BodXY bod0ProRelativni)
		{
			if (Zadani == EntitaObloukZadani.eStredPocatekKonec)
			{
				// Geometry is first resolved at scale 1 so that the radius and angles are in model
				// units. Start and end are measured relative to the centre.
				BodXY bodStred = Bod.VratBodXY(1, bod0ProRelativni);

				BodXY bodBlok1 = BodPocatek.VratBodXY(1, bodStred);

				BodXY bodBlok2 = BodKonec.VratBodXY(1, bodStred);

				// Only the start point sets the radius; the end point contributes only its
				// direction.
				double polomer = VratVzdalenostBodu(Global.ToDouble(bodBlok1.X), Global.ToDouble(bodBlok1.Y),
					Global.ToDouble(bodStred.X), Global.ToDouble(bodStred.Y));

				Matrix mBlok1 = new Matrix();
				mBlok1.Translate((float)bodStred.X, (float)bodStred.Y);
				// Vectors from the centre, cast to int, so fractions are cut off before the angles
				// are taken. For example, centre (0,0), start (10,0) and end (0,10) give vectors
				// (10,0) and (0,10), which ArcTag2 turns into 0 and 90 degrees.
				Point[] kBlok1a2 = new Point[2];
				kBlok1a2[0] = new Point(
					(int)(bodBlok1.X - bodStred.X),
					(int)(bodBlok1.Y - bodStred.Y));

				kBlok1a2[1] = new Point(
					(int)(bodBlok2.X - bodStred.X),
					(int)(bodBlok2.Y - bodStred.Y));

				mBlok1.VectorTransformPoints(kBlok1a2);

				double uhelStartProposouvani = EntitaBod.RadToStupne(EntitaBod.ArcTag2(kBlok1a2[0].X, kBlok1a2[0].Y));
				double uhelKonceProposouvani = EntitaBod.RadToStupne(EntitaBod.ArcTag2(kBlok1a2[1].X, kBlok1a2[1].Y));

				// The same points are resolved again at meritko and passed through the full
				// transform. Only the transformed centre, element 0, is used in the result.
				BodXY bodStredPosunuty = Bod.VratBodXY(meritko, bod0ProRelativni);
				PointF pStred = new PointF((float)bodStredPosunuty.X, (float)bodStredPosunuty.Y);
				BodXY bodStartPosunuty = BodPocatek.VratBodXY(meritko, bodStredPosunuty);
				PointF pBlok1 = new PointF((float)bodStartPosunuty.X, (float)bodStartPosunuty.Y);
				BodXY bodKonecPosunuty = BodKonec.VratBodXY(meritko, bodStredPosunuty);
				PointF pBlok2 = new PointF((float)bodKonecPosunuty.X, (float)bodKonecPosunuty.Y);
				PointF[] posunBlok1a2 = { pStred, pBlok1, pBlok2 };
				transMatice.TransformPoints(posunBlok1a2);

				// Measures the rotation of transMatice by sending a horizontal vector through its
				// linear part. A long vector keeps the truncation to int small compared with its
				// length. A 90 degree rotation gives (0,1000), and so an offset of 90 is added to
				// both arc angles.
				Point[] bod1Posun = { new Point(1000, 0) };
				transMatice.VectorTransformPoints(bod1Posun);
				double uhelPosuteni = EntitaBod.RadToStupne(EntitaBod.ArcTag2(bod1Posun[0].X, bod1Posun[0].Y));

				bod0ProRelativni = bodKonecPosunuty;

				// A DXF arc always runs counter-clockwise from its start angle to its end angle,
				// so a clockwise arc is written by swapping the two angles.
				if (OrientaceUhlu == ObloukOrientaceUhlu.eCCW)
				{
					return new jsEntArc(1, posunBlok1a2[0].X, posunBlok1a2[0].Y, polomer * meritko, 
						uhelStartProposouvani + uhelPosuteni, uhelKonceProposouvani + uhelPosuteni, Hladina.VratitVysledekJakoRetezec());
				}
				else
				{
					return new jsEntArc(1, posunBlok1a2[0].X, posunBlok1a2[0].Y, polomer * meritko, 
						uhelKonceProposouvani + uhelPosuteni, uhelStartProposouvani + uhelPosuteni, Hladina.VratitVysledekJakoRetezec());

				}
			}
			else if (Zadani == EntitaObloukZadani.eStredPocatekUhel)
			{
				BodXY bodStred = Bod.VratBodXY(1, bod0ProRelativni);
				BodXY bodPocatek = BodPocatek.VratBodXY(1, bodStred);
				double polomer = VratVzdalenostBodu(bodPocatek.X, bodPocatek.Y, 
					bodStred.X, bodStred.Y);

				// Angle of the start point relative to the centre, found the same way as in the
				// three-point mode, including the int truncation.
				Matrix mBlok1 = new Matrix();
				mBlok1.Translate((float)bodStred.X, (float)bodStred.Y);
				Point[] bodPocatekUhel = new Point[1];
				bodPocatekUhel[0] = new Point(
					(int)(bodPocatek.X - bodStred.X),
					(int)(bodPocatek.Y - bodStred.Y));

				mBlok1.VectorTransformPoints(bodPocatekUhel);

				double uhelPocatek = EntitaBod.RadToStupne(EntitaBod.ArcTag2(bodPocatekUhel[0].X, bodPocatekUhel[0].Y));
				// UhelOblouku runs in degrees along the orientation. For example, a start at 30 and
				// an arc of 60 end at 90 for CCW and at -30 for CW, where the two angles are then
				// swapped for the DXF arc.
				double uhelKonec = uhelPocatek + (OrientaceUhlu == ObloukOrientaceUhlu.eCW ? -1 : 1) * Global.ToDouble(UhelOblouku.Vysledek);

				BodXY bodStredPosunuty = Bod.VratBodXY(meritko, bod0ProRelativni);
				BodXY bodPocatekPosunuty = BodPocatek.VratBodXY(meritko, bod0ProRelativni);
				// The end point is rebuilt from the end angle and the radius at the scaled centre.
				// This value becomes the reference point handed back.
				BodXY bodKonecPosunuty = BodXY.VratBodZPolarnichSouradnic(uhelKonec, polomer).PosunMeritko(meritko, bodStredPosunuty);

				PointF pStred = new PointF((float)bodStredPosunuty.X, (float)bodStredPosunuty.Y);
				PointF pBlok1 = new PointF((float)bodPocatekPosunuty.X, (float)bodPocatekPosunuty.Y);
				PointF pBlok2 = new PointF((float)bodKonecPosunuty.X, (float)bodKonecPosunuty.Y);
				PointF[] posunBlok1a2 = { pStred, pBlok1, pBlok2 };
				transMatice.TransformPoints(posunBlok1a2);

				Point[] bod1Posun = { new Point(1000, 0) };
				transMatice.VectorTransformPoints(bod1Posun);
				double uhelPosuteni = EntitaBod.RadToStupne(EntitaBod.ArcTag2(bod1Posun[0].X, bod1Posun[0].Y));

				bod0ProRelativni = bodKonecPosunuty;

				if (OrientaceUhlu == ObloukOrientaceUhlu.eCCW)
				{
					return new jsEntArc(1, posunBlok1a2[0].X, posunBlok1a2[0].Y, polomer * meritko, 
						uhelPocatek + uhelPosuteni, uhelKonec + uhelPosuteni, Hladina.VratitVysledekJakoRetezec());
				}
				else
				{
					return new jsEntArc(1, posunBlok1a2[0].X, posunBlok1a2[0].Y, polomer * meritko,
						uhelKonec + uhelPosuteni, uhelPocatek + uhelPosuteni, Hladina.VratitVysledekJakoRetezec());
				}
			}
			else if (Zadani == EntitaObloukZadani.eStredPolomerUhly)
			{
				// In this mode the centre at meritko, bodStart, is what becomes the output centre,
				// and bodKonec is the point at UhelKonec on the circle.
				BodXY bodStred = Bod.VratBodXY(1, bod0ProRelativni);
				BodXY bodStart = Bod.VratBodXY(meritko, bod0ProRelativni);
				BodXY bodKonec = BodXY.VratBodZPolarnichSouradnic(Global.ToDouble(UhelKonec.Vysledek), Global.ToDouble(Polomer.Vysledek))
					.PosunMeritko(meritko, bodStart);

				PointF pStred = new PointF((float)bodStart.X, (float)bodStart.Y);
				PointF pBlok1 = new PointF((float)bodKonec.X, (float)bodKonec.Y);
				PointF[] posunBlok1a2 = { pStred, pBlok1 };
				transMatice.TransformPoints(posunBlok1a2);

				bod0ProRelativni = bodKonec;

				Point[] bod1Posun = { new Point(1000, 0) };
				transMatice.VectorTransformPoints(bod1Posun);
				double uhelPosuteni = EntitaBod.RadToStupne(EntitaBod.ArcTag2(bod1Posun[0].X, bod1Posun[0].Y));

				// Radius and angles come straight from the parameters, not from points; only the
				// transform rotation is added to the angles.
				if (OrientaceUhlu == ObloukOrientaceUhlu.eCCW)
				{
					return new jsEntArc(1, posunBlok1a2[0].X, posunBlok1a2[0].Y, Global.ToDouble(Polomer.Vysledek) * meritko,
						Global.ToDouble(UhelStart.Vysledek) + uhelPosuteni, Global.ToDouble(UhelKonec.Vysledek) + uhelPosuteni, Hladina.VratitVysledekJakoRetezec());
				}
				else
				{
					return new jsEntArc(1, posunBlok1a2[0].X, posunBlok1a2[0].Y, Global.ToDouble(Polomer.Vysledek) * meritko,
						Global.ToDouble(UhelKonec.Vysledek) + uhelPosuteni, Global.ToDouble(UhelStart.Vysledek) + uhelPosuteni, Hladina.VratitVysledekJakoRetezec());
				}
			}
			return null;
		}

		/// <summary>
		/// Vrati popis oblouku pro ulozeni do souboru.
		/// </summary>
		public override string VratInfoProUlozeni()
		{
			StringBuilder ss = new StringBuilder();
			ss.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("TYP\t" + TypEntity) + "\r\n");
			ss.Append(Bod.VratInfoProUlozeni("_BODSTRED") + "\r\n");
			ss.Append(BodPocatek.VratInfoProUlozeni("_BODPOCATEK") + "\r\n");
			ss.Append(BodKonec.VratInfoProUlozeni("_BODKONEC") + "\r\n");

			ss.Append(Sifrovani.ZasifrujRetezec("POLOMER\t" + Polomer.Vzorec) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("UHEL\t" + UhelOblouku.Vzorec) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("UHELSTART\t" + UhelStart.Vzorec) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("UHELKONEC\t" + UhelKonec.Vzorec) + "\r\n");

			ss.Append(Sifrovani.ZasifrujRetezec("PODMINKA\t" + PodminkaPlatnosti.Vzorec) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("HLADINA\t" + Hladina.Vzorec) + "\r\n");
			// Enum values are written by name, which is the form Enum.TryParse reads back in the
			// loader.
			ss.Append(Sifrovani.ZasifrujRetezec("TYPZADANI\t" + Zadani) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("ORIENTACEUHLU\t" + OrientaceUhlu) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("KOMENTAR\t" + Komentar) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec("REGION\t" + Region) + "\r\n");
			ss.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");

			return ss.ToString();
		}

		/// <summary>
		/// Lines are compared with the plain markers and keys, so they match only in their form
		/// before ZasifrujRetezec was applied. The TYP line is not read here.
		/// </summary>
		public override void NacistZeSouboru(System.Collections.ArrayList data)
		{
			for (int i = 0; i < data.Count; i++)
			{
				// A point block opens with UKLADANI_START plus its tag. The inner loop collects
				// lines up to "[BOD_KONEC]" and passes them to that point. This keeps point keys
				// such as UHEL from reaching the arc's own UHEL key below.
				string s = string.Concat(data[i]);
				if (s == "[BOD_START]_BODSTRED")
				{
					i++;
					System.Collections.ArrayList arDataBod = new System.Collections.ArrayList();
					for (; i < data.Count; i++)
					{
						string s1 = string.Concat(data[i]);
						if (s1 == "[BOD_KONEC]")
						{
							Bod.NacistBod(arDataBod);
							// After the break, i is left on "[BOD_KONEC]", and the outer loop's
							// i++ then moves past it.
							break;
						}

						arDataBod.Add(s1);
					}
				}
				else if (s == "[BOD_START]_BODPOCATEK")
				{
					i++;
					System.Collections.ArrayList arDataBod = new System.Collections.ArrayList();
					for (; i < data.Count; i++)
					{
						string s1 = string.Concat(data[i]);
						if (s1 == "[BOD_KONEC]")
						{
							BodPocatek.NacistBod(arDataBod);
							break;
						}

						arDataBod.Add(s1);
					}
				}
				else if (s == "[BOD_START]_BODKONEC")
				{
					i++;
					System.Collections.ArrayList arDataBod = new System.Collections.ArrayList();
					for (; i < data.Count; i++)
					{
						string s1 = string.Concat(data[i]);
						if (s1 == "[BOD_KONEC]")
						{
							BodKonec.NacistBod(arDataBod);
							break;
						}

						arDataBod.Add(s1);
					}
				}

				// Lines without a tag fall through to here as well, where they match no key.
				string[] parametry = s.Split(new char[] { '\t' });
				if (parametry[0] == "POLOMER")
				{
					Polomer.Vzorec = parametry[1];
				}
				else if (parametry[0] == "UHEL")
				{
					UhelOblouku.Vzorec = parametry[1];
				}
				else if (parametry[0] == "UHELSTART")
				{
					UhelStart.Vzorec = parametry[1];
				}
				else if (parametry[0] == "UHELKONEC")
				{
					UhelKonec.Vzorec = parametry[1];
				}
				else if (parametry[0] == "PODMINKA")
				{
					PodminkaPlatnosti.Vzorec = parametry[1];
				}
				else if (parametry[0] == "HLADINA")
				{
					Hladina.Vzorec = parametry[1];
				}
				else if (parametry[0] == "TYPZADANI")
				{
					// When parsing fails, TryParse still writes the enum's zero value, so an
					// unknown TYPZADANI or ORIENTACEUHLU text does not leave the earlier value in
					// place.
					Enum.TryParse(parametry[1], out Zadani);
				}
				else if (parametry[0] == "ORIENTACEUHLU")
				{
					Enum.TryParse(parametry[1], out OrientaceUhlu);
				}
				else if (parametry[0] == "KOMENTAR")
				{
					Komentar = parametry[1];
				}
				else if (parametry[0] == "REGION")
				{
					Region = parametry[1];
				}
			}
		}

		/// <summary>
		/// Vrati stred oblouku pro relativni pozici.
		/// </summary>
		public override EntitaBod VratBodProRelativniPozici()
		{
			return Bod;
		}

		/// <summary>
		/// Vrati body ktere se pouziji pro vypocet.
		/// </summary>
		public override List<EntitaBod> VratBodyProVypocet()
		{
			if (Zadani == EntitaObloukZadani.eStredPocatekKonec)
			{
				return new List<EntitaBod>() { Bod, BodPocatek, BodKonec };
			}
			else if (Zadani == EntitaObloukZadani.eStredPocatekUhel)
			{
				return new List<EntitaBod>() { Bod, BodPocatek };
			}
			else if (Zadani == EntitaObloukZadani.eStredPolomerUhly)
			{
				return new List<EntitaBod>() { Bod };
			}

			return new List<EntitaBod>();
		}

		/// <summary>
		/// Vrati parametryKtereMajiInitFunkci a parametry, ktere se muzou zmenit typ, protoze na ne bude navazovat initFunkce.
		/// </summary>
		public override List<Parametr> VratParametryProVypocet()
		{
			return new List<Parametr>() { Polomer, UhelOblouku, UhelStart, UhelKonec, Hladina };
		}

		public override string VratTypZadaniPopis()
		{
			return VratTypZadaniPopis(Zadani) + ", " +
				(OrientaceUhlu == ObloukOrientaceUhlu.eCCW ? "CCW" : "CW");
		}

		/// <summary>
		/// Gives the label for a mode; a value that is not handled gives empty text.
		/// </summary>
		public static string VratTypZadaniPopis(EntitaObloukZadani zadani)
		{
			string vysledek = "";
			if (zadani == EntitaObloukZadani.eStredPocatekKonec)
			{
				return "Střed, počátek, konec";
			}
			if (zadani == EntitaObloukZadani.eStredPocatekUhel)
			{
				return "Střed, počátek, úhel oblouku";
			}
			if (zadani == EntitaObloukZadani.eStredPolomerUhly)
			{
				return "Střed, poloměr, úhel počátku a konce";
			}

			return vysledek;
		}

		/// <summary>
		/// Vrati jednotlive sloupce, ve ktere je text s udaje o entite, ktere se budou zobrazovat.
		/// </summary>
		public override List<string> VratPoleUdajuProZobrazeni(bool bVzorce)
		{
			List<string> vysledek = new List<string>();

			if (Zadani == EntitaObloukZadani.eStredPocatekKonec)
			{
				Bod.PridatBodHodnotySloupceDoPole(bVzorce, vysledek);
				BodPocatek.PridatBodHodnotySloupceDoPole(bVzorce, vysledek);
				BodKonec.PridatBodHodnotySloupceDoPole(bVzorce, vysledek);
			}
			else if (Zadani == EntitaObloukZadani.eStredPocatekUhel)
			{
				Bod.PridatBodHodnotySloupceDoPole(bVzorce, vysledek);
				BodPocatek.PridatBodHodnotySloupceDoPole(bVzorce, vysledek);
				vysledek.Add( bVzorce ? UhelOblouku.Vzorec : UhelOblouku.VratitVysledekJakoRetezec());
				vysledek.Add(OrientaceUhlu == ObloukOrientaceUhlu.eCW ? "CW" : "CCW");
			}
			else if (Zadani == EntitaObloukZadani.eStredPolomerUhly)
			{
				Bod.PridatBodHodnotySloupceDoPole(bVzorce, vysledek);
				vysledek.Add( bVzorce ? Polomer.Vzorec : Polomer.VratitVysledekJakoRetezec());
				vysledek.Add( bVzorce ? UhelStart.Vzorec : UhelStart.VratitVysledekJakoRetezec());
				vysledek.Add( bVzorce ? UhelKonec.Vzorec : UhelKonec.VratitVysledekJakoRetezec());
				vysledek.Add(OrientaceUhlu == ObloukOrientaceUhlu.eCW ? "CW" : "CCW");
			}

			return vysledek;
		}

		/// <summary>
		/// Vrati nazvy sloupcu, ktere se zobrazuji v tomto typu entity.
		/// </summary>
		public override List<string> VratPopisyPoleUdajuProZobrazeni()
		{
			List<string> vysledek = new List<string>();

			if (Zadani == EntitaObloukZadani.eStredPocatekKonec)
			{
				Bod.PridatBodPopisySloupceDoPole("Střed", vysledek);
				BodPocatek.PridatBodPopisySloupceDoPole("Počátek", vysledek);
				BodKonec.PridatBodPopisySloupceDoPole("Konec", vysledek);
			}
			else if (Zadani == EntitaObloukZadani.eStredPocatekUhel)
			{
				Bod.PridatBodPopisySloupceDoPole("Střed", vysledek);
				BodPocatek.PridatBodPopisySloupceDoPole("Počátek", vysledek);
				vysledek.Add("Úhel");
				vysledek.Add("Směr úhlu");
			}
			else if (Zadani == EntitaObloukZadani.eStredPolomerUhly)
			{
				Bod.PridatBodPopisySloupceDoPole("Střed", vysledek);
				vysledek.Add("Poloměr");
				vysledek.Add("Počáteční úhel");
				vysledek.Add("Koncový úhel");
				vysledek.Add("Směr úhlu");
			}

			return vysledek;
		}

		/// <summary>
		/// Deep copy: every point and parameter is rebuilt through its copy constructor, so the
		/// copy shares none of these objects with the original.
		/// </summary>
		public override Entita Kopie()
		{
			EntitaOblouk kopie = new EntitaOblouk(new Parametr(PodminkaPlatnosti), new Parametr(Hladina), Komentar, Region);
			kopie.Zadani = Zadani;
			kopie.Bod = new EntitaBod(Bod);
			kopie.BodPocatek = new EntitaBod(BodPocatek);
			kopie.BodKonec = new EntitaBod(BodKonec);
			kopie.Polomer = new Parametr(Polomer);
			kopie.UhelOblouku = new Parametr(UhelOblouku);
			kopie.UhelStart = new Parametr(UhelStart);
			kopie.UhelKonec = new Parametr(UhelKonec);
			kopie.OrientaceUhlu = OrientaceUhlu;

			return kopie;
		}
	}
}
