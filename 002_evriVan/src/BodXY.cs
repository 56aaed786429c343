using System;


namespace evriVan
{
    /// <summary>
    /// Reprezentuje bod v rovine
    /// </summary>
    public class BodXY
    {
        /// <summary>
        /// X souřadnice
        /// </summary>
        public double X;

        /// <summary>
        /// Y souřadnice
        /// </summary>
        public double Y;


        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="x">X souřadnice</param>
        /// <param name="y">Y souřadnice</param>
        public BodXY(double x, double y)
        {
            // No range checks are made. Any finite coordinates are accepted, including negative
            // ones.
            this.X = x;
            this.Y = y;
        }


        /// <summary>
        /// Vrátí úhel ve stupních mezi vektory AB a AC, kde A = tento objekt, B = první argument, C = druhý argument
        /// </summary>
        public double VratUhelMeziVektory(BodXY bodB, BodXY bodC)
        {
            // Both lengths are measured from this point (A). The dot product below relies on the
            // same origin.
            Double dAB = System.Math.Sqrt(Math.Pow((bodB.X - this.X), 2) + Math.Pow((bodB.Y - this.Y), 2)); //Velikost vektoru AB
            Double dAC = System.Math.Sqrt(Math.Pow((bodC.X - this.X), 2) + Math.Pow((bodC.Y - this.Y), 2)); //Velikost vektoru AC
            Double sk = (bodB.X - this.X) * (bodC.X - this.X) + (bodB.Y - this.Y) * (bodC.Y - this.Y); //Skalár součinu vektorů

            // If B or C coincides with A, the angle is undefined. Returning 0 also keeps Acos from
            // a division by zero.
            if (dAB * dAC == 0) return 0; //je-li nulovy vektor AB nebo AC - pak jako vystup budiz 0

            Double fUhel = RadToStupne(System.Math.Acos(sk / (dAB * dAC))); //Vrací 0 až 180 stupňů
            // Acos only gives 0 to 180. When AC turns clockwise from AB (negative cross product),
            // the angle is reflected to 360 minus it. Example: A(0,0), B(1,0), C(0,-1)
            // gives 90, then 270.
            if ((bodB.X - this.X) * (bodC.Y - this.Y) - (bodB.Y - this.Y) * (bodC.X - this.X) < 0) fUhel = 360 - fUhel;
            return fUhel;
        }


        /// <summary>
        /// Konverze radiánů na stupně
        /// </summary>
        public double RadToStupne(double rad)
        {
            return rad * (180d / Math.PI);
        }


        /// <summary>
        /// Vrati informaci (x;y) ve forme textloveho retezce
        /// </summary>
        public override string ToString()
        {
            return "[" + X + ";" + Y + "]";
        }


        /// <summary>
        /// Metoda vrací z X; Y souřadnic odpovídající vektor - tedy délku daného bod. Má smysl tedy pouze pokud se jedná o vektor.
        /// </summary>
        public double VratDelkuZKarSouradnic()
        {
            return Math.Sqrt(Global.ToDouble(this.X) * Global.ToDouble(this.X) + Global.ToDouble(this.Y) * Global.ToDouble(this.Y));
        }


        /// <summary>
        /// Metoda vrací jako bod určený polárními souřadnicemi (úhel a délka) vektoru
        /// </summary>
        public static BodXY VratBodZPolarnichSouradnic(double uhelStupne, double delka)
        {
            // The angle is converted from degrees to radians before Cos and Sin. Example: 90 and 2
            // give about (0, 2).
            double uhelRadiany = uhelStupne / (180d / Math.PI);
            return new BodXY(delka * Math.Cos(uhelRadiany), delka * Math.Sin(uhelRadiany));
        }


        /// <summary>
        /// Metoda vrací nový bod v rovině, na který byl tento bod zmenšen (zvětšen) s daným měřítkem a posunut o daný vektor
        /// </summary>
        public BodXY PosunMeritko(double meritko, evriVan.BodXY bod0)
        {
            // The point is scaled first and then shifted. Example: (1,2) with scale 10 and bod0
            // (5,5) gives (15,25).
            return new BodXY(bod0.X + this.X * meritko, bod0.Y + this.Y * meritko);
        }
    }
}
