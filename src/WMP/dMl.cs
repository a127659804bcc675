/*
 * Edge handle for a diagram object: a 6-unit strip laid along one side of the object's rectangle,
 * shown only while the current selection resolves to that same object. WMI builds one per side.
 * Mouse, scaling, cursor and tag behaviour depend on the object's IsLocked, K0TA and Q0Tn results,
 * and the strip is filled with a brush built from nxAg.NxAU values.
 */
using Quaratia.Platform;

namespace WMP
{
	internal partial class dMl: tMk.YMN
	{
		readonly Position Jyvg;
		readonly fM3.UMV AyvP;

		public dMl(fM3.UMV owner, Position position): base(owner.eyvC, owner.Wyv3())
		{
			AyvP=owner;
			Jyvg=position;
		}

		public override bool SCUa()
		{
			// A selection that yields null gives a null target, which matches only when this
			// handle has no object.
			var selected=Wgh.zgc.RTqu<YJv.oJ2>(Editor.Selection);
			var target=selected?.W0TY();

			return target==SyvF();
		}

		protected override void pCUc()
		{
			var rect=VyvN();

			// Each strip runs 6 past both ends of its side, so the corners are covered. For rect
			// (10,20,100,50): Left (4,14,6,62), Top (4,14,112,6), Right (110,14,6,62), Bottom
			// (4,70,112,6).
			switch (Jyvg)
			{
				case Position.Left:
					SetRectangle(new gxqi.Qxqy(rect.X-6d, rect.Y-6d, 6d, rect.Height+12d));
					break;
				case Position.Top:
					SetRectangle(new gxqi.Qxqy(rect.X-6d, rect.Y-6d, rect.Width+12d, 6d));
					break;
				case Position.Right:
					SetRectangle(new gxqi.Qxqy(rect.X+rect.Width, rect.Y-6d, 6d, rect.Height+12d));
					break;
				case Position.Bottom:
					SetRectangle(new gxqi.Qxqy(rect.X-6d, rect.Y+rect.Height, rect.Width+12d, 6d));
					break;
			}
		}
		public override bxT8.rxTa GetStyle()
		{
			// The hWby style is used only for an unlocked object whose K0TA holds; every other
			// case gets sWCc.
			if (!SyvF().IsLocked&&SyvF().K0TA())
				return bxT8.rxTa.hWby();
			else
				return bxT8.rxTa.sWCc();
		}

		public override void SetStyle(bxT8.rxTa cursor) => base.SetStyle(cursor);

		public override void Scaled(double dx, double dy, global::Geometry.Vector2D point)
		{
			// Under the same condition as GetStyle, the object goes to Editor.fM6k before the base
			// scaling runs.
			if (!SyvF().IsLocked&&SyvF().K0TA())
				Editor.fM6k(SyvF());

			base.Scaled(dx, dy, point);
		}

		public override bool HandlesButton(AxMouseButtons button=AxMouseButtons.Left)
		{
			// When Right(button) is false, the button is claimed after WMSn(..., false), and
			// neither Q0Tn nor the base is consulted.
			if (!G2e.a2K.Right(button))
			{
				Editor.WMSn(SyvF(), false);
				return true;
			}

			Editor.WMSn(SyvF(), true);

			// For the remaining buttons, an object without Q0Tn falls back to the base handling
			// after WMSn(..., true).
			if (!SyvF().Q0Tn())
				return base.HandlesButton(button);

			Editor.IM6q(SyvF());

			return true;
		}

		public override void Render(Ix7j.jx7C context) => context.tCym(new bxAi.MxAy(nxAg.NxAU.Ym79(48, nxAg.NxAU.kmFW())), GetBounds().pWTJ());

		public override yxTX.GxTp GetTag()
		{
			// Objects without Q0Tn get the fixed gM2.bM9.gyqw tag in place of the base tag.
			if (!SyvF().Q0Tn())
				return gM2.bM9.gyqw;

			return base.GetTag();
		}
		public override void SetTag(yxTX.GxTp value) => base.SetTag(value);
		public override int GetPriority()=>0;
	}
}
