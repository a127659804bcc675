/*
 * Supports a property panel for the selected widgets: it outdents tree nodes, builds pin, hint and
 * text-field rows, summarises pin and inline-frame settings, rebuilds the panel's sections and
 * handles editor selection changes. Row builders store the widget ids in sj8k and the edited
 * property in gj8A, keyed by a control in the row. The click and change handlers later use the
 * same control as the key to read those values back. Changes go back to the document either as
 * edits submitted to the editor or through calls on LQ5.rQF.
 */
using System;
using System.Collections.Generic;

namespace fAG
{
    public partial class eAq : GridDefinitions.GridDefinition, RrbM.drbs, No7.co5
    {
        private void OnOutdentClick(object sender, EventArgs e)
        {
            // The ids are looked up in sj8k under the control that xYQN returns for the clicked
            // MWO, so that control must have been registered when the row was built.
            IEnumerable<Quaratia.DocumentModel.Objects.TreeNodeObject> nodes = Aj0V(sj8k[((sWC.MWO)sender).xYQN()]);
            JjC2(DiagramEditor, nodes);
        }

        /// <summary>
        /// The nodes are first copied into a list so that CanOutdent can index them; if CanOutdent
        /// refuses, nothing is submitted.
        /// </summary>
        public static void JjC2(object editor, IEnumerable<Quaratia.DocumentModel.Objects.TreeNodeObject> nodes)
        {
            List<Quaratia.DocumentModel.Objects.TreeNodeObject> nodeList = FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.TreeNodeObject>(nodes);
            if (CanOutdent(nodeList))
            {
                ajCY(editor, nodeList, Quaratia.DocumentModel.Objects.TreeNodeObjectEditType.Outdent);
                return;
            }
        }

        /// <summary>
        /// Only the first node's parent is checked: a node whose parent is the tree root is already
        /// at top level and cannot be outdented. When F2en rejects the list, the result is false.
        /// </summary>
        private static bool CanOutdent(IList<Quaratia.DocumentModel.Objects.TreeNodeObject> nodes)
        {
            if (FHt.jHD.F2en<Quaratia.DocumentModel.Objects.TreeNodeObject>(nodes))
                return nodes[0].ParentNode.IsTreeRoot == false;
            else
                return false;
        }

        public static void wjCq(object editor, object item, Quaratia.DocumentModel.Objects.TreeNodeObjectEditType editType)
        {
            // The item is cast to FRF.sR1, so any other type throws InvalidCastException before an
            // edit is made.
            ajCY(editor, new[] { (FRF.sR1)item }, editType);
        }

        /// <summary>
        /// The editor is cast to sQP.HQ4, and the items are wrapped in one TreeNodeObjectEdit of
        /// the given type that SGpA submits with true.
        /// </summary>
        public static void ajCY(object editor, IEnumerable<FRF.sR1> items, Quaratia.DocumentModel.Objects.TreeNodeObjectEditType editType)
        {
            ((sQP.HQ4)editor).SGpA(new Quaratia.DocumentModel.Objects.TreeNodeObjectEdit(new q9n.i9x(items), editType), true);
        }

