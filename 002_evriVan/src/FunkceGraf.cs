using System;

namespace evriVan {
    /// Třída se 3 hodnotami, kde X,Y jsou souřadnice v matici a Z hodnota odečtená v této matici
    public class FunkceGraf {
        /** matice hodnot */
        private Matice m_maticeHodnot;
        /** horizontální řada souřadnic */
        private System.Collections.ArrayList m_osaX;
        /** vertikální řada souřadnic */
        private System.Collections.ArrayList m_osaY;

        /** konstruktor - 3 parametrický, matice hodnot a obě osy */
        public FunkceGraf(Matice matHodnot, System.Collections.ArrayList osaX, System.Collections.ArrayList osaY) {
            // The matrix is kept by reference. Data[column, row] is indexed by X position first,
            // then Y position.
            m_maticeHodnot = matHodnot;
            m_osaX = new System.Collections.ArrayList();
            // Axis values are stored as double so that Contains with a double argument can match;
            // a boxed int never equals a boxed double.
            foreach (Object x in osaX)
                m_osaX.Add(Global.ToDouble(x));
            m_osaY = new System.Collections.ArrayList();
            foreach (Object x in osaY)
                m_osaY.Add(Global.ToDouble(x));
        }

        /** funkce vrací funkční hodonotu zadaného bodu křriv
         * POVOLENÉ OP
         *  LI... linearni interpolace
         *  EQ... rovná se
         *  LE... menší nebo rovno
         *  LT... menší jak
         *  GE... větší nebo rovno
         *  GT... větší jak
         */
        public bool VratHodnotuGrafu(double x, double y, string operaceX, string operaceY, ref double vysledek) {
            System.Collections.ArrayList hodnoty = null;
            // An exact axis hit takes that column; otherwise values are interpolated between the
            // nearest columns below and above x.
            if (operaceX == "LI") {
                // provádím lineární interpolaci mezi 2mi sloupci nebo hledám rovná se
                if (m_osaX.Contains(x)) {
                    // rovná se
                    int indX = VyberSloupecDleOsy(m_osaX, x, "EQ");
                    if (indX < 0)
                        return false;
                    hodnoty = ZiskatSloupec(indX);
                } else {
                    // najdu min a max sloupec a provedu lineární interpolaci
                    int indXMin = VyberSloupecDleOsy(m_osaX, x, "LE");
                    int indXMax = VyberSloupecDleOsy(m_osaX, x, "GE");
                    // An x outside the axis range yields false; there is no extrapolation.
                    if (indXMin < 0 || indXMax < 0)
                        return false;
                    System.Collections.ArrayList sloupecMin = ZiskatSloupec(indXMin);
                    System.Collections.ArrayList sloupecMax = ZiskatSloupec(indXMax);
                    if (operaceY == "LI") {
                        // 2D interpolace
                        int indYMin = VyberSloupecDleOsy(m_osaY, y, "LE");
                        int indYMax = VyberSloupecDleOsy(m_osaY, y, "GE");
                        if (indYMin < 0 || indYMax < 0)
                            return false;
                        double xMin = Global.ToDouble(m_osaX[indXMin]);
                        double xMax = Global.ToDouble(m_osaX[indXMax]);
                        double yMin = Global.ToDouble(sloupecMin[indYMin]);
                        // Both values come from row indYMin. The method interpolates along X at
                        // that row, then at row indYMax, then along Y.
                        double yMax = Global.ToDouble(sloupecMax[indYMin]);
                        // Because x is not on the axis, xMax is greater than xMin and the divisor
                        // is non-zero. E.g. xMin 10, xMax 20, values 100 and 200, x 15 gives 150.
                        double iMin = yMin + (yMax - yMin) / (xMax - xMin) * (x - xMin);
                        // Both rows coincide only when y lies on the axis. Returning here avoids a
                        // zero divisor below.
                        if (indYMin == indYMax) {
                            vysledek = iMin;
                            return true;
                        }
                        yMin = Global.ToDouble(sloupecMin[indYMax]);
                        yMax = Global.ToDouble(sloupecMax[indYMax]);
                        double iMax = yMin + (yMax - yMin) / (xMax - xMin) * (x - xMin);
                        double yMinOsa = Global.ToDouble(m_osaY[indYMin]);
                        double yMaxOsa = Global.ToDouble(m_osaY[indYMax]);
                        // E.g. iMin 150 and iMax 250 on axis rows 1 and 3, with y 2, give 200.
                        vysledek = iMin + (iMax - iMin) / (yMaxOsa - yMinOsa) * (y - yMinOsa);
                        return true;
                    } else {
                        //1D interpolace
                        int indYliubOp = VyberSloupecDleOsy(m_osaY, y, operaceY);
                        if (indYliubOp < 0)
                            return false;
                        double xMin = Global.ToDouble(m_osaX[indXMin]);
                        double xMax = Global.ToDouble(m_osaX[indXMax]);
                        double yMin = Global.ToDouble(sloupecMin[indYliubOp]);
                        double yMax = Global.ToDouble(sloupecMax[indYliubOp]);
                        vysledek = yMin + (yMax - yMin) / (xMax - xMin) * (x - xMin);
                        return true;
                    }
                }
            } else {
                // zvolená operace na straně X není lineární interpolace vyberu sloupec chtěné hodnoty
                // zde musím vybrat relevantní sloupec ne nutně jeden konkrétní
                int indX = VyberSloupecDleOsy(m_osaX, x, operaceX);
                if (indX < 0)
                    return false;
                hodnoty = ZiskatSloupec(indX);
            }
            // neprováděla se ještě oblast lineární interpolace
            if (operaceY == "LI") {
                if (m_osaY.Contains(y)) {
                    // rovná se
                    int indY = VyberSloupecDleOsy(m_osaY, y, "EQ");
                    if (indY < 0)
                        return false;
                    vysledek = Global.ToDouble(hodnoty[indY]);
                    return true;
                } else {
                    // najdu min a max sloupec a provedu lineární interpolaci
                    int indYMin = VyberSloupecDleOsy(m_osaY, y, "LE");
                    int indYMax = VyberSloupecDleOsy(m_osaY, y, "GE");
                    if (indYMin < 0 || indYMax < 0)
                        return false;
                    double yMin = Global.ToDouble(m_osaY[indYMin]);
                    double yMax = Global.ToDouble(m_osaY[indYMax]);
                    double hodnMin = Global.ToDouble(hodnoty[indYMin]);
                    double hodnMax = Global.ToDouble(hodnoty[indYMax]);
                    // E.g. axis rows 0 and 10 holding 4 and 8, with y 2.5, give 5.
                    vysledek = hodnMin + (hodnMax - hodnMin) / (yMax - yMin) * (y - yMin);
                    return true;
                }
            } else {
                int indYginub = VyberSloupecDleOsy(m_osaY, y, operaceY);
                if (indYginub < 0)
                    return false;
                vysledek = Global.ToDouble(hodnoty[indYginub]);
                return true;
            }
        }

