/*
 * A toolbar button that draws the name of a tracked item as a label and, when clicked, passes that
 * item to the editor. Assigning an item moves the change-event subscription from the old item to
 * the new one, and each item change triggers Update. Render clips the label so it stops short of a
 * neighbouring element of its owner. The static DVk holds a shared instance that zVo and lVT read.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace QKX
{
	public class dKp : Quaratia.MDGraph.Renderers.ToolbarButtons.ToolbarButton, Vp0.Gpt
	{
		internal static dKp DVk;

		private static readonly global::Geometry.Vector2D sharedRegion;

		private yYd.cYx item;

		protected override ScalingMode GetScalingMode()
		{
			return ScalingMode.FixedSize | ScalingMode.FixedLowerLeft;
		}

		private static pxAF.gxAJ Font
		{
			get
			{
				return norratra.HtN.Current.TClS();
			}
		}

		public dKp(KKj.BKC owner, yYd.cYx target) : base(owner)
		{
			VxDz.txDm.oWct5B();
			wy1U(target);
			SetOrder(16);
		}

		public yYd.cYx Oy1n()
		{
			return item;
		}

		/// <summary>
		/// Unsubscribes from the old item before subscribing to the new one, so changes from only
		/// one item cause redraws. Passing null calls Editor.SMn0 on this button instead.
		/// </summary>
		public void wy1U(yYd.cYx value)
		{
			if (item != null)
			{
				item.rCam(OnItemChanged);
			}
			item = value;
			if (item != null)
			{
				item.uCa3(OnItemChanged);
			}
			else
			{
				Editor.SMn0(this);
			}
		}

		private string GetLabelText()
		{
			return Oy1n().Name;
		}

		private void OnItemChanged(object sender, EventArgs e)
		{
			Update();
		}

		/// <summary>
		/// Redraws the label at once, or, while the client is inside a history change, queues it
		/// for the editor to update when the change ends (wy1U takes it off that queue).
		/// </summary>
		public void Update()
		{
			if (!iyiY())
			{
				Invalidate();
			}
			else
			{
				Editor.QMnT(this);
			}
		}

		public override void Render(Ix7j.jx7C a)
		{
			gxqi.Qxqy bounds = GetDeviceRect(a);
			gxqi.Qxqy neighbourBounds = GetOwner().zy3X().GetDeviceRect(a);
			// Example: bounds starting at 100 with width 80 end at 180. If the neighbour's left
			// edge is at 150, the width shrinks by 30 to 50, so the label ends at 150.
			if (bounds.Right >= neighbourBounds.Left)
			{
				bounds = bounds.mWMo(new global::Quaratia.SizeD(bounds.Width - (bounds.Right - neighbourBounds.Left), bounds.Height));
			}
			nxAg.NxAU ribbonTextColor;
			// Colour priority: hovered while DCSr holds, then the item matching Editor.mMz1,
			// otherwise the default text colour.
			if (IsHovered() && DCSr())
			{
				ribbonTextColor = norratra.HtN.avcn().QvET();
			}
			else if (Oy1n() == Editor.mMz1())
			{
				ribbonTextColor = norratra.HtN.avcn().evEr();
			}
			else
			{
				ribbonTextColor = norratra.HtN.avcn().DefaultTextColor;
			}
			// The context is disposed in finally, so it ends even if drawing throws.
			IDisposable ret = Editor.EnterContext(a, false);
			try
			{
				a.fCxL(GetLabelText(), Font, ribbonTextColor.Pm7S(), bounds, new bxAt.VxAv(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.EllipsisCharacter, AxStringFormatFlags.None));
			}
			finally
			{
				ret?.Dispose();
			}
		}

		private double ScaledPadding()
		{
			// Example: at a BMAA value of 2.0 this gives 4.0.
			return 8.0 * (1.0 / Editor.BMAA());
		}

		public override bool xCUT(global::Geometry.Vector2D a)
		{
			// When DCSr is false, returns false without acting. Otherwise it hands the item to
			// Editor.eM6m and reports the click as handled.
			if (!DCSr())
			{
				return false;
			}
			Editor.eM6m(Oy1n(), null);
			return true;
		}

		public void DCDF()
		{
			Update();
		}

		internal static bool zVo()
		{
			return DVk == null;
		}

		internal static dKp lVT()
		{
			return DVk;
		}
	}
}
