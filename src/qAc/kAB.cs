/*
 * Builds a toolbar item from one command. A button showing the command's text sits inside a layout
 * host, and the host's handler draws a rounded background. A left mouse-down on the button fires
 * the command. The command's change event keeps the item's active state in step with the command.
 */
using C20;
using eAF;
using GnV;
using Ix7j;
using norratra;
using SxQx = global::Quaratia.RectD;
using rxAc;
using rvy;
using System;
using System.Linq;

namespace qAc
{
    public class kAB : eAF.LabeledToolbarItem
    {
        private readonly jxTc.fxTB command;

        [System.Runtime.CompilerServices.SpecialName]
        private jxTc.fxTB Command()
        {
            return command;
        }

        private readonly Eff.wfO button;

        [System.Runtime.CompilerServices.SpecialName]
        private Eff.wfO Button()
        {
            return button;
        }

        private readonly Tto.JnPProvider layout;

        /// <summary>
        /// The button shows the command's text inside a host that paints the rounded background; a
        /// click on the button fires the command, and the item follows the command's enabled state
        /// (build B: jKL.RoundedCommandButton).
        /// </summary>
        public kAB(jxTc.fxTB command) : base(command.Name, command.qWdg(), false, false)
        {
            VxDz.txDm.oWct5B();
            this.command = command;
            this.button = new Eff.wfO(command.qWdg(), Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.MainToolbar);
            this.button.osDP(new EventHandler<a2t>(OnMouseDown));
            this.layout = new Tto.JnPProvider();
            // OnPaintBackground takes the same pvb argument as OnPaint and draws through it, so
            // the background comes from the host that wraps the button.
            this.layout.KeyPress += new EventHandler<pvb>(OnPaintBackground);
            this.layout.Content = this.button;
            Content = this.layout;
            command.oWdD(new EventHandler(OnCommandChanged));
            // Sets the starting state; later changes arrive through OnCommandChanged.
            SetActive(command.gWdE());
        }

        [System.Runtime.CompilerServices.SpecialName]
        private Tto.JnPProvider Layout()
        {
            return layout;
        }

        private void OnInvalidated(object a, EventArgs b)
        {
            Invalidate();
        }
        private void OnMouseDown(object a, a2t b)
        {
            // Any other mouse button is ignored.
            if (G2e.a2K.Left(b.lvgI()))
            {
                Command().Fire();
            }
        }

        private void OnPaintBackground(object a, pvb b)
        {
            Ix7j.jx7C context = b.uvkq();
            PathData rect = new PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            // The shape has a fixed size of 127 by 32 from the origin and does not follow the
            // control's size; it uses the button's corner radius on all four corners.
            rect.AddRoundedRectangle(new gxqi.Qxqy(global::Geometry.Vector2D.Zero, (127d, 32d)), Button().CornerRadius, Quaratia.Platform.Position.All);
            // Colour choice: LvGH when the item is not effectively active, otherwise gvGV when the
            // layout's RsoB is true, else avG7.
            context.gCy3((!IsEffectivelyActive() ? norratra.HtN.avcn().LvGH() : (Layout().RsoB() ? norratra.HtN.avcn().gvGV() : norratra.HtN.avcn().avG7())).Pm7S(), rect);
        }

        private void OnCommandChanged(object a, EventArgs b)
        {
            SetActive(Command().gWdE());
        }
    }
}