        /** Funkce vrací požadovaný sloupec z osy osa, kde hledá hodnotu hledHodn s danou operací.
         * funkce vrací index sloupce
         * POVOLENÉ OP
         *  EQ... rovná se
         *  LE... menší nebo rovno
         *  LT... menší jak
         *  GE... větší nebo rovno
         *  GT... větší jak
         */
        public int VyberSloupecDleOsy(System.Collections.ArrayList osa, double hledHodn, string operaceX) {
            // Returns -1 when nothing matches, including for any operation other than the five
            // listed. The comparison is case-sensitive.
            int minT = -1;
            double min = double.MinValue;
            // The axis need not be sorted. A candidate replaces the previous one only if it is
            // strictly closer, so among equal values the first wins.
            for (int i = 0; i < osa.Count; i++) {
                double indH = Global.ToDouble(osa[i]);
                // EQ takes the first exact match and stops.
                if (operaceX == "EQ") {
                    if (hledHodn != indH)
                        continue;
                    else {
                        minT = i;
                        break;
                    }
                } else if (operaceX == "LE") {
                    if (indH <= hledHodn && Math.Abs(indH - hledHodn) < Math.Abs(min-hledHodn)) {
                        minT = i;
                        min = indH;
                    }
                } else if (operaceX == "LT") {
                    if (indH < hledHodn && Math.Abs(indH - hledHodn) < Math.Abs(min-hledHodn)) {
                        minT = i;
                        min = indH;
                    }
                } else if (operaceX == "GE") {
                    if (indH >= hledHodn && Math.Abs(indH - hledHodn) < Math.Abs(min-hledHodn)) {
                        minT = i;
                        min = indH;
                    }
                } else if (operaceX == "GT") {
                    if (indH > hledHodn && Math.Abs(indH - hledHodn) < Math.Abs(min-hledHodn)) {
                        minT = i;
                        min = indH;
                    }
                }
            }
            return minT;
        }

        /** vrací ArrayList ze sloupce zadaného indexu indX */
        public System.Collections.ArrayList ZiskatSloupec(int indX) {
            System.Collections.ArrayList sloupec = new System.Collections.ArrayList();
            // Reads m_osaY.Count entries, so the matrix's second dimension must be at least that
            // long.
            for (int j = 0; j < m_osaY.Count; j++)
                sloupec.Add(m_maticeHodnot.Data[indX,j]);
            return sloupec;
        }

    } // konec třídy
}
