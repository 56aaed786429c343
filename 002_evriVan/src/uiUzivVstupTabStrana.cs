/*
 * Shows one page of the tabular input module in a DataGridView, where column 0 is a frozen column
 * of row labels and columns 1..n hold the data. Data column c maps to matrix index c-1 and the
 * matrices are indexed [column, row]. Naplnit builds or relabels the grid and must run before
 * NaplnitData, which writes values, error texts, flag colours and the legend and keeps the data
 * for painting and later comparison. Selection is limited to non-empty data cells and reported to
 * the owning uiUzivVstupTab, which also stores the scroll offsets shared between pages. m_bStart
 * silences the selection handlers while the code itself changes the grid.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace evriVan
{
    /// <summary>
    /// Kontrolka pro jednu dílčí stranu tabulkovýho modulu vstupů.
    /// </summary>
    public partial class uiUzivVstupTabStrana : UserControl
    {
        /// <summary>
        /// The last data passed to NaplnitData. It is used to detect changes and by the painting
        /// and double-click handlers.
        /// </summary>
        private UzivVstupTabStranaData m_data = null;
        /// <summary>
        /// The owning control, set by Naplnit and NaplnitData and called by the event handlers.
        /// </summary>
        private uiUzivVstupTab m_hlavniKontrolka = null;
        /// <summary>
        /// While true, the selection handlers return at once, so programmatic selection and filling
        /// do not call back into the owning control or recurse.
        /// </summary>
        private bool m_bStart = false;
        /// <summary>
        /// Indexed by flag value: 0 (white) means no highlight, and flags outside 0..9 are treated
        /// as 0. Legend entry i uses colour i.
        /// </summary>
        private Color[] m_barvyBunekProPriznaky = new Color[]
        {
            Color.White, Color.Red, Color.Yellow, Color.Orange, Color.Silver,
            Color.Cyan,Color.Pink,Color.Green,Color.GreenYellow,Color.Fuchsia
        };
        private Color m_selectedBarvaBunky; // barva výběru bunky
        private Color m_selectedBarvaTextuBunky;
        /// <summary>
        /// In info-only mode nothing can be selected or edited and the selection colours match the
        /// normal cell colours.
        /// </summary>
        private bool m_pouzeProInfo = false;
        private ArrayList m_poleFormatuSloupcu = null;
        /// <summary>
        /// The last accepted selection as a row and a data-column index, used to restore it when a
        /// disallowed cell gets selected.
        /// </summary>
        private int iRowSelected = -1;
        private int iColSelected = -1;

        public uiUzivVstupTabStrana()
        {
            InitializeComponent();
            // The default selection colours are captured before anything changes them, so
            // switching info-only mode off can restore them.
            m_selectedBarvaBunky = dgvData.DefaultCellStyle.SelectionBackColor;
            m_selectedBarvaTextuBunky = dgvData.DefaultCellStyle.SelectionForeColor;
            // DoubleBuffered is protected on DataGridView, so it is switched on through
            // reflection.
            typeof(DataGridView).InvokeMember("DoubleBuffered",
            System.Reflection.BindingFlags.NonPublic |
            System.Reflection.BindingFlags.Instance |
            System.Reflection.BindingFlags.SetProperty,
            null, dgvData, new object[] { true });
        }
        public void Naplnit(uiUzivVstupTab hlavniKontrolka, string popisTab, int rezimChyb, 
            ArrayList polePopisuOsaX, ArrayList polePopisuOsaY, object[,] maticeChyb, bool pouzeProInfo
            ,ArrayList poleFormatuSloupcu)
        {
            m_hlavniKontrolka = hlavniKontrolka;
            m_pouzeProInfo = pouzeProInfo;
            dgvData.DefaultCellStyle.SelectionBackColor = pouzeProInfo ? dgvData.DefaultCellStyle.BackColor : m_selectedBarvaBunky;
            dgvData.DefaultCellStyle.SelectionForeColor = pouzeProInfo ? dgvData.DefaultCellStyle.ForeColor : m_selectedBarvaTextuBunky;

            m_poleFormatuSloupcu = poleFormatuSloupcu;

            // The grid is rebuilt only when its size no longer matches. For example, 3 X labels
            // and 2 Y labels match a grid with 4 columns (label column included) and 2 rows, so
            // only the texts are updated.
            if (polePopisuOsaX.Count != dgvData.Columns.Count - 1 || polePopisuOsaY.Count != dgvData.Rows.Count)
            {
                m_bStart = true;

                dgvData.Rows.Clear();
                dgvData.Columns.Clear();

                // Frozen, read-only row-label column that stays visible during horizontal
                // scrolling.
                DataGridViewColumn c1 = new DataGridViewTextBoxColumn();
                c1.SortMode = DataGridViewColumnSortMode.NotSortable;
                c1.ReadOnly = true;
                c1.Frozen = true;
                dgvData.Columns.Add(c1);

                for (int i = 0; i < polePopisuOsaX.Count; i++)
                {
                    DataGridViewColumn c = new DataGridViewTextBoxColumn();

                    c.SortMode = DataGridViewColumnSortMode.NotSortable;
                    c.HeaderText = string.Concat(polePopisuOsaX[i]);
                    c.ReadOnly = true;


                    dgvData.Columns.Add(c);
                }

                for (int i = 0; i < polePopisuOsaY.Count; i++)
                {
                    int iRow = dgvData.Rows.Add();
                    dgvData.Rows[iRow].Cells[0].Value = string.Concat(polePopisuOsaY[i]);
                }
            }
            else
            {
                for (int i = 0; i < polePopisuOsaX.Count; i++)
                {
                    dgvData.Columns[i + 1].HeaderText = string.Concat(polePopisuOsaX[i]);
                }
                for (int i = 0; i < polePopisuOsaY.Count; i++)
                {
                    dgvData.Rows[i].Cells[0].Value = string.Concat(polePopisuOsaY[i]);
                }
            }

            // The font list must have an entry for every data column. Entry i-1 formats column i
            // and its header.
            for(int i=1;i<dgvData.Columns.Count;i++)
            {
                DataGridViewColumn c = dgvData.Columns[i];
                if (m_poleFormatuSloupcu != null)
                {
                    c.DefaultCellStyle.Font = (Font)m_poleFormatuSloupcu[i - 1];
                    c.HeaderCell.Style.Font = (Font)m_poleFormatuSloupcu[i - 1];
                }

            }

            // A null header is compared as an empty string, so the caption is only assigned when
            // it actually differs.
            if ((dgvData.Columns[0].HeaderText ?? "") != popisTab)
                dgvData.Columns[0].HeaderText = popisTab;

            m_bStart = false;
        }

        public void NaplnitData(uiUzivVstupTab hlavniKontrolka, UzivVstupTabStranaData data, object[,] maticeChyb)
        {
            m_hlavniKontrolka = hlavniKontrolka;

            // Values are rewritten only on the first call or when the value or forbidden-cell
            // matrix differs from the stored one. Error texts and the legend below are refreshed
            // on every call.
            if (m_data == null || UzivVstupTabStranaData.ZmenaDat(data.Data, m_data.Data)
                || UzivVstupTabStranaData.ZmenaDat(data.DataZakazaneHodnoty, m_data.DataZakazaneHodnoty))
            {
                m_bStart = true;

                // zobrazit data
                for (int iRow = 0; iRow < data.OsaY.Count; iRow++)
                {
                    for (int iCol = 0; iCol < data.OsaX.Count; iCol++)
                    {
                        // A forbidden cell gets a null value, which is painted as "-", cannot be
                        // selected and ignores double-clicks.
                        if(data.DataZakazaneHodnoty!=null && Global.ToInt(data.DataZakazaneHodnoty.Data[iCol,iRow])>0)
                        {
                            dgvData.Rows[iRow].Cells[iCol + 1].Value = null;
                        }
                        else
                            dgvData.Rows[iRow].Cells[iCol + 1].Value = data.Data.Data[iCol, iRow];
                    }
                }

                m_bStart = false;
            }

            // rezimy chyb
            ArrayList polePriznaku = new ArrayList();
            polePriznaku.Add(0);

            for (int iRow = 0; iRow < data.OsaY.Count; iRow++)
            {
                for (int iCol = 0; iCol < data.OsaX.Count; iCol++)
                {
                    // Flag values are only read in error mode 2. A value such as 12 is out of the
                    // colour range and is treated as 0.
                    if (data.RezimChyb == 2 && data.DataHlaskyPriznaky!=null)
                    {
                        int iPriznak = Global.ToInt(data.DataHlaskyPriznaky.Data[iCol, iRow]);
                        if (iPriznak < 0 || iPriznak >= m_barvyBunekProPriznaky.Length)
                            iPriznak = 0;
                        if (iPriznak > 0 && !polePriznaku.Contains(iPriznak))
                            polePriznaku.Add(iPriznak);
                    }

                    string text = null;

                    // Error mode 1 shows the message from maticeChyb as the cell's error icon and
                    // tooltip, turning literal backslash-n sequences into line breaks. Forbidden
                    // cells and every other mode get null, which clears any earlier text.
                    if (data.RezimChyb == 1)
                    {
                        if (data.DataZakazaneHodnoty == null || Global.ToInt(data.DataZakazaneHodnoty.Data[iCol, iRow]) == 0)
                        {
                            if (maticeChyb[iCol, iRow] != null)
                            {
                                text = @"" + maticeChyb[iCol, iRow];
                                text = text.Replace(@"\n", "\n");
                            }
                        }
                        
                    }
                    // The assignment is skipped when the text is unchanged.
                    if (dgvData.Rows[iRow].Cells[iCol + 1].ErrorText != text)
                    {
                        dgvData.Rows[iRow].Cells[iCol + 1].ErrorText = text;
                        dgvData.Rows[iRow].Cells[iCol + 1].ToolTipText = text;
                    }
                }
            }

            flpLegenda.Visible = data.RezimChyb == 2;

            // legenda
            if (data.RezimChyb == 2)
            {
                flpLegenda.Controls.Clear();

                // Empty legend texts are skipped but the index still advances, so entry i keeps
                // colour i to match flag value i. At most ten entries fit the colour table.
                for (int i = 0; i < data.PoleLegendy.Count; i++)
                {
                    if (data.PoleLegendy[i] + "" == "")
                        continue;

                    Color color = m_barvyBunekProPriznaky[i];
                    uiTabPolozkaLegendy uiPolozka = new uiTabPolozkaLegendy();
                    uiPolozka.BackColor = dgvData.BackgroundColor;
                    uiPolozka.Nastavit(color, data.PoleLegendy[i] + "");

                    flpLegenda.Controls.Add(uiPolozka);
                }
            }

            // Stored only after the comparison above, so the next call compares against this data.
            m_data = data;

            if (m_pouzeProInfo)
                dgvData.CurrentCell = null;
        }

        #region Vlastnosti
        public Font FontTab { get { return dgvData.Font; } }
        public Font FontTopLeftHeaderCell{get{return dgvData.TopLeftHeaderCell.Style.Font;}}
        #endregion Vlastnosti

        #region Metody

        /// <summary>
        /// The last width belongs to the label column and the earlier ones to data columns in
        /// order. For {50, 60, 80}, column 1 gets 50, column 2 gets 60 and column 0 gets 80.
        /// </summary>
        public void NastavitSirkySloupcu(int[] sirky)
        {
            for(int i=0;i<sirky.Length-1;i++)
                dgvData.Columns[i+1].Width = sirky[i];
            dgvData.Columns[0].Width = sirky[sirky.Length - 1];
        }

        public void NastavitStyly(Color barvaPozadi)
        {
            dgvData.BackgroundColor = barvaPozadi;
            dgvData.DefaultCellStyle.SelectionBackColor = m_pouzeProInfo ? dgvData.DefaultCellStyle.BackColor : m_selectedBarvaBunky;
            dgvData.DefaultCellStyle.SelectionForeColor = m_pouzeProInfo ? dgvData.DefaultCellStyle.ForeColor : m_selectedBarvaTextuBunky;
            flpLegenda.BackColor = barvaPozadi;
            foreach(object o in flpLegenda.Controls)
            {
                ((Control)o).BackColor = barvaPozadi;
            }
        }

        /// <summary>
        /// iColumn is a data-column index without the label column. Selection is set under m_bStart
        /// so it is not reported back to the owning control, and it is recorded so
        /// dgv_CellStateChanged treats it as accepted.
        /// </summary>
        public void NastavitBunku(int iRow, int iColumn)
        {
            if (dgvData.Rows.Count <= iRow) return;
            if (dgvData.Columns.Count - 1 <= iColumn) return;

            m_bStart = true;

            dgvData.Rows[iRow].Cells[iColumn+1].Selected = true;
            iRowSelected = iRow;
            iColSelected = iColumn;

            m_bStart = false;
        }

        public object ZiskatHodnotu()
        {
            // MultiSelect is off, so at most one cell is selected.
            if(dgvData.SelectedCells.Count==0) return null;
            return dgvData.SelectedCells[0].Value;
        }

        public UzivVstupTabStranaData Data { get { return m_data; } }

        #endregion

        #region Události

        private void dgvData_SelectionChanged(object sender, EventArgs e)
        {
            if (m_bStart) return;

            // Info-only mode removes any selection the user makes instead of reporting it.
            if(m_pouzeProInfo)
            {
                dgvData.ClearSelection();
                return;
            }

            if (dgvData.SelectedCells.Count == 0) return;

            // A data cell reports its data-column index. The label column reports 1.
            int iColumn = dgvData.SelectedCells[0].ColumnIndex-1;
            if (dgvData.SelectedCells[0].ColumnIndex == 0)
                iColumn = 1;

            // aby byly indexy naplněny v době vyvolání události ZmenaHodnotyParam
            m_hlavniKontrolka.NastavitBunku(dgvData.SelectedCells[0].RowIndex, iColumn);
            m_hlavniKontrolka.ZmenaHodnotyParam();
        }

        // zamezení abys nemohl ostatní bunky (které nejsou na tabulce aktivní) vůbec vybrat
        private void dgv_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            if (m_bStart) return;

            // Only changes of the Selected state matter here. Re-selecting the recorded cell and
            // deselecting are ignored.
            if (e.Cell == null || e.StateChanged != DataGridViewElementStates.Selected) return;

            if (e.Cell.RowIndex == iRowSelected && e.Cell.ColumnIndex - 1 == iColSelected)
                return;

            if (!e.Cell.Selected) return;

            // An empty (forbidden) cell or a label cell is deselected and the recorded cell is
            // selected again. The guard prevents this change from re-entering the handler.
            if (e.Cell.Value == null || e.Cell.ColumnIndex == 0)
            {
                m_bStart = true;
                e.Cell.Selected = false;
                if (iRowSelected >= 0 && iRowSelected < dgvData.Rows.Count && iColSelected >= 0 && iColSelected < dgvData.Columns.Count - 1)
                {
                    dgvData.Rows[iRowSelected].Cells[iColSelected + 1].Selected = true;
                }
                m_bStart = false;
                return;
            }

            // nevím jak bych zakázal dodatečně výběr dané bunky, musí se ručně
            // uložt a při příštím výberu se vybere dobře
            iRowSelected = e.Cell.RowIndex;
            iColSelected = e.Cell.ColumnIndex - 1;
            
        }


        private void dgvData_Enter(object sender, EventArgs e)
        {
            // Entering the grid makes the owning control show its preview for the table.
            m_hlavniKontrolka.ZobrazitNahledProTabulku();
        }

        private void dgvData_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // vykreslit hlavičky
            if (e.RowIndex == -1)
            {
                // Header cells are painted by hand: background, text through SubTextRenderer, then
                // a grid-coloured frame whose position and width are adjusted for column 0.
                e.Graphics.FillRectangle(new SolidBrush(dgvData.ColumnHeadersDefaultCellStyle.BackColor), e.CellBounds);
                    
                    SubTextRenderer text = new SubTextRenderer(e.CellStyle.Font, e.Graphics, new SolidBrush(e.CellStyle.ForeColor));

                    
                    if (e.ColumnIndex == 0)
                    {
                        text.KreslitText(string.Concat(e.Value),e.CellBounds.X + 4, e.CellBounds.Y + 4, e.CellBounds.Width );
                    }
                    else
                    {
                        text.KreslitText(string.Concat(e.Value),e.CellBounds.X + 2, e.CellBounds.Y + 4, e.CellBounds.Width - 2);
                    }
                    
                    // mřížka ve sloupci s řádkama dat
                    int x = e.CellBounds.X-1;
                    int y = e.CellBounds.Y;
                    int iToZasireni=0;
                    int iToZavytseni = 1;
                    if (e.ColumnIndex == 0)
                    {
                        x = e.CellBounds.X + 1;
                        iToZasireni = 2;
                    }

                    e.Graphics.DrawRectangle(new Pen(new SolidBrush(dgvData.GridColor)), new Rectangle(x, y, e.CellBounds.Width-iToZasireni, e.CellBounds.Height-iToZavytseni));
                    e.Handled = true;

                return;
            }

            if(e.ColumnIndex == 0)
            {
                // Row labels are painted like headers, with their frame shifted up by one pixel so
                // it joins the cell above.
                e.Graphics.FillRectangle(new SolidBrush(dgvData.ColumnHeadersDefaultCellStyle.BackColor), e.CellBounds);
                SubTextRenderer text = new SubTextRenderer(e.CellStyle.Font, e.Graphics, new SolidBrush(e.CellStyle.ForeColor));
                text.KreslitText(string.Concat(e.Value), e.CellBounds.X + 4, e.CellBounds.Y + 4,e.CellBounds.Width-4);

                 // mřížka ve sloupci s řádkama dat
                int x = e.CellBounds.X+1;
                int y = e.CellBounds.Y;
                if (e.RowIndex >= 0) y -= 1;

                e.Graphics.DrawRectangle(new Pen(new SolidBrush(dgvData.GridColor)), new Rectangle(x, y, e.CellBounds.Width-2, e.CellBounds.Height));
                e.Handled = true;
                return;
            }

            //Kreslit chybové režimy
            VykresleniChybovyRezim(e);
           
            // Cells not already painted by the flag colouring get the normal or selected
            // background, the error icon and their text, with "-" for a null value.
            if (!e.Handled)
            {
                e.PaintBackground(e.ClipBounds, dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected);
                e.Paint(e.ClipBounds, DataGridViewPaintParts.ErrorIcon);

                string strText = string.Concat(e.Value);
                if (e.Value == null)
                    strText = "-";
                
                SubTextRenderer text = new SubTextRenderer(e.CellStyle.Font, e.Graphics, new SolidBrush(e.CellStyle.ForeColor));
                text.KreslitText(strText, e.CellBounds.X + 2, e.CellBounds.Y + 4,e.CellBounds.Width-2);
                e.Handled = true;
            }

            
        }

        private void VykresleniChybovyRezim(DataGridViewCellPaintingEventArgs e)
        {
            // Only error mode 2 with a flag matrix colours cells, and forbidden cells keep the
            // default look.
            if (m_data.RezimChyb != 2) return;
            if(m_data.DataHlaskyPriznaky==null) return;

            if(m_data.DataZakazaneHodnoty!=null && Global.ToInt(m_data.DataZakazaneHodnoty.Data[e.ColumnIndex-1, e.RowIndex])>0)
                return;

            int iPriznak = Global.ToInt(m_data.DataHlaskyPriznaky.Data[e.ColumnIndex - 1, e.RowIndex]);
            if (iPriznak < 0 || iPriznak >= m_barvyBunekProPriznaky.Length)
                iPriznak = 0;
            // Selected cells are left to the default painting so the selection colour stays
            // visible.
            if (iPriznak != 0 && !dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected)
            {

                Color color = m_barvyBunekProPriznaky[iPriznak];
                e.Graphics.FillRectangle(new SolidBrush(color), e.CellBounds);
                e.Paint(e.CellBounds, DataGridViewPaintParts.ErrorIcon | DataGridViewPaintParts.Border);

                string strText = string.Concat(e.Value);
                if (e.Value == null)
                    strText = "-";

                SubTextRenderer text = new SubTextRenderer(e.CellStyle.Font, e.Graphics, new SolidBrush(e.CellStyle.ForeColor));
                text.KreslitText(strText, e.CellBounds.X+2, e.CellBounds.Y+4,e.CellBounds.Width-2);
                e.Handled = true;
            }
            
        }

        /// <summary>
        /// The offsets are stored on the owning control so every page can share the same scroll
        /// position.
        /// </summary>
        private void dgvData_Scroll(object sender, ScrollEventArgs e)
        {
            m_hlavniKontrolka.ScrollX = dgvData.HorizontalScrollingOffset;
            m_hlavniKontrolka.ScrollY = dgvData.VerticalScrollingOffset;
        }

        private void dgvData_VisibleChanged(object sender, EventArgs e)
        {
            // When the page is shown, the shared offsets are applied. The vertical pixel offset
            // becomes a row index: an offset of 66 with a row height of 22 gives row 3. Any
            // exception while restoring is ignored and the grid keeps its position.
            if (Visible)
            {
                try
                {
                    dgvData.HorizontalScrollingOffset = m_hlavniKontrolka.ScrollX;
                    dgvData.FirstDisplayedScrollingRowIndex = m_hlavniKontrolka.ScrollY /  dgvData.RowTemplate.Height;
                }
                catch { }
            }
        }

        private void flpLegenda_Click(object sender, EventArgs e)
        {
            // Moves focus to the grid, which raises dgvData_Enter when the grid did not already
            // have focus.
            dgvData.Select(); // prostě nejde jinak
        }
        #endregion


        /// <summary>
        /// Info-only pages ask for room for every row. Other pages ask for one row plus 14 pixels.
        /// For example, with a 23-pixel header, 22-pixel rows, 5 rows and the legend hidden, that
        /// is 133 and 59 pixels respectively.
        /// </summary>
        public int MinimalniPozadonaVyska()
        {
            if (m_pouzeProInfo)
                return (flpLegenda.Visible ? flpLegenda.Height : 0) + dgvData.ColumnHeadersHeight + dgvData.RowTemplate.Height * dgvData.Rows.Count;
            return (flpLegenda.Visible ? flpLegenda.Height : 0) + dgvData.ColumnHeadersHeight + dgvData.RowTemplate.Height + 14;
        }
        public int MinimalniPozadonaSirka()
        {
            int iSirka = 0;
            foreach (DataGridViewColumn c in dgvData.Columns)
                iSirka += c.Width;
            // The sum of all column widths plus a 5-pixel margin.
            return iSirka+5;
        }

        private void dgvData_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // není na záhlavích dat
            if (e.RowIndex == -1) return;
            if (e.ColumnIndex <= 0) return;

            if (m_pouzeProInfo)
            {
                dgvData.CurrentCell = null;
                return;
            }

            // Double-clicks on forbidden cells are ignored. Any other data cell asks the owning
            // control to pick a value.
            if (m_data.DataZakazaneHodnoty != null && Global.ToInt(m_data.DataZakazaneHodnoty.Data[e.ColumnIndex - 1, e.RowIndex]) > 0)
                return;

            m_hlavniKontrolka.VyberHodnoty();
        }

        private void dgvData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // In info-only mode a click removes the current cell so no cell looks active.
            if(m_pouzeProInfo)
            {
                dgvData.CurrentCell = null;
            }
        }
    }


}