        private Qw3.kwG CreateHeaderSection(ICollection<string> ids, Quaratia.Platform.Controls.WidgetSpecificProps property)
        {
            return new cwp.AwM(true, 2.0, true, new Qw3.kwG[] { new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(87272)), gj84, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true) });
        }

        private Qw3.kwG CreateLinkRow(ICollection<string> ids, Quaratia.Platform.Controls.WidgetSpecificProps property, string linkText)
        {
            // A single Fit row with columns Fit and Star lets the link keep its natural width
            // while the value label fills the rest, with a spacing of 5.
            GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition();
            grid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            grid.eYjO(5.0);
            eCr.MCy valueLabel = new eCr.MCy("", gj84, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            sWC.MWO link = new sWC.MWO(linkText, Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel);
            link.Link = true;
            link.bYLx(true);
            link.Font = gj84;
            // The ids and the property are stored under the value label, not under the link;
            // OnPinLinkClick finds the label as child 1 of the link's parent, so the link must be
            // added first.
            sj8k[valueLabel] = ids;
            gj8A[valueLabel] = property;
            link.eYmH(OnPinLinkClick);
            grid.lYUx(link, true);
            grid.lYUx(valueLabel, true);
            return grid;
        }

        private void OnPinLinkClick(object sender, EventArgs e)
        {
            Qw3.kwG valueLabel = ((sWC.MWO)sender).xYQN().YYUQ(1);
            // Rows for any property other than PinToBrowser are ignored.
            if (gj8A[valueLabel] != Quaratia.Platform.Controls.WidgetSpecificProps.PinToBrowser)
                return;
            IEnumerable<Quaratia.DocumentModel.Objects.DynamicPanel> panels = CRj.LogicExtensions.OfTypeNames<Quaratia.DocumentModel.Objects.DynamicPanel>(Widgets, sj8k[valueLabel]);
            pMn.hMx dialog = new pMn.hMx(panels);
            if (dialog.J7Nn() == Quaratia.Platform.AxDialogResult.OK)
            {
                // One DynamicPanelPinEdit per panel is collected into a CompositeEdit, so PjNP
                // submits all the panels as a single edit.
                yLB.CompositeEdit edits = new yLB.CompositeEdit(Array.Empty<CL3.EditBase>());
                foreach (Quaratia.DocumentModel.Objects.DynamicPanel panel in panels)
                {
                    edits.Add(new Quaratia.DocumentModel.Objects.DynamicPanelPinEdit(panel, dialog.PinToBrowser, dialog.AGkr(), dialog.vGkg(), dialog.GGkG(), dialog.iGkn(), dialog.zGkE()));
                }
                PjNP(edits, true);
            }
            // The summary is refreshed whether or not the dialog returned OK.
            UpdatePinSummary(valueLabel, panels);
        }

        /// <summary>
        /// The first panel is the reference. A margin is compared only on an axis where the
        /// reference has a non-default alignment, which matches the only case where the summary
        /// prints that margin. Any mismatch sets the label to ij8j.
        /// </summary>
        private static void UpdatePinSummary(object label, IEnumerable<Quaratia.DocumentModel.Objects.DynamicPanel> panels)
        {
            Quaratia.DocumentModel.Objects.DynamicPanel first = null;
            foreach (Quaratia.DocumentModel.Objects.DynamicPanel panel in panels)
            {
                if (first == null)
                {
                    first = panel;
                }
                else if (first.IsFixed != panel.IsFixed
                    || first.KeepPinnedInFront != panel.KeepPinnedInFront
                    || first.HorizontalPinAlignment != panel.HorizontalPinAlignment
                    || first.VerticalPinAlignment != panel.VerticalPinAlignment
                    || (first.HorizontalPinAlignment != default(Quaratia.DocumentModel.Objects.PinAlignment) && first.HorizontalPinMargin != panel.HorizontalPinMargin)
                    || (first.VerticalPinAlignment != default(Quaratia.DocumentModel.Objects.PinAlignment) && first.VerticalPinMargin != panel.VerticalPinMargin))
                {
                    ((Qw3.kwG)label).Text = ij8j;
                    return;
                }
            }

            // An empty panel sequence gives an empty label.
            if (first == null)
            {
                ((Qw3.kwG)label).Text = "";
                return;
            }
            if (!first.IsFixed)
            {
                ((Qw3.kwG)label).Text = DfF.nf1.i2JE("Will Scroll with Page");
                return;
            }

            // The summary is built as an optional pinned-in-front prefix, then vertical text, then
            // horizontal text, then margins. Each axis picks one of three texts: default, Center,
            // or any other alignment. For example, vertical Center with horizontal default appends
            // the Center text, the default-horizontal text and only VerticalPinMargin.
            string summary;
            if (!first.KeepPinnedInFront)
                summary = "";
            else
                summary = DfF.nf1.i2JE(fraD.xraI.qESJ(87302));

            summary += first.VerticalPinAlignment != default(Quaratia.DocumentModel.Objects.PinAlignment)
                ? (first.VerticalPinAlignment != Quaratia.DocumentModel.Objects.PinAlignment.Center ? DfF.nf1.i2JE(fraD.xraI.qESJ(62612)) : DfF.nf1.i2JE(fraD.xraI.qESJ(62632)))
                : DfF.nf1.i2JE(fraD.xraI.qESJ(62652));
            summary += first.HorizontalPinAlignment != default(Quaratia.DocumentModel.Objects.PinAlignment)
                ? (first.HorizontalPinAlignment != Quaratia.DocumentModel.Objects.PinAlignment.Center ? DfF.nf1.i2JE(fraD.xraI.qESJ(62666)) : DfF.nf1.i2JE(fraD.xraI.qESJ(62680)))
                : DfF.nf1.i2JE(fraD.xraI.qESJ(62696));

            if (first.VerticalPinAlignment != default(Quaratia.DocumentModel.Objects.PinAlignment))
                summary += DfF.nf1.K2JI(fraD.xraI.qESJ(87336), new object[] { first.VerticalPinMargin });
            if (first.HorizontalPinAlignment != default(Quaratia.DocumentModel.Objects.PinAlignment))
                summary += DfF.nf1.K2JI(fraD.xraI.qESJ(87336), new object[] { first.HorizontalPinMargin });

            ((Qw3.kwG)label).Text = summary;
        }

        /// <summary>
        /// Each frame's ezdt target is compared with the first. Two targets match when both have
        /// the default type and the same literal text, or when both are Page targets with the same
        /// TargetPagePackageId. Any other pair returns ij8j at once.
        /// </summary>
        public static string sjCe(IEnumerable<Quaratia.DocumentModel.Objects.InlineFrame> frames)
        {
            Quaratia.DocumentModel.Interaction.IxTarget first = null;
            foreach (Quaratia.DocumentModel.Interaction.IxTarget target in FHt.jHD.Select<Quaratia.DocumentModel.Objects.InlineFrame, Quaratia.DocumentModel.Interaction.IxTarget>(frames, frame => frame.ezdt))
            {
                if (first == null)
                {
                    first = target;
                }
                else if (first.TargetType != default(Quaratia.DocumentModel.Interaction.IxTargetType)
                    || target.TargetType != default(Quaratia.DocumentModel.Interaction.IxTargetType)
                    || first.LinkLiteral.LiteralTextValue != target.LinkLiteral.LiteralTextValue)
                {
                    if (first.TargetType != Quaratia.DocumentModel.Interaction.IxTargetType.Page
                        || target.TargetType != Quaratia.DocumentModel.Interaction.IxTargetType.Page
                        || first.TargetPagePackageId != target.TargetPagePackageId)
                        return ij8j;
                }
            }

            if (first == null)
                return "";
            string displayText = first.ToDisplayString();
            if (string.IsNullOrEmpty(displayText) == false)
                return displayText;
            // "On Load" is the fallback when the first target's display string is null or empty.
            return DfF.nf1.i2JE("On Load");
        }

        private void OnClearLinkClick(object sender, P57.H55 e)
        {
            Qw3.kwG parent = ((sWC.MWO)sender).xYQN();
            // The text field is located two children before the clear button in the same parent,
            // so the row layout must keep that offset.
            nCs.HCP field = (nCs.HCP)parent.YYUQ(parent.RYUm((sWC.MWO)sender) - 2);
            // The clear action passes null as the new value for the field's ids.
            AjNf<J9E.k9T>(LQ5.rQF.OOcD, sj8k[field], null);
        }

        private void OnAssignButtonClick(object sender, EventArgs e)
        {
            hpe.Kpr button = (hpe.Kpr)sender;
            // The ids come from sj8k under the control returned by pGAI, and the value comes from
            // GG9h.
            AjNf<J9E.k9T>(LQ5.rQF.OOcD, sj8k[(Qw3.kwG)button.pGAI()], button.GG9h());
        }

        private Qw3.kwG CreateHintSection(ICollection<string> ids, string title)
        {
            GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition();
            grid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            // There are two Fit rows, and the columns share width 2 to 1. The four children are
            // two headers, the hint text field and a yar built for the same ids.
            grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Proportional(2.0, double.MinValue, double.MaxValue), GridSizing.GridSize.Proportional(1.0, double.MinValue, double.MaxValue) });
            grid.vYrz(4.0);
            grid.tYj7(18.0);
            grid.LYU6(new Qw3.kwG[] {
                FormatPanels.FormatPanel.CreateHeader(DfF.nf1.i2JE(fraD.xraI.qESJ(87434)), false),
                FormatPanels.FormatPanel.CreateHeader(DfF.nf1.i2JE(fraD.xraI.qESJ(87456)), false),
                CreateTextField(ids, Quaratia.Platform.Controls.WidgetSpecificProps.Hint, null, false, DfF.nf1.i2JE(fraD.xraI.qESJ(86336))),
                new eAq.yar(this, ids) });
            return grid;
        }

        private Qw3.kwG CreateTextField(ICollection<string> ids, Quaratia.Platform.Controls.WidgetSpecificProps property, string label = null,
                   bool numeric = false, string placeholder = null)
        {
            // A numeric field is a NumericSpinBox, which OnTextFieldChanged relies on for
            // MaxLength by casting the field.
            nCs.HCP field;
            if (!numeric)
                field = new nCs.HCP();
            else
                field = new Quaratia.NumericSpinBox(true);

            field.Xq8y(Quaratia.Platform.ControlSize.Regular);
            if (placeholder != null)
                field.nqCh(placeholder);
            sj8k[field] = ids;
            gj8A[field] = property;
            field.SYKr(OnTextFieldChanged);
            // When D2qK holds for the label, the bare field is returned; otherwise the field is
            // wrapped in a titled section.
            if (hUM.aUs.D2qK(label))
                return field;

            return FormatPanels.FormatPanel.CreateTitledSection(label, field, false);
        }

        private void OnTextFieldChanged(object sender, EventArgs e)
        {
            // When GjCa is false, the change is ignored and nothing is written back.
            if (!GjCa())
                return;

            nCs.HCP field = (nCs.HCP)sender;
            ICollection<string> ids = sj8k[field];
            Quaratia.Platform.Controls.WidgetSpecificProps property = gj8A[field];
            if (property == Quaratia.Platform.Controls.WidgetSpecificProps.Tooltip)
            {
                // Tooltip changes also pass OjNo(ids).
                LQ5.rQF.BOcH(ids, field.Text, OjNo(ids));
            }
            else if (property == Quaratia.Platform.Controls.WidgetSpecificProps.MaxLength)
            {
                // When D2qK holds for the text, int.MaxValue is sent; otherwise the spin box value
                // is truncated to int. A MaxLength field not built as numeric throws
                // InvalidCastException here.
                LQ5.rQF.xOnq(ids, hUM.aUs.D2qK(field.Text) ? int.MaxValue : (int)((Quaratia.NumericSpinBox)field).Value);
            }
            else if (property == Quaratia.Platform.Controls.WidgetSpecificProps.Hint)
            {
                LQ5.rQF.OOnY(ids, field.Text);
            }
        }

        private void OnObjectsChanged(List<FRF.sR1> objects)
        {
        }

        /// <summary>
        /// Returns the repeater only when exactly one is present: zero gives null, and a second one
        /// returns null immediately.
        /// </summary>
        private Quaratia.DocumentModel.Objects.Repeater GetSingleRepeater(IEnumerable<FRF.sR1> objects)
        {
            Quaratia.DocumentModel.Objects.Repeater result = null;
            foreach (Quaratia.DocumentModel.Objects.Repeater repeater in FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Repeater>(objects))
            {
                if (result != null)
                    return null;
                result = repeater;
            }

            return result;
        }

        private void RebuildSections()
        {
            Qw3.kwG focusTarget = null;
            // All rebuilding happens inside the scope returned by bj8I.cYUy(true), and focus is
            // set only after that scope ends.
            using (bj8I.cYUy(true))
            {
                bj8I.oFSc();
                Yj8n.cjtj(tj81);
                tj8c.cjtj(Gj8u);
                foreach (TAF.fA1 section in VjCf())
                {
                    // Section numbers stay blank when tj81 holds at most one entry; otherwise each
                    // header shows the count of its hjtr items.
                    section.Header.Number = tj81.Count <= 1 ? "" : FHt.jHD.Count(section.hjtr()).ToString();
                    cwp.AwM content = section.Dj8v();
                    content.oFSc();
                    if (!section.Header.IsCollapsed)
                        focusTarget = RjCJ(section, ref content);
                    bj8I.lYUx(section.Header, true);
                    if (focusTarget != null)
                        cj86 = null;
                }

                // Returning here leaves cj86 unchanged and sets no focus.
                if (FHt.jHD.IsEmpty(bj8I))
                    return;
                bj8I.VYLW(Yj8n.Kj80());
            }

            cj86 = null;
            if (focusTarget != null)
                focusTarget.Focus();
        }

        private void OnEditorSelectionChanged(object sender, t5F.d51 e)
        {
            // The state is reset on every selection change, before any of the early exits.
            kjCQ().ResetState();
            if (e.oq3z())
                vjCm().MjAR().jZY(null);
            // When KOFS holds for the editor, the items from YjNS keep their values.
            if (q0Y.U0i.KOFS(Client.Editor.dGCA()))
                return;

            foreach (tAp.uAM item in YjNS())
            {
                // Ij8G keeps its value unless QqFG is true; every other item is cleared.
                if (e.QqFG() || !ReferenceEquals(item, Ij8G))
                    item.jZY(null);
            }
        }
    }
}
