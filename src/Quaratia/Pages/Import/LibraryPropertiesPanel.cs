/*
 * Edits the icon and text settings of the client's current design document in a panel: a default
 * or custom icon, a 28-pixel and a 56-pixel retina icon image, and a free text. Each user edit
 * becomes an ILo.LL8 action built on the shared settings object and goes to the client through
 * Execute. The action's callbacks and OnIconModeChanged call RefreshControls, which copies the
 * settings back into the controls. The updating flag makes the change handlers ignore those
 * programmatic writes. Setting Client hooks OnClientChanged, which picks which settings object is
 * edited and whether the panel is shown.
 */
using Quaratia.Platform;
using System;

namespace Quaratia.Pages.Import
{
    public class LibraryPropertiesPanel : cwp.AwM
    {
        /// <summary>
        /// Shared by the labels and radio items in the icon section; the static constructor sets it
        /// to Small.
        /// </summary>
        static readonly ControlSize itemSize;
        private wOW.HO2 defaultIconItem;
        private wOW.HO2 customIconItem;
        private pCw.ECW iconButton;
        private pCw.ECW retinaIconButton;
        private cwp.AwM customIconPanel;
        private nCs.HCP textBox;
        /// <summary>
        /// Replaced in OnClientChanged. For a widget library canvas it is the canvas's own object;
        /// otherwise it is a new object not given to any canvas.
        /// </summary>
        private QLa.QLZ settings;
        /// <summary>
        /// Text last loaded from settings, compared in OnTextChanged so that text equal to the
        /// stored value issues no action.
        /// </summary>
        private string lastText;
        private doC.coO client;
        /// <summary>
        /// The change handlers read this flag and return early while it is set.
        /// </summary>
        private bool updating;
        public doC.coO Client
        {
            get
            {
                return this.client;
            }
            set
            {
                this.client = value;
                // Hooks OnClientChanged through the new client, so the panel reloads settings and
                // visibility when that event fires.
                this.Client.KF3R().SyncOuterObject.Info.ncof(new EventHandler(this.OnClientChanged));
            }
        }
        /// <summary>
        /// Renders the client's canvas at 28 by 28 into an image asset, or gives Default when there
        /// is no client or the object is not an E92.f9C.
        /// </summary>
        private Yl3.ImageAsset Preview
        {
            get
            {
                if (this.client == null || !(this.client.sFYo() is E92.f9C canvas))
                {
                    return Yl3.ImageAsset.Default;
                }
                using (BrbP.Jrb4 imageRetriever = canvas.TgRQ(new xrnm.wrnp(28.0, 28.0), true))
                {
                    return U75.t7F.fq96(imageRetriever, "", -1.0, true);
                }
            }
        }
        static LibraryPropertiesPanel()
        {
            Lraj.eraw.uYtZJ6();
            LibraryPropertiesPanel.itemSize = ControlSize.Small;
        }
        /// <summary>
        /// lastText is set before Client so that OnClientChanged never compares against null, and
        /// settings gets a default before the controls are built.
        /// </summary>
        public LibraryPropertiesPanel(doC.coO client)
          : base(true, 0.0, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null)
        {
            Lraj.eraw.uYtZJ6();
            this.lastText = "";
            this.Client = client;
            this.settings = new QLa.QLZ();
            this.BuildLayout();
        }
        /// <summary>
        /// Adds the icon section first and the text section second, then a separator 3 high with a
        /// top margin of 10.
        /// </summary>
        private void BuildLayout()
        {
            this.BuildIconSection();
            this.BuildTextSection();
            Qw3.kwG separator = new Qw3.kwG();
            separator.PYL2(new NrVy.prKz(0.0, 10.0, 0.0, 0.0));
            this.uYL4(3.0);
            separator.Height = 3.0;
            separator.xFEv(fraD.xraI.qESJ(31950));
            this.lYUx(separator, true);
        }
        private void BuildTextSection()
        {
            Quaratia.Controls.SectionHeading hyperLink = new Quaratia.Controls.SectionHeading(DfF.nf1.i2JE(fraD.xraI.qESJ(52874)), null, false, false, -1.0, false);
            hyperLink.PYL2(new NrVy.prKz(0.0, 0.0, 0.0, 0.0));
            hyperLink.AlwaysExpanded = true;
            cwp.AwM container = new cwp.AwM(true, 0.0, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
            container.PYL2(new NrVy.prKz(0.0, 0.0, 14.0, 15.0));
            // The text box raises OnTextChanged, which turns each differing edit into an action.
            this.textBox = new nCs.HCP();
            this.textBox.dqCi(true);
            this.textBox.SqCy(true);
            this.textBox.AqCP(false);
            this.textBox.SYKr(new EventHandler(this.OnTextChanged));
            container.lYUx(this.textBox, true);
            hyperLink.Content = container;
            this.lYUx(hyperLink, true);
        }
        private void BuildIconSection()
        {
            // The out parameters assign iconButton and retinaIconButton here; RefreshControls
            // writes to both, so the section must be built before it runs.
            cwp.AwM iconPicker = this.CreateImagePicker(out this.iconButton, new EventHandler<P57.H55>(this.OnIconClick), new EventHandler(this.OnIconDoubleClick));
            cwp.AwM retinaIconPicker = this.CreateImagePicker(out this.retinaIconButton, new EventHandler<P57.H55>(this.OnRetinaIconClick), new EventHandler(this.OnRetinaIconDoubleClick));
            Qw3.kwG[] Items = new Qw3.kwG[4];
            Items[0] = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(52940)), null, AxStringAlignment.Near, AxStringAlignment.Center, itemSize, true);
            Items[1] = iconPicker;
            eCr.MCy retinaLabel = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(52954)), null, AxStringAlignment.Near, AxStringAlignment.Center, itemSize, true);
            retinaLabel.PYL2(new NrVy.prKz(0.0, 5.0, 0.0, 0.0));
            Items[2] = retinaLabel;
            Items[3] = retinaIconPicker;
            cwp.AwM panel = new cwp.AwM(true, 7.0, true, Items);
            panel.PYL2(new NrVy.prKz(0.0, 0.0));
            this.customIconPanel = panel;
            Quaratia.Controls.SectionHeading hyperLink = new Quaratia.Controls.SectionHeading(DfF.nf1.i2JE(fraD.xraI.qESJ(53034)), null, false, false, -1.0, false);
            hyperLink.PYL2(new NrVy.prKz(0.0, 0.0, 0.0, 0.0));
            hyperLink.ShowSeparator = false;
            hyperLink.AlwaysExpanded = true;
            // These two items sit in the group below, and its SelectedButtonChanged event drives
            // OnIconModeChanged.
            this.defaultIconItem = new wOW.HO2(DfF.nf1.i2JE(fraD.xraI.qESJ(53046)), itemSize, true, false, false, true);
            this.customIconItem = new wOW.HO2(DfF.nf1.i2JE(fraD.xraI.qESJ(53084)), itemSize, true, false, false, true);
            cwp.AwM itemRow = new cwp.AwM(false, 15.0, true, new Qw3.kwG[] { this.defaultIconItem, this.customIconItem });
            lCS.RadioButtonSet group = new lCS.RadioButtonSet();
            group.HorizontalAlignment = LayoutAlignment.Fit;
            group.VerticalAlignment = LayoutAlignment.Fit;
            // customIconPanel is stacked under the radio row; OnIconModeChanged shows it only
            // while the custom item is selected.
            group.Content = new cwp.AwM(true, 10.0, true, new Qw3.kwG[] { itemRow, this.customIconPanel });
            group.PYL2(new NrVy.prKz(0.0, 0.0, 10.0, 15.0));
            group.SelectedButtonChanged += new EventHandler<B5z.g5l>(this.OnIconModeChanged);
            hyperLink.Content = group;
            this.lYUx(hyperLink, true);
        }
        /// <summary>
        /// Builds a horizontal row with spacing 5: a 36 by 36 frame holding a 28 by 28 image, then
        /// an image control. A click on the control runs clickHandler, and a double-click on the
        /// button runs doubleClickHandler.
        /// </summary>
        private cwp.AwM CreateImagePicker(out pCw.ECW imageButton, EventHandler<P57.H55> clickHandler, EventHandler doubleClickHandler)
        {
            YCl.NCj importImageItem = new YCl.NCj(false);
            importImageItem.gYYm.FrameSize = new xrnm.wrnp(36.0, 36.0);
            importImageItem.gYYm.ImageSize = new xrnm.wrnp(28.0, 28.0);
            importImageItem.xYYU.vYdR(ControlContext.ImageControl);
            imageButton = importImageItem.gYYm;
            sWC.MWO image = importImageItem.xYYU;
            image.eYmH(clickHandler);
            sO9.UIBase box = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
            box.Width = image.Width;
            box.Content = image;
            box.VerticalAlignment = LayoutAlignment.Far;
            imageButton.nYYE(doubleClickHandler);
            cwp.AwM container = new cwp.AwM(true, 0.0, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
            container.NYxC(5.0);
            container.Vertical = false;
            container.LYU6(new Qw3.kwG[] { imageButton, box });
            return container;
        }
        /// <summary>
        /// Only a canvas whose document type is WidgetLibrary supplies persistent settings; any
        /// other object gets a fresh settings object.
        /// </summary>
        private void OnClientChanged(object sender, EventArgs args)
        {
            K95.f9F canvas = this.client.sFYo() as K95.f9F;
            if (canvas != null && canvas.pFVH().DocumentType == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            {
                if (canvas.egRI() == null)
                {
                    // Creates the canvas's settings on first use so later actions edit an object
                    // stored with the canvas.
                    canvas.bgRE(new QLa.QLZ());
                }
                this.settings = canvas.egRI();
            }
            else
            {
                this.settings = new QLa.QLZ();
            }
            this.RefreshControls();
            this.VYLW(this.Client.hFYJ());
            // The panel is shown only when bF35().znOW() is true and the current object is either
            // absent or a K95.f9F.
            this.Visible = this.Client.bF35().znOW() && (this.Client.sFYo() == null || this.Client.sFYo() is K95.f9F);
        }
        private void OnTextChanged(object sender, EventArgs args)
        {
            if (this.updating)
            {
                return;
            }
            // Skips the action when the text matches what RefreshControls last loaded.
            if (!(this.textBox.Text == this.lastText))
            {
                this.Execute(new ILo.LL8(this.settings, this.textBox.Text));
            }
        }
        private void OnIconModeChanged(object sender, EventArgs args)
        {
            // Runs before the updating check, so the custom panel also shows or hides when
            // RefreshControls changes the selection.
            this.customIconPanel.VYLW(this.customIconItem.Selected);
            if (this.updating)
            {
                return;
            }
            this.Execute(new ILo.LL8(this.settings, this.customIconItem.Selected));
            this.RefreshControls();
        }

        private void OnIconClick(object sender, P57.H55 args)
        {
            this.ImportImage(28.0, false);
        }

        private void OnRetinaIconClick(object sender, P57.H55 args)
        {
            // A retina image is imported at twice the normal size: 56 instead of 28.
            this.ImportImage(56.0, true);
        }

        private void ImportImage(double dim, bool retina)
        {
            // When the picker yields no value, the import ends without an action.
            Yl3.ImageAsset? image = uBJ.YBo.fO4S(null, false, false, 0, true);
            if (!image.HasValue)
            {
                return;
            }
            // Scales the chosen image into a dim by dim square, for example 56 by 56 for the
            // retina slot, and disposes the resource once it is converted.
            using (BrbP.Jrb4 imageResource = lrVk.hrVA.XnXh(image.Value.GetImage(), new xrnm.wrnp(dim, dim), true))
            {
                this.Execute(new ILo.LL8(this.settings, U75.t7F.fq96(imageResource, "", -1.0, true), retina));
            }
        }
        private void OnIconDoubleClick(object sender, EventArgs args)
        {
            // A double-click on the normal icon sets it to the rendered canvas preview; the retina
            // double-click below sets Default instead.
            this.Execute(new ILo.LL8(this.settings, this.Preview, false));
        }

        private void OnRetinaIconDoubleClick(object sender, EventArgs args)
        {
            this.Execute(new ILo.LL8(this.settings, Yl3.ImageAsset.Default, true));
        }

        /// <summary>
        /// Both of the action's events are routed to OnActionApplied, so the controls refresh
        /// whichever one fires. The action is then handed to the client's jF3w() for WFYV.
        /// </summary>
        private void Execute(ILo.LL8 action)
        {
            action.lgzs(new EventHandler(this.OnActionApplied));
            action.Ngzm(new EventHandler(this.OnActionApplied));
            this.client.jF3w().WFYV(action);
        }

        private void OnActionApplied(object sender, EventArgs args)
        {
            this.RefreshControls();
        }

        private void RefreshControls()
        {
            // Wraps all control writes in the updating scope so that the text and radio handlers
            // skip issuing new actions.
            using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(this.SetUpdating), this.updating))
            {
                bool custom = this.settings.Custom;
                if (custom)
                {
                    this.customIconItem.Selected = true;
                }
                else
                {
                    this.defaultIconItem.Selected = true;
                }
                // In default mode both buttons show Default, whatever images the settings still
                // hold.
                this.iconButton.Image = custom ? this.settings.zg8Z() : Yl3.ImageAsset.Default;
                this.retinaIconButton.Image = custom ? this.settings.Bg8w() : Yl3.ImageAsset.Default;
                this.textBox.Text = this.settings.jg8B;
                // Keeps lastText equal to the stored text, so a refresh alone never counts as an
                // edit.
                this.lastText = this.settings.jg8B;
            }
        }

        private void SetUpdating(bool value)
        {
            this.updating = value;
        }
    }
}
