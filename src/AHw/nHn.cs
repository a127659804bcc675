/*
 * A button that carries an nfA.afH binding: the constructor sets size, context, image and tooltip,
 * hands the button to the binding through qsxc, and gives it an offset 5 below the button's
 * height. Before the base handling of UCMD (only while effectively active) and of MCMt,
 * ApplyBinding passes the binding to Register when its Isx0() check holds.
 */
using System.Runtime.CompilerServices;
#pragma warning disable
namespace AHw
{
	public class nHn : Eff.wfO
	{
		private readonly nfA.afH binding;

		/// <summary>
		/// A button that shows the bound panel when clicked (registered with the host on each click).
		/// </summary>
		public nHn(ox7b.IImage image, nfA.afH binding, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Panel, string toolTip = "", bool isToggle = false)
		{
			VxDz.txDm.oWct5B();
			xsGS(isToggle);
			RsGe(true);
			// Mini buttons are shifted up by one unit; every other size uses no offset.
			esQd(size != Quaratia.Platform.ControlSize.Mini ? new global::Geometry.Vector2D(0.0, 0.0) : new global::Geometry.Vector2D(0.0, -1.0));
			WsGT(size);
			msQ7(context);
			Image = image;
			ToolTip = toolTip;
			this.binding = binding;
			A7h().qsxc(this);
			// Height is read here, after WsGT has applied the size, so the offset follows the
			// sized button.
			A7h().ssxQ(new global::Geometry.Vector2D(0.0, Height + 5.0));
		}

		protected override void UCMD(C20.a2t args)
		{
			if (IsEffectivelyActive())
			{
				ApplyBinding();
			}
			base.UCMD(args);
		}

		private void ApplyBinding()
		{
			if (A7h().Isx0())
			{
				Register(A7h());
			}
		}

		protected override void MCMt(QvZ.Sv4 args)
		{
			ApplyBinding();
			base.MCMt(args);
		}

		[SpecialName]
		public nfA.afH A7h()
		{
			return binding;
		}
	}
}
