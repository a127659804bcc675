/*
 * Shows, for one master instance, a selector of its master views and a stacked row of text and
 * image override editors for each of its flattened diagram objects that has editable text or an
 * image. Assigning ReferenceDiagramObjectInstance calls Refresh, which clears the selector, the
 * rows and OverrideKeys, then rebuilds them all. Each editor is stored in OverrideKeys together
 * with the key that names its object. Its change handler looks that key up, compares the stored
 * override with the editor's value, and when they differ applies a MasterOverridesEdit through
 * Client.Editor and calls D0ht on the instance.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace Quaratia.Custom
{
    /// <summary>
    /// Panel showing the view selector and the text and image overrides of a master instance.
    /// </summary>
    public class MasterOverridesPanel : VnM.jni
    {
        private ReferenceDiagramObject _instance;
        private readonly hdw.Xdn _client;
        private VnM.jni _overridesLayout;
        private Qf6.QfZ _viewSelector;
        private global::Quaratia.Platform.CollapsibleHeaderPanel _overridesSection;
        private global::MelsaVan.Models.Grid.GridTrackSizeList _viewRow;
        /// <summary>
        /// Maps each editor control to the override key of the object it edits. The Create*Editor
        /// methods fill it and Refresh clears it. Handlers read it with the indexer, so an editor
        /// must be added here before its handler is attached, or a lookup would throw
        /// KeyNotFoundException.
        /// </summary>
        public readonly Dictionary<GnV.JnP, CF6.oFZ> OverrideKeys;
        /// <summary>
        /// Read only by ViewSelectorChanged, which ignores selector events while this is true;
        /// SetUpdating writes it and Refresh hands SetUpdating to the guard around its rebuild.
        /// </summary>
        private bool _isUpdating;
        /// <summary>
        /// Cleared at the start of every Refresh; its contents are passed through ITqD into every
        /// override key built in this class.
        /// </summary>
        private List<Guid> _idChain;

        private hdw.Xdn Client
        {
            get { return _client; }
        }

        public ReferenceDiagramObject ReferenceDiagramObjectInstance
        {
            get { return _instance; }

            // Every assignment rebuilds the panel, even when the same instance is assigned again;
            // assigning null leaves the selector and the override list empty.
            set
            {
                _instance = value;
                Refresh();
            }
        }

        public MasterOverridesPanel(hdw.Xdn client)
            : base(true, 0d, true, null)
        {
            VxDz.txDm.oWct5B();

            OverrideKeys = new Dictionary<GnV.JnP, CF6.oFZ>();
            _idChain = new List<Guid>();
            _client = client;
            InitializeControls();
        }

        private void InitializeControls()
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList viewRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            viewRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(2d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            viewRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            _viewRow = viewRow;

            Qf6.QfZ viewSelector = new Qf6.QfZ();
            viewSelector.Cs1s(true);
            viewSelector.ksk8(ControlSize.RegularDoubleTall);
            viewSelector.zskA(false);
            viewSelector.Xs3l(true);
            viewSelector.ys3i(true);
            _viewSelector = viewSelector;
            _viewSelector.Bs1I(new EventHandler<tvx.evs>(ViewSelectorChanged));

            GnV.JnP viewLabel = new GnV.JnP();
            double viewLabelHeight = 2d;
            // The panel's minimum height is the same 2 units as the view label, so the view row
            // can still show when the override section is collapsed.
            MinimumHeight = viewLabelHeight;
            viewLabel.Height = viewLabelHeight;
            viewLabel.tCsB(wxDc.FxDB.bJku(32224));
            _viewRow.AddControls(new GnV.JnP[] { viewLabel, _viewSelector });

            VnM.jni overridesLayout = new VnM.jni(true, 0d, true, null);
            overridesLayout.Width = 230d;
            overridesLayout.zsCZ(15d);
            _overridesLayout = overridesLayout;

            global::Quaratia.Platform.CollapsibleHeaderPanel overridesSection = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(54902)), wxDc.FxDB.bJku(54924), false, false, -1d, false);
            overridesSection.kEc(true);
            _overridesSection = overridesSection;

            Tto.JnPProvider sectionContent = new Tto.JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, default(global::Quaratia.RectD));
            sectionContent.HorizontalAlignment = LayoutAlignment.Far;
            sectionContent.VerticalAlignment = LayoutAlignment.Fit;
            // Copies the 230 set on the overrides layout just above, so this must stay after that
            // assignment; each row added later is also given a width of 230.
            sectionContent.Width = _overridesLayout.Width;
            sectionContent.Margin = new global::Quaratia.RectD(0d, 0d, 15d, 15d);
            sectionContent.Content = _overridesLayout;
            _overridesSection.PEC(sectionContent);

            AddControls(new GnV.JnP[] { _viewRow, _overridesSection });
        }

        /// <summary>
        /// Turns a user's choice of view into an edit; programmatic changes made during Refresh are
        /// dropped by the _isUpdating check.
        /// </summary>
        private void ViewSelectorChanged(object sender, tvx.evs e)
        {
            if (_isUpdating)
            {
                return;
            }

            if (!OCUj())
            {
                return;
            }

            // The edit object is built from the instance before the chosen view's Id is written
            // through r00O().dmgw, and it is applied only after that write.
            eh0.dht edit = new eh0.dht(Wgh.zgc.WTqS<ReferenceDiagramObject>(ReferenceDiagramObjectInstance), false, null);
            ReferenceDiagramObjectInstance.r00O().dmgw(((CfG.ffa<Jm8.Pma>)_viewSelector.isk4()).Esgn.Id);
            ApplyEdit(edit);
        }

        /// <summary>
        /// Rebuilds the view selector and the override rows for the current instance.
        /// </summary>
        private void Refresh()
        {
            // When XCQZ reports true on the client, nothing is cleared and the old controls stay
            // in place.
            if (Client.XCQZ())
            {
                return;
            }

            // The first scope drives _isUpdating through SetUpdating, so the selector changes made
            // below do not turn into edits; the second wraps the whole rebuild in one update scope
            // of the panel.
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), _isUpdating))
            using (BeginUpdateScope(true))
            {
                // Everything is cleared before the null check, so a null instance still empties
                // the panel.
                _idChain.Clear();
                _viewSelector.DsPf();
                _overridesLayout.ClearControls();
                OverrideKeys.Clear();
                if (ReferenceDiagramObjectInstance != null)
                {
                    // The selector gets items only when the referred master has an adaptive view
                    // set. The selection is the instance's current view, or the default adaptive
                    // view when there is none.
                    if (RFO.SF0.AdaptiveViewSet(ReferenceDiagramObjectInstance.ReferredMaster) != null)
                    {
                        _viewSelector.Items = Qf6.QfZ.ssPq<Jm8.Pma>(ReferenceDiagramObjectInstance.MasterViews);
                        Jm8.Pma currentView = ReferenceDiagramObjectInstance.CurrentView != null ? ReferenceDiagramObjectInstance.CurrentView : null;
                        _viewSelector.Askx(currentView ?? ReferenceDiagramObjectInstance.MasterViews.DefaultAdaptiveView);
                    }

                    // Objects are flattened out of the instance's diagram objects; AddOverrideRow
                    // decides per object whether it gets a row.
                    foreach (YJv.oJ2 diagramObject in Wgh.zgc.JT4o<YJv.oJ2>(LJz.DiagramObjectExtensions.FlattenObjects(ReferenceDiagramObjectInstance.DiagramObjects, false, true, false, false, false, false, null)))
                    {
                        AddOverrideRow(diagramObject);
                    }
                }

                _viewRow.Visible = Wgh.zgc.PTqx<GnV.JnP>(_viewSelector.Items);
            }
        }

        /// <summary>
        /// Example: a TextRectObject with non-empty text whose capabilities also include Image and
        /// whose image is empty gets only a text editor. If it is an ImageBox, it gets both
        /// editors, text first. An object with neither gets no row.
        /// </summary>
        private void AddOverrideRow(YJv.oJ2 diagramObject)
        {
            GnV.JnP textEditor = null;
            GnV.JnP imageEditor = null;
            bool hasOverride = false;

            if (diagramObject is TextRectObject && !global::MelsaVan.StringExtensions.IsEmpty(diagramObject.Text))
            {
                textEditor = CreateTextOverrideEditor(diagramObject);
                hasOverride = true;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.Image(diagramObject.Capabilities))
            {
                BmV.ImageAsset image = diagramObject.r00O().Image;
                // Image-capable objects without an image are offered an editor only when they are
                // ImageBox, so an empty picture frame can still receive an override.
                if (!image.IsEmpty() || diagramObject is ImageBox)
                {
                    imageEditor = CreateImageOverrideEditor(diagramObject);
                    hasOverride = true;
                }
            }

            // A row is added only when at least one editor was created, so objects with nothing to
            // override leave no empty label behind.
            if (!hasOverride)
            {
                return;
            }

            VnM.jni editors = new VnM.jni(true, 17d, true, null);
            if (textEditor != null)
            {
                editors.AddControl(textEditor, true);
            }
            if (imageEditor != null)
            {
                editors.AddControl(imageEditor, true);
            }

            // The row is built by IMGv from the object's DisplayName and the editor stack; its
            // width of 230 matches the overrides layout.
            VnM.jni row = JbL.sbj.IMGv(diagramObject.DisplayName, editors, false);
            row.Width = 230d;
            _overridesLayout.AddControl(row, true);
        }

        private GnV.JnP CreateViewOverrideEditor(ReferenceDiagramObject nestedInstance)
        {
            Qf6.QfZ selector = new Qf6.QfZ();
            selector.zskA(false);
            selector.ys3i(true);
            selector.Items = Qf6.QfZ.ssPq<Jm8.Pma>(Wgh.zgc.vTql<Jm8.Pma>(nestedInstance.MasterViews.AdaptiveViews, new Jm8.Pma[] { Jm8.Pma.gsXz }));

            CF6.oFZ key = new CF6.oFZ(ReferenceDiagramObjectInstance.ReferredMaster, Wgh.zgc.ITqD<Guid>(_idChain), null, nestedInstance.EmsJ());
            Guid? viewOverride = ReferenceDiagramObjectInstance.GetViewOverride(key);
            Jm8.Pma overriddenView = viewOverride.HasValue ? nestedInstance.MasterViews.FspS(viewOverride.Value, null) : null;
            // gsXz, which is also passed in along with the nested instance's adaptive views when
            // the items are built, is selected when no view override is stored or the lookup
            // returns null.
            selector.Askx(overriddenView ?? Jm8.Pma.gsXz);

            selector.Bs1I(new EventHandler<tvx.evs>(NestedViewSelectorChanged));
            OverrideKeys[selector] = key;
            return selector;
        }

        private void NestedViewSelectorChanged(object sender, tvx.evs e)
        {
            Qf6.QfZ selector = (Qf6.QfZ)sender;
            CF6.oFZ key = OverrideKeys[selector];
            Guid? viewOverride = ReferenceDiagramObjectInstance.GetViewOverride(key);
            Guid selectedViewId = ((CfG.ffa<Jm8.Pma>)selector.isk4()).Esgn.Id;
            // Returns without an edit when the chosen view Id already equals the stored override,
            // so reselecting the same view adds nothing.
            if (viewOverride.HasValue && viewOverride.Value == selectedViewId)
            {
                return;
            }

            if (!OCUj())
            {
                return;
            }

            ApplyEdit(new MasterOverridesEdit(ReferenceDiagramObjectInstance, key, ReferenceDiagramObjectInstance.GeNewOverrideForView(key, ((CfG.ffa<Jm8.Pma>)selector.isk4()).Esgn.Id)));
            ReferenceDiagramObjectInstance.D0ht(Array.Empty<gxqi.Qxqy>());
        }

        private GnV.JnP CreateImageOverrideEditor(YJv.oJ2 diagramObject)
        {
            CF6.oFZ key = new CF6.oFZ(ReferenceDiagramObjectInstance.ReferredMaster, Wgh.zgc.ITqD<Guid>(_idChain), null, diagramObject.EmsJ());
            // The editor starts from the stored image override; with no override (null) the picker
            // keeps its default image.
            ImageOverrideEditor editor = new ImageOverrideEditor(ReferenceDiagramObjectInstance.GetImageOverride(key));
            OverrideKeys[editor] = key;
            editor.ImageChanged += ImageOverrideChanged;
            return editor;
        }

        private void ImageOverrideChanged(object sender, EventArgs e)
        {
            ImageOverrideEditor editor = (ImageOverrideEditor)sender;
            CF6.oFZ key = OverrideKeys[editor];
            BmV.ImageAsset? imageOverride = ReferenceDiagramObjectInstance.GetImageOverride(key);
            BmV.ImageAsset image = editor.Image;
            // When no override is stored, any picker change, including clearing to Empty, creates
            // an edit; it is skipped only when a stored override equals the picker's image.
            if (imageOverride.HasValue && imageOverride.Value == image)
            {
                return;
            }

            ApplyEdit(new MasterOverridesEdit(ReferenceDiagramObjectInstance, key, ReferenceDiagramObjectInstance.GetNewOverrideForImage(key, editor.Image)));
            ReferenceDiagramObjectInstance.D0ht(Array.Empty<gxqi.Qxqy>());
        }

        private GnV.JnP CreateTextOverrideEditor(YJv.oJ2 diagramObject)
        {
            P0y.H0b textBox = new P0y.H0b();
            textBox.Fvj7(true);
            textBox.XvjH(true);
            textBox.hvLN(1);
            // Before any override is applied, the box gets the result of First on the object's own
            // text with a count of 20.
            textBox.tvjr(global::MelsaVan.StringExtensions.First(diagramObject.Text, 20));

            CF6.oFZ key = new CF6.oFZ(ReferenceDiagramObjectInstance.ReferredMaster, Wgh.zgc.ITqD<Guid>(_idChain), null, diagramObject.EmsJ());
            string textOverride = ReferenceDiagramObjectInstance.GetTextOverride(key);
            // A null override leaves the value set above; any non-null override, including an
            // empty string, replaces it.
            if (textOverride != null)
            {
                textBox.Text = textOverride;
            }

            OverrideKeys[textBox] = key;
            // The override is written only when the box loses focus, not on every keystroke, so
            // one edit covers a whole typing session.
            textBox.LostFocus += new EventHandler(TextOverrideChanged);
            return textBox;
        }

        private void TextOverrideChanged(object sender, EventArgs e)
        {
            P0y.H0b textBox = (P0y.H0b)sender;
            CF6.oFZ key = OverrideKeys[textBox];
            // Equal text means no edit. A null stored override never equals the box's string, so
            // the first focus loss after the box is filled creates an override even if the text
            // was not changed.
            if (ReferenceDiagramObjectInstance.GetTextOverride(key) == textBox.Text)
            {
                return;
            }

            ApplyEdit(new MasterOverridesEdit(ReferenceDiagramObjectInstance, key, ReferenceDiagramObjectInstance.GetNewOverrideForText(key, textBox.Text)));
            ReferenceDiagramObjectInstance.D0ht(Array.Empty<gxqi.Qxqy>());
        }

        /// <summary>
        /// Every override and view change in this panel goes through this single call to the
        /// client's editor.
        /// </summary>
        private void ApplyEdit(global::MelsaVanLib.Edits.CommandEditBase edit)
        {
            Client.Editor.mMUh(edit, false);
        }

        private void SetUpdating(bool isUpdating)
        {
            _isUpdating = isUpdating;
        }

        /// <summary>
        /// Row with an image picker and an import button for an image override.
        /// </summary>
        private class ImageOverrideEditor : global::MelsaVan.Models.Grid.GridTrackSizeList
        {
            /// <summary>
            /// Backs the ImageChanged event through Add and Remove; OnImageChanged raises it with
            /// this editor as sender.
            /// </summary>
            private readonly rVz.qVm _imageChangedHandlers;
            private readonly y0m.v0w _imagePicker;

            public event EventHandler ImageChanged
            {
                add { _imageChangedHandlers.Add(value, true); }
                remove { _imageChangedHandlers.Remove(value); }
            }

            private void OnImageChanged(EventArgs e)
            {
                _imageChangedHandlers.Raise(this, e);
            }

            internal y0m.v0w ImagePicker
            {
                get { return _imagePicker; }
            }

            public BmV.ImageAsset Image
            {
                get { return ImagePicker.tsmi(); }
            }

            /// <summary>
            /// A null image leaves the picker empty. The picker's handlers are registered only
            /// after the starting image is set, so setting it cannot reach ImagePickerChanged
            /// through them.
            /// </summary>
            public ImageOverrideEditor(BmV.ImageAsset? image)
            {
                VxDz.txDm.oWct5B();

                _imageChangedHandlers = new rVz.qVm();
                // Two controls are laid out, the import button first and the picker second.
                eshP(10d);
                nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });

                y0m.v0w imagePicker = new y0m.v0w();
                imagePicker.Csmq(new global::Quaratia.SizeD(16d, 16d));
                imagePicker.zssn(true);
                imagePicker.Wsmt(true);
                imagePicker.Wsmy(AxDashStyle.Dash);
                imagePicker.Ass6(true);
                _imagePicker = imagePicker;
                if (image.HasValue)
                {
                    ImagePicker.csmg(image.Value);
                }
                ImagePicker.psmQ(new EventHandler(ImagePickerChanged));
                ImagePicker.lsmI(new EventHandler(ImagePickerCleared));

                Eff.wfO importButton = new Eff.wfO();
                importButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(203216));
                importButton.osDP(new EventHandler<C20.a2t>(ImportButtonClicked));

                Tto.JnPProvider buttonLayout = new Tto.JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, default(global::Quaratia.RectD));
                buttonLayout.HorizontalAlignment = LayoutAlignment.Fill;
                buttonLayout.VerticalAlignment = LayoutAlignment.Center;
                buttonLayout.AddControl(importButton, true);
                AddControls(new GnV.JnP[] { buttonLayout, ImagePicker });
            }

            /// <summary>
            /// Clearing the picker stores ImageAsset.Empty as its image rather than leaving it
            /// unchanged.
            /// </summary>
            private void ImagePickerCleared(object sender, EventArgs e)
            {
                ImagePicker.csmg(BmV.ImageAsset.Empty);
            }

            /// <summary>
            /// Passes any picker change on as ImageChanged with empty arguments; the panel then
            /// reads Image to get the new value.
            /// </summary>
            private void ImagePickerChanged(object sender, EventArgs e)
            {
                OnImageChanged(EventArgs.Empty);
            }

            private void ImportButtonClicked(object sender, C20.a2t e)
            {
                // A null result from OyKP, for example when nothing is imported, leaves the
                // picker's image unchanged.
                BmV.ImageAsset? image = hKg.eKU.OyKP(true);
                if (image.HasValue)
                {
                    ImagePicker.csmg(image.Value);
                }
            }
        }
    }
}
