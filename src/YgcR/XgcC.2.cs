/*
 * Builds and wires the property-editing controls for a grid of widget button groups, and applies
 * property changes to the diagram editor. mgVc registers a group, builds one control per widget
 * property through AgVU, and adds a titled header label with a toggle button. The group's two
 * events both refresh the group's dimming state through zgVy. Property edits reach the editor
 * through the kgVi, dgVE, vgV9 and egVj wrappers, which all check kgyd first. XgVG applies a
 * change and keeps the host's scroll position unchanged.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Controls;

namespace YgcR
{
    public partial class XgcC : WUWq.GridDefinition, RAki.OAkb, iVn9.sVns
    {
        /// <summary>
        /// Subscribers are held in Xg1x rather than in a compiler-generated delegate field, so
        /// adding and raising both go through that one collection.
        /// </summary>
        public event EventHandler Changed
        {
            add
            {
                Xg1x.Add(value, true);
            }
            remove
            {
                Xg1x.Remove(value);
            }
        }

        private void rgVN()
        {
            // Raises Changed inside the scope that TgyU returns, which is disposed once every
            // handler has run, even if one of them throws.
            using (TgyU())
            {
                Xg1x.Raise(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Registers a button group: records it in Tg1r, hooks both of its events, builds its
        /// property controls, then attaches a header label that carries a toggle button.
        /// </summary>
        private void mgVc(Yg1H.tg19 buttonGroup)
        {
            Tg1r.Add(buttonGroup);
            buttonGroup.Eg1p(new EventHandler(VgVV));
            buttonGroup.Eg18(new EventHandler(XgVI));

            // Each control is stored in sgUN under its property. For a property that AgVU has no
            // case for, the stored value is null.
            foreach (WidgetSpecificProps prop in buttonGroup.Props)
            {
                XOFN.YOFg control = AgVU(prop, buttonGroup.Pg1t());
                Lgy4.pOFV(control);
                buttonGroup.sgUN[prop] = control;
            }

            hOM0.wOMe dimming = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            dimming.IOM4(18d);

            string title = buttonGroup.xg1a().ToUpper();
            string suffix;
            // Titles of 12 or more characters get a different suffix from shorter ones. The title
            // itself is upper-cased before the suffix is added.
            if (buttonGroup.xg1a().Length >= 12)
            {
                suffix = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84946));
            }
            else
            {
                suffix = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84962));
            }

            mtr.Jtx label = new mtr.Jtx(title + suffix, null, false, false, -1d, false);
            label.ite(true);
            label.ytC(0d);
            // The label shares this dimming object, whose IOM4 value was set to 18 above, so later
            // changes through the group's vg10 apply to the header.
            label.Xtt(dimming);
            label.gtu(true);

            oOIL.zOIq toggleButton = new oOIL.zOIq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(34626)), ControlSize.Micro, true, true, ControlContext.Panel);
            toggleButton.Toggle = true;

            // The toggle button is attached to the label and also passed to the group together
            // with the label, so the group holds both.
            label.atG(toggleButton);
            buttonGroup.Ag1j(label, toggleButton);
        }

        /// <summary>
        /// Handles the first group event: it refreshes the group's dimming, then passes the same
        /// dimming object to the component returned by ggys.
        /// </summary>
        private void VgVV(object a, EventArgs b)
        {
            Yg1H.tg19 buttonGroup = (Yg1H.tg19)a;
            zgVy(buttonGroup);
            ggys().LUzM(buttonGroup.vg10());
        }

        /// <summary>
        /// Handles the second group event: it only refreshes the dimming. Unlike VgVV, it does not
        /// notify ggys.
        /// </summary>
        private void XgVI(object a, EventArgs b)
        {
            Yg1H.tg19 buttonGroup = (Yg1H.tg19)a;
            zgVy(buttonGroup);
        }

        private void zgVy(Yg1H.tg19 buttonGroup)
        {
            // Gets the group's current dimming object and calls jLpp on it before zgyy works on
            // it. zgyy receives it by ref, so it may replace the reference.
            hOM0.wOMe dimming = buttonGroup.vg10();
            dimming.jLpp();
            zgyy(buttonGroup, ref dimming);
        }

        private void egV1(object a, EventArgs b)
        {
        }

        /// <summary>
        /// Maps each widget property to a control built for the group's value collection. Most
        /// properties get a plain button from YgVt, while the rest use dedicated builders. Any
        /// property without a case returns null.
        /// </summary>
        private XOFN.YOFg AgVU(WidgetSpecificProps prop, ICollection<string> values)
        {
            switch (prop)
            {
                case WidgetSpecificProps.Disable:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84988)));
                case WidgetSpecificProps.Selected:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85008)));
                case WidgetSpecificProps.ErrorStyle:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(12198)));
                case WidgetSpecificProps.PreserveCorners:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56920)));
                case WidgetSpecificProps.FitToImage:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56892)));
                case WidgetSpecificProps.FitToContent:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(61872)));
                // Uses the same label key as FitToContent, so both properties show the same
                // caption.
                case WidgetSpecificProps.FitToHtmlContent:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(61872)));
                case WidgetSpecificProps.Propagate:
                    {
                        string label;
                        // The label depends on the first matching key, checked in order. If the
                        // collection holds several keys, only the first match counts. If it holds
                        // none, the last label is used.
                        if (values.Contains(lLQ0.ELQe.ULf1(15480)))
                        {
                            label = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85028));
                        }
                        else if (values.Contains(lLQ0.ELQe.ULf1(15540)))
                        {
                            label = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85146));
                        }
                        else if (values.Contains(lLQ0.ELQe.ULf1(17240)))
                        {
                            label = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85248));
                        }
                        else
                        {
                            label = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85350));
                        }

                        return YgVt(values, prop, label);
                    }
                case WidgetSpecificProps.IsPercentWidth:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(61904)));
                case WidgetSpecificProps.Readonly:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85404)));
                case WidgetSpecificProps.ShowTreeNodeIcon:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85426)));
                case WidgetSpecificProps.IsolateRadioButtons:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85470)));
                case WidgetSpecificProps.IsolateSelectionButtons:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85514)));
                case WidgetSpecificProps.AutoFitWidth:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85566)));
                case WidgetSpecificProps.AutoFitHeight:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85598)));
                case WidgetSpecificProps.SelectionGroup:
                    return ygVm(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85632)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85666)));
                case WidgetSpecificProps.AssignRadio:
                    return ygVm(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85690)), null);
                case WidgetSpecificProps.InputType:
                    return ygVm(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85732)), null);
                case WidgetSpecificProps.Tooltip:
                    return Ugyr(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85756)), false, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85774)));
                case WidgetSpecificProps.MaxLength:
                    return Ugyr(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85784)), true, null);
                case WidgetSpecificProps.Hint:
                    return xgyx(values, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85808)));
                case WidgetSpecificProps.PinToBrowser:
                    return dgI5(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(61956)));
                case WidgetSpecificProps.ImportImage:
                    return BgVv(values, prop);
                case WidgetSpecificProps.ExpandCollapse:
                    return xgIE(values);
                case WidgetSpecificProps.TreeNodeIcon:
                    return ygIt(values);
                case WidgetSpecificProps.TreeNodeGrid:
                    return qgIm(values);
                case WidgetSpecificProps.AssignSubmit:
                    return ogI2(values, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85820)));
                case WidgetSpecificProps.ListItems:
                    return EgVP(values, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85850)));
                case WidgetSpecificProps.ShapeReferencePage:
                    return HgVz(values, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85874)));
                case WidgetSpecificProps.AutoUpdate:
                    return YgVt(values, prop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(85906)));
                case WidgetSpecificProps.SvgToShapes:
                    return jgVW(values);
                case WidgetSpecificProps.SliceCrop:
                    return lgVn(values);
                case WidgetSpecificProps.SelectShape:
                    return bgV8(values);
                case WidgetSpecificProps.Flip:
                    return GgVZ(values);
                case WidgetSpecificProps.VectorOps:
                    return sgVK(values);
                case WidgetSpecificProps.CellGrid:
                    return ogII(values);
                case WidgetSpecificProps.HasIxStyle:
                    return lgIV(values);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The value collection chooses the source set to filter. It is rgyp when the collection
        /// holds the same key that the Propagate case checks first, and Widgets otherwise.
        /// </summary>
        private IEnumerable<eI6b.FI6j> egVO(ICollection<string> items)
        {
            if (!items.Contains(lLQ0.ELQe.ULf1(17240)))
            {
                return eIpl.DiagramObjectExtensions.SelectionFilter(Widgets, items);
            }

            return eIpl.DiagramObjectExtensions.SelectionFilter(rgyp, items);
        }

        /// <summary>
        /// Returns the value that func gives for every option, or initial if the options disagree
        /// or there are none. Example: results 3,3,3 give 3, results 3,4 give initial, and a single
        /// option gives its own result. Results are compared with object.Equals, so two null
        /// results count as equal. func is called once per item, and the loop stops at the first
        /// mismatch.
        /// </summary>
        public static TResult sgVM<TResult, TOption>(TResult initial, IEnumerable<TOption> options, LVaf.gVah<TOption, TResult> func)
        {
            TResult result = initial;
            bool firstTime = true;
            foreach (TOption item in options)
            {
                if (firstTime)
                {
                    result = func.Invoke(item);
                    firstTime = false;
                }
                else if (!object.Equals(result, func.Invoke(item)))
                {
                    return initial;
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the action only while kgyd returns true. Otherwise the call does nothing and
        /// nothing is reported.
        /// </summary>
        private void vgV9<TProp>(JVaR.kVa7<ICollection<string>, TProp> action, ICollection<string> items, TProp value)
        {
            if (kgyd())
            {
                action.Invoke(items, value);
            }
        }

        private void egVj(bVak.tVal<ICollection<string>> action, ICollection<string> items)
        {
            if (kgyd())
            {
                action.Invoke(items);
            }
        }

        /// <summary>
        /// Wraps a get/set pair over the items into an s1QR change and applies it through XgVG.
        /// kgyd is checked both here and inside XgVG.
        /// </summary>
        private void kgVi<TData, TItem>(IEnumerable<TItem> enumeratedItems, TData property, LVaf.gVah<TItem, TData> getProperty, JVaR.kVa7<TItem, TData> setProperty, bool resize = true) where TItem : eI6b.FI6j
        {
            if (kgyd())
            {
                XgVG(new F1Q5.s1QR<TData, TItem>(enumeratedItems, property, getProperty, setProperty), resize);
            }
        }

        private void XgVG(R1w1.D1wy change, bool resize = true)
        {
            // A change rejected by s1Ep is dropped before the editor sees it.
            if (!A1E2.e1EJ.s1Ep(change))
            {
                return;
            }

            if (!kgyd())
            {
                return;
            }

            // The scroll location is saved before the change is applied and written back
            // afterwards, so applying a change leaves the view where it was.
            global::Quaratia.Geometry.Vector2D scrollLocation = Host.ScrollLocation;
            ngVw(DiagramEditor, change, resize);
            Host.ScrollLocation = scrollLocation;
        }

        /// <summary>
        /// func runs only after kgyd passes, so the change is built only when it can be applied.
        /// resize is always true on this path.
        /// </summary>
        private void dgVE(VVam.FVat<R1w1.D1wy> func)
        {
            if (kgyd())
            {
                XgVG(func.Invoke(), true);
            }
        }

        /// <summary>
        /// Takes plain objects and casts them. If the editor or the change has the wrong type, the
        /// cast throws InvalidCastException.
        /// </summary>
        private static void ngVw(object editor, object change, bool resize = true)
        {
            ((Lc1K.Mc1u)editor).ycM1((R1w1.D1wy)change, resize);
        }

        /// <summary>
        /// Creates a button and records its value collection in Jg1O and its property in lg1A, both
        /// keyed by the button. This lets the one shared handler DgVd, registered through uUtw,
        /// find which group and property a button belongs to.
        /// </summary>
        private XOFN.YOFg YgVt(ICollection<string> items, WidgetSpecificProps prop, string label)
        {
            HUwh.IUwm button = new HUwh.IUwm(label, mg1U, true, false, false, true);
            Jg1O[button] = items;
            lg1A[button] = prop;
            button.uUtw(new EventHandler(DgVd));
            return button;
        }
    }
}
