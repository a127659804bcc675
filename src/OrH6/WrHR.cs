/*
 * Edits a widget library's icon and text settings through a panel with two sections: a
 * default/custom radio pair with normal and retina image pickers, and a text box. Settings come
 * from the current document's library when it is a widget library; otherwise a detached instance
 * is used. Every user edit is wrapped in a d1GZ command and handed to client.OLnh(). Both command
 * callbacks call RefreshFromSettings, which copies the settings back into the controls. The
 * updating flag stops the change handlers from turning those writes into new commands.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using AUwd;
using b14t;
using B148;
using BAW8;
using BUaS;
using bVak;
using e1GS;
using EAkj;
using eAZd;
using F1G3;
using Quaratia.Client.DiagramEditing.Helpers;
using FUkl;
using FUoH;
using KUQl;
using Size2D = global::Geometry.Size2D;
using oOIL;
using oyUQ;
using qyUr;
using rVnT;
using SOWk;
using vUEa;
using VUyP;
using XOFN;
using YVS5;

namespace OrH6
{
    public class WrHR : hOM0.wOMe
    {
        /// <summary>
        /// Size shared by every label and radio button built by this panel.
        /// </summary>
        private static readonly ControlSize DefaultSize;

        private kUwt defaultRadio;

        private kUwt customRadio;

        private PUaZ normalImageButton;

        private PUaZ retinaImageButton;

        private hOM0.wOMe customPanel;

        private PUQK textBox;

        private E1GY settings;

        /// <summary>
        /// Text most recently written from settings; OnTextChanged issues no command while the box
        /// still holds exactly this text.
        /// </summary>
        private string lastText = "";

        private aVnH client;

        /// <summary>
        /// Set while RefreshFromSettings writes into the controls; the text and radio handlers
        /// check it so programmatic updates do not become commands.
        /// </summary>
        private bool updating;

        static WrHR()
        {
            dLvA.DLvO.MTTr();
            DefaultSize = ControlSize.Small;
        }

        public aVnH Client
        {
            get => client;
            // Assigning a client subscribes OnDocumentChanged to its document's change event; the
            // getter used for that already returns the new value.
            set
            {
                client = value;
                Client.qLnu().SyncOuterObject.Info.OnFire += OnDocumentChanged;
            }
        }

        private SOWk.CacheableImageSource Preview
        {
            // Default normal icon: a 28×28 image rendered by the client's library, or Empty when
            // there is no client or the library is not a gyUo. The rendered xAkT is disposed once
            // it has been converted to an image source.
            get
            {
                if (client == null)
                {
                    return SOWk.CacheableImageSource.Empty;
                }
                gyUo library = client.fLer() as gyUo;
                if (library == null)
                {
                    return SOWk.CacheableImageSource.Empty;
                }
                using (xAkT image = library.zyU0(new Size2D(28.0, 28.0), true))
                {
                    return qUy6.YUyp(image, "", -1.0, true);
                }
            }
        }

        public WrHR(aVnH client)
            : base(true, 0.0, true, (IEnumerable<YOFg>)null)
        {
            dLvA.DLvO.MTTr();
            Client = client;
            // Settings start as a fresh E1GY until a document-change event replaces them with the
            // library's own instance.
            settings = new E1GY();
            BuildLayout();
        }

        private void BuildLayout()
        {
            BuildIconSection();
            BuildTextSection();
            YOFg separator = new YOFg();
            separator.KO99(new BoundingBox(0.0, 10.0, 0.0, 0.0));
            // The same 3.0 serves as the panel's spacing and as the height of the closing
            // separator, which is added after both sections.
            double spacing = 3.0;
            EO9n(spacing);
            separator.Height = spacing;
            separator.DLlo(lLQ0.ELQe.ULf1(30990));
            vOFS(separator, true);
        }

        private void BuildTextSection()
        {
            mtr.Jtx section = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(52094)), null, false, false, -1.0, false);
            section.KO99(new BoundingBox(0.0, 0.0, 0.0, 0.0));
            section.gtu(value: true);
            hOM0.wOMe content = new hOM0.wOMe(true, 0.0, true, (IEnumerable<YOFg>)null);
            content.KO99(new BoundingBox(0.0, 0.0, 14.0, 15.0));
            PUQK pUQK = new PUQK();
            pUQK.UUfT(value: true);
            pUQK.iUfY(value: true);
            pUQK.wUfu(value: false);
            textBox = pUQK;
            // Text changes reach OnTextChanged, including those made by RefreshFromSettings.
            textBox.OOjM(OnTextChanged);
            content.vOFS(textBox, true);
            section.Xtt(content);
            vOFS(section, true);
        }

        private void BuildIconSection()
        {
            // Both pickers share one builder and differ only in their import and reset handlers;
            // each stores its image button so RefreshFromSettings can update the shown image.
            hOM0.wOMe normalPicker = CreateImagePicker(out normalImageButton, OnImportNormal, OnResetNormal);
            hOM0.wOMe retinaPicker = CreateImagePicker(out retinaImageButton, OnImportRetina, OnResetRetina);

            YOFg[] panelItems = new YOFg[4];
            panelItems[0] = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(52160)), null, AxStringAlignment.Near, AxStringAlignment.Center, DefaultSize, true);
            panelItems[1] = normalPicker;
            nUd5.yUdP retinaLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(52174)), null, AxStringAlignment.Near, AxStringAlignment.Center, DefaultSize, true);
            retinaLabel.KO99(new BoundingBox(0.0, 5.0, 0.0, 0.0));
            panelItems[2] = retinaLabel;
            panelItems[3] = retinaPicker;
            hOM0.wOMe panel = new hOM0.wOMe(true, 7.0, true, panelItems);
            panel.KO99(new BoundingBox(0.0, 0.0));
            // Kept so OnCustomChanged can toggle the whole picker panel together with the custom
            // radio.
            customPanel = panel;

            mtr.Jtx section = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(52254)), null, false, false, -1.0, false);
            section.KO99(new BoundingBox(0.0, 0.0, 0.0, 0.0));
            section.ite(value: false);
            section.gtu(value: true);

            defaultRadio = new kUwt(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(52266)), DefaultSize, true, false, false, true);
            customRadio = new kUwt(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(52304)), DefaultSize, true, false, false, true);
            hOM0.wOMe radioRow = new hOM0.wOMe(false, 15.0, true, new YOFg[] { defaultRadio, customRadio });

            WUo9 container = new WUo9();
            container.HorizontalAlignment = LayoutAlignment.Fit;
            container.VerticalAlignment = LayoutAlignment.Fit;
            container.Content = new hOM0.wOMe(true, 10.0, true, new YOFg[] { radioRow, customPanel });
            container.KO99(new BoundingBox(0.0, 0.0, 10.0, 15.0));
            // Radio selection changes inside the container are routed to OnCustomChanged.
            container.IUoh(new EventHandler<r144>(OnCustomChanged));
            section.Xtt(container);
            vOFS(section, true);
        }

        /// <summary>
        /// Builds a horizontal row, spaced by 5, that holds an image button and its import button.
        /// ev runs when an image is imported, and evrst is attached to the image button as its
        /// reset action.
        /// </summary>
        private hOM0.wOMe CreateImagePicker(out PUaZ button, EventHandler<c14w> ev, EventHandler evrst)
        {
            dUkK picker = new dUkK(false);
            picker.PUk7.uUky(new Size2D(36.0, 36.0));
            picker.PUk7.MUkO(new Size2D(28.0, 28.0));
            picker.xUkD.TOIt(ControlContext.ImageControl);
            button = picker.PUk7;
            zOIq importButton = picker.xUkD;
            importButton.GOLJ(ev);
            // The holder takes the import button's width and aligns it to the far vertical edge of
            // the row.
            oUEl holder = new oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BoundingBox));
            holder.Width = importButton.Width;
            holder.Content = importButton;
            holder.VerticalAlignment = LayoutAlignment.Far;
            button.sUkG(evrst);
            hOM0.wOMe row = new hOM0.wOMe(true, 0.0, true, (IEnumerable<YOFg>)null);
            row.IOM4(5.0);
            row.Vertical = false;
            row.WOFX(new YOFg[] { button, holder });
            return row;
        }

        private void OnDocumentChanged(object a, EventArgs b)
        {
            // Library settings are used only for widget-library documents. If the library has no
            // settings object, one is created and stored on it first, so later commands change the
            // library's own instance.
            IyUx library = client.fLer() as IyUx;
            if (library != null && library.rFrX().IODR() == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            {
                if (library.AyUO() == null)
                {
                    library.AyUA(new E1GY());
                }
                settings = library.AyUO();
            }
            else
            {
                // Other documents get a detached instance, so edits made there are not stored on
                // any library.
                settings = new E1GY();
            }
            RefreshFromSettings();
            nO94(Client.DLeb());
            // The panel is shown only when hLn7().CODD() holds and the document has either no
            // library or an IyUx one.
            Visible = Client.hLn7().CODD() && (Client.fLer() == null || Client.fLer() is IyUx);
        }

        private void OnTextChanged(object a, EventArgs b)
        {
            if (updating)
            {
                return;
            }
            // Skips text equal to what the last refresh wrote, so re-entering the same value
            // issues no command.
            if (textBox.Text == lastText)
            {
                return;
            }
            ApplyCommand(new d1GZ(settings, textBox.Text));
        }

        private void OnCustomChanged(object a, EventArgs b)
        {
            // This runs before the updating check so the custom panel follows the radio during a
            // refresh too; for example, it is shown when settings.Custom is true.
            customPanel.nO94(customRadio.Selected);
            if (updating)
            {
                return;
            }
            ApplyCommand(new d1GZ(settings, customRadio.Selected));
            // Refreshing after submitting the command brings the radios back in line with the
            // stored settings.
            RefreshFromSettings();
        }

        private void OnImportNormal(object a, c14w b)
        {
            // Normal icons are scaled to 28×28 and retina icons to 56×56, twice that size.
            ImportImage(28.0, retina: false);
        }

        private void OnImportRetina(object a, c14w b)
        {
            ImportImage(56.0, retina: true);
        }

        private void ImportImage(double dim, bool retina)
        {
            SOWk.CacheableImageSource? picked = ReadWriteHelpers.LoadImage(null, false, false, 0, true);
            // When no image is picked there is no value, and the settings stay unchanged.
            if (!picked.HasValue)
            {
                return;
            }
            using (xAkT image = PAZt.kASq(picked.Value.GetImage(), new Size2D(dim, dim), true))
            {
                ApplyCommand(new d1GZ(settings, qUy6.YUyp(image, "", -1.0, true), retina));
            }
        }

        private void OnResetNormal(object a, EventArgs b)
        {
            // Resetting the normal icon stores the library's rendered preview, while resetting the
            // retina icon stores Empty.
            ApplyCommand(new d1GZ(settings, Preview, false));
        }

        private void OnResetRetina(object a, EventArgs b)
        {
            ApplyCommand(new d1GZ(settings, SOWk.CacheableImageSource.Empty, true));
        }

        private void ApplyCommand(d1GZ a)
        {
            // Both callbacks refresh the controls, so the panel matches the settings whichever of
            // the two the command raises.
            a.A1wG(OnCommandExecuted);
            a.h1wt(OnCommandExecuted);
            client.OLnh().gLek(a);
        }

        private void OnCommandExecuted(object a, EventArgs b)
        {
            RefreshFromSettings();
        }

        private void RefreshFromSettings()
        {
            // Controls written inside this scope fire their change handlers; the scope is given
            // SetUpdating and the current flag so those handlers can return early instead of
            // issuing commands.
            using (dVSP.QVS4(new tVal<bool>(SetUpdating), updating))
            {
                bool custom = settings.Custom;
                if (custom)
                {
                    customRadio.Selected = true;
                }
                else
                {
                    defaultRadio.Selected = true;
                }
                // With Custom off, both image buttons show Empty, whatever images the settings
                // still hold.
                normalImageButton.aUk9(custom ? settings.d1Gw() : SOWk.CacheableImageSource.Empty);
                retinaImageButton.aUk9(custom ? settings.p1Gm() : SOWk.CacheableImageSource.Empty);
                textBox.Text = settings.s1GW;
                // lastText must match the text just written so OnTextChanged ignores it.
                lastText = settings.s1GW;
            }
        }

        private void SetUpdating(bool a)
        {
            updating = a;
        }
    }
}
