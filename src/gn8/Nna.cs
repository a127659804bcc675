/*
 * Builds a panel of section controls and refreshes it for the current selection of diagram
 * objects. EFNB adds the sections through njAz, which records every section except qjsq().Kju3 in
 * mjsf so that Rj6r can show or hide them together. Setting DiagramObjects expands layers, derives
 * boolean flags from type tests on the objects, and then calls Update. While the panel pushes
 * values into its own controls, QjsD stays raised so that change handlers such as yj6G do not
 * write those values back into Controller.Style.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using cwp;
using Quaratia;
using eCr;
using FRF;
using Quaratia.Controls;
using irxv;
using LOj;
using nWe;
using NrVy;
using Oxu;
using Qw3;
using sO9;
using sWC;
using txJ;
using ubl;
using wWE;
using XNt;
using yxO;

namespace gn8;

public partial class Nna : zx7
{
	/// <summary>
	/// Sections that njAz has registered, which Rj6r shows or hides together.
	/// </summary>
	private readonly List<kwG> mjsf;

	private Nxo rjsT;

	private kwG ajsZ;

	private kwG djsP;

	private kwG bjsW;

	private kwG cjsw;

	private kwG yjsM;

	private Cbj njsa;

	private kwG cjsH;

	private bool NjsV;

	/// <summary>
	/// Raised only while the panel fills its own controls, so that change handlers can tell those
	/// changes from user edits.
	/// </summary>
	protected bool QjsD;

	private List<sR1> tjsp;

	private bool ljsv;

	private UIBase BjsX;

	private MWO sjsB;

	private MWO Wjsb;

	private MWO PjsN;

	private MWO pjs0;

	private bool OjsC;

	private kwG xjs8;

	private mWT njst;

	private XOw Hjsz;

	private XOw Mjxr;

	private MWO vjxj;

	private MCy Ljx7;

	private bool ijxG;

	private kwG kjxO;

	private XOw sjx2;

	private bool bjxg;

	private kwG Ojxq;

	private MWO TjxY;

	private MWO qjxn;

	private bool Fjxc;

	private kwG fjxI;

	private MWO qjxE;

	private MWO Jjxe;

	private bool ejx1;

	private kwG Ujxu;

	private MWO Rjxl;

	private bool DjxR;

	private kwG vjxi;

	private mWT ijx3;

	private XOw kjxF;

	private MCy njxS;

	private MWO vjx5;

	private mWT Sjxy;

	private bZD RjxJ;

	private bool Gjx4;

	private kwG Jjxd;

	private iZt wjxk;

	private MCy mjxA;

	private MWO Xjx6;

	private NumericSpinBox qjxs;

	private NumericSpinBox Cjxx;

	private NumericSpinBox Njx9;

	private NumericSpinBox sjxm;

	private AwM gjxU;

	private MWO IjxQ;

	private TWr fjxL;

	private TWr Fjxh;

	private PropertyEditorControl Djxo;

	private mWT rjxK;

	private static Nna cQq;

	private void JjAt(object sender, EventArgs e)
	{
		// When hFYO() is false, Update runs again under QjsD, so control changes it causes are not
		// copied back to the style.
		if (!Client.hFYO())
		{
			QjsD = true;
			Update(DiagramObjects);
			QjsD = false;
		}
	}

	protected override void EFNB()
	{
		using (cYUy(true))
		{
			// The first eleven sections pass flag false and skip Wj5Y, while the last six take the
			// default and go through it.
			njAz(Kj6j(), flag: false);
			njAz(Lj67(), flag: false);
			njAz(pj6E(), flag: false);
			njAz(xj6i(), flag: false);
			njAz(Nj6L(), flag: false);
			njAz(tj6k(), flag: false);
			njAz(tj6n(), flag: false);
			njAz(Aj6F(), flag: false);
			njAz(pj65(), flag: false);
			njAz(wj64(), flag: false);
			njAz(rj6p(), flag: false);
			njAz(djs2());
			njAz(hj5b(false));
			njAz(Vj6X());
			njAz(nj6z());
			njAz(Jj68());
			njAz(Xj6V());
		}
	}

	protected override bool qFNK()
	{
		return true;
	}

	protected override bool UFN3()
	{
		return true;
	}

	private void njAz(kwG section, bool flag = true)
	{
		if (flag)
		{
			// Wj5Y runs before lYUx, and only when flag is true.
			Wj5Y(section);
		}
		lYUx(section, true);
		// This is the section Kj6j returns, so it stays out of mjsf and Rj6r never changes its
		// visibility.
		if (section != qjsq().Kju3)
		{
			mjsf.Add(section);
		}
	}

	public void Rj6r(bool visible)
	{
		using (cYUy(true))
		{
			foreach (kwG section in mjsf)
			{
				section.Visible = visible;
			}
			// Once every listed section is updated, Rj6q runs a single time.
			Rj6q();
			// If another control has taken the Nxo's slot, showing the panel puts back the
			// corner-radius spin box and the corner-visibility editor kept in ajsZ and djsP.
			if (qjsq().mjuc() != pjsc() && visible)
			{
				qjsq().HjuI(pjsc());
				qjsq().xju1(Jjse());
			}
		}
	}

	public Nxo qjsq()
	{
		return rjsT;
	}

	private void ujsY(Nxo value)
	{
		rjsT = value;
	}

	public kwG pjsc()
	{
		return ajsZ;
	}

	private void ojsI(kwG value)
	{
		ajsZ = value;
	}

	public kwG Jjse()
	{
		return djsP;
	}

	private void bjs1(kwG value)
	{
		djsP = value;
	}

	public kwG wjsl()
	{
		return bjsW;
	}

	public void jjsR(kwG value)
	{
		bjsW = value;
	}

	public kwG ejs3()
	{
		return cjsw;
	}

	public void UjsF(kwG value)
	{
		cjsw = value;
	}

	public kwG wjs5()
	{
		return yjsM;
	}

	public void Qjsy(kwG value)
	{
		yjsM = value;
	}

	private kwG Kj6j()
	{
		ujsY(new Nxo(Client, useAbsolute: false, gjSZ(t7O.c77.color_adjust, PName.IMAGE_FILTER, ControlSize.Regular, ControlContext.Panel, DfF.nf1.i2JE(fraD.xraI.qESJ(62252)))));
		MWO toggle = Fj5i(PName.DISABLED, t7O.c77.hide, true, false, default(srxh), DfF.nf1.i2JE(fraD.xraI.qESJ(36982)));
		toggle.RYdL(t7O.c77.show);
		toggle.PYL2(new prKz(0.0, 5.0, 12.0, 5.0));
		toggle.gYkv(true);
		qjsq().bjuF = toggle;
		// Stored both in the Nxo and in ajsZ, so that Rj6r can later compare against it and put it
		// back.
		NumericSpinBox cornerRadius = bj5S(0L, 10000L, 29.0, PName.CORNER_RADIUS);
		qjsq().HjuI(cornerRadius);
		ojsI(cornerRadius);
		PropertyEditorControl cornerVisibility = rjSf(PName.CORNER_VISIBILITY, "");
		qjsq().xju1(cornerVisibility);
		bjs1(cornerVisibility);
		// The returned section is Kju3, which njAz deliberately leaves out of mjsf.
		return (Yx6)qjsq().Kju3;
	}

	protected override void yFN5()
	{
		// VYLW gets true when there is no Client or Editor, or when TG8Q() returns null, and this
		// runs before the base handling.
		gjs4().VYLW(Client?.Editor?.TG8Q() == null);
		base.yFN5();
	}

	public Cbj gjs4()
	{
		return njsa;
	}

	private void pjsd(Cbj value)
	{
		njsa = value;
	}

	private kwG Lj67()
	{
		pjsd(new Cbj());
		gjs4().Height = 69.0;
		gjs4().PYL2(new prKz(0.0, 0.0, 15.0, 10.0));
		// yj6G is the handler that copies the four values of this control into Controller.Style.
		gjs4().njnF(yj6G);
		SectionHeading section = new SectionHeading(DfF.nf1.i2JE(fraD.xraI.qESJ(62280)).ToUpper(), fraD.xraI.qESJ(62324), collapsedByDefault: false, fitHeightToText: false, -1.0, showCount: false);
		section.Content = new UIBase(LayoutAlignment.Stretch, LayoutAlignment.Top, default(prKz))
		{
			Content = gjs4()
		};
		cjsH = section;
		return cjsH;
	}

	private void yj6G(object sender, EventArgs e)
	{
		// Skipped while QjsD is raised, so values that Aj6O or Update load into the control are
		// not written back.
		if (!QjsD)
		{
			Controller.Style.dnEl(gjs4().BjnI());
			Controller.Style.enEe(gjs4().ajnY());
			Controller.Style.unEq(gjs4().rjn1());
			Controller.Style.bnEc(gjs4().JjnR());
		}
	}

	/// <summary>
	/// Does the reverse of yj6G, loading the four Controller.Style values into the Cbj control.
	/// </summary>
	private void Aj6O()
	{
		gjs4().qjni(Controller.Style.anEn());
		gjs4().qjnu(Controller.Style.BnEg());
		gjs4().EjnE(Controller.Style.anEu());
		gjs4().Xjnn(Controller.Style.ynEE());
	}

	protected brkM.Lrks Controller
	{
		get
		{
			return Client.Controller;
		}
	}

	protected sQP.HQ4 DiagramEditor
	{
		get
		{
			return Client.Editor;
		}
	}

	public List<FRF.sR1> DiagramObjects
	{
		get
		{
			return tjsp;
		}
		set
		{
			// QjsD stays raised for the whole setter and is lowered only after Update returns.
			QjsD = true;
			qjsq().DiagramObjects = value;
			// tjsp holds the layer-expanded list (include_self), passed through c2ed, and most
			// flags below are computed from it; NjsV instead tests the raw value.
			List<FRF.sR1> objects = (tjsp = FHt.jHD.c2ed(CRj.LogicExtensions.ExpandLayers(value, include_self: true)));
			fAG.eAq.pjCk(Client, objects);
			// With an empty selection, every flag is cleared rather than computed.
			if (objects.Count == 0)
			{
				ljsv = false;
				OjsC = false;
				ijxG = false;
				Gjx4 = false;
				DjxR = false;
				bjxg = false;
				Fjxc = false;
				ejx1 = false;
				NjsV = false;
			}
			else
			{
				NjsV = FHt.jHD.b2eI(value, (FRF.sR1 o) => o is IFragment);
				ljsv = FHt.jHD.b2eI(objects, (FRF.sR1 o) => o is ShapeObject);
				// These flags negate the b2eI result, so for example a single FailedFragment in
				// the list changes OjsC.
				OjsC = !FHt.jHD.b2eI(objects, (FRF.sR1 o) => o is FailedFragment);
				ijxG = !FHt.jHD.b2eI(objects, (FRF.sR1 o) => o is ReferenceDiagramObject);
				Gjx4 = !FHt.jHD.b2eI(objects, (FRF.sR1 o) => o is Screenshot);
				DjxR = !FHt.jHD.b2eI(objects, (FRF.sR1 o) => o is CompositeWidget);
				bjxg = !FHt.jHD.b2eI(objects, (FRF.sR1 o) => o is EditableRectObject);
				Fjxc = !FHt.jHD.b2eI(objects, (FRF.sR1 o) => o is TreeNodeObject);
				if (Fjxc)
				{
					// Jjxe is hidden when the first object is the tree root.
					Jjxe.Visible = !((TreeNodeObject)(object)FHt.jHD.First(objects)).IsTreeRoot;
				}
				ejx1 = !FHt.jHD.b2eI(objects, (FRF.sR1 o) => o is TableCellObject);
				// When b2eI finds no object that is not an InteractionMap and the first object's
				// CgOT() is a MenuObject, ejx1 is forced true, whatever the TableCellObject test
				// gave.
				if (!FHt.jHD.b2eI(objects, (FRF.sR1 o) => !(o is InteractionMap)) && FHt.jHD.First(objects).CgOT() is MenuObject)
				{
					ejx1 = true;
				}
			}
			Update(DiagramObjects);
			QjsD = false;
		}
	}

	private void Yj62(IEnumerable<FRF.sR1> objects)
	{
		// The first selected object goes to wjxk.COoN only when OjsC is false and Gjx4 is true;
		// the as cast gives null if that object is not a Screenshot.
		if (!OjsC && Gjx4)
		{
			wjxk.COoN(FHt.jHD.First(DiagramObjects) as Screenshot);
		}
	}
}
