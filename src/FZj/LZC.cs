/*
 * Builds one editable row for a single font mapping and writes the user's edits straight back into
 * that mapping object. The constructor lays out a font combo, a typeface combo, a remove button, a
 * family box and a weight/style pair on a grid. It fills each control from the mapping and only
 * then attaches the change handlers. Changing the font rebuilds the typeface list, whose first
 * entry is a label meaning no typeface. Picking a typeface copies its details into the mapping and
 * toggles UseTypeface and the weight and style boxes. The remove button edits nothing itself: it
 * raises RemoveRequested so the owning list can drop the row.
 */
using System;
using System.Collections.Generic;

namespace FZj
{
    internal class LZC : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        /// <summary>
        /// Edited in place by every change handler below; the owning list reads it back from the
        /// row when removing it, to delete the same object from its collection.
        /// </summary>
        public readonly GYk.SYN Mapping;

        private readonly Qf6.QfZ fontComboBox;
        private readonly Qf6.QfZ typefaceComboBox;
        private readonly P0y.H0b weightTextBox;
        private readonly P0y.H0b styleTextBox;

        /// <summary>
        /// Backing store for RemoveRequested, raised only from OnRemoveButtonClick.
        /// </summary>
        private readonly rVz.qVm removeRequestedHandlers;

