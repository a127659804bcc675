/*
 * Builds the nested panel sections of the partial jGI editor that edit tree-node expand/collapse
 * icons, image alignment and image repeat on vector shapes, plus a row with an info button. Most
 * handlers read a control's value, pick the editor's widgets whose type names are in RyVy(), and
 * hand the edit they build to the editor through TtXM or wtAy. wtAy is the shared path for
 * tree-node edits: it checks ytj0() first and bundles one edit per node into a single applied
 * edit. ttpF returns an mt object that walks the shown groups from WtAz() lazily and yields the
 * second control of each group's HasIxStyle entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace hGr
{
    public partial class jGI : global::MelsaVan.Models.Grid.GridTrackSizeList, ix7i.yx7y, Vp0.Gpt
    {
        public partial class KD7 : IDA
        {
            private global::MelsaVanLib.Edits.CommandEditBase zyVx(Quaratia.DocumentModel.Objects.TreeNodeObject obj) => Quaratia.DocumentModel.Objects.RootTreeNodeEdit.GetEdit(obj, expanded: true, obj.RootShowIcon, obj.RootPlusImage, SyVk().tsmi());

            /// <summary>
            /// Mirror of zyVx: SyVk().tsmi() goes in the collapsed-image slot and RootMinusImage is
            /// kept. The node is still marked expanded.
            /// </summary>
            private global::MelsaVanLib.Edits.CommandEditBase iyVa(Quaratia.DocumentModel.Objects.TreeNodeObject obj) => Quaratia.DocumentModel.Objects.RootTreeNodeEdit.GetEdit(obj, expanded: true, obj.RootShowIcon, SyVk().tsmi(), obj.RootMinusImage);

            private void syVR(object sender, EventArgs e)
            {
                // Passes BmV.ImageAsset.Empty to csmg on the SyVk() result.
                SyVk().csmg(BmV.ImageAsset.Empty);
            }
        }

        public class VDq : KD7
        {
            /// <summary>
            /// Holds the preview-cell picker and the repeat dropdown that this section reads in its
            /// two handlers. It is created once in the constructor and never replaced.
            /// </summary>
            private readonly BackgroundImage.ImageRepeatSelector imageOptions;

            internal BackgroundImage.ImageRepeatSelector oyVZ() => imageOptions;

            public VDq(jGI editor, ICollection<string> names, Quaratia.Platform.Controls.WidgetSpecificProps widgetProps, global::Quaratia.SizeD spec, bool showOutline = false)
                : base(editor, names, widgetProps, spec, showOutline)
            {
                // A second KD7 is built from the same arguments and added as a child control, next
                // to the alignment and repeat controls that this section adds.
                KD7 expandCollapse = new KD7(editor, names, widgetProps, spec, showOutline);
                imageOptions = new BackgroundImage.ImageRepeatSelector();
                oyVZ().PreviewIcon.SelectionChanged += OnAlignmentChanged;
                VnM.jni imagePosition = new VnM.jni(false, 0.0, true);
                imagePosition.AddControl(oyVZ().PreviewIcon, true);
                // The repeat dropdown is wired with Bs1I, while the preview picker uses a plain
                // SelectionChanged event on the line above.
                oyVZ().RepeatDropdown.Bs1I(OnRepeatChanged);
                AddControls(expandCollapse, imagePosition, oyVZ().RepeatDropdown);
            }
            private void OnAlignmentChanged(object sender, EventArgs e)
            {
                Editor.TtXM(() =>
                {
                    // The picked cell gives the pair as (column, row), read the same way as the
                    // properties editor's alignment item.
                    var cell = oyVZ().PreviewIcon.SelectedCell;
                    var alignment = new kxTj.XxTC((Quaratia.Platform.LayoutAlignment)cell.Item1, (Quaratia.Platform.LayoutAlignment)cell.Item2);
                    var shapes = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.VectorShape>(LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.VectorShape>(Editor.Widgets, RyVy()));
                    // The edit is built over the shapes before any IMAGE_ALIGNMENT value is set on
                    // them. It is what the lambda returns to TtXM.
                    var edit = new eh0.dht(shapes, false, null);
                    foreach (var shape in shapes)
                        shape.I0MJ(Quaratia.Constants.PName.IMAGE_ALIGNMENT, alignment, true, true);
                    return edit;
                });
            }
            private void OnRepeatChanged(object sender, tvx.evs e)
            {
                Editor.TtXM(() =>
                {
                    // Maps the selected index of RepeatDropdown to its value in RepeatValues. The two must stay the
                    // same length and order.
                    var repeat = oyVZ().RepeatValues[oyVZ().RepeatDropdown.isk4()];
                    var shapes = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.VectorShape>(LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.VectorShape>(Editor.Widgets, RyVy()));
                    var edit = new eh0.dht(shapes, false, null);
                    foreach (var shape in shapes)
                        shape.I0MJ(Quaratia.Constants.PName.IMAGE_REPEAT, repeat, true, true);
                    return edit;
                });
                // Runs after the edit lambda has been handed to TtXM, on every repeat change,
                // whatever that edit produced.
                e.IvgF(true);
            }
        }

        public class KDu : IDA
        {
            /// <summary>
            /// Sibling of plainIcons. The two are built with the same arguments and differ only in
            /// the showOutline flag.
            /// </summary>
            private readonly KD7 outlinedIcons;
            private readonly KD7 plainIcons;
            private readonly VnM.jni stylesPanel;
            private readonly Htz.utm expandedButton;

            internal KD7 yyV8() => outlinedIcons;

            internal KD7 EyV9() => plainIcons;

            internal VnM.jni pyVF() => stylesPanel;

            internal Htz.utm KyV2() => expandedButton;

            public KDu(jGI editor, ICollection<string> names)
                : base(editor, names)
            {
                zsCZ(17.0);
                expandedButton = new Htz.utm(hVv.VV2.DT1g(wxDc.FxDB.bJku(203978)), defaultSize, true, false, false, true);
                // The button's Selected state becomes the expanded flag for every selected tree
                // node. Show-icon, plus and minus images are kept as they are.
                expandedButton.Av6m((sender, __) =>
                {
                    var axCheckButton = (Htz.utm)sender;
                    Editor.wtAy(RyVy(), obj => Quaratia.DocumentModel.Objects.RootTreeNodeEdit.GetEdit(obj, axCheckButton.Selected, obj.RootShowIcon, obj.RootPlusImage, obj.RootMinusImage));
                });
                stylesPanel = new VnM.jni(true, 0.0, true);
                stylesPanel.zsCZ(17.0);
                stylesPanel.Margin = new global::Quaratia.RectD(20.0, 0.0, 0.0, 0.0);
                VnM.jni linkPanel = new VnM.jni(true, 0.0, true);
                linkPanel.Vertical = false;
                linkPanel.zsCZ(11.0);
                Eff.wfO firstStyleLink = new Eff.wfO();
                firstStyleLink.Qs8T(true);
                firstStyleLink.Link = true;
                firstStyleLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(173198));
                firstStyleLink.WsGT(Quaratia.Platform.ControlSize.Regular);
                Eff.wfO secondStyleLink = new Eff.wfO();
                secondStyleLink.Qs8T(true);
                secondStyleLink.Link = true;
                secondStyleLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(173222));
                secondStyleLink.WsGT(Quaratia.Platform.ControlSize.Regular);
                VnM.jni iconPanel = new VnM.jni(true, 0.0, true);
                iconPanel.zsCZ(17.0);
                // Both icon sections use the ExpandCollapse props and the same size, so they only
                // differ in outline.
                plainIcons = new KD7(Editor, RyVy(), Quaratia.Platform.Controls.WidgetSpecificProps.ExpandCollapse, new global::Quaratia.SizeD(09.0, 09.0), false);
                outlinedIcons = new KD7(Editor, RyVy(), Quaratia.Platform.Controls.WidgetSpecificProps.ExpandCollapse, new global::Quaratia.SizeD(09.0, 09.0), true);
                linkPanel.AddControls(firstStyleLink, secondStyleLink);
                iconPanel.AddControls(plainIcons, outlinedIcons);
                stylesPanel.AddControls(linkPanel, iconPanel);
                // Each style link sets a fixed image pair on every selected tree node and forces
                // it expanded. The first link uses the tree0 assets and the second the tree1
                // assets.
                firstStyleLink.osDP((_, __) =>
                {
                    Editor.wtAy(RyVy(), obj =>
                    {
                        var collapsedImage = lvt.gvv.LvCe(uvO.Hv0.tree0_collapsed, "", -1.0, true);
                        var expandedImage = lvt.gvv.LvCe(uvO.Hv0.tree0_expanded, "", -1.0, true);
                        return Quaratia.DocumentModel.Objects.RootTreeNodeEdit.GetEdit(obj, true, obj.RootShowIcon, collapsedImage, expandedImage);
                    });
                });
                secondStyleLink.osDP((_, __) =>
                {
                    Editor.wtAy(RyVy(), obj =>
                    {
                        var collapsedImage = lvt.gvv.LvCe(uvO.Hv0.tree1_collapsed, "", -1.0, true);
                        var expandedImage = lvt.gvv.LvCe(uvO.Hv0.tree1_expanded, "", -1.0, true);
                        return Quaratia.DocumentModel.Objects.RootTreeNodeEdit.GetEdit(obj, true, obj.RootShowIcon, collapsedImage, expandedImage);
                    });
                });
                // Only the toggle and the styles panel are added directly. The links and icon
                // sections reach the tree through stylesPanel.
                AddControls(expandedButton, stylesPanel);
            }
        }

        public class CDa : IDA
        {
            private readonly JA1.aA5 infoBox;
            private readonly Eff.wfO infoButton;

            /// <summary>
            /// Private alias of infoBox used by NyVS.
            /// </summary>
            private JA1.aA5 Info => infoBox;

            internal Eff.wfO DyVU() => infoButton;

            public CDa(jGI editor, ICollection<string> names)
                : base(editor, names)
            {
                Vertical = false;
                zsCZ(11.0);
                infoButton = new Eff.wfO();
                infoButton.WsGT(Quaratia.Platform.ControlSize.Regular);
                infoButton.RsGe(true);
                infoButton.IsEh(norratra.HtN.Current.tvSP());
                infoButton.BsG8(false);
                // The info box is built with the editor's Client and tied to infoButton through
                // qsxc. Its offset vector of (0, 20) is set just before.
                infoBox = new JA1.aA5(Editor.Client, false, true);
                infoBox.ssxQ(new global::Geometry.Vector2D(0.0, 20.0));
                infoBox.qsxc(infoButton);
                infoBox.WsxL(true);

                // Both events of the button go to the same handler, so either one tries to show
                // the info box.
                infoButton.osDP(NyVS);
                infoButton.qsEc(NyVS);

                AddControls(new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(204032)), sharedFormat, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), infoButton);
            }
            private void NyVS(object sender, EventArgs e)
            {
                // When Isx0() is false the box is not passed to the host.
                if (!Info.Isx0())
                    return;

                Host.vsF2(Info);
            }
        }

        /// <summary>
        /// Edits are allowed only while the panel is not blocked and has a client.
        /// </summary>
        private bool ytj0()
        {
            return !blocked && Client != null;
        }

        /// <summary>
        /// Does nothing while ytj0() is false. Otherwise each tree node of the given types is mapped
        /// through action and the results are applied together as one edit.
        /// </summary>
        private void wtAy(ICollection<string> types, YgM.igb<Quaratia.DocumentModel.Objects.TreeNodeObject, global::MelsaVanLib.Edits.CommandEditBase> action)
        {
            if (!ytj0())
                return;
            // One element is produced per tree node matching the types, and each element is the
            // result of action for that node. The whole sequence is wrapped in gcD.wce and passed
            // to ltXh with true.
            ltXh(new gcD.wce(Wgh.zgc.Select(LJz.DiagramObjectExtensions.OfTypeName<Quaratia.DocumentModel.Objects.TreeNodeObject>(Widgets, types), action)), true);
        }

        /// <summary>
        /// The groups whose header is shown, in the order they were added.
        /// </summary>
        private IEnumerable<mG9.HGE> WtAz()
        {
            return Wgh.zgc.bTuF<mG9.HGE>(groups, group => group.wtL3());
        }

        /// <summary>
        /// The blocks of the shown groups' HasIxStyle controls; see mt.
        /// </summary>
        private IEnumerable<YGy.wGb> ttpF()
        {
            // State -2 marks an enumerable that has not been started. GetEnumerator turns it into
            // a running enumerator.
            mt iterator = new mt(-2);
            iterator.ecb = this;
            return iterator;
        }

        /// <summary>
        /// Hand-written enumerator state machine. -2 means not started, 0 means ready to begin, -3
        /// means scanning groups, 1 means paused after yielding a block, and -1 means finished with
        /// the group enumerator released. Example: if the shown groups are A, with no HasIxStyle
        /// entry, and B, whose entry holds [x, block], the first MoveNext skips A, yields B's block
        /// and pauses in state 1. The next call resumes scanning after B.
        /// </summary>
        private sealed class mt : IEnumerable<YGy.wGb>, IEnumerable, IEnumerator<YGy.wGb>, IEnumerator, IDisposable
        {
            private int state;
            private YGy.wGb current;
            private int initialThreadId;
            public jGI ecb;
            private IEnumerator<mG9.HGE> widgets;

            [DebuggerHidden]
            public mt(int state)
            {
                this.state = state;
                this.initialThreadId = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                // The group enumerator is only released when iteration is in progress (-3) or
                // paused (1). A fresh or finished object has nothing to free.
                if (this.state == -3 || this.state == 1)
                {
                    this.ReleaseWidgets();
                }
            }

            bool IEnumerator.MoveNext()
            {
                bool completed = false;
                try
                {
                    switch (this.state)
                    {
                        case 0:
                            // State -1 is set while WtAz() runs, so an exception from it leaves
                            // the machine finished rather than mid-scan.
                            this.state = -1;
                            this.widgets = this.ecb.WtAz().GetEnumerator();
                            this.state = -3;
                            break;
                        case 1:
                            this.state = -3;
                            break;
                        // Covers -1 and any other value, so calling MoveNext after the end keeps
                        // returning false.
                        default:
                            completed = true;
                            return false;
                    }
                    while (this.widgets.MoveNext())
                    {
                        // TryGetValue leaves styleProp at its default when the key is missing, and
                        // the null check on the next line catches that. A group is skipped unless
                        // its entry has at least two controls and control 1 is a wGb.
                        this.widgets.Current.ntLy().TryGetValue(Quaratia.Platform.Controls.WidgetSpecificProps.HasIxStyle, out var styleProp);
                        if (styleProp != null && styleProp.GetControlCount() > 1 && styleProp.GetControl(1) is YGy.wGb block)
                        {
                            this.current = block;
                            this.state = 1;
                            completed = true;
                            return true;
                        }
                    }
                    // After the last group the enumerator is released, and ReleaseWidgets sets
                    // state -1, so later MoveNext calls fall to the default case.
                    this.ReleaseWidgets();
                    this.widgets = null;
                    completed = true;
                    return false;
                }
                finally
                {
                    // completed stays false only if an exception escapes the switch or the loop.
                    // In that case Dispose releases the group enumerator before the exception
                    // propagates.
                    if (!completed)
                    {
                        ((IDisposable)this).Dispose();
                    }
                }
            }

            private void ReleaseWidgets()
            {
                // The state is set to -1 before disposal, so a Dispose that throws still leaves
                // the machine finished.
                this.state = -1;
                if (this.widgets != null)
                {
                    this.widgets.Dispose();
                }
            }

            YGy.wGb IEnumerator<YGy.wGb>.Current
            {
                [DebuggerHidden]
                get => this.current;
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                // Reset is unsupported. Calling GetEnumerator again is the only way to restart.
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get => this.current;
            }

            [DebuggerHidden]
            IEnumerator<YGy.wGb> IEnumerable<YGy.wGb>.GetEnumerator()
            {
                mt enumerator;
                // Only the first call on the creating thread reuses this object. Any other call,
                // and any call on another thread, gets a new mt(0) that shares ecb, so each
                // foreach has its own cursor over the groups.
                if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
                {
                    this.state = 0;
                    enumerator = this;
                }
                else
                {
                    enumerator = new mt(0)
                    {
                        ecb = this.ecb
                    };
                }
                return enumerator;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator() => ((IEnumerable<YGy.wGb>)this).GetEnumerator();
        }
    }
}
