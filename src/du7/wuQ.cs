using System;
using System.Linq;
using Quaratia.Client.ToolBoxes.Components;
using Quaratia.DocumentModel.Objects;
using Shared.Numerics;
using YJv;

namespace du7
{
	/// <summary>
	/// The geometry editor for a selection of several objects: each box shows the value the
	/// objects share, or stays empty when they differ, and a typed value is applied to every
	/// object (build B's twin is dnb.jnV). Its size ratio follows the Yd3.MJB setting.
	/// </summary>
	public class wuQ : hus.Qqz
	{
		protected override bool LCDl() => pdN.Yd3.MJB;

		protected override void CCD1(bool value) => pdN.Yd3.MJB = value;

		protected override jxTc.fxTB fCDG() => uxCs.jxTz.BWet();

		public wuQ(hdw.Xdn client, GeometryEditorMode mode, string title = "", GnV.JnP customExtraPane = null)
			: base(client, mode, title, customExtraPane)
		{
		}

		/// <summary>
		/// Shows the first object's value rounded to a whole number (halves away from zero) when
		/// every other object lies within 1E-05 of it; otherwise empties the box. Objects must not be
		/// empty.
		/// </summary>
		public void HtQP(cu8.euc editor, YgM.igb<oJ2, double> getNumber)
		{
			double firstValue = getNumber(Objects[0]);
			if (Objects.Skip(1).All(obj => NumberExtensions.IsNear(firstValue, getNumber(obj), 1E-05)))
			{
				editor.ltbc(NumberExtensions.Round(firstValue, 0, MidpointRounding.AwayFromZero), false);
				return;
			}
			editor.HtbN();
		}

		protected override void pCDa()
		{
			// The boxes are filled only when there are objects, because HtQP reads Objects[0].
			if (Objects != null && Objects.Count > 0)
			{
				HtQP(otKG(), obj => NumberExtensions.Floor(obj.Y));
				HtQP(btK1(), obj => NumberExtensions.Floor(obj.X));
				HtQP(FtKl(), obj => NumberExtensions.Ceiling(obj.Width));
				HtQP(mtKb(), obj => NumberExtensions.Ceiling(obj.Height));
				ft15();
			}
			base.pCDa();
		}

		protected override void KCDt(object sender, EventArgs e)
		{
			if (EtQT) { return; }
			Et1c(obj => new gxqi.Qxqy(new global::Geometry.Vector2D(btK1().Value, obj.Location.Y), obj.Size));
		}

		protected override void nCDn(object sender, EventArgs e)
		{
			if (EtQT) { return; }
			Et1c(obj => new gxqi.Qxqy(new global::Geometry.Vector2D(obj.Location.X, otKG().Value), obj.Size));
		}

		protected override bool TCDY()
		{
			if (pdN.Yd3.MJB)
			{
				return true;
			}
			return DvI.Yv1.CvK0;
		}

		protected override void fCDe(object sender, EventArgs e)
		{
			if (EtQT) { return; }
			tt1N(obj => xt1n(obj, true), true, false);
		}

		protected override void dCDi(object sender, EventArgs e)
		{
			if (EtQT) { return; }
			tt1N(obj => xt1n(obj, false), false, true);
		}
	}
}