        public LZC(GYk.SYN mapping)
        {
            VxDz.txDm.oWct5B();
            this.removeRequestedHandlers = new rVz.qVm();
            this.Mapping = mapping;
            this.Margin = new global::Quaratia.RectD(0.0, 10.0, 0.0, 15.0);
            this.NshR(10.0);
            // Three sizes on one track list and two on the other; the six controls added at the
            // end of the constructor match that 3 × 2 count, with a trailing empty control padding
            // the last slot.
            this.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            this.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });

            this.fontComboBox = CreateFontComboBox();
            // The font is looked up among the combo's items as strings; a font that isn't listed
            // is still shown by putting it into the combo's text instead of selecting an index.
            int fontIndex = Wgh.zgc.ITqD<string>(this.fontComboBox.ls3X()).IndexOf(this.Mapping.Font);
            if (fontIndex >= 0)
                this.fontComboBox.Fsku(fontIndex);
            else
                this.fontComboBox.Text = this.Mapping.Font;
            // Subscribing only after the initial value is set keeps any change event raised by
            // that setup from reaching OnFontChanged, which would rebuild the typeface list and
            // blank the weight and style boxes.
            this.fontComboBox.Bs1I(new EventHandler<tvx.evs>(this.OnFontChanged));

            this.typefaceComboBox = PropertyPanels.PropertiesEditor.CreateTypefaceCombo(190.0, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Form);
            // The list comes from the mapping's current font, so its entries only cover that
            // font's typefaces plus the leading no-typeface label.
            this.typefaceComboBox.Items = this.GetTypefaceItems(this.Mapping.Font);
            this.typefaceComboBox.SskE(this.Mapping.TypefaceName);
            this.typefaceComboBox.Bs1I(new EventHandler<tvx.evs>(this.OnTypefaceChanged));
            this.typefaceComboBox.Ns1B(hVv.VV2.DT1g(wxDc.FxDB.bJku(145858)));

            UfD.ife removeButton = new UfD.ife();
            removeButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(145904));
            removeButton.Margin = new global::Quaratia.RectD(7.0, 0.0, 0.0, 0.0);
            removeButton.osDP(new EventHandler<C20.a2t>(this.OnRemoveButtonClick));

            Tto.JnPProvider removeButtonHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
            removeButtonHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Near;
            removeButtonHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;
            removeButtonHost.Content = removeButton;

            P0y.H0b familyTextBox = new P0y.H0b();
            familyTextBox.MinimumWidth = 190.0;
            familyTextBox.tvjr(hVv.VV2.DT1g(wxDc.FxDB.bJku(145936)));
            familyTextBox.Text = this.Mapping.FontFamily;
            familyTextBox.Margin = new global::Quaratia.RectD(0.0, 0.0, 10.0, 0.0);
            familyTextBox.qvzJ(new EventHandler(this.OnFamilyChanged));

            P0y.H0b weightBox = new P0y.H0b();
            weightBox.MinimumWidth = 90.0;
            weightBox.tvjr(hVv.VV2.DT1g(wxDc.FxDB.bJku(145976)));
            weightBox.Text = this.Mapping.FontWeight;
            // Weight and style boxes start enabled only when the mapping already uses a typeface;
            // OnTypefaceChanged keeps this in step afterwards.
            weightBox.SetActive(this.Mapping.UseTypeface);
            this.weightTextBox = weightBox;
            this.weightTextBox.qvzJ(new EventHandler(this.OnWeightChanged));

            P0y.H0b styleBox = new P0y.H0b();
            styleBox.MinimumWidth = 90.0;
            styleBox.tvjr(hVv.VV2.DT1g(wxDc.FxDB.bJku(146002)));
            styleBox.Text = this.Mapping.FontStyle;
            styleBox.SetActive(this.Mapping.UseTypeface);
            this.styleTextBox = styleBox;
            this.styleTextBox.qvzJ(new EventHandler(this.OnStyleChanged));

            VnM.jni weightAndStylePanel = new VnM.jni(false, 10.0, true, (IEnumerable<GnV.JnP>)null);
            weightAndStylePanel.AddControls(new GnV.JnP[]
            {
                this.weightTextBox,
                this.styleTextBox
            });
            this.AddControls(new GnV.JnP[]
            {
                this.fontComboBox,
                this.typefaceComboBox,
                removeButtonHost,
                familyTextBox,
                weightAndStylePanel,
                new GnV.JnP()
            });
        }

        /// <summary>
        /// The row passes itself as sender when raising this event, so subscribers can cast the
        /// sender back to the row and read Mapping.
        /// </summary>
        public event EventHandler RemoveRequested
        {
            add { this.removeRequestedHandlers.Add(value, true); }
            remove { this.removeRequestedHandlers.Remove(value); }
        }

        private static Qf6.QfZ CreateFontComboBox()
        {
            Qf6.QfZ comboBox = new Qf6.QfZ();
            comboBox.ksk8(Quaratia.Platform.ControlSize.Regular);
            comboBox.Mskh(Quaratia.Platform.ControlContext.Form);
            comboBox.MinimumWidth = 190.0;
            comboBox.is3B(true);
            comboBox.yskr(true);
            comboBox.Xs3l(true);
            comboBox.qs3b(50);
            comboBox.Cs1s(true);
            comboBox.Margin = new global::Quaratia.RectD(0.0, 0.0, 10.0, 0.0);
            comboBox.esk3(new Nullable<global::Quaratia.RectD>(global::Quaratia.RectD.Zero));
            // Items are added before the default selection below, so the selection call has
            // entries to match against.
            PropertyPanels.PropertiesEditor.AddStandardSizes(comboBox);
            PropertyPanels.PropertiesEditor.AddExtraSizes(comboBox);
            // Same default value that new mappings get as their font name in the list panel, so a
            // fresh row shows the font it was created with.
            comboBox.SskE(xxAk.dxAN.smfz);
            return comboBox;
        }

        /// <summary>
        /// Resets everything that depends on the font: the mapping's font, the typeface list, the
        /// selection back to index 0 (the no-typeface label) and the weight and style texts.
        /// </summary>
        private void OnFontChanged(object sender, tvx.evs e)
        {
            string font = this.fontComboBox.Text;
            this.Mapping.Font = font;
            IEnumerable<GnV.JnP> typefaceItems = this.GetTypefaceItems(font);
            this.typefaceComboBox.Items = typefaceItems;
            // Index 0 is the label inserted by GetTypefaceItems, so this picks "no typeface"; if
            // the combo raises its selection event here, OnTypefaceChanged takes its index-0
            // branch and turns UseTypeface off.
            this.typefaceComboBox.Fsku(0);
            this.styleTextBox.Text = "";
            this.weightTextBox.Text = "";
        }

        /// <summary>
        /// Returns the typefaces from HxA3.AxAV.qm2o for the font as a list with a text label
        /// inserted in front, so real typeface entries always start at index 1; OnTypefaceChanged
        /// depends on that layout.
        /// </summary>
        private IEnumerable<GnV.JnP> GetTypefaceItems(string font)
        {
            List<GnV.JnP> items = Wgh.zgc.ITqD<GnV.JnP>(Wgh.zgc.dTqw<GnV.JnP>(HxA3.AxAV.qm2o(font)));
            V0H.TextLabel noTypefaceItem = new V0H.TextLabel(wxDc.FxDB.bJku(146026), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, false);
            fnN.xn3.TsF3<double>(noTypefaceItem, Qf6.QfZ.rs1N, 10.0);
            items.Insert(0, noTypefaceItem);
            return items;
        }

        private void OnFamilyChanged(object sender, EventArgs e)
        {
            this.Mapping.FontFamily = ((P0y.H0b) sender).Text;
        }

        private void OnTypefaceChanged(object sender, tvx.evs e)
        {
            // Index 0 is the no-typeface label: the combo text and the weight and style boxes are
            // cleared, while the mapping's stored typeface fields keep their last values and only
            // UseTypeface changes below.
            if (this.typefaceComboBox.sskJ() == 0)
            {
                this.typefaceComboBox.SskE("");
                this.styleTextBox.Text = "";
                this.weightTextBox.Text = "";
            }
            else
            {
                object selectedItem = this.typefaceComboBox.isk4();
                if (selectedItem != null)
                {
                    // Every entry after index 0 comes from HxA3.AxAV.qm2o, which is why the
                    // selected item can be cast to HxA3.AxAV here.
                    xxAk.dxAN typeface = ((HxA3.AxAV) selectedItem).lm28();
                    this.Mapping.TypefaceName = typeface.Am5q;
                    this.Mapping.TypefaceWeight = typeface.Weight;
                    this.Mapping.TypefaceStyle = typeface.Style;
                    this.Mapping.TypefaceStretch = typeface.Stretch;
                }
            }
            // True only when an item is selected and it is not the leading label; e.g. selecting
            // index 2 sets it true and enables both boxes, selecting index 0 sets it false and
            // disables them.
            this.Mapping.UseTypeface = this.typefaceComboBox.isk4() != null && this.typefaceComboBox.sskJ() != 0;
            bool useTypeface = this.Mapping.UseTypeface;
            this.styleTextBox.SetActive(useTypeface);
            this.weightTextBox.SetActive(useTypeface);
        }

        private void OnWeightChanged(object sender, EventArgs e)
        {
            this.Mapping.FontWeight = ((P0y.H0b) sender).Text;
        }

        private void OnStyleChanged(object sender, EventArgs e)
        {
            this.Mapping.FontStyle = ((P0y.H0b) sender).Text;
        }

        private void OnRemoveButtonClick(object sender, C20.a2t e)
        {
            // The click arguments are forwarded unchanged, with the row, not the button, as
            // sender.
            this.removeRequestedHandlers.Raise(this, e);
        }
    }
}
