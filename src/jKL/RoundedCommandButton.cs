/*
 * Shows a command's text on a face button inside a host control that paints a rounded accent
 * background. A left press on the face fires the command. The button mirrors the command's echZ()
 * through VYLW, once at construction and again on each change event from the command.
 */
using System;
using System.Linq;
using Quaratia.Platform;

namespace jKL
{
	public class RoundedCommandButton : NK9.KKR
	{
		private readonly DrkD.irkI command;
		private readonly sWC.MWO face;
		private readonly sO9.UIBase hostControl;

		/// <summary>
		/// The face shows the command's text inside a host control that paints the rounded
		/// background; a press on the face fires the command, and the button follows the
		/// command's enabled state.
		/// </summary>
		public RoundedCommandButton(DrkD.irkI command) : base(command.Name, command.echU(), false, false)
		{
			Lraj.eraw.uYtZJ6();
			this.command = command;
			this.face = new sWC.MWO(command.echU(), ControlSize.Regular, false, true, ControlContext.MainToolbar);
			this.face.eYmH(new EventHandler<P57.H55>(OnMouseDown));
			this.hostControl = new sO9.UIBase();
			this.hostControl.SYhT(new EventHandler<N7s.v7P>(OnPaintBackground));
			this.hostControl.Content = this.face;
			Content = this.hostControl;
			command.qchH(new EventHandler(OnCommandChanged));
			// Syncs the state now, because OnCommandChanged only runs after the command changes.
			VYLW(command.echZ());
		}

		private void OnReset(object a, EventArgs b)
		{
		{
				WYUT(false, false);
			}
		}
		private void OnMouseDown(object a, P57.H55 b)
		{
			if (l50.i5Q.Left(b.hqFc()))
			{
		{
					Command.Fire();
				}
			}
		}
		private void OnPaintBackground(object a, N7s.v7P b)
		{
			lrbk.FrbA c = b.OqSN();
			ShapeGeometry.ShapePath d = new ShapeGeometry.ShapePath();
			// The shape is fixed at 127×32 from the origin whatever the control's size, and all
			// its corners use the face's corner radius.
			d.RoundedRectangle(new DrxM.prxs(irxv.srxh.BcjK, new xrnm.wrnp(127, 32)), Face.CornerRadius, Quaratia.Platform.Position.All);
			// If yYLP() is true the disabled color is used; otherwise the host's FYQh() picks
			// AccentButtonColor when true and AccentButtonPressedColor when false.
			c.kFQ9(((yYLP()) ? hOX.TOf.Uqam().AccentButtonDisabledColor : ((HostControl.FYQh()) ? hOX.TOf.Uqam().AccentButtonColor : hOX.TOf.Uqam().AccentButtonPressedColor)).mnQn(), d);
		}
		private void OnCommandChanged(object a, EventArgs b)
		{
		{
				VYLW(Command.echZ());
			}
		}
		private DrkD.irkI Command
		{
			get
			{
				return command;
			}
		}
		private sWC.MWO Face
		{
			get
			{
				return face;
			}
		}
		private sO9.UIBase HostControl
		{
			get
			{
				return hostControl;
			}
		}

	}

}
