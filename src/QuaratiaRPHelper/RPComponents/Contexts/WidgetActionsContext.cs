/*
 * Defines small icon buttons. Delete and Trash buttons take their tooltip from a resource lookup.
 * A function button has a margin that follows Compact. A browse button has a fixed size and uses
 * the Browse custom draw type.
 */
namespace QuaratiaRPHelper.RPComponents.Contexts
{
    public sealed class DeleteButton : sWC.MWO
    {
        /// <summary>
        /// Setting ShowToolTip to false clears the tooltip. Setting it to true changes nothing, so
        /// a cleared tooltip never comes back.
        /// </summary>
        public bool ShowToolTip
        {
            set
            {
                if (!value)
                {
                    ToolTip = "";
                }
            }
        }

        public DeleteButton()
        {
            Lraj.eraw.uYtZJ6();
            Image = t7O.c77.delete;
            uYkm(false);
            ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(112656));
        }
    }

    public sealed class TrashButton : sWC.MWO
    {
        public bool ShowToolTip
        {
            // Works the same way as DeleteButton.ShowToolTip: only false has an effect.
            set
            {
                if (!value)
                {
                    ToolTip = "";
                }
            }
        }

        public TrashButton()
        {
            Lraj.eraw.uYtZJ6();
            Image = t7O.c77.trash;
            uYkm(false);
            ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37436));
        }
    }

    public class FunctionButton : sWC.MWO
    {
        public bool Compact
        {
            // Only the first margin value changes: 6 when not compact and -3 when compact, a
            // 9-unit shift. The other three values stay 0.
            set
            {
                NrVy.prKz margin;
                if (!value)
                {
                    margin = new NrVy.prKz(6d, 0d, 0d, 0d);
                }
                else
                {
                    margin = new NrVy.prKz(-3d, 0d, 0d, 0d);
                }
                PYL2(margin);
            }
        }

        public FunctionButton()
        {
            Lraj.eraw.uYtZJ6();
            Image = t7O.c77.fx_button;
            bYLx(true);
            uYkm(false);
            BYkK(true);
        }
    }

    public class ActionButton : sWC.MWO
    {
    }

    public class BrowseButton : sWC.MWO
    {
        public BrowseButton()
        {
            Lraj.eraw.uYtZJ6();
            Width = 20d;
            Height = 14d;
            // LYL7 receives the same 20 by 14 size that was just assigned to Width and Height.
            LYL7(new xrnm.wrnp(Width, Height));
            OYdK(Quaratia.Platform.WindowlessControls.CustomDrawType.Browse);
            uYkm(false);
        }
    }
}
