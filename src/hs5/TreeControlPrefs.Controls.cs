/*
 * Builds the preferences panel for tree expand and collapse icons and keeps it in step with the
 * stored settings. The panel holds a show-icons checkbox, a grid with two preset links and two
 * image pickers that each have import and clear buttons, and a second checkbox. InitializeControls
 * creates every control, seeds it from GetShowIcons, GetExtraOption and the two image properties,
 * attaches the handlers, then nests everything and assigns the result to Content. The preset,
 * import and clear handlers only set a picker's Image, and the pickers' ImageChanged handlers copy
 * that value into CollapsedImage or ExpandedImage.
 */
using System;
using DfF;
using fraD;
using mEc;
using P57;
using pCw;
using U75;
using uBJ;
using Yl3;
namespace hs5
{
    
    
    public partial class TreeControlPrefs : hEL
    {
        /// <summary>
        /// Backing value that seeds collapsedImagePicker and is written back by
        /// OnCollapsedImageChanged; the setter touches no control, so assigning it after
        /// InitializeControls leaves the picker as it was.
        /// </summary>
        public ImageAsset CollapsedImage
        {
            get
            {
                return collapsedImage;
            }
            set
            {
                collapsedImage = value;
            }
        }
        
        /// <summary>
        /// Counterpart of CollapsedImage for expandedImagePicker, seeded and written back the same
        /// way.
        /// </summary>
        public ImageAsset ExpandedImage
        {
            get
            {
                return expandedImage;
            }
            set
            {
                expandedImage = value;
            }
        }
        
