/*
 * Popup for picking the start and end arrow styles of a link, kept in Value as a
 * LinkStyles.ArrowPair. arrowStyleToRadioButton maps each style to a container whose child 0 picks
 * the start and child 2 the end. A radio change rewrites one half of the pair, a mouse-up sets
 * both halves to one style, and ApplyDynamicPanelState pushes an outside pair into the buttons.
 */
namespace Jfw
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.Platform;
    using Quaratia.Platform.WindowlessControls;
    using AQJ;

    public class RPRadioGroup : QuaratiaTextBox
    {
        private readonly global::TwoWayCollections.TwoWayDictionary<ArrowStyle, XOFN.YOFg> arrowStyleToRadioButton;

        private readonly List<ArrowStyle> styles;

        // As in build C's twin (JHh.XHc), no recovered code builds the arrow buttons or fills
        // these two collections, so the group starts empty.
        public RPRadioGroup(Quaratia.Constants.PName name) : base(name)
        {
            dLvA.DLvO.MTTr();
            arrowStyleToRadioButton = new global::TwoWayCollections.TwoWayDictionary<ArrowStyle, XOFN.YOFg>();
            styles = new List<ArrowStyle>();
        }

        /// <summary>
        /// Throws InvalidCastException if Value holds anything other than an ArrowPair.
        /// </summary>
        private LinkStyles.ArrowPair arrowPair => (LinkStyles.ArrowPair)Value;

        private void setarrowPair(LinkStyles.ArrowPair value)
        {
            Value = value;
        }

        private void RPRadioGroup_ThisRadioButtonChanged(object sender, EventArgs e)
        {
            var radioButton = (oOIL.zOIq)sender;
            var container = radioButton.vO9I();

            var arrowStyle = arrowStyleToRadioButton.GetKeyFromValue(container);
            var index = container.vOFK(radioButton);

            // Unchecks the same-index button in every other container, so the start and end
            // columns each keep one checked style.
            foreach (var other in arrowStyleToRadioButton.Where(styleToControl => styleToControl.Key != arrowStyle).Select(styleToControl => styleToControl.Value))
            {
                ((oOIL.zOIq)other.mOFa(index)).pO1g(false);
            }

            LinkStyles.ArrowPair value;
            // Index 0 replaces the start and keeps the end, and any other index replaces the end;
            // with pair (A, B), a change at index 0 in style C's container gives (C, B).
            if (index == 0)
            {
                value = new LinkStyles.ArrowPair(arrowStyle, arrowPair.End);
            }
            else
            {
                value = new LinkStyles.ArrowPair(arrowPair.Start, arrowStyle);
            }

            setarrowPair(value);

            // With background set, the pair is still stored but Indeterminate and ValueChanged are
            // left to the calling scope.
            if (!background)
            {
                Indeterminate = false;

                eventHandlerList.Raise(this, EventArgs.Empty);
            }
        }

        private static void set_HasChecked(object sender, object value)
        {
            ((oOIL.zOIq)sender).NO1x(true);
        }

        private void base_MouseUp(object sender, b14t.c14w e)
        {
            // QVS4 receives a setter for background and its current value, and the NO1x calls
            // below run inside that scope.
            using (YVS5.dVSP.QVS4(value => background = value, background))
            {
                var container = ((oOIL.zOIq)sender).vO9I();
                ((oOIL.zOIq)container.mOFa(0)).NO1x(true);
                ((oOIL.zOIq)container.mOFa(2)).NO1x(true);

                var arrowStyle = arrowStyleToRadioButton.GetKeyFromValue(container);

                // A click in style X's container gives (X, X), and ValueChanged is raised once
                // afterwards.
                setarrowPair(new LinkStyles.ArrowPair(arrowStyle, arrowStyle));
            }

            Indeterminate = false;

            eventHandlerList.Raise(this, EventArgs.Empty);
        }

        private static CustomDrawType getCustomDrawType(ArrowStyle arrowStyle, bool pressed = false)
        {
            switch (arrowStyle)
            {
                case ArrowStyle.Indeterminate:
                // Other styles come from HUG4, or from iUG8 when pressed.
                case ArrowStyle.None: return CustomDrawType.NoArrow;
                default:
                    if (!pressed)
                    {
                        return gUig.yUir.HUG4[arrowStyle];
                    }

                    return gUig.yUir.iUG8[arrowStyle];
            }
        }

        public override void ApplyDynamicPanelState(tA1v.lA1f dynamicPanelState)
        {
            using (YVS5.dVSP.QVS4(value => background = value, background))
            {
                Indeterminate = dynamicPanelState.Indeterminate;

                // The cast throws unless the state is a DataProperty<ArrowPair>.
                var xpArrowPair = ((Quaratia.DataModel.Properties.DataProperty<LinkStyles.ArrowPair>)dynamicPanelState).Value;
                ((oOIL.zOIq)arrowStyleToRadioButton[xpArrowPair.Start].mOFa(0)).NO1x(true);
                ((oOIL.zOIq)arrowStyleToRadioButton[xpArrowPair.End].mOFa(2)).NO1x(true);

                eventHandlerList.Raise(this, EventArgs.Empty);
            }
        }

        public override object GetValue()
        {
            return Value;
        }
    }
}
