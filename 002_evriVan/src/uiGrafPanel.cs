/*
 * A WinForms user control that draws a Graf description onto a ZedGraph control, shows cursor
 * coordinates in a tooltip, and can render the finished chart into any Graphics for export.
 * KreslitGraf is the main path: it clears the pane, styles axes and backgrounds, adds curves,
 * single points, vertical and horizontal lines and curves loaded from library files, then applies
 * legend and axis ranges before repainting. Problems with the input are written to the ChybyBlok
 * passed in. The Graf last drawn is kept in m_graf, which the context-menu translation and the
 * mouse tooltip read, so both do little until KreslitGraf has run once.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using ZedGraph;
using System.IO;
using System.Text;
using System.Drawing.Drawing2D;
namespace evriVan
{


    public partial class uiGrafPanel : UserControl
    {

        /// <summary>
        /// Browsable(true) lets the designer list this event among the control's events.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public event ChybyPrepocet ChybyPrepocet;

        /// <summary>
        /// The Graf from the latest KreslitGraf call; stays null until the first draw, and the menu
        /// and tooltip handlers check for that.
        /// </summary>
        private Graf m_graf;

        /// <summary>
        /// Set to true at the start of KreslitGraf and back to false after the final refresh.
        /// </summary>
        private bool m_bStart;

        /// <summary>
        /// Požadovaný konstruktor.
        /// </summary>
        public uiGrafPanel()
        {

            // The designer code must run first so zgGraf exists before its event is hooked below.
            InitializeComponent();

            // ZedGraph raises this each time it builds its right-click menu, so the menu is
            // trimmed and translated on every opening.
            this.zgGraf.ContextMenuBuilder +=
                 new ZedGraphControl.ContextMenuBuilderEventHandler(
                        this.ZgGraf_ContextMenuBuilder);

            // Double buffering on the user control reduces flicker when it repaints.
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Edits ZedGraph's own context menu in place: translates each item's text and removes the
        /// "undo_all" and "show_val" entries.
        /// </summary>
        private void ZgGraf_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {

            // The two items are only remembered here and removed after the loop, because removing
            // from menuStrip.Items inside the foreach would change the collection being
            // enumerated.
            ToolStripMenuItem picEx = null;

            ToolStripMenuItem valEx = null;

            foreach (ToolStripMenuItem item in menuStrip.Items)
            {
                #region Odstrani nektere polozky menu

                if (item.Name == "undo_all") picEx = item;

                if (item.Name == "show_val") valEx = item;

                #endregion

                #region Preklady

                // The translation key is "zedgraph_" plus the lowercased item name, e.g.
                // "undo_all" becomes "zedgraph_undo_all". PrelozSlovo replaces it through the ref
                // argument. Before KreslitGraf has set m_graf the items stay untranslated.
                if (m_graf == null) continue;
                string polozkaMenu = "zedgraph_" + item.Name.ToLower();
                m_graf.Grafy.Uzel.Strom.CadView.Slovnik.PrelozSlovo(ref polozkaMenu, m_graf.Grafy.Uzel.Strom.CadView.SlovnikVybranyJazyk);
                item.Text = polozkaMenu;

                #endregion
            }

            // Each removal runs only when an item with that exact name was found, so a menu
            // without it is left unchanged.
            if (picEx != null) menuStrip.Items.Remove(picEx);

            if (valEx != null) menuStrip.Items.Remove(valEx);

        }

        public void NastavitPanelNahledChyby(uiUzivVstupPanelNahledChyby panelNahledChyby)
        {
        }

        /// <summary>
        /// Provede vykreslení
        /// </summary>
        /// <param name="graf"></param>
        /// <param name="chybyBlok"></param>
        public void KreslitGraf(Graf graf, ChybyBlok chybyBlok)
        {
            if (ShodaKontrolek(graf))
            {
                return;
            }



            //workaround kvuli changed eventu na datagridview pri spusteni
            m_bStart = true;

            m_graf = graf;

            GraphPane myPane = zgGraf.GraphPane;

            myPane.CurveList.Clear();

            myPane.GraphObjList.Clear();

            // Recomputes the axes with the pane now empty, before any styling or data is applied.
            zgGraf.AxisChange();

            // Chart.Fill paints the plot area inside the axes and pane.Fill the whole pane around
            // it; both are two-colour gradients whose angle comes from the Graf.
            myPane.Chart.Fill = new Fill(graf.PozadiGrafuBarva1, graf.PozadiGrafuBarva2, (float)graf.PozadiGrafuGradient);

            myPane.Fill = new Fill(graf.PozadiBarva1, graf.PozadiBarva2, (float)graf.PozadiGradient);

            myPane.Title.Text = graf.VratNazevGrafu(chybyBlok);

            // Tic marks are kept inside the plot area and not repeated on the opposite side.
            myPane.XAxis.MajorTic.IsOutside = false;
            myPane.XAxis.MinorTic.IsOutside = false;
            myPane.XAxis.MinorTic.IsOutside = false;
            myPane.XAxis.MinorTic.IsOpposite = false;
            myPane.XAxis.MajorGrid.Color = graf.OsaXMrizkaBarva;
            myPane.XAxis.MajorGrid.IsVisible = graf.OsaXMrizka;
            // DashOn and DashOff are the dash and gap lengths of the major grid lines.
            myPane.XAxis.MajorGrid.DashOn = graf.OsaXMrizkaCarkaDelka;
            myPane.XAxis.MajorGrid.DashOff = graf.OsaXMrizkaMezeraDelka;

            // U osy X prida misto vpravo dole pod graf pro text pozamku, kdyz je definovana
            if (graf.ParPoznamka.VratitVysledekJakoRetezec() != "")
            {
                myPane.XAxis.Title.Text = graf.VratNazevOsyX(chybyBlok) + "\n\n";
            }
            else
            {
            myPane.XAxis.Title.Text = graf.VratNazevOsyX(chybyBlok);
            }

            myPane.XAxis.Scale.FontSpec.FontColor = graf.OsaXBarva;
            myPane.XAxis.Title.FontSpec.FontColor = graf.OsaXBarvaNadpis;
            myPane.XAxis.Color = graf.OsaXBarva;

            myPane.YAxis.MajorTic.IsOutside = false;
            myPane.YAxis.MajorTic.IsOpposite = false;
            myPane.YAxis.MinorTic.IsOutside = false;
            myPane.YAxis.MinorTic.IsOpposite = false;
            myPane.YAxis.MajorGrid.IsVisible = graf.OsaYMrizka;
            myPane.YAxis.MajorGrid.Color = graf.OsaYMrizkaBarva;
            myPane.YAxis.MajorGrid.DashOn = graf.OsaYMrizkaCarkaDelka;
            myPane.YAxis.MajorGrid.DashOff = graf.OsaYMrizkaMezeraDelka;
            myPane.YAxis.Title.Text = graf.VratNazevOsyY(chybyBlok);
            myPane.YAxis.Scale.FontSpec.FontColor = graf.OsaYBarva;
            myPane.YAxis.Title.FontSpec.FontColor = graf.OsaYBarvaNadpis;
            myPane.YAxis.Color = graf.OsaYBarva;

            // U osy X prida misto vpravo dole pod graf pro text pozamku, kdyz je definovana
            if (graf.ParPoznamka.VratitVysledekJakoRetezec() != "")
            {
                // The note uses the control's font family at size 10, with no fill or border,
                // centred, and A_InFront keeps it above the other graph objects.
                TextObjAdv poznamka = new TextObjAdv(graf.ParPoznamka.VratitVysledekJakoRetezec(), new System.Drawing.Font(this.zgGraf.Font.FontFamily, 10, FontStyle.Regular), myPane.Chart);
                poznamka.FontSpec.Fill.IsVisible = false;
                poznamka.FontSpec.Border.IsVisible = false;
                poznamka.Location.AlignH = AlignH.Center;
                poznamka.Location.AlignV = AlignV.Center;
                poznamka.ZOrder = ZOrder.A_InFront;
                myPane.GraphObjList.Add(poznamka);
            }

            // The Y2 axis is hidden unless the Graf asks for it, and its styling is set only in
            // that case.
            myPane.Y2Axis.IsVisible = graf.OsaY2;

            if (graf.OsaY2)
            {
                myPane.Y2Axis.MajorTic.IsOutside = false;
                myPane.Y2Axis.MinorTic.IsOutside = false;
                myPane.Y2Axis.MajorTic.IsOpposite = false;
                myPane.Y2Axis.MinorTic.IsOpposite = false;
                myPane.Y2Axis.MajorGrid.IsVisible = graf.OsaY2Mrizka;
                myPane.Y2Axis.MajorGrid.Color = graf.OsaY2MrizkaBarva;
                myPane.Y2Axis.MajorGrid.DashOn = graf.OsaY2MrizkaCarkaDelka;
                myPane.Y2Axis.MajorGrid.DashOff = graf.OsaY2MrizkaMezeraDelka;
                myPane.Y2Axis.Color = graf.OsaY2Barva;
                myPane.Y2Axis.Title.Text = graf.VratNazevOsyY2(chybyBlok);
                myPane.Y2Axis.Scale.FontSpec.FontColor = graf.OsaY2Barva;
                myPane.Y2Axis.Title.FontSpec.FontColor = graf.OsaY2BarvaNadpis;
            }

            // Curves: each object whose validity condition holds supplies a name and X and Y
            // arrays, which are paired, filtered and optionally sorted before becoming a ZedGraph
            // line.
            foreach (GrafObjekt grafObjekt in graf.Krivky)
            {
                if (graf.VratPodminkuPlatnosti(grafObjekt, chybyBlok))
                {
                    string nazev = graf.VratNazevObj(grafObjekt, chybyBlok);
                    Array poleX = graf.VratPoleXObjektu(grafObjekt, chybyBlok);
                    Array poleY = graf.VratPoleYObj(grafObjekt, chybyBlok);

                    if (poleX != null && poleY != null)
                    {
                        if (poleX.Length != poleY.Length)
                        {
                            // The error is recorded but the loop goes on; ZkombinujSeznamyDoParu
                            // then returns an empty list for the mismatched arrays, so this curve
                            // is not added.
                            chybyBlok.ZapisChybu("Pole souřadnic X a Y pro křivku " + nazev + " se neshodují.", TypChyby.eChyba);
                        }

                        // Empty arrays add nothing.
                        if (poleX.Length > 0)
                        {
                            PointPairList prList = ZkombinujSeznamyDoParu(poleX, poleY, grafObjekt.bSeraditBodyPredKreslenim);

                            // If every pair was filtered out, no curve is added, so no empty
                            // legend entry appears.
                            if (prList.Count != 0)
                            {
                                LineItem myCurve = myPane.AddCurve(nazev, prList, grafObjekt.Barva, grafObjekt.ZnackaBodu);
                                myCurve.IsY2Axis = grafObjekt.OsaY2;
                                myCurve.Line.Width = grafObjekt.TloustkaCary;
                                myCurve.Symbol.Size = grafObjekt.ZnackaBoduVelikost;
                                myCurve.Symbol.Fill = new Fill(grafObjekt.ZnackaBoduBarva);
                                myCurve.Line.IsSmooth = grafObjekt.bKrivkaAproximace;
                                // The tension only matters when smoothing is switched on by
                                // bKrivkaAproximace.
                                myCurve.Line.SmoothTension = 0.5f;

                                if (grafObjekt.PopisekVGrafuZpusob == PopisekVGrafu.eGraf)
                                {
                                    // In eGraf mode the legend label is emptied, which leaves the
                                    // curve out of the legend, and the name is drawn as bold text
                                    // in the curve's colour at the coordinates given by the
                                    // object's label parameters.
                                    myCurve.Label.Text = "";
                                    TextObj k1 = new TextObj(nazev, Global.ToDouble(grafObjekt.ParPopisekSouradniceX.Vysledek), Global.ToDouble(grafObjekt.ParPopisekSouradniceY.Vysledek), CoordType.AxisXYScale);
                                    k1.FontSpec.FontColor = grafObjekt.Barva;
                                    k1.FontSpec.IsBold = true;
                                    k1.FontSpec.Fill.IsVisible = false;
                                    k1.FontSpec.Border.IsVisible = false;
                                    myPane.GraphObjList.Add(k1);
                                }

                                // In eZadny mode the label is hidden, so the curve gets neither a
                                // legend entry nor a text in the chart.
                                if (grafObjekt.PopisekVGrafuZpusob == PopisekVGrafu.eZadny)
                                {
                                    myCurve.Label.IsVisible = false;
                                }
                            }
                        }
                    }
                }
            }

            // Single points: each is added as a one-point curve so it gets a symbol in the
            // object's colour.
            foreach (GrafObjekt grafObjekt in graf.Body)
            {
                if (graf.VratPodminkuPlatnosti(grafObjekt, chybyBlok))
                {
                    double souradniceX = graf.VratSouradniceXObjektu(grafObjekt, chybyBlok);
                    double souradniceY = graf.VratSouradniceYObjektu(grafObjekt, chybyBlok);

                    // The point is drawn only when X differs from double.MinValue and Y differs
                    // from double.MaxValue.
                    if (souradniceX != double.MinValue && souradniceY != double.MaxValue)
                    {
                        PointPairList prList = ZkombinujSeznamyDoParu(new double[] { souradniceX }, new double[] { souradniceY }, grafObjekt.bSeraditBodyPredKreslenim);

                        if (prList.Count != 0)
                        {
                            // An empty label keeps these points out of the legend; the name is
                            // shown next to the point instead.
                            LineItem myCurve = myPane.AddCurve("", prList, grafObjekt.Barva, grafObjekt.ZnackaBodu);
                            myCurve.IsY2Axis = grafObjekt.OsaY2;
                            myCurve.Line.Width = grafObjekt.TloustkaCary;
                            myCurve.Symbol.Size = grafObjekt.ZnackaBoduVelikost;
                            myCurve.Symbol.Fill = new Fill(grafObjekt.ZnackaBoduBarva);
                            myCurve.Symbol.Border.Color = grafObjekt.ZnackaBoduBarva;
                            myCurve.Line.IsSmooth = true;
                            myCurve.Line.SmoothTension = 0.5f;
                            string nazev = graf.VratNazevObj(grafObjekt, chybyBlok);
                            if (nazev.Length > 0)
                            {
                                // The text uses the Y2 scale when the point belongs to Y2, so it
                                // lands on the point; left-bottom alignment puts it up and to the
                                // right of the point.
                                TextObj t1 = new TextObj(nazev, souradniceX, souradniceY, (grafObjekt.OsaY2 ? CoordType.AxisXY2Scale : CoordType.AxisXYScale), AlignH.Left, AlignV.Bottom);
                                myPane.GraphObjList.Add(t1);
                            }
                        }
                    }
                }
            }

            // RestoreScale drops any zoom the user made and AxisChange then computes ranges from
            // the curves and points added so far; the lines below read Scale.Min and Scale.Max, so
            // they need these ranges.
            zgGraf.RestoreScale(myPane);

            zgGraf.AxisChange();

            foreach (GrafObjekt grafObjekt in graf.Vertikaly)
            {
                if (graf.VratPodminkuPlatnosti(grafObjekt, chybyBlok))
                {
                    double souradniceX = graf.VratSouradniceXObjektu(grafObjekt, chybyBlok);

                    string nazev = graf.VratNazevObj(grafObjekt, chybyBlok);

                    if (grafObjekt.OsaY2)
                    {
                        // On Y2 the vertical line is drawn only when its X lies within the current
                        // X range, ends included, and it spans the whole Y2 range.
                        if (!(souradniceX < myPane.XAxis.Scale.Min) && !(souradniceX > myPane.XAxis.Scale.Max))
                        {

                            LineObj myLine = new LineObj(System.Drawing.Color.Black, souradniceX, myPane.Y2Axis.Scale.Min, souradniceX, myPane.Y2Axis.Scale.Max);
                            myLine.ZOrder = ZOrder.B_BehindLegend;
                            myLine.Line.Color = grafObjekt.Barva;
                            myLine.Line.Width = grafObjekt.TloustkaCary;
                            myPane.GraphObjList.Add(myLine);

                            if (nazev.Length > 0)
                            {
                                TextObj t1 = new TextObj(nazev, souradniceX, myPane.Y2Axis.Scale.Min, CoordType.AxisXY2Scale, AlignH.Left, AlignV.Bottom);
                                // The label is rotated 90 degrees so it runs up along the line
                                // from its bottom end.
                                t1.FontSpec.Angle = 90;
                                myPane.GraphObjList.Add(t1);
                            }
                        }
                    }
                    else
                    {
                        // Vertical lines for the main Y axis span the full Y range at the given X.
                        LineObj myLine = new LineObj(System.Drawing.Color.Black, souradniceX, myPane.YAxis.Scale.Min, souradniceX, myPane.YAxis.Scale.Max);
                        myLine.ZOrder = ZOrder.B_BehindLegend;
                        myLine.Line.Color = grafObjekt.Barva;
                        myLine.Line.Width = grafObjekt.TloustkaCary;
                        myPane.GraphObjList.Add(myLine);

                        if (nazev.Length > 0)
                        {
                            TextObj t1 = new TextObj(nazev, souradniceX, myPane.YAxis.Scale.Min, CoordType.AxisXYScale, AlignH.Left, AlignV.Bottom);
                            t1.FontSpec.Angle = 90;
                            myPane.GraphObjList.Add(t1);
                        }
                    }
                }
            }

            foreach (GrafObjekt grafObjekt in graf.Horizontaly)
            {
                if (graf.VratPodminkuPlatnosti(grafObjekt, chybyBlok))
                {
                    double souradniceY = graf.VratSouradniceYObjektu(grafObjekt, chybyBlok);

                    string nazev = graf.VratNazevObj(grafObjekt, chybyBlok);

                    if (grafObjekt.OsaY2)
                    {
                        // Horizontal lines are drawn only when their Y lies within the range of
                        // the axis they belong to, and they span the full X range.
                        if (!(souradniceY < myPane.Y2Axis.Scale.Min) && !(souradniceY > myPane.Y2Axis.Scale.Max))
                        {

                            LineObj myLine = new LineObj(System.Drawing.Color.Black, myPane.XAxis.Scale.Min, souradniceY, myPane.XAxis.Scale.Max, souradniceY);
                            myLine.ZOrder = ZOrder.B_BehindLegend;
                            myLine.Line.Color = grafObjekt.Barva;
                            myLine.Line.Width = grafObjekt.TloustkaCary;
                            myPane.GraphObjList.Add(myLine);

                            if (nazev.Length > 0)
                            {
                                // Y2 coordinates are used so the label sits at the same height as
                                // the Y2 line.
                                TextObj t1 = new TextObj(nazev, myPane.XAxis.Scale.Min, souradniceY, CoordType.AxisXY2Scale, AlignH.Left, AlignV.Bottom);
                                myPane.GraphObjList.Add(t1);
                            }
                        }
                    }
                    else
                    {
                        if (!(souradniceY < myPane.YAxis.Scale.Min) && !(souradniceY > myPane.YAxis.Scale.Max))
                        {
                            LineObj myLine = new LineObj(System.Drawing.Color.Black, myPane.XAxis.Scale.Min, souradniceY, myPane.XAxis.Scale.Max, souradniceY);
                            myLine.ZOrder = ZOrder.B_BehindLegend;
                            myLine.Line.Color = grafObjekt.Barva;
                            myLine.Line.Width = grafObjekt.TloustkaCary;
                            myPane.GraphObjList.Add(myLine);

                            if (nazev.Length > 0)
                            {
                                TextObj t1 = new TextObj(nazev, myPane.XAxis.Scale.Min, souradniceY, CoordType.AxisXYScale, AlignH.Left, AlignV.Bottom);
                                myPane.GraphObjList.Add(t1);
                            }
                        }
                    }
                }
            }

            // Curve files: each set whose condition evaluates to a Boolean true is read from the
            // curve library, parsed into GrafObjekt items, scaled and drawn like ordinary curves.
            foreach (GrafSouborKrivek grafSoubor in graf.SouboryKrivek)
            {
                // A condition result that is not a Boolean, or is false, skips the set.
                if (grafSoubor.Podminka.Vysledek is Boolean && (Boolean)grafSoubor.Podminka.Vysledek)
                {

                    // The set's file path is taken relative to the curve library folder held by
                    // CadView, reached through the stored Graf.
                    string cesta = Path.Combine(this.m_graf.Grafy.Uzel.Strom.CadView.CestaKnihovnaKrivkyGrafu, grafSoubor.CestaSoubor);
                    if (!File.Exists(cesta))
                    {
                        chybyBlok.ZapisChybu("Soubor křivek pro grafy " + cesta + " v knihovně neexistuje.", TypChyby.eChyba);
                        // A missing file is logged and only this set is skipped.
                        continue;
                    }

                    ArrayList zeSouboru = new ArrayList();
                    try
                    {
                        // The file is read as UTF-16 (Encoding.Unicode), one list entry per line.
                        using (StreamReader sr = new StreamReader(cesta, Encoding.Unicode))
                        {
                            while (!sr.EndOfStream)
                            {
                                zeSouboru.Add(sr.ReadLine());
                            }
                        }
                    }
                    catch (Exception chyba)
                    {
                        // A read failure shows a message box and leaves KreslitGraf at once, so
                        // nothing after this point is applied for this call.
                        MessageBox.Show(this, "Nepodařilo se načíst soubor křivek " + cesta + ": " + chyba.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }

                    // Parsing of the raw lines is left to Graf.NacitaniSouboruKrivek.
                    List<GrafObjekt> grafyZeSouboru = Graf.NacitaniSouboruKrivek(zeSouboru);

                    // Scale factors for the file's X and Y values, applied both to the points and
                    // to the label positions.
                    double koefX = Global.ToDouble(grafSoubor.ParKoefX.Vysledek);
                    double koefY = Global.ToDouble(grafSoubor.ParKoefY.Vysledek);

                    foreach (GrafObjekt objekt in grafyZeSouboru)
                    {

                        string nazev = objekt.ZeSouboruNazev;
                        // Clone gives new arrays, so SetValue below writes into the copies and
                        // leaves the arrays held by the loaded objects unchanged.
                        Array poleX = (Array)objekt.ZeSouboruSouradniceX.Clone();
                        Array poleY = (Array)objekt.ZeSouboruSouradniceY.Clone();

                        if (poleX != null && poleY != null)
                        {
                            if (poleX.Length != poleY.Length)
                            {
                                chybyBlok.ZapisChybu("Pole souřadnic X a Y pro křivku " + nazev + " se neshodují.", TypChyby.eChyba);
                            }

                            if (poleX.Length > 0)
                            {
                                for (int i = 0; i < poleX.Length; i++)
                                {
                                    // Each value is converted and multiplied, e.g. with koefX 2 a
                                    // stored X of 1.5 becomes 3.0.
                                    poleX.SetValue(Global.ToDouble(poleX.GetValue(i)) * koefX, i);
                                    poleY.SetValue(Global.ToDouble(poleY.GetValue(i)) * koefY, i);
                                }

                                PointPairList prList = ZkombinujSeznamyDoParu(poleX, poleY, objekt.bSeraditBodyPredKreslenim);

                                if (prList.Count != 0)
                                {
                                    LineItem myCurve = myPane.AddCurve(nazev, prList, objekt.Barva, objekt.ZnackaBodu);
                                    myCurve.IsY2Axis = objekt.OsaY2;
                                    myCurve.Line.Width = objekt.TloustkaCary;
                                    myCurve.Symbol.Size = objekt.ZnackaBoduVelikost;
                                    myCurve.Symbol.Fill = new Fill(objekt.ZnackaBoduBarva);
                                    myCurve.Line.IsSmooth = objekt.bKrivkaAproximace;
                                    myCurve.Line.SmoothTension = 0.5f;

                                    if (objekt.PopisekVGrafuZpusob == PopisekVGrafu.eGraf)
                                    {
                                        myCurve.Label.Text = "";
                                        // The label position is scaled by the same factors, so it
                                        // stays next to the scaled curve.
                                        TextObj k1 = new TextObj(nazev, objekt.ZeSouboruPopisekSouradniceX * koefX, objekt.ZeSouboruPopisekSouradniceY * koefY,
                                            CoordType.AxisXYScale);
                                        k1.FontSpec.FontColor = objekt.Barva;
                                        k1.FontSpec.IsBold = true;
                                        k1.FontSpec.Fill.IsVisible = false;
                                        k1.FontSpec.Border.IsVisible = false;
                                        myPane.GraphObjList.Add(k1);
                                    }

                                    if (objekt.PopisekVGrafuZpusob == PopisekVGrafu.eZadny)
                                    {
                                        myCurve.Label.IsVisible = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Legend styling is applied only when the legend is shown.
            myPane.Legend.IsVisible = graf.Legenda;

            if (graf.Legenda)
            {
                myPane.Legend.Position = graf.LegendaPozice;
                myPane.Legend.FontSpec.FontColor = graf.LegendaBarvaText;
                myPane.Legend.Fill = new Fill(graf.LegendaBarvaPozadi1, graf.LegendaBarvaPozadi2, (float)graf.LegendaGradient);
            }

            #region Rozdsah

            // A manual range fixes Min and Max from the parameter results; otherwise the axis
            // returns to auto scaling. Horizontal and vertical lines were placed using the earlier
            // automatic ranges.
            if (graf.ParOsaXRozsahManualne.HodnotaJakoBoolean())
            {
                myPane.XAxis.Scale.Min = Global.ToDouble(graf.ParOsaXRozsahManualneMin.Vysledek);
                myPane.XAxis.Scale.Max = Global.ToDouble(graf.ParOsaXRozsahManualneMax.Vysledek);
            }
            else
            {
                myPane.XAxis.Scale.MinAuto = true;
                myPane.XAxis.Scale.MaxAuto = true;
            }

            if (graf.ParOsaYRozsahManualne.HodnotaJakoBoolean())
            {
                myPane.YAxis.Scale.Min = Global.ToDouble(graf.ParOsaYRozsahManualneMin.Vysledek);
                myPane.YAxis.Scale.Max = Global.ToDouble(graf.ParOsaYRozsahManualneMax.Vysledek);
            }
            else
            {
                myPane.YAxis.Scale.MinAuto = true;
                myPane.YAxis.Scale.MaxAuto = true;
            }

            // The Y2 range is set only when the Y2 axis is enabled.
            if (graf.OsaY2)
            {
                if (graf.ParOsaY2RozsahManualne.HodnotaJakoBoolean())
                {
                    myPane.Y2Axis.Scale.Min = Global.ToDouble(graf.ParOsaY2RozsahManualneMin.Vysledek);
                    myPane.Y2Axis.Scale.Max = Global.ToDouble(graf.ParOsaY2RozsahManualneMax.Vysledek);
                }
                else
                {
                    myPane.Y2Axis.Scale.MinAuto = true;
                    myPane.Y2Axis.Scale.MaxAuto = true;
                }
            }

            #endregion


            // Recalculates the axes with the final range settings, then Refresh repaints the
            // control.
            zgGraf.AxisChange();

            zgGraf.Refresh();

            m_bStart = false;

        }

        /// <summary>
        /// Removes all curves and graph objects and repaints; titles, axis styling and m_graf are
        /// kept.
        /// </summary>
        public void SmazatGraf()
        {
            zgGraf.GraphPane.CurveList.Clear();
            zgGraf.GraphPane.GraphObjList.Clear();
            zgGraf.Refresh();
        }

        private PointPairList ZkombinujSeznamyDoParu(Array poleX, Array poleY, bool bSeraditBody)
        {
            PointPairList pr = new PointPairList();

            if (poleX.Length != poleY.Length)
            {
                //v checkbody se u toho jiz vypise chyba
                return pr;
            }

            // Pairs are collected in a list first so they can be sorted before being copied into
            // the PointPairList.
            List<Tuple<double, double>> reseni = new List<Tuple<double, double>>();

            for (int i = 0; i < poleY.Length; i++)
            {
                // An element that converts to 0 is kept only if its trimmed text is exactly "0" or
                // "0.0"; an element whose text is, for example, "0.00" and converts to 0 is
                // dropped with its whole pair.
                double souhX = Global.ToDouble(poleX.GetValue(i));
                double souhY = Global.ToDouble(poleY.GetValue(i));

                //pridava jen ty co to hodnoty nejsou 0 ci podobne
                if (souhX == 0 && (Convert.ToString(poleX.GetValue(i)).Trim() != "0" && Convert.ToString(poleX.GetValue(i)).Trim() != "0.0")) continue;
                // The same rule for Y; a pair survives only when both of its values pass.
                if (souhY == 0 && (Convert.ToString(poleY.GetValue(i)).Trim() != "0" && Convert.ToString(poleY.GetValue(i)).Trim() != "0.0")) continue;


                reseni.Add(new Tuple<double, double>(souhX, souhY));
            }

            //to sorteni je az tady, protoze byte zase zahodi vsechny body ktere maji souohX rovno 0 coz nechceme
            if (bSeraditBody)
            {
                // Sorting is ascending by X only; List.Sort is not stable, so pairs with equal X
                // may change their relative order.
                reseni.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            }

            foreach (Tuple<double, double> bod in reseni)
            {
                pr.Add(bod.Item1, bod.Item2);
            }

            return pr;
        }

        private bool ShodaKontrolek(Graf graf)
        {

            return false;

        }

        /// <summary>
        /// Shows the X, Y and, when enabled, Y2 values under the cursor as a tooltip on the graph.
        /// </summary>
        private bool zgGraf_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            if (m_graf == null) return false;

            GraphPane pane = zgGraf.GraphPane;

            PointF mousePt = new PointF(e.X, e.Y);

            //In your MouseMoveEvent or MouseDownEvent handler, you call ReverseTransform to get the point in user scale coordinates.
            //This will get the correct point for the first Y axis only, since they each might have a different scale.
            //You can use the ReverseTransform method to get the scale value for the first Y axis, then convert the point to pixels, 
            //then convert it back to get the corresponding points for the second Y axis
            double x, y, x1, y1;

            // ZedGraph's parameter order is x, x2, y, y2, so y1 receives the X2 value and x1 the
            // Y2 value; x1 is therefore the number shown for the Y2 axis.
            pane.ReverseTransform(mousePt, out x, out y1, out y, out x1);

            // Outside the X or Y range the tooltip is cleared; the Y2 value is not range-checked.
            if (pane.XAxis.Scale.Min > x || pane.XAxis.Scale.Max < x || pane.YAxis.Scale.Min > y || pane.YAxis.Scale.Max < y)
            {
                ttHlavni.SetToolTip(zgGraf, "");
                return false;
            }

            if (m_graf.OsaY2)
            {
                ttHlavni.SetToolTip(zgGraf, m_graf.ParOsaXNazev.VratitVysledekJakoRetezec() + "   " + Global.Zaokrouhleni(x)
                     + "\n" + m_graf.ParOsaYNazev.VratitVysledekJakoRetezec() + "   " + Global.Zaokrouhleni(y)
                     + "\n" + m_graf.ParOsaY2Nazev.VratitVysledekJakoRetezec() + "   " + Global.Zaokrouhleni(x1));
            }
            else
            {
                ttHlavni.SetToolTip(zgGraf, m_graf.ParOsaXNazev.VratitVysledekJakoRetezec() + "   " + Global.Zaokrouhleni(x)
                     + "\n" + m_graf.ParOsaYNazev.VratitVysledekJakoRetezec() + "   " + Global.Zaokrouhleni(y));
            }

            // Returning false lets ZedGraph carry on with its own mouse-move handling.
            return false;
        }

        /// <summary>
        /// Vykresli graf do gCil. Vykresluje se v souradnicovem systemu gCil (tedy ne v GUI)
        /// na pozici [x, y] s pozadovanou velikosti [sirka, vyska].
        /// </summary>
        /// <param name="gCil"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="sirka"></param>
        /// <param name="vyska"></param>
        public void ExportGrafu(Graphics gCil, int x, int y, int sirka, int vyska)
        {

            //parametry k funkci
            bool bJenVelikostPisma = true;
            bool bJenTlustkuCar = true;
            bool zachovatPomer = false;

            // Synchronize the PenWidths at all PaneLists
            MasterPane m_master = zgGraf.MasterPane;

            // Index 0 holds the master pane's scaling flags and index i + 1 those of pane i, so
            // every flag can be restored after drawing.
            bool[] fontsScaled = new bool[m_master.PaneList.Count + 1];
            bool[] penWidthScaled = new bool[m_master.PaneList.Count + 1];

            fontsScaled[0] = m_master.IsFontsScaled;
            penWidthScaled[0] = m_master.IsPenWidthScaled;

            for (int i = 0; i < m_master.PaneList.Count; i++)
            {
                fontsScaled[i + 1] = m_master[i].IsFontsScaled;
                penWidthScaled[i + 1] = m_master[i].IsPenWidthScaled;

                if (bJenVelikostPisma)
                {
                    // Each pane scales its fonts and pen widths with the output size while drawing
                    // the export.
                    m_master[i].IsPenWidthScaled = true;
                    m_master[i].IsFontsScaled = true;
                }
            }

            // The master pane's current rectangle is the starting size; it is replaced by the
            // requested size below.
            RectangleF paneRect = m_master.Rect;
            SizeF newSize = paneRect.Size;

            if (bJenTlustkuCar && zachovatPomer)
            {
                // determine the scale
                float scaleX = (float)sirka / (float)newSize.Width;
                float scaleY = (float)vyska / (float)newSize.Height;
                float scale = Math.Min(scaleX, scaleY);
                newSize.Width *= scale;
                newSize.Height *= scale;
            }
            else if (bJenTlustkuCar)
            {
                // The export is drawn at exactly sirka by vyska, regardless of the on-screen
                // aspect ratio.
                newSize = new Size(sirka, vyska);
            }

            #region Vykresleni do tisku

            // Graphics.Transform returns a copy, so the translated matrix must be assigned back
            // for the offset to x, y to take effect.
            Matrix trans = gCil.Transform;
            trans.Translate(x, y);
            gCil.Transform = trans;

            // ReSize lays out the panes for the new rectangle in gCil's coordinates; the rectangle
            // starts at 0, 0 because the translation supplies the offset.
            m_master.ReSize(gCil, new RectangleF(0, 0, newSize.Width, newSize.Height));

            m_master.Draw(gCil);

            // ResetTransform sets gCil's transform to identity.
            gCil.ResetTransform();

            #endregion

            #region Vraceni puvodnim hodnotam

            // The scaling flags saved before drawing are put back on the master and every pane.
            m_master.IsFontsScaled = fontsScaled[0];
            m_master.IsPenWidthScaled = penWidthScaled[0];

            for (int i = 0; i < m_master.PaneList.Count; i++)
            {
                m_master[i].IsFontsScaled = fontsScaled[i + 1];
                m_master[i].IsPenWidthScaled = penWidthScaled[i + 1];
            }

            #endregion

        }

    }
}
