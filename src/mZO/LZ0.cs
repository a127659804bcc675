/*
 * Builds a settings panel of checkable options, two text boxes and an item tree, and keeps each of
 * them in step with the inherited _publisherConfig. Every click or text handler writes one value
 * through its own _publisherConfig setter, and some then turn dependent controls on or off, so a
 * sub-control is usable only while the option above it allows it. Picks in the tree go to
 * OnItemPickup, which adjusts selection and then stores the tree's whole selection. The
 * Configuration setter works the other way, reading each stored value into its control; it
 * switches containers and parent options before children query IsEffectivelyActive, so the order
 * of its steps matters.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

using Tto;
using wfu;
using GnV;
using H4h;
using hVv;
using SxQx = global::Quaratia.RectD;
using VxDz;
using Fu0;
using VJc;

using VnM;
using tQX;
using uuw;
using d0Q;
using Htz;
using P0y;
using static fQd.wQx;
using JZb;

namespace mZO
{
    public class LZ0 : global::Quaratia.Client.PublishingPanel
    {
        private utm mainOption;
        private utm labelOption;
        private H0b labelTextBox;
        private utm sectionOption;
        private utm sectionLabelOption;
        private H0b sectionLabelTextBox;
        private utm sectionDetailOption;
        private utm firstExtraOption;
        private utm secondExtraOption;
        private utm includeOption;
        private utm includeFirstOption;
        private utm includeSecondOption;
        /// <summary>
        /// Holds the label, section and extra options, so mainOption can switch all of them at once
        /// through this one panel.
        /// </summary>
        private jni optionsPanel;
        /// <summary>
        /// Its active state is recomputed by OnMainOptionClick, OnAllItemsOptionClick and the
        /// Configuration setter, each from its own condition.
        /// </summary>
        private Oun itemTree;
        private utm allItemsOption;

        public LZ0()
            : base()
        {
            txDm.oWct5B();

            jni rootPanel = new jni(true, 0d, true, (IEnumerable<JnP>)null);
            rootPanel.zsCZ(k4c.thXy);

            jni options = new jni(true, 0d, true, (IEnumerable<JnP>)null);
            options.zsCZ(k4c.thXy);
            optionsPanel = options;

            // Separate panel for the three include options, added to the root after the tree.
            jni includePanel = new jni(true, 0d, true, (IEnumerable<JnP>)null);
            includePanel.zsCZ(k4c.thXy);

            UpperCaseTextControl header = new UpperCaseTextControl("");
            header.Text = VV2.DT1g("AxStr_337e1635b72a45409b70ef33401b4d2f");

            utm main = new utm("", ControlSize.Regular, true, false, false, true);
            main.Text = VV2.DT1g("AxStr_55e4fcd75f3d46eb8a910ab474bea127");
            mainOption = main;
            mainOption.Av6m(new EventHandler(OnMainOptionClick));

            utm label = new utm("", ControlSize.Regular, true, false, false, true);
            label.Text = VV2.DT1g("AxStr_9c0aa4be49e14da999e0e67106746164");
            labelOption = label;
            labelOption.Av6m(new EventHandler(OnLabelOptionClick));

            H0b labelText = new H0b();
            labelText.tvjr(VV2.DT1g("AxStr_194668e4f58448a091271feea4da589f"));
            labelText.MinimumWidth = 120d;
            labelTextBox = labelText;
            labelTextBox.qvzJ(new EventHandler(OnLabelTextChanged));

            JnPProvider labelTextHost = new JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, new SxQx());
            labelTextHost.VerticalAlignment = LayoutAlignment.Fit;
            labelTextHost.HorizontalAlignment = LayoutAlignment.Fit;
            // Gives the text box a margin of 20 in its first component; the section label text box
            // uses the same margin.
            labelTextHost.Margin = new SxQx(20d, 0d, 0d, 0d);
            labelTextHost.Content = labelTextBox;

            UpperCaseTextControl sectionHeader = new UpperCaseTextControl("");
            sectionHeader.Text = VV2.DT1g("AxStr_337e1635b72a45409b70ef33401b4d2f");
            // Takes its second margin component from k4c.lhXT, as the extra-options header below
            // does.
            sectionHeader.Margin = new SxQx(0d, k4c.lhXT, 0d, 0d);

            utm section = new utm("", ControlSize.Regular, true, false, false, true);
            section.Text = VV2.DT1g("AxStr_086db3bd91b64cb891b7ba909c2358ed");
            sectionOption = section;
            sectionOption.Av6m(new EventHandler(OnSectionOptionClick));

            utm sectionLabel = new utm("", ControlSize.Regular, true, false, false, true);
            sectionLabel.Text = VV2.DT1g("AxStr_462a8deded714390834d5a3f3b474795");
            sectionLabelOption = sectionLabel;
            sectionLabelOption.Av6m(new EventHandler(OnSectionLabelOptionClick));

            H0b sectionLabelText = new H0b();
            sectionLabelText.tvjr(VV2.DT1g("AxStr_194668e4f58448a091271feea4da589f"));
            sectionLabelText.MinimumWidth = 120d;
            sectionLabelTextBox = sectionLabelText;
            sectionLabelTextBox.qvzJ(new EventHandler(OnSectionLabelTextChanged));

            JnPProvider sectionLabelTextHost = new JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, new SxQx());
            sectionLabelTextHost.VerticalAlignment = LayoutAlignment.Fit;
            sectionLabelTextHost.HorizontalAlignment = LayoutAlignment.Fit;
            sectionLabelTextHost.Margin = new SxQx(20d, 0d, 0d, 0d);
            sectionLabelTextHost.Content = sectionLabelTextBox;

            utm sectionDetail = new utm("", ControlSize.Regular, true, false, false, true);
            // Uv6v(ControlSize.Small) is applied to this option and to the three include options.
            sectionDetail.Uv6v(ControlSize.Small);
            sectionDetail.Text = VV2.DT1g("AxStr_94fc605df34a4d52835b5b7bdcffed79");
            sectionDetailOption = sectionDetail;
            sectionDetailOption.Av6m(new EventHandler(OnSectionDetailOptionClick));

            UpperCaseTextControl extraHeader = new UpperCaseTextControl("");
            extraHeader.Text = VV2.DT1g("AxStr_337e1635b72a45409b70ef33401b4d2f");
            extraHeader.Margin = new SxQx(0d, k4c.lhXT, 0d, 0d);

            utm firstExtra = new utm("", ControlSize.Regular, true, false, false, true);
            firstExtra.Text = VV2.DT1g("AxStr_d2acd9c9f0a341aaaf8e20f7949aab22");
            firstExtraOption = firstExtra;
            firstExtraOption.Av6m(new EventHandler(OnFirstExtraOptionClick));

            utm secondExtra = new utm("", ControlSize.Regular, true, false, false, true);
            secondExtra.Text = VV2.DT1g("AxStr_92bedc8262974d89a08c51223b000660");
            secondExtraOption = secondExtra;
            secondExtraOption.Av6m(new EventHandler(OnSecondExtraOptionClick));

            // This order is the display order inside optionsPanel. mainOption, allItemsOption, the
            // tree and the include panel sit outside it, so switching optionsPanel off leaves them
            // to their own handlers.
            optionsPanel.AddControls(new JnP[] { labelOption, labelTextHost, sectionHeader, sectionOption, sectionLabelOption, sectionLabelTextHost, sectionDetailOption, extraHeader, firstExtraOption, secondExtraOption });

            utm allItems = new utm("", ControlSize.Regular, true, false, false, true);
            allItems.Text = VV2.DT1g("AxStr_6e04fb0e59954a99a654f580b0248a1a");
            allItemsOption = allItems;
            allItemsOption.Av6m(new EventHandler(OnAllItemsOptionClick));

            Oun tree = new Oun();
            tree.XF0(false);
            tree.iFm(true);
            tree.bVT(false);
            tree.Yt8s(false);
            tree.kFw(false);
            itemTree = tree;
            itemTree.iVu(new EventHandler<Pee>(OnItemPickup));

            // The tree sits inside an Ofq whose minimum size is cZR.YMwF, and that sits in a host
            // padded by 10 in the first component.
            Ofq treeScroller = new Ofq();
            treeScroller.Content = itemTree;
            treeScroller.MinimumSize = cZR.YMwF;

            JnPProvider treeHost = new JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, new SxQx());
            treeHost.VerticalAlignment = LayoutAlignment.Fit;
            treeHost.HorizontalAlignment = LayoutAlignment.Fit;
            treeHost.Padding = new SxQx(10d, 0d, 0d, 0d);
            treeHost.Content = treeScroller;

            utm include = new utm("", ControlSize.Regular, true, false, false, true);
            include.Uv6v(ControlSize.Small);
            include.Text = VV2.DT1g("AxStr_30993f246d3e451f80ca1cdce35f8421");
            includeOption = include;
            includeOption.Av6m(new EventHandler(OnIncludeOptionClick));

            utm includeFirst = new utm("", ControlSize.Regular, true, false, false, true);
            includeFirst.Uv6v(ControlSize.Small);
            includeFirst.Text = VV2.DT1g("AxStr_e5a875487b2e421eae26b787650027ef");
            includeFirstOption = includeFirst;
            includeFirstOption.Av6m(new EventHandler(OnIncludeFirstOptionClick));

            utm includeSecond = new utm("", ControlSize.Regular, true, false, false, true);
            includeSecond.Uv6v(ControlSize.Small);
            includeSecond.Text = VV2.DT1g("AxStr_bfe1fb280c5547ada93fe03753481b7a");
            includeSecondOption = includeSecond;
            includeSecondOption.Av6m(new EventHandler(OnIncludeSecondOptionClick));

            includePanel.AddControls(new JnP[] { includeOption, includeFirstOption, includeSecondOption });

            rootPanel.AddControls(new JnP[] { header, mainOption, optionsPanel, allItemsOption, treeHost, includePanel });

            JnPProvider content = new JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, new SxQx());
            content.VerticalAlignment = LayoutAlignment.FitCenter;
            content.HorizontalAlignment = LayoutAlignment.Fill;
            // Same shared padding adjustment as the other publishing panels: k4c.ehXM with -5
            // added to the first component.
            content.Padding = k4c.ehXM + new SxQx(-5d, 0d, 0d, 0d);
            content.Content = rootPanel;
            Content = content;
        }

        private void OnMainOptionClick(object sender, EventArgs e)
        {
            // Stores the main switch first; the lines after it only change which controls are
            // active.
            _publisherConfig.a0IK(mainOption.Selected);

            // labelOption needs mainOption to be both effectively active and selected, so it stays
            // off while the whole panel is off.
            labelOption.SetActive(mainOption.IsEffectivelyActive() && mainOption.Selected);
            optionsPanel.SetActive(mainOption.Selected);
            allItemsOption.SetActive(mainOption.Selected);
            // Example: main on with all items on gives an inactive tree; main on with all items
            // off gives an active one.
            itemTree.SetActive(mainOption.Selected && !allItemsOption.Selected);
            // These run after optionsPanel has been switched, so IsEffectivelyActive is read once
            // the panel holding these options has its new state; each text box stays on only while
            // its option is selected and effectively active.
            sectionLabelTextBox.SetActive(sectionLabelOption.IsEffectivelyActive() && sectionLabelOption.Selected);
            labelTextBox.SetActive(labelOption.IsEffectivelyActive() && labelOption.Selected);
        }

        private void OnLabelOptionClick(object sender, EventArgs e)
        {
            _publisherConfig.R0IZ(labelOption.Selected);
            // Only the box's active state changes; its text and the stored text are left
            // untouched.
            labelTextBox.SetActive(labelOption.Selected);
        }

        private void OnLabelTextChanged(object sender, EventArgs e)
        {
            // Stores the full current text on each change event.
            _publisherConfig.n0IE(labelTextBox.Text);
        }

        private void OnSectionOptionClick(object sender, EventArgs e)
        {
            _publisherConfig.Q0ID(sectionOption.Selected);
            // Turning the section option off disables its label option, its text box and its
            // detail option; the text box also needs sectionLabelOption to be selected.
            sectionLabelOption.SetActive(sectionOption.Selected);
            sectionLabelTextBox.SetActive(sectionOption.Selected && sectionLabelOption.Selected);
            sectionDetailOption.SetActive(sectionOption.Selected);
        }

        private void OnSectionLabelOptionClick(object sender, EventArgs e)
        {
            _publisherConfig.R0IH(sectionLabelOption.Selected);
            sectionLabelTextBox.SetActive(sectionLabelOption.Selected);
        }

        private void OnSectionLabelTextChanged(object sender, EventArgs e)
        {
            _publisherConfig.n0I8(sectionLabelTextBox.Text);
        }

        private void OnSectionDetailOptionClick(object sender, EventArgs e)
        {
            _publisherConfig.R0I2(sectionDetailOption.Selected);
        }

        private void OnFirstExtraOptionClick(object sender, EventArgs e)
        {
            _publisherConfig.d0IY(firstExtraOption.Selected);
        }

        private void OnSecondExtraOptionClick(object sender, EventArgs e)
        {
            _publisherConfig.P0Ip(secondExtraOption.Selected);
        }

        private void OnAllItemsOptionClick(object sender, EventArgs e)
        {
            _publisherConfig.l0Ie(allItemsOption.Selected);
            // Only the tree's active state follows this option; the stored item list is not
            // touched here.
            itemTree.SetActive(!allItemsOption.Selected);
        }

        private void OnIncludeOptionClick(object sender, EventArgs e)
        {
            _publisherConfig.q0Ij(includeOption.Selected);
            // Both sub-options follow includeOption; their own Selected values and stored settings
            // stay as they are.
            includeFirstOption.SetActive(includeOption.Selected);
            includeSecondOption.SetActive(includeOption.Selected);
        }

        private void OnIncludeFirstOptionClick(object sender, EventArgs e)
        {
            _publisherConfig.a0lw(includeFirstOption.Selected);
        }

        private void OnIncludeSecondOptionClick(object sender, EventArgs e)
        {
            _publisherConfig.B0E8(includeSecondOption.Selected);
        }

        private void OnItemPickup(object sender, Pee e)
        {
            // The picked element may be null; the stored selection is refreshed in either case.
            ElementBase item = e.ayD2();

            if (item != null)
            {
                // A newly selected item also selects its nearest ancestor that is not a Yut, and
                // an unselected item is passed to itemTree.jC2G.
                if (item.IsSelected())
                {
                    ExpandParent(item);
                }
                else
                {
                    itemTree.jC2G(item);
                }
            }

            StoreSelectedItems();
        }

        /// <summary>
        /// Walks up past any Yut ancestors and selects the first ancestor that is not a Yut, unless
        /// it is already selected. Example: for an item under a Yut under group G, with G
        /// unselected, the parent is a Yut, so the call repeats for that Yut and then selects G. A
        /// null parent ends the walk with no change.
        /// </summary>
        private void ExpandParent(ElementBase item)
        {
            ElementBase parent = item.GetParent();

            if (parent is Yut)
            {
                ExpandParent(parent);
                return;
            }

            if (parent != null && !parent.IsSelected())
            {
                parent.SetSelected(true);
            }
        }

        private void StoreSelectedItems()
        {
            // Replaces the stored list with the tree's whole current selection from Qt7w, not just
            // the item that was picked.
            _publisherConfig.q0IS(itemTree.Qt7w());
        }

        public override icZ.dc4 Configuration
        {
            set
            {
                // Runs first, so the _publisherConfig reads below happen after the base class has
                // taken the new configuration.
                base.Configuration = value;

                // The main switch and optionsPanel are restored before labelTextBox reads
                // labelOption.IsEffectivelyActive further down.
                bool mainSelected = _publisherConfig.d0I1();
                labelOption.SetActive(mainSelected);
                mainOption.Selected = mainSelected;
                optionsPanel.SetActive(mainOption.Selected);
                allItemsOption.SetActive(mainOption.Selected);
                // Set from the main switch only for now; it is recomputed once the tree is loaded,
                // where the all-items setting also counts.
                itemTree.SetActive(mainOption.Selected);

                labelOption.Selected = _publisherConfig.L0Il();
                labelTextBox.Text = _publisherConfig.W0IG();
                labelTextBox.SetActive(labelOption.Selected && labelOption.IsEffectivelyActive());

                bool sectionSelected = _publisherConfig.K0Ib();
                // sectionLabelOption gets its active state from the stored section value before
                // sectionLabelTextBox queries it.
                sectionLabelOption.SetActive(sectionSelected);
                sectionOption.Selected = sectionSelected;
                sectionLabelOption.Selected = _publisherConfig.x0I9();
                sectionLabelTextBox.Text = _publisherConfig.h0Io();
                sectionLabelTextBox.SetActive(sectionLabelOption.Selected && sectionLabelOption.IsEffectivelyActive());
                sectionDetailOption.Selected = _publisherConfig.K0IV();

                firstExtraOption.Selected = _publisherConfig.x0IU();
                secondExtraOption.Selected = _publisherConfig.N0Ir();

                // The tree is filled from the document behind _configuration and given its
                // DefaultConfiguration before ot7t applies the stored items from G0IN. Both casts
                // throw InvalidCastException if uCEn returns something other than a
                // ProjectDocument.
                itemTree.Rt8B((ProjectDocument)_configuration.uCEn());
                itemTree.QCDk(((ProjectDocument)_configuration.uCEn()).DefaultConfiguration);
                itemTree.ot7t(_publisherConfig.G0IN());
                // Needs the panel itself to be effectively active and all-items to be off; a
                // stored all-items value of true leaves the tree off whatever the main switch
                // says.
                itemTree.SetActive(IsEffectivelyActive() && !_publisherConfig.X0I5());
                allItemsOption.Selected = _publisherConfig.X0I5();

                includeOption.Selected = _publisherConfig.v0IA();
                // Both sub-options are switched from includeOption before their own stored values
                // are applied.
                includeFirstOption.SetActive(includeOption.Selected);
                includeSecondOption.SetActive(includeOption.Selected);
                includeFirstOption.Selected = _publisherConfig.r0Iz();
                includeSecondOption.Selected = _publisherConfig.X0Eo();
            }
        }
    }
}
