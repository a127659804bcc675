/*
 * Groups several toolbar buttons into one labeled toolbar item whose visibility and rounded
 * corners follow the buttons' own visibility. The constructor strips each button's label and
 * active state and subscribes to its visibility event. It then shows the buttons in a centered jey
 * panel next to the item's label. When any button's visibility changes, the item is shown if at
 * least one button is visible, and the corner shapes are handed out again.
 */
using Ix7j;
using norratra;
using System;
using System.Collections.Generic;
using System.Linq;
using Wgh;
using YgM;

namespace CAo
{
    public partial class hAY : eAF.LabeledToolbarItem
    {
        private readonly List<HAk.ToolbarItem> buttons;

        [System.Runtime.CompilerServices.SpecialName]
        public List<HAk.ToolbarItem> Q8l()
        {
            return buttons;
        }

        private readonly jey buttonPanel;

        [System.Runtime.CompilerServices.SpecialName]
        private jey ButtonPanel()
        {
            return buttonPanel;
        }

        public hAY(string a, List<HAk.ToolbarItem> b) : base(a, a, false, false)
        {
            this.buttons = b;
            // Starts false and is OR-ed with each button's flag, so the group shows only if at
            // least one button is visible; an empty list leaves it hidden.
            bool visible = false;
            Q8l().ForEach((HAk.ToolbarItem button) => {
                button.SetShowLabel(false);
                button.SetIsActive(false);
                button.UpdateAppearance();
                button.VisibleFlagChanged += OnButtonVisibilityChanged;
                visible = visible | button.VisibleFlag;
            });
            Visible = visible;
            // Must run after Visible is set, since UpdateCornerVisibility returns early while the
            // item is hidden.
            UpdateCornerVisibility();
            this.buttonPanel = new jey(Q8l());
            base.Content = eAF.LabeledToolbarItem.CreateGroup(new GnV.JnP[] { new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Center)
            {
                Content = ButtonPanel()
            }, GetLabel() });
        }
        private void OnButtonVisibilityChanged(object a, EventArgs b)
        {
            Visible = Q8l().Any((HAk.ToolbarItem button) => button.VisibleFlag);
            this.UpdateCornerVisibility();
        }
        private void UpdateCornerVisibility()
        {
            if (!VisibleFlag)
            {
                return;
            }
            // Only visible buttons take part: with three visible, last is 2, so button 0 gets
            // BottomLeft, button 2 gets TopRight and button 1 gets None; a lone visible button
            // gets All.
            HAk.ToolbarItem[] visibleButtons = Q8l().Where((HAk.ToolbarItem button) => button.VisibleFlag).ToArray();
            int last = visibleButtons.Length - 1;
            if (last == 0)
            {
                visibleButtons[0].CornerVisibility = Quaratia.Platform.Position.All;
                return;
            }
            visibleButtons[0].CornerVisibility = Quaratia.Platform.Position.BottomLeft;
            visibleButtons[last].CornerVisibility = Quaratia.Platform.Position.TopRight;
            for (int i = 1; i < last; i++)
            {
                visibleButtons[i].CornerVisibility = Quaratia.Platform.Position.None;
            }
        }
        public override IEnumerable<uAE.NAh> GetExtraControls()
        {
            // Joins every button's extra controls in list order.
            return Q8l().SelectMany((HAk.ToolbarItem button) => button.GetExtraControls());
        }

        private partial class jey : VnM.jni
        {
            /// <summary>
            /// Lays the buttons out side by side with no gap, and repaints when the mouse moves
            /// over any of them.
            /// </summary>
            public jey(List<HAk.ToolbarItem> buttons) : base(false, 0d, true, buttons)
            {
                // The wiring happens once, here, for the buttons passed to the constructor.
                buttons.ForEach(Eybj);
            }

            public override void OnPaint(rvy.pvb a)
            {
                base.OnPaint(a);
                GnV.JnP[] visibleItems = rs7e().Where((GnV.JnP c) => c.VisibleFlag).ToArray();
                // Drawn after the base paint, using only the visible children and the panel's
                // active state.
                norratra.HtN.zveG(a.uvkq(), ClientRectangle, visibleItems, IsEffectivelyActive());
            }

            private void Eybj(HAk.ToolbarItem button)
            {
                button.vsdj(this.QybA);
            }

            private void QybA(object a, EventArgs b)
            {
                Invalidate();
            }
        }
    }
}
