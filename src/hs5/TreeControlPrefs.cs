/*
 * Holds the two images and two flags for the tree preferences. The constructor stores them before
 * building the controls, and the get/set methods let the handlers in the other part of the class
 * read and update the flags.
 */
using System.Runtime.CompilerServices;
using mEc;
using pCw;
using Yl3;
namespace hs5
{
    public partial class TreeControlPrefs : hEL
    {
        /// <summary>
        /// These controls are assigned only in InitializeControls. The rows and caption built there
        /// stay local.
        /// </summary>
        LOj.XOw showIconsCheckBox;
        
        GridDefinitions.GridDefinition iconsGrid;
        
        sWC.MWO firstPresetLink;
        
        sWC.MWO secondPresetLink;
        
        cwp.AwM imagesStack;
        
        ECW collapsedImagePicker;
        
        sWC.MWO importCollapsedButton;
        
        sWC.MWO clearCollapsedButton;
        
        ECW expandedImagePicker;
        
        sWC.MWO importExpandedButton;
        
        sWC.MWO clearExpandedButton;
        
        LOj.XOw extraOptionCheckBox;
        
        private ImageAsset collapsedImage;
        private ImageAsset expandedImage;
        /// <summary>
        /// The false initializers never last, because the constructor overwrites all four fields.
        /// </summary>
        private bool showIcons = false;
        private bool extraOption = false;

        /// <summary>
        /// The values are stored before the controls are built, so the pickers and checkboxes
        /// start from them.
        /// </summary>
        public TreeControlPrefs(ImageAsset collapsedImage, ImageAsset expandedImage, bool showIcons, bool extraOption)
        {
            Lraj.eraw.uYtZJ6();
            this.collapsedImage = collapsedImage;
            this.expandedImage = expandedImage;
            this.showIcons = showIcons;
            this.extraOption = extraOption;
            InitializeControls();
        }
        
        /// <summary>
        /// Read once by InitializeControls to seed the checkbox. SetShowIcons is called from
        /// OnShowIconsChanged.
        /// </summary>
        [SpecialName]
        public bool GetShowIcons()
        {
            return this.showIcons;
        }
        
        [SpecialName]
        public void SetShowIcons(bool value)
        {
            this.showIcons = value;
        }
        
        /// <summary>
        /// Seeds extraOptionCheckBox. SetExtraOption is called from OnExtraOptionChanged.
        /// </summary>
        [SpecialName]
        public bool GetExtraOption()
        {
            return this.extraOption;
        }
        
        [SpecialName]
        public void SetExtraOption(bool value)
        {
            this.extraOption = value;
        }
    }
}
