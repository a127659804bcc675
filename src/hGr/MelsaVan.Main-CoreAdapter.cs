/*
 * Builds and drives property-panel controls for selected widgets and tree nodes, and turns user
 * actions on them into document edits. Builders such as rtAl, StAD and GtAd store the edited
 * widget ids in Etjc and the property kind in dtjN, keyed by a control. The matching event
 * handlers look up both entries to decide which edit to submit. EtAC and mtAb reduce several
 * widgets to one display string and return MtjP when their values disagree. ztAV rebuilds the
 * spacer panel group by group, and qtAf inserts each group's rows and picks the row to focus for
 * pendingProp.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Objects.Widgets;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;
using MelsaVan;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Linq;

namespace hGr {
    public partial class jGI : global::MelsaVan.Models.Grid.GridTrackSizeList, ix7i.yx7y, Vp0.Gpt {
        private void FtA1(object sender, System.EventArgs e) {
            // Etjc is keyed by the row containing the link, not by the link itself, so the link
            // must sit directly inside the row that was registered.
            IEnumerable<TreeNodeObject> nodes = otAs(Etjc[((Eff.wfO)sender).Parent]);
            ztAK(DiagramEditor, nodes);
        }

        public static void ztAK(object editor, System.Collections.Generic.IEnumerable<TreeNodeObject> nodes) {
            // The nodes are materialized with ITqD into an IList, because CtAQ reads element 0 by
            // index.
            var nodeList = Wgh.zgc.ITqD<TreeNodeObject>(nodes);
            if (CtAQ(nodeList)) {
                AtAE(editor, nodeList, TreeNodeObjectEditType.Outdent);
            }
        }

        /// <summary>
        /// Only the first node's parent is inspected, so a mixed selection can outdent as long as
        /// the first node is not directly under the tree root. The method returns false whenever
        /// Wgh.zgc.PTqx rejects the list.
        /// </summary>
        private static bool CtAQ(System.Collections.Generic.IList<TreeNodeObject> nodes) {
            if (Wgh.zgc.PTqx<TreeNodeObject>(nodes)) {
                return !nodes[0].ParentNode.IsTreeRoot;
            }
            return false;
        }

        /// <summary>
        /// Wraps one node in a one-element array. Casting it to YJv.oJ2 throws InvalidCastException
        /// for any other type.
        /// </summary>
        public static void ptAG(object editor, object node, TreeNodeObjectEditType editType) {
            AtAE(editor, new YJv.oJ2[] {
                (YJv.oJ2)node
            }, editType);
        }

        /// <summary>
        /// The editor must be a PM6.RMZ or the cast throws. The nodes go through nF8.qFa and are
        /// cast to DiagramObject, then submitted as a single TreeNodeObjectEdit through mMUh.
        /// </summary>
        public static void AtAE(object editor, System.Collections.Generic.IEnumerable<YJv.oJ2> nodes, TreeNodeObjectEditType editType) {
            ((PM6.RMZ)editor).mMUh(new TreeNodeObjectEdit(new nF8.qFa(nodes).Cast<DiagramObject>(), editType), true);
        }

        /// <summary>
        /// ids and prop are not used, and the result is a container holding one localized text
        /// label.
        /// </summary>
        private GnV.JnP RtAI(ICollection<string> ids, WidgetSpecificProps prop) {
            return new VnM.jni(true, 2d, true, new GnV.JnP[] {
                new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(87660)), sharedFormat, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            });
        }

        /// <summary>
        /// Link and value label are added in that order, so the value label is always control 1 of
        /// the returned layout. TtAZ relies on this when it calls GetControl(1). The ids and
        /// property kind are registered on the value label, not on the link.
        /// </summary>
        private GnV.JnP rtAl(ICollection<string> ids, WidgetSpecificProps prop, string linkText) {
            var layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            // One track list holds a single Fit entry and the other holds Fit followed by
            // OneProportion, matching the two controls added below.
            layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
            });
            layout.eshP(5d);
            var valueLabel = new V0H.TextLabel("",
                sharedFormat,
                AxStringAlignment.Near,
                AxStringAlignment.Center,
                ControlSize.Regular,
                true);
            var link = new Eff.wfO(linkText, ControlSize.Regular, false, true, ControlContext.Panel);
            link.Link = true;
            link.Qs8T(true);
            link.Font = sharedFormat;
            Etjc[valueLabel] = ids;
            dtjN[valueLabel] = prop;
            // TtAZ is attached through osDP. It finds its label through the link's Parent, so the
            // link must stay inside this layout.
            link.osDP(TtAZ);
            layout.AddControl(link, true);
            layout.AddControl(valueLabel, true);
            return layout;
        }

        /// <summary>
        /// Reacts only to PinToBrowser rows and opens a dialog over every DynamicPanel in Widgets
        /// whose id is among the stored ids. On OK it queues one DynamicPanelPinEdit per panel, all
        /// built from the same dialog values, and submits them together through ltXh.
        /// </summary>
        private void TtAZ(object sender, System.EventArgs e) {
            GnV.JnP valueLabel = ((Eff.wfO)sender).Parent.GetControl(1);
            if (dtjN[valueLabel] != WidgetSpecificProps.PinToBrowser) {
                return;
            }
            var panels = LJz.DiagramObjectExtensions.OfTypeName<DynamicPanel>(Widgets,
                Etjc[valueLabel]);
            var dialog = new qbu.Tbq(panels);
            if (dialog.Khp2() == AxDialogResult.OK) {
                // Starts as an empty composite so each panel's edit is appended and all of them go
                // through the single ltXh call.
                var edits = new gcD.wce(System.Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
                foreach (var panel in panels) {
                    edits.Add(new DynamicPanelPinEdit(
                        panel,
                        dialog.PinToBrowser,
                        dialog.fMQD(),
                        dialog.eMQH(),
                        dialog.NMQ8(),
                        dialog.zMQ2(),
                        dialog.rMQe()));
                }

                ltXh(edits, true);
            }

            // The summary label is refreshed even when the dialog is cancelled.
            EtAC(valueLabel, panels);
        }

        /// <summary>
        /// The first panel is the reference. Because &amp;&amp; binds tighter than ||, a margin
        /// difference only counts when the first panel's alignment on that axis is not Near. For
        /// example, two panels both horizontally Near with margins 5 and 10 are still treated as
        /// equal, while any alignment difference yields MtjP.
        /// </summary>
        internal static void EtAC(object label, System.Collections.Generic.IEnumerable<DynamicPanel> panels) {
            DynamicPanel first = null;
            foreach (var panel in panels) {
                if (first == null) {
                    first = panel;
                } else if (first.IsFixed != panel.IsFixed ||
                           first.KeepPinnedInFront !=
                           panel.KeepPinnedInFront ||
                           first.HorizontalPinAlignment !=
                           panel.HorizontalPinAlignment ||
                           first.VerticalPinAlignment !=
                           panel.VerticalPinAlignment ||
                           first.HorizontalPinAlignment != PinAlignment.Near &&
                           first.HorizontalPinMargin !=
                           panel.HorizontalPinMargin ||
                           first.VerticalPinAlignment != PinAlignment.Near &&
                           first.VerticalPinMargin !=
                           panel.VerticalPinMargin) {
                    ((GnV.JnP)label).Text = MtjP;
                    // One mismatch is enough to show the mixed-values text, so the rest of the
                    // panels are not examined.
                    return;
                }
            }

            // An empty sequence leaves first null and shows an empty label.
            if (first == null) {
                ((GnV.JnP)label).Text = "";
                return;
            }

            if (!first.IsFixed) {
                ((GnV.JnP)label).Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(87690));
                return;
            }

            // The front text is empty unless KeepPinnedInFront is set.
            string frontText;
            if (!first.KeepPinnedInFront) {
                frontText = "";
            } else {
                frontText = hVv.VV2.DT1g(wxDc.FxDB.bJku(87690));
            }

            // The text is built as front part, then vertical alignment, then horizontal alignment.
            // Anything other than Near or Center falls to the third string of each switch.
            string text = frontText;
            text = text + first.VerticalPinAlignment switch {
                PinAlignment.Near => hVv.VV2.DT1g(wxDc.FxDB.bJku(63040)),
                PinAlignment.Center => hVv.VV2.DT1g(wxDc.FxDB.bJku(63020)),
                _ => hVv.VV2.DT1g(wxDc.FxDB.bJku(63000))
            };
            text = text + first.HorizontalPinAlignment switch {
                PinAlignment.Near => hVv.VV2.DT1g(wxDc.FxDB.bJku(63084)),
                PinAlignment.Center => hVv.VV2.DT1g(wxDc.FxDB.bJku(63068)),
                _ => hVv.VV2.DT1g(wxDc.FxDB.bJku(63054))
            };
            // A margin is appended only for an axis whose alignment is not Near, vertical before
            // horizontal, both through the same IT1i format key.
            if (first.VerticalPinAlignment is not PinAlignment.Near) {
                text = text + hVv.VV2.IT1i(wxDc.FxDB.bJku(87724),
                    first.VerticalPinMargin);
            }

            if (first.HorizontalPinAlignment is not PinAlignment.Near) {
                text = text + hVv.VV2.IT1i(wxDc.FxDB.bJku(87724),
                    first.HorizontalPinMargin);
            }

            ((GnV.JnP)label).Text = text;
        }

        /// <summary>
        /// Gets the display text of the link target shared by the frames,
        /// or the mixed-values text when the targets differ
        /// </summary>
        /// <param name="widgets">The InlineFrame widgets to consider</param>
        public static string mtAb(
            System.Collections.Generic.IEnumerable<InlineFrame> widgets) {
            // Two targets agree only if both are Url with the same literal text, or both are Page
            // with the same TargetPagePackageId. Targets of any other type never agree with a
            // second frame, so two such frames yield MtjP.
            Quaratia.DocumentModel.Interaction.IxTarget first = null;
            foreach (var target in Wgh.zgc
                         .Select<InlineFrame,
                             Quaratia.DocumentModel.Interaction.IxTarget>(widgets, x => x
                             .DefaultTarget)) {
                if (first == null) {
                    first = target;
                } else if (first.TargetType != Quaratia.DocumentModel.Interaction
                               .IxTargetType.Url ||
                           target.TargetType !=
                           Quaratia.DocumentModel.Interaction.IxTargetType.Url ||
                           first.LinkLiteral.LiteralTextValue !=
                           target.LinkLiteral.LiteralTextValue) {
                    // The Page test is reached only after the Url test has already failed.
                    if (first.TargetType !=
                        Quaratia.DocumentModel.Interaction.IxTargetType.Page ||
                        target.TargetType !=
                        Quaratia.DocumentModel.Interaction.IxTargetType.Page ||
                        first.TargetPagePackageId !=
                        target.TargetPagePackageId) {
                        return MtjP;
                    }
                }
            }

            // No frames gives an empty string rather than the mixed text.
            if (first == null) {
                return "";
            }

            // Only the first target is displayed; when its display string is null or empty a
            // localized fallback is returned.
            var displayText = first.ToDisplayString();

            if (!string.IsNullOrEmpty(displayText)) {
                return displayText;
            }

            return hVv.VV2.DT1g(wxDc.FxDB.bJku(60806));
        }

        /// <summary>
        /// The chooser's inner control from KMG5 is the key under which the ids and AssignSubmit
        /// are registered, which is the same key ytAo reads back. Its filter admits special widgets
        /// and widget groups, and ytAo is attached through eMCx.
        /// </summary>
        private GnV.JnP StAD(ICollection<string> ids, string label) {
            var chooser = new Fyd.hyx(hVv.VV2.DT1g(wxDc.FxDB.bJku(87738)),
                ControlSize.Regular);
            chooser.nMCw(wxDc.FxDB.bJku(87774));
            chooser.nMZj(true);
            chooser.eMCx(ytAo);
            chooser.gMZn(SpecialWidgets.Image,
                Quaratia.Platform.Containers.DynamicPanel,
                Quaratia.Platform.Containers.All,
                x => x.IsSpecialWidget || x is IWidgetGroupDescriptor);
            Etjc[chooser.KMG5()] = ids;
            dtjN[chooser.KMG5()] = WidgetSpecificProps.AssignSubmit;
            return JbL.sbj.IMGv(label, chooser.KMG5(), false);
        }

        /// <summary>
        /// The text box is looked up two positions before the sender within the same row, so this
        /// depends on the row's control order.
        /// </summary>
        private void QtA7(object sender, C20.a2t e) {
            GnV.JnP row = ((Eff.wfO)sender).Parent;
            var textBox = (P0y.H0b)row.GetControl(row.IndexOfControl((Eff.wfO)sender) - 2);
            this.mtpz<CF6.oFZ>(new Hg3.agl<ICollection<string>,
                CF6.oFZ>(gM2.bM9.OyBb), Etjc[textBox], null);
        }

        /// <summary>
        /// Same update as QtA7, but it passes the chooser's tMCW value where QtA7 passes null.
        /// </summary>
        private void ytAo(object sender, System.EventArgs e) {
            var chooser = (Fyd.hyx)sender;
            this.mtpz<CF6.oFZ>(new Hg3.agl<ICollection<string>,
                CF6.oFZ>(gM2.bM9.OyBb), Etjc[chooser.KMG5()], chooser.tMCW());
        }

        private GnV.JnP htA8(ICollection<string> ids, string label) {
            var layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            // The two proportional entries split space 2:1 with unbounded minimum and maximum.
            layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {
                global::MelsaVan.Models.Grid.GridTrackSize.Proportional(2d,
                    double.MinValue,
                    double.MaxValue),
                global::MelsaVan.Models.Grid.GridTrackSize.Proportional(1d,
                    double.MinValue,
                    double.MaxValue)
            });
            layout.NshR(4d);
            layout.cshi(18d);
            V0H.TextLabel firstHeader = JbL.sbj.GMGm(hVv.VV2.DT1g(wxDc.FxDB.bJku(87822)),
                false);

            V0H.TextLabel secondHeader = JbL.sbj.GMGm(hVv.VV2.DT1g(wxDc.FxDB.bJku(87844)),
                false);

            GnV.JnP hintBox = GtAd(ids,
                WidgetSpecificProps.Hint,
                null,
                false,
                hVv.VV2.DT1g(wxDc.FxDB.bJku(86724)));

            // The controls are added in this order: two headers, the hint box, then a jGI.GDH
            // built from the same ids.
            layout.AddControls(new GnV.JnP[] {
                firstHeader,
                secondHeader,
                hintBox,
                new jGI.GDH(this, ids)
            });

            return layout;
        }

        private GnV.JnP GtAd(ICollection<string> ids,
            Quaratia.Platform.Controls.WidgetSpecificProps prop, string label = null,
            bool numeric = false, string hint = null) {
            P0y.H0b textBox;
            // Numeric fields use R0q.G07, which ytA9 depends on when it casts MaxLength boxes.
            if (!numeric) {
                textBox = new P0y.H0b();
            } else {
                textBox = new R0q.G07(true);
            }

            textBox.nvLH(ControlSize.Regular);
            if (hint != null) {
                textBox.tvjr(hint);
            }

            Etjc[textBox] = ids;
            dtjN[textBox] = prop;
            // Edits are committed on LostFocus, not on every keystroke.
            textBox.LostFocus += ytA9;
            // With no label the bare text box is returned; otherwise IMGv wraps it with the label.
            if (global::MelsaVan.StringExtensions.IsEmpty(label)) {
                return textBox;
            }

            return JbL.sbj.IMGv(label, textBox, false);
        }

        private void ytA9(object sender, System.EventArgs e) {
            // Nothing is written unless ytj0 returns true.
            if (!ytj0()) {
                return;
            }

            P0y.H0b textBox = (P0y.H0b)sender;
            var ids = Etjc[textBox];
            var prop = dtjN[textBox];
            if (prop == WidgetSpecificProps.Tooltip) {
                gM2.bM9.jyBZ(ids, textBox.Text, dtpj(ids));
            } else if (prop == WidgetSpecificProps.MaxLength) {
                // An empty box stores int.MaxValue. Otherwise the G07 Value is cast to int, so a
                // MaxLength box must have been created with numeric set.
                gM2.bM9.aymY(ids,
                    !global::MelsaVan.StringExtensions.IsEmpty(textBox.Text)
                        ? (int)((R0q.G07)textBox).Value
                        : int.MaxValue);
            } else if (prop == WidgetSpecificProps.Hint) {
                gM2.bM9.Jym6(ids, textBox.Text);
            }
        }

        private void KtAH(System.Collections.Generic.List<YJv.oJ2> nodes) {
        }

        /// <summary>
        /// Returns the repeater only when exactly one is among the nodes. With none it returns
        /// null, and with two the second iteration finds found already set and returns null.
        /// </summary>
        private Repeater EtAF(System.Collections.Generic.IEnumerable<YJv.oJ2> nodes) {
            Repeater found = null;
            foreach (var repeater in Wgh.zgc.ATu5<Repeater>(nodes)) {
                if (found != null) {
                    return null;
                }

                found = repeater;
            }

            return found;
        }

        private void ztAV() {
            GnV.JnP focusTarget = null;
            // All panel changes happen inside one update scope, and each group's rows are cleared
            // and rebuilt from scratch.
            using (spacerPanel.BeginUpdateScope(true)) {
                spacerPanel.ClearControls();
                rootGroup.xtLP(expandedWidgets);
                defaultGroup.xtLP(widgetList);
                int numSpecificWidgets;
                foreach (var group in WtAz()) {
                    // The per-group count is shown only when more than one entry is in expandedWidgets;
                    // otherwise the number is blank.
                    group.Header.Number = expandedWidgets.Count > 1
                        ? (numSpecificWidgets =
                                Wgh.zgc.Count(group.btLg()))
                            .ToString()
                        : "";
                    // The rows are cleared before qtAf runs, so qtAf reinserts every visible
                    // entry.
                    VnM.jni rows = group.EtLB();
                    rows.ClearControls();
                    if (!group.Header.oEX()) {
                        // focusTarget is overwritten for each expanded group, so a later group
                        // that returns null clears an earlier match.
                        focusTarget = qtAf(group, ref rows);
                    }

                    spacerPanel.AddControl(group.Header, true);
                    if (focusTarget != null) {
                        // Clearing pendingProp once a target is found stops later groups from
                        // matching the same property.
                        pendingProp = null;
                    }
                }

                if (Wgh.zgc.IsEmpty(spacerPanel)) {
                    // On this early return pendingProp is left unchanged and nothing is focused.
                    return;
                }

                spacerPanel.SetActive(rootGroup.JtLO());
            }

            pendingProp = null;
            if (focusTarget == null) {
                return;
            }

            // Focus is applied after the update scope ends, once the rebuilt controls are in the
            // panel.
            focusTarget.Focus();
        }

        private void FtA2(object sender, L2v.n22 e) {
            // Build B's twin clears the header bar's focus here (rnG.ResetState, the control's
            // OYUP); build C's name of that call is Blur.
            FtAp().Blur();
            // When Rvga is true, the interaction tree's NFg is called with null before the mode
            // check.
            if (e.Rvga()) {
                qtA6().InteractionTree.NFg(null);
            }

            // In the mode reported by hygT, the editor views are left untouched.
            if (jSk.DiagramModeExtMethods.hygT(Client.Editor.cMjt())) {
                return;
            }

            foreach (var view in ttpF()) {
                // A view is cleared if the event demands all views, or if it is not the one held
                // in matchingEditor.
                if (e.gvgk() || view != matchingEditor) {
                    view.NFg(null);
                }
            }
        }

        /// <summary>
        /// Entries are taken in the order Wgh.zgc.XTqv gives for the integer value of each property
        /// key. Hidden entries are skipped unless ItLK is true, and each new row is inserted at the
        /// running index, so rows follow that order. The first inserted entry whose key equals
        /// pendingProp becomes the focus target.
        /// </summary>
        private GnV.JnP qtAf(mG9.HGE group, ref VnM.jni rows) {
            GnV.JnP focusTarget = null;
            WidgetSpecificProps lastProp = WidgetSpecificProps.None;
            GnV.JnP firstRow = Wgh.zgc.cTq1<GnV.JnP>(rows);

            var index = 0;
            var allShown = true;
            foreach (var entry in Wgh.zgc.XTqv<System.Collections.Generic
                         .KeyValuePair<WidgetSpecificProps, GnV.JnP>, int>(group.ntLy(), x
                         => (int)x.Key)) {
                if (!group.ItLK() && !jtA5(entry.Value, entry.Key, group)) {
                    allShown = false;
                    continue;
                }

                // A row that is already present only advances the index, so later inserts land
                // after it.
                if (Wgh.zgc.zT4Q<GnV.JnP>(rows, entry.Value)) {
                    index = index + 1;
                    continue;
                }

                // Every row gets a RectD(15, 0) margin except HasIxStyle, which gets RectD(0, 0).
                if (entry.Key != WidgetSpecificProps.HasIxStyle) {
                    entry.Value.Margin = new global::Quaratia.RectD(15d, 0d);
                } else {
                    entry.Value.Margin = new global::Quaratia.RectD(0d, 0d);
                }

                rows.InsertControl(index, entry.Value, true);
                index = index + 1;
                lastProp = entry.Key;
                if (!pendingProp.HasValue) {
                    continue;
                }

                if (focusTarget == null && entry.Key == pendingProp.Value) {
                    focusTarget = entry.Value;
                }
            }

            if (Wgh.zgc.PTqx<GnV.JnP>(rows.rs7e())) {
                GnV.JnP lastRow = Wgh.zgc.Last<GnV.JnP>(rows.rs7e());
                // The bottom margin is adjusted only when there is more than one distinct row. It
                // is 11 when the last inserted property was HasIxStyle and 13 otherwise, even if
                // the last row was already present. The first row's bottom margin is set to zero.
                if (lastRow != firstRow) {
                    lastRow.Margin = new global::Quaratia.RectD(
                        lastRow.Margin.Left,
                        lastRow.Margin.Top,
                        lastRow.Margin.Right,
                        lastProp
                        == WidgetSpecificProps.HasIxStyle
                            ? 11
                            : 13);
                    if (firstRow != null) {
                        firstRow.Margin = new global::Quaratia.RectD(
                            firstRow.Margin.Left,
                            firstRow.Margin.Top,
                            firstRow.Margin.Right,
                            0);
                    }
                }
            }

            // JtLu is shown when at least one entry was hidden or when ItLK is true.
            group.JtLu()
                    .Visible =
                !allShown
                || group
                    .ItLK();
            return focusTarget;
        }
    }
}