        /// <summary>
        /// Starting values are assigned before any handler is attached, so seeding the checkboxes
        /// and pickers calls no Set method and writes no property back.
        /// </summary>
        private void InitializeControls()
        {
            GridDefinitions.GridDefinition layout;
            cwp.AwM presetsRow;
            cwp.AwM collapsedRow;
            cwp.AwM expandedRow;
            eCr.MCy caption;
            layout = new GridDefinitions.GridDefinition();
            // Three Fit entries, one for each of the three children added to layout at the end,
            // plus a single Star entry in the other call.
            layout.qYrN(new GridSizing.GridSize[]
            {
                        GridSizing.GridSize.Fit,
                        GridSizing.GridSize.Fit,
                        GridSizing.GridSize.Fit});
            layout.CYrC(new GridSizing.GridSize[]
            {
                        GridSizing.GridSize.Star});
            layout.eYjO(10d);
            showIconsCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            showIconsCheckBox.Text = nf1.i2JE(xraI.qESJ(172794));
            iconsGrid = new GridDefinitions.GridDefinition();
            // Two Fit entries here match the two children, presetsRow and imagesStack, that are
            // added to iconsGrid later.
            iconsGrid.qYrN(new GridSizing.GridSize[]
            {
                        GridSizing.GridSize.Fit,
                        GridSizing.GridSize.Fit});
            iconsGrid.CYrC(new GridSizing.GridSize[]
            {
                        GridSizing.GridSize.Star});
            iconsGrid.eYjO(10d);
            iconsGrid.PYL2(new NrVy.prKz(20d, 0d, 0d, 0d));
            presetsRow = new cwp.AwM(true, 0d, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
            presetsRow.NYxC(10d);
            presetsRow.Vertical = false;
            firstPresetLink = new sWC.MWO();
            firstPresetLink.Link = true;
            firstPresetLink.bYLx(true);
            firstPresetLink.Text = nf1.i2JE(xraI.qESJ(172848));
            firstPresetLink.eYmH(new EventHandler<H55>(OnFirstPresetClicked));
            secondPresetLink = new sWC.MWO();
            secondPresetLink.Link = true;
            secondPresetLink.bYLx(true);
            secondPresetLink.Text = nf1.i2JE(xraI.qESJ(172872));
            secondPresetLink.eYmH(new EventHandler<H55>(OnSecondPresetClicked));
            imagesStack = new cwp.AwM(true, 0d, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
            imagesStack.NYxC(10d);
            collapsedRow = new cwp.AwM(true, 0d, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
            collapsedRow.Vertical = false;
            collapsedRow.NYxC(10d);
            collapsedImagePicker = new ECW();
            // Both pickers get the same 9 by 9 image size, so preset, imported and default images
            // are shown at one scale.
            collapsedImagePicker.ImageSize = new xrnm.wrnp(9d, 9d);
            collapsedImagePicker.ShowFrame = true;
            importCollapsedButton = new sWC.MWO();
            importCollapsedButton.bYLx(true);
            // The import buttons share caption id 93396 and the clear buttons share 112656, so
            // each pair shows the same text.
            importCollapsedButton.Text = nf1.i2JE(xraI.qESJ(93396));
            importCollapsedButton.PYL2(new NrVy.prKz(5d, 0d, 0d, 0d));
            importCollapsedButton.eYmH(new EventHandler<H55>(OnImportCollapsedImage));
            clearCollapsedButton = new sWC.MWO();
            clearCollapsedButton.bYLx(true);
            clearCollapsedButton.Text = nf1.i2JE(xraI.qESJ(112656));
            clearCollapsedButton.eYmH(new EventHandler<H55>(OnClearCollapsedImage));
            expandedRow = new cwp.AwM(true, 0d, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
            expandedRow.Vertical = false;
            expandedRow.NYxC(10d);
            expandedImagePicker = new ECW();
            expandedImagePicker.ImageSize = new xrnm.wrnp(9d, 9d);
            expandedImagePicker.ShowFrame = true;
            importExpandedButton = new sWC.MWO();
            importExpandedButton.bYLx(true);
            importExpandedButton.Text = nf1.i2JE(xraI.qESJ(93396));
            importExpandedButton.PYL2(new NrVy.prKz(5d, 0d, 0d, 0d));
            importExpandedButton.eYmH(new EventHandler<H55>(OnImportExpandedImage));
            clearExpandedButton = new sWC.MWO();
            clearExpandedButton.bYLx(true);
            clearExpandedButton.Text = nf1.i2JE(xraI.qESJ(112656));
            clearExpandedButton.eYmH(new EventHandler<H55>(OnClearExpandedImage));
            caption = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            caption.Text = nf1.i2JE(xraI.qESJ(172892));
            extraOptionCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            extraOptionCheckBox.Text = nf1.i2JE(xraI.qESJ(172992));
            showIconsCheckBox.Selected = GetShowIcons();
            // Gives iconsGrid the checkbox's starting state; OnShowIconsChanged passes it again on
            // every later change.
            iconsGrid.VYLW(showIconsCheckBox.Selected);
            collapsedImagePicker.Image = CollapsedImage;
            expandedImagePicker.Image = ExpandedImage;
            extraOptionCheckBox.Selected = GetExtraOption();
            showIconsCheckBox.eqvX(new System.EventHandler(OnShowIconsChanged));
            // Together with the checkbox handler this mirrors state both ways: checkbox to grid
            // through VYLW, and grid to checkbox through yYLP.
            iconsGrid.TYoN(new System.EventHandler(OnIconsGridChanged));
            collapsedImagePicker.ImageChanged += new System.EventHandler(OnCollapsedImageChanged);
            expandedImagePicker.ImageChanged += new System.EventHandler(OnExpandedImageChanged);
            extraOptionCheckBox.eqvX(new System.EventHandler(OnExtraOptionChanged));
            expandedRow.LYU6(new Qw3.kwG[]
            {
                        expandedImagePicker,
                        importExpandedButton,
                        clearExpandedButton});
            collapsedRow.LYU6(new Qw3.kwG[]
            {
                        collapsedImagePicker,
                        importCollapsedButton,
                        clearCollapsedButton});
            // Stacks the collapsed row, the expanded row and then the caption, in that order.
            imagesStack.LYU6(new Qw3.kwG[]
            {
                        collapsedRow,
                        expandedRow,
                        caption});
            presetsRow.LYU6(new Qw3.kwG[]
            {
                        firstPresetLink,
                        secondPresetLink});
            iconsGrid.LYU6(new Qw3.kwG[]
            {
                        presetsRow,
                        imagesStack});
            // The outer layout holds the show-icons checkbox, then the icons grid, then the
            // extra-option checkbox.
            layout.LYU6(new Qw3.kwG[]
            {
                        showIconsCheckBox,
                        iconsGrid,
                        extraOptionCheckBox});
            // Content is assigned only after the whole tree is built and wired.
            Content = layout;
        }
        
        private void OnShowIconsChanged(object sender, System.EventArgs e)
        {
            // Stores the new value first, then passes the same value to iconsGrid.
            SetShowIcons(showIconsCheckBox.Selected);
            iconsGrid.VYLW(showIconsCheckBox.Selected);
        }
        
        private void OnIconsGridChanged(object sender, System.EventArgs e)
        {
            // Copies the grid's reported state back into the checkbox.
            showIconsCheckBox.Selected = iconsGrid.yYLP();
        }
        
        private void OnCollapsedImageChanged(object sender, System.EventArgs e)
        {
            // Only the property is updated here; no Set method is called, unlike the two checkbox
            // handlers.
            CollapsedImage = collapsedImagePicker.Image;
        }
        
        private void OnExpandedImageChanged(object sender, System.EventArgs e)
        {
            ExpandedImage = expandedImagePicker.Image;
        }
        
        /// <summary>
        /// Stores the checkbox state right away; nothing else on the panel depends on it.
        /// </summary>
        private void OnExtraOptionChanged(object sender, System.EventArgs e)
        {
            SetExtraOption(extraOptionCheckBox.Selected);
        }
        
        private void OnImportCollapsedImage(object sender, H55 e)
        {
            // The pattern match fails for null or for any result that is not an ImageAsset, and in
            // that case the picker keeps its current image.
            if (YBo.IO4d(false) is ImageAsset image)
            {
                collapsedImagePicker.Image = image;
            }
        }
        
        private void OnClearCollapsedImage(object sender, H55 e)
        {
            // Clearing assigns ImageAsset.Default rather than null, so CollapsedImage never
            // becomes null through this button.
            collapsedImagePicker.Image = ImageAsset.Default;
        }
        
        private void OnImportExpandedImage(object sender, H55 e)
        {
            // Same rule as the collapsed import: the picker changes only when IO4d returns an
            // ImageAsset.
            if (YBo.IO4d(false) is ImageAsset image)
            {
                expandedImagePicker.Image = image;
            }
        }
        
        private void OnClearExpandedImage(object sender, H55 e)
        {
            // Resets the expanded picker to ImageAsset.Default, and the property then follows
            // through OnExpandedImageChanged.
            expandedImagePicker.Image = ImageAsset.Default;
        }
        
        private void OnFirstPresetClicked(object sender, H55 e)
        {
            // Loads the tree0 image pair with the same extra arguments used for every preset. Each
            // picker assignment then reaches its property through ImageChanged.
            collapsedImagePicker.Image = t7F.fq96(t7O.c77.tree0_collapsed, "", -1d, true);
            expandedImagePicker.Image = t7F.fq96(t7O.c77.tree0_expanded, "", -1d, true);
        }
        
        private void OnSecondPresetClicked(object sender, H55 e)
        {
            // Same as the first preset but loads the tree1 image pair.
            collapsedImagePicker.Image = t7F.fq96(t7O.c77.tree1_collapsed, "", -1d, true);
            expandedImagePicker.Image = t7F.fq96(t7O.c77.tree1_expanded, "", -1d, true);
        }
    }
}
