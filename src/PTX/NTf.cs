/*
 * Builds a style-state editor panel: a combo box of style states above a property panel. Combo
 * entries for states that the target objects' capabilities lack are passed to DY9J with false. The
 * constructor lays out the controls and picks the target objects, which in menu or tree mode are
 * related menu or tree objects. It then registers property names, gives each state an entry in
 * G7wH, and selects the requested state or the one the combo shows. Changing the combo maps the
 * shown text back to a state for B7wm, while hFEu decides which property rows show for the current
 * state and style mode.
 */
namespace PTX
{
    using FTd;
    using System;
    using LOj;
    using u7n;
    using kWb;
    using fraD;
    using DfF;
    using CwZ;
    using Qw3;
    using System.Collections.Generic;
    using GridSizing;
    using Quaratia.Constants;
    using lEp;
    using CRj;
    using Quaratia.Platform;
    using f5i;
    using FRF;
    using hEV.TEK;
    using Quaratia.DocumentModel.Objects;
    using Err8;
    using Jrkg;
    using NrVy;
    using s2d;
    using sQP;
    using zli;
    using IxStyleState = Quaratia.Platform.ObjectPersistanceContext.IxStyleState;

    public class NTf : pT3
    {
        /// <summary>
        /// Option checkbox that starts from c7wd(); each toggle forwards its Selected value to
        /// f7wk.
        /// </summary>
        public XOw g7wt;

        /// <summary>
        /// Lists the values of m7wa; OnStateSelected and the constructor turn the shown value back
        /// into a state with GetKeyFromValue.
        /// </summary>
        OwB stateComboBox;

        private NTf(HQ4 a, IxStyleState b, IEnumerable<sR1> c = null) : base(a, c)
        {
            // BuildLayout creates stateComboBox, which the state selection below reads, so it has
            // to run first.
            BuildLayout();
            InitializeTargets();
            x7wv();
            // Gives each state key in m7wa its own entry from TnY2<rrra>().
            foreach (var state in m7wa.Keys)
            {
                G7wH[state] = Gryj.sryw.TnY2<rrra>();
            }
            // For the Normal state the combo's current value decides the state; any other state is
            // first shown in the combo by localized name and then applied directly.
            if (StyleStateExtensions.Normal(b))
            {
                base.B7wm(m7wa.GetKeyFromValue(stateComboBox.MYmn()));
                return;
            }
            stateComboBox.MYmc(StyleStateExtensions.LocalizedName(b));
            base.B7wm(b);
        }

