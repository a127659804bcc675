using System;
using System.Linq;
using Quaratia.Client.ToolBoxes.Components;
using Quaratia.Platform;
using YJv;

namespace wuu
{
	/// <summary>
	/// The geometry editor for the entire selection: the boxes show the bounds of all the selected
	/// objects together, and a typed value moves or scales the objects as one block (build A names
	/// its size ratio setting Entire_Selection_KeepSizeRatio). Its size ratio follows the Yd3.BJs
	/// setting; du7.wuQ is the editor for each selected object.
	/// </summary>
	public class Tuq : hus.Qqz
	{
		protected override bool LCDl() => pdN.Yd3.BJs;

		protected override void CCD1(bool value) => pdN.Yd3.BJs = value;

		protected override jxTc.fxTB fCDG() => uxCs.jxTz.lW5L();

		public Tuq(hdw.Xdn client, GeometryEditorMode mode, string title = "", GnV.JnP customExtraPane = null)
			: base(client, mode, title, customExtraPane)
		{
		}

		private gxqi.Qxqy Bounds() => exQj.dxQC.sm6X(Objects.Select(obj => obj.Rect));

		protected override void pCDa()
		{
			// The boxes are filled only when there are objects to take the bounds from; values are
			// rounded with MWMV(0), as wtKT does.
			if (Objects != null && Objects.Count > 0)
			{
				gxqi.Qxqy bounds = Bounds().MWMV(0);
				btK1().ltbc(bounds.X, false);
				otKG().ltbc(bounds.Y, false);
				FtKl().ltbc(bounds.Width, false);
				mtKb().ltbc(bounds.Height, false);
			}
			base.pCDa();
		}

		protected override void KCDt(object sender, EventArgs e)
		{
			double offset = btK1().Value - Bounds().X;
			Et1c(obj => new gxqi.Qxqy(new global::Geometry.Vector2D(obj.Location.X + offset, obj.Location.Y), obj.Size));
		}

		protected override void nCDn(object sender, EventArgs e)
		{
			double offset = otKG().Value - Bounds().Y;
			Et1c(obj => new gxqi.Qxqy(new global::Geometry.Vector2D(obj.Location.X, obj.Location.Y + offset), obj.Size));
		}

		protected override bool TCDY()
		{
			if (pdN.Yd3.BJs)
			{
				return true;
			}
			return DvI.Yv1.CvK0;
		}

		protected override void fCDe(object sender, EventArgs e)
		{
			gxqi.Qxqy bounds = Bounds();
			gxqi.Qxqy scaled = ScaleBounds(bounds, true);
			tt1N(obj => Scale(obj.Rect, bounds, scaled), true, false);
		}

		protected override void dCDi(object sender, EventArgs e)
		{
			gxqi.Qxqy bounds = Bounds();
			gxqi.Qxqy scaled = ScaleBounds(bounds, false);
			tt1N(obj => Scale(obj.Rect, bounds, scaled), false, true);
		}

		/// <summary>
		/// The bounds with the typed width (horizontal) or height; with the size ratio kept the other
		/// side follows. The location is kept, so the block grows toward the right and bottom.
		/// </summary>
		private gxqi.Qxqy ScaleBounds(gxqi.Qxqy bounds, bool horizontal)
		{
			global::Geometry.Vector2D delta;
			if (horizontal)
			{
				delta = new global::Geometry.Vector2D(FtKl().Value - bounds.Width, 0d);
				if (TCDY())
					delta.ConstrainToAspect(bounds, MovementFreedom.Horizontal, Orientation.None);
			}
			else
			{
				delta = new global::Geometry.Vector2D(0d, mtKb().Value - bounds.Height);
				if (TCDY())
					delta.ConstrainToAspect(bounds, MovementFreedom.Vertical, Orientation.None);
			}
			return new gxqi.Qxqy(bounds.Location, bounds.Size + delta.ToSize());
		}

		/// <summary>
		/// Places rect in scaled as it sat in bounds: a single object takes scaled itself.
		/// </summary>
		private static gxqi.Qxqy Scale(gxqi.Qxqy rect, gxqi.Qxqy bounds, gxqi.Qxqy scaled)
		{
			double sx = scaled.Width / bounds.Width;
			double sy = scaled.Height / bounds.Height;
			return new gxqi.Qxqy(scaled.X + (rect.X - bounds.X) * sx, scaled.Y + (rect.Y - bounds.Y) * sy, rect.Width * sx, rect.Height * sy);
		}
	}
}
