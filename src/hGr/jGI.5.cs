/*
 * Decides whether widget property b should count as set for node a, checking b first, then a's own
 * content, then a's children from rs7e, recursively. ItAe wraps jtAY and the blocked field in a
 * disposable built by Guard.
 */
using System;
using Quaratia.Platform.Controls;

namespace hGr
{
    public partial class jGI
        : global::MelsaVan.Models.Grid.GridTrackSizeList, ix7i.yx7y, Vp0.Gpt
    {
        private bool jtA5(GnV.JnP a, WidgetSpecificProps b, mG9.HGE c)
        {
            // Each of these six properties returns true for any node, with no further checks.
            if (b == WidgetSpecificProps.InputType
                || b == WidgetSpecificProps.AssignRadio
                || b == WidgetSpecificProps.Hint
                || b == WidgetSpecificProps.Propagate
                || b == WidgetSpecificProps.IsolateRadioButtons
                || b == WidgetSpecificProps.IsolateSelectionButtons)
            {
                return true;
            }

            if (b == WidgetSpecificProps.ShapeReferencePage)
            {
                // This branch and the AssignSubmit branch cast the control at index 1, so a
                // control of a different type there makes the cast throw.
                return !global::MelsaVan.StringExtensions.IsEmpty(((V0H.TextLabel)a.GetControl(1)).Text);
            }

            if (b == WidgetSpecificProps.AssignSubmit)
            {
                return ((Eff.wfO)a.GetControl(1)).Text != hVv.VV2.DT1g(wxDc.FxDB.bJku(87738));
            }

            if (b == WidgetSpecificProps.Selected)
            {
                // For Selected, Disable and Tooltip, a match in c's list returns true. A miss does
                // not return false; it falls through to the content checks below.
                if (c.EtLt().Contains(wxDc.FxDB.bJku(16738)) || c.EtLt().Contains(wxDc.FxDB.bJku(16672)))
                {
                    return true;
                }
            }
            else if (b == WidgetSpecificProps.Disable)
            {
                if (c.EtLt().Contains(wxDc.FxDB.bJku(16738))
                    || c.EtLt().Contains(wxDc.FxDB.bJku(16672))
                    || c.EtLt().Contains(wxDc.FxDB.bJku(16166))
                    || c.EtLt().Contains(wxDc.FxDB.bJku(16798))
                    || c.EtLt().Contains(wxDc.FxDB.bJku(16612))
                    || c.EtLt().Contains(wxDc.FxDB.bJku(16554)))
                {
                    return true;
                }
            }
            else if (b == WidgetSpecificProps.Tooltip)
            {
                if (c.EtLt().Contains(wxDc.FxDB.bJku(16288)))
                {
                    return true;
                }
            }

            // A node returns true if it has non-empty text, is selected, has non-empty text with a
            // nonzero sskJ, or is a YGy.wGb.
            P0y.H0b textElement = a as P0y.H0b;
            if (textElement != null && !global::MelsaVan.StringExtensions.IsEmpty(textElement.Text))
            {
                return true;
            }

            Htz.utm selectableElement = a as Htz.utm;
            if (selectableElement != null && selectableElement.Selected)
            {
                return true;
            }

            Qf6.QfZ valueElement = a as Qf6.QfZ;
            if (valueElement != null && !global::MelsaVan.StringExtensions.IsEmpty(valueElement.Text) && valueElement.sskJ() != 0)
            {
                return true;
            }

            if (a is YGy.wGb)
            {
                return true;
            }

            // Depth-first search over the children with the same b and c. The first match stops
            // the search, and a leaf with no match returns false.
            foreach (GnV.JnP child in a.rs7e())
            {
                if (jtA5(child, b, c))
                {
                    return true;
                }
            }

            return false;
        }

        private IDisposable ItAe()
        {
            // Pairs jtAY with the current blocked value; Guard defines what disposing the result
            // does.
            return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(jtAY), this.blocked);
        }
    }
}