        void BuildLayout()
        {
            X7wI();
            eYjO(10d);
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            // Two rows: 30 fixed for the state combo, the rest for the property panel, matching
            // the two controls passed to LYU6.
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(30d, double.MinValue), GridSizing.GridSize.Star });
            OwB comboBox = new OwB(double.MinValue, true, LayoutAlignment.Near);
            comboBox.fY9P(m7wa.Values);
            stateComboBox = comboBox;
            // Adds one kwG per entry of m7wa, so the count matches the values given to fY9P.
            for (int i = 0; i < m7wa.Count; i++)
            {
                stateComboBox.hY96(new kwG());
            }
            stateComboBox.uYm3(OnStateSelected);
            // Each state that the capabilities of the y7wi() objects lack has its combo entry
            // passed to DY9J with false; Normal is never passed here.
            var capabilities = LogicExtensions.Capabilities(y7wi());
            if (!lrkS.MouseOver(capabilities))
            {
                stateComboBox.DY9J(m7wa[IxStyleState.MouseOver], false);
            }
            if (!lrkS.MouseDown(capabilities))
            {
                stateComboBox.DY9J(m7wa[IxStyleState.MouseDown], false);
            }
            if (!lrkS.Selected(capabilities))
            {
                stateComboBox.DY9J(m7wa[IxStyleState.Selected], false);
            }
            if (!lrkS.Disabled(capabilities))
            {
                stateComboBox.DY9J(m7wa[IxStyleState.Disabled], false);
            }
            if (!lrkS.Hint(capabilities))
            {
                stateComboBox.DY9J(m7wa[IxStyleState.Hint], false);
            }
            if (!lrkS.Focused(capabilities))
            {
                stateComboBox.DY9J(m7wa[IxStyleState.Focused], false);
            }
            if (!lrkS.Error(capabilities))
            {
                stateComboBox.DY9J(m7wa[IxStyleState.Error], false);
            }
            xEM header = new xEM(n7wK.pFVH().gnOp(), ControlSize.Regular, true);
            // Passes five per item of I7wJ(), so 8 items give 40, the same scaling XTi uses for
            // its match count.
            header.B7pj(FHt.jHD.Count(I7wJ()) * 5);
            Q7wl(header);
            j7wE(Y7wu());
            // Applies the visibility rules of hFEu once during layout.
            hFEu();
            XOw checkBox = new XOw("", ControlSize.Regular, true, false, false, true);
            checkBox.Text = nf1.i2JE(xraI.qESJ(133146));
            checkBox.Selected = c7wd();
            checkBox.PYL2(new prKz(15d, 5d, 0d, 0d));
            g7wt = checkBox;
            g7wt.eqvX(OnOptionToggled);
            uWV panel = new uWV(xraI.qESJ(133164), true, false, (o23)null);
            panel.Content = Y7wu();
            panel.iYQg(BorderStyle.None);
            panel.UY3z(true);
            panel.PYL2(new prKz(10d, 0d, 0d, 0d));
            LYU6(new kwG[] { stateComboBox, panel });
        }

        /// <summary>
        /// Registers each name in Gryj.sryw.SnYp with the property panel through I7Di and attaches
        /// g7wc to the result through HOMJ.
        /// </summary>
        protected void x7wv()
        {
            foreach (var name in Gryj.sryw.SnYp)
            {
                Y7wu().I7Di(name, false, -1d).HOMJ(g7wc);
            }
        }

        void OnStateSelected(object a, EventArgs b)
        {
            base.B7wm(m7wa.GetKeyFromValue(stateComboBox.MYmn()));
        }

        /// <summary>
        /// Runs OYUP and w7wY, then hands OFEC, which calls I7wq, to Style.TnnT.
        /// </summary>
        public void H7wB(object a, F5X b)
        {
            OYUP();
            w7wY();
            Style.TnnT(OFEC);
        }

        /// <summary>
        /// Per property row: border and shadow rows hide in the Hint state, padding and rotation
        /// rows always hide, corner radius shows only in Image or Shape mode, and every other row
        /// follows yYLP().
        /// </summary>
        public override void hFEu()
        {
            foreach (Waa a in base.Y7wu().E7pQ)
            {
                PName name = a.iOMq();
                switch (name)
                {
                    case PName.BorderColor:
                    case PName.BorderThickness:
                    case PName.OuterShadow:
                    case PName.InnerShadow:
                        a.Visible = (e7w9() != IxStyleState.Hint);
                        break;
                    case PName.Padding:
                    case PName.PaddingLeft:
                    case PName.PaddingTop:
                    case PName.PaddingRight:
                    case PName.PaddingBottom:
                    case PName.Rotation:
                    case PName.TextRotation:
                        a.Visible = false;
                        break;
                    case PName.CornerRadius:
                        Waa waa = a;
                        bool visible;
                        if (y7w6() != pT3.StyleMode.Image)
                        {
                            visible = y7w6() == pT3.StyleMode.Shape;
                        }
                        else
                        {
                            visible = true;
                        }
                        waa.Visible = visible;
                        break;
                    default:
                        a.Visible = a.yYLP();
                        break;
                }
                // In the Hint state a second filter applies: a row left visible stays so only if
                // its name is in TnYv. For example, a CornerRadius row in Shape mode is hidden in
                // Hint unless TnYv lists CornerRadius.
                if (e7w9() != IxStyleState.Hint)
                {
                    continue;
                }
                if (a.Visible && !Gryj.sryw.TnYv.Contains(a.iOMq()))
                {
                    a.Visible = false;
                }
            }
        }

        protected override void OFEC(object a, R7b<PName> b)
        {
            I7wq();
        }

        protected override void TFEp(object a, EventArgs b)
        {
            K7we();
        }

        void OnOptionToggled(object a, EventArgs b)
        {
            f7wk(g7wt.Selected);
        }

        /// <summary>
        /// True for Menu and Tree modes only.
        /// </summary>
        bool IsMenuOrTree()
        {
            if (y7w6() != pT3.StyleMode.Menu)
            {
                return y7w6() == pT3.StyleMode.Tree;
            }
            return true;
        }

        /// <summary>
        /// Menu and Tree modes target related objects from GetMenuOrTreeTargets; other modes target
        /// y7wi() itself.
        /// </summary>
        void InitializeTargets()
        {
            if (IsMenuOrTree())
            {
                o7w5(GetMenuOrTreeTargets());
                return;
            }
            o7w5(y7wi());
        }

        /// <summary>
        /// Any mode other than Menu takes the tree path; when called from InitializeTargets that
        /// happens only in Tree mode.
        /// </summary>
        IEnumerable<sR1> GetMenuOrTreeTargets()
        {
            if (y7w6() != pT3.StyleMode.Menu)
            {
                return TreeNodeObject.GetParentDescendants(y7wi());
            }
            return MenuObject.GetSiblingsAndDescendants(y7wi());
        }
    }
}
