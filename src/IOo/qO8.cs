/*
 * Manages popups that are built for container info objects, each optionally tied to a host, and
 * keeps them in step with their containers. Two two-way maps link each container info and each
 * host to its popup, so a popup can be reached from either side and removed from both at once.
 * JqPp creates and registers a popup and subscribes to the container's events; those handlers and
 * RemovePopup look popups up in the same maps, so an entry must exist before its events fire.
 * Subclasses create, show, refresh and image-convert popups through the abstract members. The
 * class also encodes paletted PNG images and opens a target in a browser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Quaratia.Platform;

namespace IOo
{
    public abstract class qO8
    {
        /// <summary>
        /// Every registered popup has an entry here, keyed by its container info; RemovePopup
        /// removes the entry again.
        /// </summary>
        private readonly TwoWayCollections.TwoWayDictionary<nWe.TWr, dOB.tO0> popupsByInfo;

        /// <summary>
        /// Only popups opened with a host argument get an entry here, so lookups by host can miss
        /// popups that exist.
        /// </summary>
        private readonly TwoWayCollections.TwoWayDictionary<iw7.tw5, dOB.tO0> popupsByHost;

        /// <summary>
        /// Set on mouse down and compared on mouse up to tell a drag from a click; TcjZ is the
        /// reset value.
        /// </summary>
        private irxv.srxh mouseDownLocation;

        protected bool lqWY;

        protected abstract dOB.tO0 LFRj(nWe.TWr containerInfo, irxv.srxh location);

        protected abstract void MFR8(dOB.tO0 popup);

        protected abstract void WFR6(dOB.tO0 popup);

        protected abstract void aFRZ(dOB.tO0 popup);

        public abstract void AFRi(srkn.frkx target);

        public abstract Stream jFRs(Stream source, AxImageFormat sourceFormat, xrnm.wrnp options, AxImageFormat targetFormat);

        public Qw3.kwG YqPD(iw7.tw5 a)
        {
            // Goes host to popup, then popup back to its container info, and returns that info's
            // zYR6(); null when the host has no popup.
            return popupsByHost.ContainsKey(a) ? popupsByInfo.GetKeyFromValue(popupsByHost[a]).zYR6() : null;
        }

        public void JqPp(nWe.TWr a, irxv.srxh b, iw7.tw5 c = null)
        {
            dOB.tO0 container = popupsByInfo[a];
            // A popup already exists for this info, so it is logged and removed before a new one
            // is made; kYlW is true only while the old one is removed.
            if (container != null)
            {
                Rf4.Logger.Write(
                    "FIXING DOUBLE FreeFormContainer ==>>>  "
                    + a.RYlf()
                    + "  "
                    + DateTime.Now.ToString()
                    + "  Start time = "
                    + Environment.TickCount
                    + Environment.NewLine
                    + Environment.StackTrace
                );
                a.kYlW(true);
                this.RemovePopup(container);
                a.kYlW(false);
            }
            // The new popup's host content wraps the info together with the host's PYZE() value,
            // or null without a host.
            dOB.tO0 _tO0 = this.LFRj(a, b);
            _tO0.WindowlessControlHost.JYZe(new DOa.zOZ(a, c == null ? null : c.PYZE()));
            if (c != null)
                popupsByHost[c] = _tO0;
            if (a.zYR6() != null)
            {
                // Finds the first registered info whose cYR9() satisfies a.zYR6().PYU3 and passes
                // it this info's cYR9() wrapped in a g5l; later matches are skipped.
                foreach (nWe.TWr key in popupsByInfo.Keys)
                    if (a.zYR6().PYU3(key.cYR9()))
                    {
                        key.cYlk(new B5z.g5l(a.cYR9()));
                        break;
                    }
            }
            a.GYlT(DateTime.Now.ToString() + "  Start time = " + Environment.TickCount + Environment.NewLine + Environment.StackTrace);
            // The map entry must exist before the handlers below are attached, because each of
            // them looks the popup up by its container.
            this.popupsByInfo[a] = _tO0;
            a.bYi1(new EventHandler(this.OnContainerClosed));
            a.UYiy(new EventHandler(this.OnContainerUpdated));
            a.RYiR(new EventHandler(this.OnCloseOnOuterClickChanged));
            a.tYiI(new EventHandler<B5z.g5l>(this.OnWindowAdded));
            a.bYiF(new EventHandler(this.OnContainerLocationChanged));
            _tO0.VisibleChanged += new EventHandler(this.OnPopupVisibleChanged);
            // The mouse handlers that allow dragging are attached only when OY3O is set.
            if (a.OY3O)
            {
                a.eYid(new EventHandler<K7T.C7v>(OnContainerMouseUp));
                a.tYi6(new EventHandler<K7T.C7v>(OnContainerMouseDown));
            }
            // MFR8 runs only after registration and subscription, and the info's qYRD() result,
            // when not null, is started last.
            this.MFR8(_tO0);
            a.qYRD()?.Start();
        }

        private void OnContainerMouseDown(object sender, K7T.C7v e)
        {
            this.mouseDownLocation = e.Location;
        }

        private void OnContainerMouseUp(object sender, K7T.C7v e)
        {
            // Any button other than left clears the stored point, so the next up event can't drag
            // without a new down event.
            if (!l50.i5Q.Left(e.CqSd()))
            {
                this.mouseDownLocation = irxv.srxh.TcjZ;
                return;
            }

            // Moves shorter than 4.0 count as clicks: down at (10,10) and up at (12,12) gives
            // about 2.83 by snXx, so nothing is dragged.
            if (this.mouseDownLocation.Kcjm() || lrVk.hrVA.snXx(this.mouseDownLocation, e.Location) < 4.0)
                return;

            var container = (nWe.TWr)sender;

            dOB.tO0 _tO0 = this.popupsByInfo.ContainsKey(container) ? this.popupsByInfo[container] : null;
            if (_tO0 == null)
                return;
            _tO0.DragPopup();
        }


        public irxv.srxh oqPB(nWe.TWr a)
        {
            dOB.tO0 _tO0 = this.popupsByInfo[a];
            // BcjK is returned when the indexer yields no popup for this info.
            return _tO0 != null ? _tO0.AxLocation : irxv.srxh.BcjK;
        }

        private void OnContainerLocationChanged(object sender, EventArgs e)
        {
            var container = (nWe.TWr)sender;

            dOB.tO0 _tO0 = this.popupsByInfo.ContainsKey(container) ? this.popupsByInfo[container] : null;
            // Copies the container's new location onto the popup, ignoring containers that no
            // longer have a popup.
            if (_tO0 != null)
                _tO0.AxLocation = container.oYRY();
        }

        public void qqPN(iw7.tw5 a)
        {
            if (!this.popupsByHost.ContainsKey(a))
                return;
            this.RemovePopup(this.popupsByHost[a]);
        }

        /// <summary>
        /// Detaches the container's handlers, calls dYld and hides the container before closing the
        /// popup, then clears both maps; the mouse handlers from JqPp stay attached.
        /// </summary>
        private void RemovePopup(dOB.tO0 popup)
        {
            popup.ContainerInfo.XYiu(new EventHandler(this.OnContainerClosed));
            popup.ContainerInfo.GYii(new EventHandler(this.OnCloseOnOuterClickChanged));
            popup.ContainerInfo.AYiJ(new EventHandler(this.OnContainerUpdated));
            popup.ContainerInfo.TYiE(new EventHandler<B5z.g5l>(this.OnWindowAdded));
            popup.ContainerInfo.iYiS(new EventHandler(this.OnContainerLocationChanged));
            popup.ContainerInfo.dYld(EventArgs.Empty);
            popup.ContainerInfo.Visible = false;
            popup.ClosePopup();
            popup.VisibleChanged -= new EventHandler(this.OnPopupVisibleChanged);
            this.popupsByHost.RemoveValue(popup);
            this.popupsByInfo.Remove(popup.ContainerInfo);
        }

        private void OnContainerUpdated(object sender, EventArgs e)
        {
            var container = (nWe.TWr)sender;
            // The popup is always refreshed through WFR6; aFRZ runs as well only when OYRQ() is
            // true.
            this.WFR6(this.popupsByInfo[container]);
            if (!container.OYRQ())
                return;
            this.aFRZ(this.popupsByInfo[container]);
        }

        private void OnContainerClosed(object sender, EventArgs e)
        {
            var container = (nWe.TWr)sender;
            if (!popupsByInfo.ContainsKey(container))
                return;
            this.RemovePopup(popupsByInfo[container]);
        }

        private void OnPopupVisibleChanged(object sender, EventArgs e)
        {
            // Only hiding closes the popup; becoming visible is ignored.
            var dialog = (dOB.tO0)sender;
            if (dialog.Visible)
                return;
            this.RemovePopup(dialog);
        }

        private void OnCloseOnOuterClickChanged(object sender, EventArgs e)
        {
            var container = (nWe.TWr)sender;
            popupsByInfo[container].CloseOnOuterMouseClick = container.wYlC();
        }

        private void OnWindowAdded(object sender, B5z.g5l e)
        {
            popupsByInfo[(nWe.TWr)sender].AddWindow(e.GqF3());
        }

        public virtual void JFRb(string a, Quaratia.Platform.Browser b)
        {
            if (b == Quaratia.Platform.Browser.None)
                return;
            // Browsers missing from the sF7d map fall back to Default, which opens a directly
            // through HF7B.
            Dictionary<Quaratia.Platform.Browser, string> aspNetServerForBrowser = B7o.O78.jq5V().sF7d();
            if (!aspNetServerForBrowser.ContainsKey(b))
                b = Quaratia.Platform.Browser.Default;
            if (b == Quaratia.Platform.Browser.Default)
            {
                B7o.O78.jq5V().HF7B(a);
                return;
            }
            // Other browsers get their mapped server string plus a local prerelease address built
            // from a.
            B7o.O78.jq5V().lF73(aspNetServerForBrowser[b], "http://localhost/Prerelease/" + a + "/");
        }

        /// <summary>
        /// Writes an 8-bit paletted PNG of c columns by d rows from the pixel bytes in a, with
        /// colors and per-entry alpha taken from the first fc0F entries of b.
        /// </summary>
        protected Yl3.ImageAsset TqWj(byte[] a, brhH b, int c, int d)
        {
            var stream = new MemoryStream();
            var imageInfo = new QrgV.VrgK(c, d, 8, false, false, true);
            var writer = new prg3.ergG(stream, imageInfo);
            var palette = new crAY.FrAi(imageInfo);
            palette.tcsJ(b.fc0F);
            var extraChunk = new DrA5.IrAF(imageInfo);
            extraChunk.jcxg(0);
            var transparency = new Urky.crAz(imageInfo);
            // Colors go into the palette and alpha values into the transparency chunk, one index
            // per entry.
            var alphas = new int[b.fc0F];
            for (int index = 0; index < b.fc0F; ++index)
            {
                CrhU crhU = b.jc0S[index];
                palette.vcsd(index, crhU.Wc0l, crhU.wc0R, crhU.ec0i);
                alphas[index] = crhU.Lc03;
            }

            transparency.ncx9(alphas);
            transparency.BcA9(true);
            palette.BcA9(true);
            writer.fc4t().ecA1(palette);
            writer.fc4t().ecA1(transparency);
            writer.fc4t().ecA1(extraChunk);
            var row = new byte[c];
            // Pixel rows are packed c bytes apiece, so row r starts at r*c: with c=4, row 2 is
            // bytes 8 to 11, and a must hold c times the writer's row count bytes.
            for (int rowIndex = 0; rowIndex < writer.HcdF.KcFX; ++rowIndex)
            {
                Array.Copy(a, rowIndex * c, row, 0, c);
                writer.ac4N(row, rowIndex);
            }

            writer.End();
            return new Yl3.ImageAsset(stream, "image/png", null, true);
        }

        public void xqW7(srkn.frkx a, bool b = false)
        {
            // lqWY is cleared during AFRi only when b is true, and is true once the call returns.
            if (b)
                lqWY = false;
            AFRi(a);
            lqWY = true;
        }

        public void OqWG(srkn.frkx a)
        {
            // Unlike xqW7, this leaves lqWY false after AFRi.
            lqWY = false;
            AFRi(a);
        }


        public static string pqWO(object a)
        {
            // Casting fails for a non-string, and a null argument throws on Replace; every
            // occurrence of the text is removed, not only a leading one, before trimming.
            return ((string)a).Replace("表单_", "").Trim();
        }

        protected qO8()
        {
            this.popupsByInfo = new TwoWayCollections.TwoWayDictionary<nWe.TWr, dOB.tO0>();
            this.popupsByHost = new TwoWayCollections.TwoWayDictionary<iw7.tw5, dOB.tO0>();
            this.mouseDownLocation = irxv.srxh.TcjZ;
        }

        /// <summary>
        /// Status codes defined for this class and its subclasses; success is 0 and the error
        /// values run from 99 to 105.
        /// </summary>
        protected enum liq_error
        {
            LIQ_OK = 0,
            LIQ_QUALITY_TOO_LOW = 99, // 0x00000063
            LIQ_VALUE_OUT_OF_RANGE = 100, // 0x00000064
            LIQ_OUT_OF_MEMORY = 101, // 0x00000065
            LIQ_ABORTED = 102, // 0x00000066
            LIQ_BITMAP_NOT_AVAILABLE = 103, // 0x00000067
            LIQ_BUFFER_TOO_SMALL = 104, // 0x00000068
            LIQ_INVALID_POINTER = 105, // 0x00000069
        }
        /// <summary>
        /// Palette layout used by TqWj: fc0F counts the used entries, and marshalling fixes jc0S at
        /// 256 entries.
        /// </summary>
        protected struct brhH
        {
            public int fc0F;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public CrhU[] jc0S;
        }

        /// <summary>
        /// One palette entry; TqWj reads the first three bytes as color components and Lc03 as
        /// alpha.
        /// </summary>
        protected struct CrhU
        {
            public byte Wc0l;
            public byte wc0R;
            public byte ec0i;
            public byte Lc03;
        }
    }
}
