/*
 * Declares a four-value text alignment enum and four delegate types that all share the standard
 * (object sender, EventArgs e) event signature.
 */
using System;
using System.Windows.Forms;

namespace bradelix
{
	public enum ZarovnaniDosDocTextu {eLevy, ePravy, eStred, eMezi};

	public delegate void ZobrazitCAD(object sender, System.EventArgs e);
	public delegate void PridatDoProjektu(object sender, System.EventArgs e);
	public delegate void OdpovedZmenena(object sender, System.EventArgs e);
	public delegate void OdpovedKliknutiEventHandler(object sender, System.EventArgs e);
}
