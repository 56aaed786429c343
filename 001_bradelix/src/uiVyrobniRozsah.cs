/*
 * Shows the product range as a tree of chapters, one of which holds subchapters, with product
 * nodes read from the Data/Strom/rozsah.txt table, and keeps the rest of the application in step
 * with the selected node. NastavHlavniObjekty must run first, because it sets the application
 * reference that translation, table loading and every redraw depend on; it then translates the
 * toolbar and builds the tree. PrekreslitStredniPanel is where every path ends: mouse clicks, key
 * presses, collapsing the tree and selection from outside through VyberNodeStromu all call it. It
 * fills the lower preview panel and tells the application's middle panel what to show. A map from
 * selector to node lets other code fetch a product by its code.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using evriVan;

namespace bradelix
{
	/// <summary>
	/// The upper panel holds the tree and the lower one a preview of the selected node's photo or
	/// warnings. ZakladniVzhledOkna positions the splitter between them.
	/// </summary>
	public class uiVyrobniRozsah : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Owning application window. It stays null until NastavHlavniObjekty runs, and nearly
		/// every method dereferences it.
		/// </summary>
		private frmAplikace aplikace;

		/// <summary>
		/// Maps each selector from rozsah.txt to its NodeProdukt. It includes products whose
		/// language column keeps them out of the tree, and it is rebuilt on every NactiStrom.
		/// </summary>
		private System.Collections.Hashtable m_mapaProduktu = new Hashtable();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip tsVyrobniRozsah;
		private System.Windows.Forms.ToolStripButton tsRozbalitStrom;
		private System.Windows.Forms.ToolStripButton tsSbalitStrom;
		private VyRtreeView vyRtreeView1;
		private System.Windows.Forms.ContextMenuStrip ctxVyrobniRozsah;
		private System.Windows.Forms.ToolStripMenuItem miRozbalitStrom;
		private System.Windows.Forms.ToolStripMenuItem miSbalitStrom;
		private evriVan.uiUzivVstupPanelNahledChyby uiUzivVstupPanelNahledChyby1;
		private System.Windows.Forms.Panel panelHorni;
		private System.Windows.Forms.Splitter splitterHor;
		private System.Windows.Forms.Panel panelDolni;

		public uiVyrobniRozsah()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must be called before any other public method. When bStartProgramu is false and the tree
		/// is not empty, the first chapter is selected and drawn at once; at start-up that is left
		/// to the caller.
		/// </summary>
		public void NastavHlavniObjekty(frmAplikace app, bool bStartProgramu)
		{
			this.aplikace = app;

			Preklad();
			NactiStrom();

			if (!bStartProgramu && vyRtreeView1.Nodes.Count > 0)
			{
				vyRtreeView1.SelectedNode = vyRtreeView1.Nodes[0];
				PrekreslitStredniPanel();
				this.Focus();
			}
		}
		
		/// <summary>
		/// Selects the first chapter without redrawing the panels. It throws if called before
		/// NactiStrom has added the chapter nodes.
		/// </summary>
		public void VybratZakladniNode()
		{
			vyRtreeView1.SelectedNode = vyRtreeView1.Nodes[0];
		}

		/// <summary>
		/// Rebuilds the tree in two passes. First it adds fixed chapter nodes tagged with their
		/// codes, then it hangs product nodes from the table under the chapter or subchapter whose
		/// tag equals the product's KAPITOLA value.
		/// </summary>
		private void NactiStrom()
		{
			m_mapaProduktu.Clear();
			vyRtreeView1.Nodes.Clear();

			// The order of these adds is the display order of the top-level chapters.
			ArrayList seznamKapitol = new ArrayList();
			seznamKapitol.Add("PT");
			seznamKapitol.Add("KT");
			seznamKapitol.Add("RT");
			seznamKapitol.Add("DE");
			seznamKapitol.Add("DK");
			// DE obsahuje AN, MV, DV, CP, JE
			Hashtable podkapitoly = new Hashtable();
			// Only DE has subchapters. A chapter with no entry in podkapitoly gets its product
			// nodes directly.
			ArrayList podkapitolyDE = new ArrayList();
			podkapitolyDE.Add("AN");
			podkapitolyDE.Add("MV");
			podkapitolyDE.Add("DV");
			podkapitolyDE.Add("CP");
			podkapitolyDE.Add("JE");
			podkapitoly.Add("DE", podkapitolyDE);

			string	kodKapitoly,kodPodkapitoly, text;
			ArrayList array;

			for (int i=0; i<seznamKapitol.Count; i++)
			{
				kodKapitoly = seznamKapitol[i].ToString();
				text = VratNazevKapitoly(kodKapitoly);
				// Tags hold the chapter code, which the product placement loop below compares
				// against.
				TreeNode node = vyRtreeView1.Nodes.Add(text);
				node.Tag = kodKapitoly;
				
				if (podkapitoly.Contains(kodKapitoly))
				{
					array = (ArrayList)podkapitoly[kodKapitoly];
					for (int j = 0; j < array.Count; j++)
					{
						kodPodkapitoly = array[j].ToString();
						text = VratNazevKapitoly(kodPodkapitoly);
						node.Nodes.Add(text).Tag = kodPodkapitoly;
					}
				}
			}

			// načtu tabulku produktů, kteří přidávat do stromu
			string cestaTabulkaStromu = Path.Combine(this.aplikace.CestaExeSouboru, "Data", "Strom", "rozsah.txt");
			Tabulka tab = new Tabulka(1, cestaTabulkaStromu);
			// If the table cannot be opened, an error is shown and the tree keeps only its chapter
			// nodes, with an empty product map.
			if (!tab.OtevriTabulku())
			{
				MessageBox.Show(aplikace, aplikace.m_prekladac.PrelozSlovo("uiVyrobniRozsah_chybaOtevrTabRozsahu", aplikace.m_jazykAplikace), aplikace.m_prekladac.PrelozSlovo("obecne_chyba", aplikace.m_jazykAplikace), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			ArrayList seznamProduktu = new ArrayList();
			// Each selector identifies one product row, and the values below are looked up by
			// column name within that row.
			tab.VratPoleSelectoru(ref seznamProduktu);
			string selector, modelDane, text2;
			string cestaFoto, cestaInfoSoubor;
			string cestaCAD_CJ, cestaCAD_AJ, cestaCAD_NJ,  cestaCAD_FJ, linkPopis_CJ, linkPopis_AJ, linkPopis_NJ, linkPopis_FJ, linkZip_CJ, linkZip_AJ, linkZip_NJ,  linkZip_FJ;
			bool jeAktivni;
			int maska, maskaTisk;
			bool bPlatiProJazyk;
			bool tiskHlavniFoto;

			for (int i = 0; i < seznamProduktu.Count; i++)
			{
				selector = seznamProduktu[i].ToString();
				
				kodKapitoly = tab.VratHodnotuPromenne("KAPITOLA", selector);
				text2 = VratNazevKapitoly(kodKapitoly);

				// Only the exact text "1" counts as true, here and for TISK_HLAVNI_FOTO.
				if (tab.VratHodnotuPromenne("AKTIVNI", selector) == "1")
					jeAktivni = true;
				else
					jeAktivni = false;

				modelDane = tab.VratHodnotuPromenne("VCK", selector);
				cestaFoto = tab.VratHodnotuPromenne("FOTO", selector);
				cestaInfoSoubor = tab.VratHodnotuPromenne("INFO_SOUBOR", selector);
				
				text = "vr_" + selector;
				// Product captions come from the translator under the key "vr_" plus the selector,
				// so each product needs its own translation entry.
				aplikace.m_prekladac.PrelozSlovo(ref text, aplikace.m_jazykAplikace);

				maska = Global.ToInt(tab.VratHodnotuPromenne("MASKA", selector));
				maskaTisk = Global.ToInt(tab.VratHodnotuPromenne("MASKA_TISK", selector));
				// The column named by the current application language code decides whether the
				// product appears in the tree. A value that converts to 0 hides it, though it
				// still goes into the map.
				bPlatiProJazyk = Global.ToInt(tab.VratHodnotuPromenne(aplikace.m_jazykAplikace, selector)) != 0;

				linkPopis_CJ = tab.VratHodnotuPromenne("LINK_POPIS_CJ", selector);
				linkPopis_AJ = tab.VratHodnotuPromenne("LINK_POPIS_AJ", selector);
				linkPopis_NJ = tab.VratHodnotuPromenne("LINK_POPIS_NJ", selector);
				linkPopis_FJ = tab.VratHodnotuPromenne("LINK_POPIS_FJ", selector);
				cestaCAD_CJ = tab.VratHodnotuPromenne("LINK_CAD_CJ", selector);
				cestaCAD_AJ = tab.VratHodnotuPromenne("LINK_CAD_AJ", selector);
				cestaCAD_NJ = tab.VratHodnotuPromenne("LINK_CAD_NJ", selector);
				cestaCAD_FJ = tab.VratHodnotuPromenne("LINK_CAD_FJ", selector);
				linkZip_CJ = tab.VratHodnotuPromenne("LINK_ZIP_CJ", selector);
				linkZip_AJ = tab.VratHodnotuPromenne("LINK_ZIP_AJ", selector);
				linkZip_NJ = tab.VratHodnotuPromenne("LINK_ZIP_NJ", selector);
				linkZip_FJ = tab.VratHodnotuPromenne("LINK_ZIP_FJ", selector);

				if (tab.VratHodnotuPromenne("TISK_HLAVNI_FOTO", selector) == "1")
					tiskHlavniFoto = true;
				else
					tiskHlavniFoto = false;
				
				// text2, the chapter's translated name, is passed into the node, while the visible
				// Text is set separately to the product caption.
				NodeProdukt nodePologotovku = new NodeProdukt(selector, kodKapitoly, text2, cestaFoto, modelDane, cestaInfoSoubor, jeAktivni, maska, maskaTisk,
					cestaCAD_CJ, cestaCAD_AJ, cestaCAD_NJ, cestaCAD_FJ, linkPopis_CJ, linkPopis_AJ, linkPopis_NJ, linkPopis_FJ, tiskHlavniFoto,
					linkZip_CJ, linkZip_AJ, linkZip_NJ, linkZip_FJ);
				nodePologotovku.Text = text;
				// Hashtable.Add throws on a duplicate key, so selectors in rozsah.txt must be
				// unique.
				m_mapaProduktu.Add(selector, nodePologotovku);

				// zařadím je do stromu
				if (bPlatiProJazyk)
				{
					// Walks the top-level chapters. A product whose chapter code matches a
					// top-level tag is added there; otherwise it is tried against that chapter's
					// subchapters.
					for(int iNodeStromu = 0; iNodeStromu < vyRtreeView1.Nodes.Count; iNodeStromu++)
					{
						TreeNode node = vyRtreeView1.Nodes[iNodeStromu];
						if (node.Tag.ToString() == kodKapitoly)
							vyRtreeView1.Nodes[iNodeStromu].Nodes.Add(nodePologotovku);

						// A first child that is not a product means the chapter has subchapters.
						// Subchapter nodes were added before any product, so the inner loop can
						// stop at the first product node. Codes differ across chapters and
						// subchapters, so each product node gets at most one parent.
						if (node.Nodes.Count > 0 && !(node.Nodes[0] is NodeProdukt))
						{
							for(int j = 0; j < node.Nodes.Count; j++)
							{
								TreeNode node2 = node.Nodes[j];
								if (node2 is NodeProdukt)
									break;
								if (node2.Tag.ToString() == kodKapitoly)
									node2.Nodes.Add(nodePologotovku);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the product for a selector, or null if the code was not in the table. Products
		/// hidden for the current language are still found.
		/// </summary>
		public NodeProdukt VratNodeProduktuDleKodu(string kod)
		{
			if (m_mapaProduktu.Contains(kod))
				return (NodeProdukt)m_mapaProduktu[kod];
			else
				return null;
		}

		/// <summary>
		/// Builds the key "vr_kap" plus the code and translates it in place; for example, "DE"
		/// becomes the translation of "vr_kapDE".
		/// </summary>
		private string VratNazevKapitoly(string kodKapitoly)
		{
			string	text = "vr_kap" + kodKapitoly;
			aplikace.m_prekladac.PrelozSlovo(ref text, aplikace.m_jazykAplikace);

			return text;
		}

		/// <summary>
		/// The toolbar buttons and the context menu items share the same two translation keys.
		/// </summary>
		private void Preklad()
		{
			tsRozbalitStrom.ToolTipText = aplikace.m_prekladac.PrelozSlovo("uiVyrobniRozsah_tsRozbalitStrom", aplikace.m_jazykAplikace);
			tsSbalitStrom.ToolTipText = aplikace.m_prekladac.PrelozSlovo("uiVyrobniRozsah_tsSbalitStrom", aplikace.m_jazykAplikace);
			miRozbalitStrom.Text = aplikace.m_prekladac.PrelozSlovo("uiVyrobniRozsah_tsRozbalitStrom", aplikace.m_jazykAplikace);
			miSbalitStrom.Text = aplikace.m_prekladac.PrelozSlovo("uiVyrobniRozsah_tsSbalitStrom", aplikace.m_jazykAplikace);
		}

		private void tsRozbalitStrom_Click(object sender, System.EventArgs e)
		{
			vyRtreeView1.ExpandAll();
		}

		/// <summary>
		/// Collapsing hides selected child nodes, so the panel is redrawn for whichever node is
		/// selected afterwards.
		/// </summary>
		private void tsSbalitStrom_Click(object sender, System.EventArgs e)
		{
			vyRtreeView1.CollapseAll();
			PrekreslitStredniPanel();
		}

		/// <summary>
		/// The context menu items reuse the toolbar handlers.
		/// </summary>
		private void miRozbalitStrom_Click(object sender, System.EventArgs e)
		{
			tsRozbalitStrom_Click(sender, e);
		}

		private void miSbalitStrom_Click(object sender, System.EventArgs e)
		{
			tsSbalitStrom_Click(sender, e);
		}

		/// <summary>
		/// Does nothing without a selection. A product node shows its photo, or a warning naming
		/// the missing file; an active product is then handed to the middle panel, while an
		/// inactive one shows the logo there. Chapter and subchapter nodes show the shared logo and
		/// a chapter panel.
		/// </summary>
		public void PrekreslitStredniPanel()
		{
			if (vyRtreeView1.SelectedNode == null)
			{
				return;
			}
			
			if (vyRtreeView1.SelectedNode is NodeProdukt)
			{
				// hlavní foto
				NodeProdukt node = (NodeProdukt)vyRtreeView1.SelectedNode;
				// CestaFoto is appended by plain concatenation, not Path.Combine, so the path
				// separator must come from one of the two parts.
				string cestaFotoProdukty = this.aplikace.CestaExeSouboru + node.CestaFoto;

				if (File.Exists(cestaFotoProdukty))
				{
					// An empty error list is set before the preview so that a warning left from an
					// earlier product does not stay visible.
					uiUzivVstupPanelNahledChyby1.NastavitChyby(new Chyby());
					uiUzivVstupPanelNahledChyby1.NastavitNahledBezListy(cestaFotoProdukty);
				}
				else
				{
					Chyby chybaHl = new Chyby();
					string text = "uiVyrobniRozsah_chybaFoto";
					aplikace.m_prekladac.PrelozSlovo(ref text, aplikace.m_jazykAplikace);
					// The translated text is used as a format string, with the missing path as
					// {0}.
					text = string.Format(text, cestaFotoProdukty);
					Chyba chBarcode = new Chyba(RezimVystupu.eChyby, text, MistoAplikace.eObecne, TypChyby.eVarovani);
					chybaHl.ZapisChybu(chBarcode);
					uiUzivVstupPanelNahledChyby1.NastavitChyby(chybaHl);
				}

				// dílec
				if (node.JeAktivni)
					aplikace.StredniPanel.NastavSelector(node, true, null);
				else
					aplikace.StredniPanel.NastavLogo();
			}
			else
			{
				// kapitola
				string cestaFotoProdukty = Path.Combine(this.aplikace.CestaExeSouboru, "Data", "Komponenty", "SDILENE", "logo.png");
				uiUzivVstupPanelNahledChyby1.NastavitChyby(new Chyby());
				uiUzivVstupPanelNahledChyby1.NastavitNahledBezListy(cestaFotoProdukty);

				aplikace.StredniPanel.NastavPanelKapitol(vyRtreeView1.SelectedNode);
			}
		}

		/// <summary>
		/// node je z aplikace, ve vyRtreeView1 je náhled stromu - nutno najít mezi nimi analogii
		/// </summary>
		/// <param name="node"></param>
		public void VyberNodeStromu(TreeNode node)
		{
			// třemi úrovněmi, není to nejrychlejší
			foreach(TreeNode rt in vyRtreeView1.Nodes)
			{
				// Nodes are compared by reference, so node must be an instance from this tree,
				// such as one returned by VratNodeProduktuDleKodu. If nothing matches down to the
				// third level, nothing changes.
				if (node == rt)
				{
					// první úroveň je ta, co hledám
					rt.EnsureVisible();
					vyRtreeView1.SelectedNode = rt;
					PrekreslitStredniPanel();
					return;
				}
				else
				{
					foreach(TreeNode rt2 in rt.Nodes)
					{
						if (node == rt2)
						{
							//v druhé úrovni je to, co hledám
							rt.Expand();
							// The chapter is expanded first so that the found node can be scrolled
							// into view and selected.
							rt2.EnsureVisible();
							vyRtreeView1.SelectedNode = rt2;
							PrekreslitStredniPanel();
							return;
						}
						else
						{
							// Product nodes have no children, so only subchapters are searched for
							// a third level.
							if (!(rt2 is NodeProdukt))
							{
								foreach(TreeNode rt3 in rt2.Nodes)
								{
									if (node == rt3)
									{
										//v třetí úrovni je to, co hledám
										rt2.Expand();
										rt3.EnsureVisible();
										vyRtreeView1.SelectedNode = rt3;
										PrekreslitStredniPanel();
										return;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// poloha rozdělovače je 55 % výšky okna
		/// </summary>
		public void ZakladniVzhledOkna(int vyskaOkna)
		{
			// For example, a window height of 600 gives Math.Round(330.0), which makes the upper
			// panel 330 pixels high.
			int poz = Global.ToInt(Math.Round(0.55 * vyskaOkna));
			this.splitterHor.SplitPosition = poz;
		}

		#region Události

		/// <summary>
		/// Wired to MouseUp. It first clears the node highlight in the project view. Then, if the
		/// release is over empty space and a node is selected, it redraws for that selection;
		/// releases over a node are left to vyRtreeView1_NodeMouseClick.
		/// </summary>
		private void vyRtreeView1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			aplikace.Projekt.SkrytVyberUzlu();

			if (vyRtreeView1.HitTest(e.X, e.Y).Node == null)
			{
				if (vyRtreeView1.SelectedNode == null)
					return;

				PrekreslitStredniPanel();
			}
		}

		/// <summary>
		/// Redraws when a different node is clicked. A click on the node that is already selected
		/// refreshes the panels only while the application reports a part as drawn.
		/// </summary>
		private void vyRtreeView1_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			if (aplikace.JeVykreslenDil() || vyRtreeView1.SelectedNode != e.Node)
			{
				vyRtreeView1.SelectedNode = e.Node;
				PrekreslitStredniPanel();
			}
		}

		/// <summary>
		/// Wired to KeyUp, so it runs after the tree has moved the selection with the keyboard, and
		/// redraws for the new node.
		/// </summary>
		private void vyRtreeView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (vyRtreeView1.SelectedNode != null)
				PrekreslitStredniPanel();
		}

		/// <summary>
		/// Resets the selected node's colours to black text on white; it does not clear the
		/// selection.
		/// </summary>
		public void SkrytVyberUzlu()
		{
			if (vyRtreeView1.SelectedNode != null)
			{
				vyRtreeView1.SelectedNode.BackColor = Color.White;
				vyRtreeView1.SelectedNode.ForeColor = Color.Black;
			}
		}

		#endregion Události

		#region Component Designer generated code

		/// <summary>
		/// Disposes the designer container, which owns the context menu, before the base control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiVyrobniRozsah));
			this.tsVyrobniRozsah = new System.Windows.Forms.ToolStrip();
			this.tsRozbalitStrom = new System.Windows.Forms.ToolStripButton();
			this.tsSbalitStrom = new System.Windows.Forms.ToolStripButton();
			this.ctxVyrobniRozsah = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miRozbalitStrom = new System.Windows.Forms.ToolStripMenuItem();
			this.miSbalitStrom = new System.Windows.Forms.ToolStripMenuItem();
			this.panelHorni = new System.Windows.Forms.Panel();
			this.vyRtreeView1 = new bradelix.VyRtreeView();
			this.splitterHor = new System.Windows.Forms.Splitter();
			this.panelDolni = new System.Windows.Forms.Panel();
			this.uiUzivVstupPanelNahledChyby1 = new evriVan.uiUzivVstupPanelNahledChyby();
			this.tsVyrobniRozsah.SuspendLayout();
			this.ctxVyrobniRozsah.SuspendLayout();
			this.panelHorni.SuspendLayout();
			this.panelDolni.SuspendLayout();
			this.SuspendLayout();
			// 
			// tsVyrobniRozsah
			// 
			this.tsVyrobniRozsah.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsVyrobniRozsah.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsRozbalitStrom,
            this.tsSbalitStrom});
			this.tsVyrobniRozsah.Location = new System.Drawing.Point(0, 0);
			this.tsVyrobniRozsah.Name = "tsVyrobniRozsah";
			this.tsVyrobniRozsah.Size = new System.Drawing.Size(417, 25);
			this.tsVyrobniRozsah.TabIndex = 0;
			this.tsVyrobniRozsah.Text = "toolStrip1";
			// 
			// tsRozbalitStrom
			// 
			this.tsRozbalitStrom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsRozbalitStrom.Image = ((System.Drawing.Image)(resources.GetObject("tsRozbalitStrom.Image")));
			this.tsRozbalitStrom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsRozbalitStrom.Name = "tsRozbalitStrom";
			this.tsRozbalitStrom.Size = new System.Drawing.Size(23, 22);
			this.tsRozbalitStrom.Text = "toolStripButton1";
			this.tsRozbalitStrom.Click += new System.EventHandler(this.tsRozbalitStrom_Click);
			// 
			// tsSbalitStrom
			// 
			this.tsSbalitStrom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsSbalitStrom.Image = ((System.Drawing.Image)(resources.GetObject("tsSbalitStrom.Image")));
			this.tsSbalitStrom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsSbalitStrom.Name = "tsSbalitStrom";
			this.tsSbalitStrom.Size = new System.Drawing.Size(23, 22);
			this.tsSbalitStrom.Text = "toolStripButton1";
			this.tsSbalitStrom.Click += new System.EventHandler(this.tsSbalitStrom_Click);
			// 
			// ctxVyrobniRozsah
			// 
			this.ctxVyrobniRozsah.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRozbalitStrom,
            this.miSbalitStrom});
			this.ctxVyrobniRozsah.Name = "ctxVyrobniRozsah";
			this.ctxVyrobniRozsah.Size = new System.Drawing.Size(110, 48);
			// 
			// miRozbalitStrom
			// 
			this.miRozbalitStrom.Image = ((System.Drawing.Image)(resources.GetObject("miRozbalitStrom.Image")));
			this.miRozbalitStrom.Name = "miRozbalitStrom";
			this.miRozbalitStrom.Size = new System.Drawing.Size(109, 22);
			this.miRozbalitStrom.Text = "Rozbal";
			this.miRozbalitStrom.Click += new System.EventHandler(this.miRozbalitStrom_Click);
			// 
			// miSbalitStrom
			// 
			this.miSbalitStrom.Image = ((System.Drawing.Image)(resources.GetObject("miSbalitStrom.Image")));
			this.miSbalitStrom.Name = "miSbalitStrom";
			this.miSbalitStrom.Size = new System.Drawing.Size(109, 22);
			this.miSbalitStrom.Text = "Sbal";
			this.miSbalitStrom.Click += new System.EventHandler(this.miSbalitStrom_Click);
			// 
			// panelHorni
			// 
			this.panelHorni.Controls.Add(this.vyRtreeView1);
			this.panelHorni.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHorni.Location = new System.Drawing.Point(0, 25);
			this.panelHorni.Name = "panelHorni";
			this.panelHorni.Size = new System.Drawing.Size(417, 265);
			this.panelHorni.TabIndex = 2;
			// 
			// vyRtreeView1
			// 
			this.vyRtreeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.vyRtreeView1.ContextMenuStrip = this.ctxVyrobniRozsah;
			this.vyRtreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vyRtreeView1.HideSelection = false;
			this.vyRtreeView1.Location = new System.Drawing.Point(0, 0);
			this.vyRtreeView1.Name = "vyRtreeView1";
			this.vyRtreeView1.Size = new System.Drawing.Size(417, 265);
			this.vyRtreeView1.TabIndex = 1;
			this.vyRtreeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.vyRtreeView1_NodeMouseClick);
			this.vyRtreeView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.vyRtreeView1_KeyDown);
			this.vyRtreeView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.vyRtreeView1_MouseDown);
			// 
			// splitterHor
			// 
			this.splitterHor.BackColor = System.Drawing.Color.Black;
			this.splitterHor.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterHor.Location = new System.Drawing.Point(0, 290);
			this.splitterHor.Name = "splitterHor";
			this.splitterHor.Size = new System.Drawing.Size(417, 3);
			this.splitterHor.TabIndex = 3;
			this.splitterHor.TabStop = false;
			// 
			// panelDolni
			// 
			this.panelDolni.Controls.Add(this.uiUzivVstupPanelNahledChyby1);
			this.panelDolni.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDolni.Location = new System.Drawing.Point(0, 293);
			this.panelDolni.Name = "panelDolni";
			this.panelDolni.Size = new System.Drawing.Size(417, 164);
			this.panelDolni.TabIndex = 4;
			// 
			// uiUzivVstupPanelNahledChyby1
			// 
			this.uiUzivVstupPanelNahledChyby1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.uiUzivVstupPanelNahledChyby1.AutoScroll = true;
			this.uiUzivVstupPanelNahledChyby1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.uiUzivVstupPanelNahledChyby1.Location = new System.Drawing.Point(15, 15);
			this.uiUzivVstupPanelNahledChyby1.Name = "uiUzivVstupPanelNahledChyby1";
			this.uiUzivVstupPanelNahledChyby1.Size = new System.Drawing.Size(387, 134);
			this.uiUzivVstupPanelNahledChyby1.TabIndex = 0;
			// 
			// uiVyrobniRozsah
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this.panelDolni);
			this.Controls.Add(this.splitterHor);
			this.Controls.Add(this.panelHorni);
			this.Controls.Add(this.tsVyrobniRozsah);
			this.Name = "uiVyrobniRozsah";
			this.Size = new System.Drawing.Size(417, 457);
			this.tsVyrobniRozsah.ResumeLayout(false);
			this.tsVyrobniRozsah.PerformLayout();
			this.ctxVyrobniRozsah.ResumeLayout(false);
			this.panelHorni.ResumeLayout(false);
			this.panelDolni.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Component Designer generated code
	}

	#region Pomocné třídy

	/// <summary>
	/// TreeView subclass used for the range tree in uiVyrobniRozsah.
	/// </summary>
	public class VyRtreeView : TreeView 
	{
		private frmAplikace aplikace;
	}

	#endregion
}
