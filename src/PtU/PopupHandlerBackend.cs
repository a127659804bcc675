/*
 * Keeps each popup container's live controller, and the windowless control host that opened it, in
 * two two-way maps, and wires container and controller events to handlers when AddPopup runs.
 * Every removal path goes through RemovePopupController: a replacement in AddPopup, a close
 * request, a controller turning invisible, and RemovePopup. That method unsubscribes the handlers
 * and drops the controller from both maps. Dragging is armed by StartDragPopup, which stores the
 * press point in dragLocation, and disarmed when the left button is released. A helper also writes
 * palette-indexed pixels as a PNG image asset.
 */
using Hjg.Pngcs;
using Hjg.Pngcs.Chunks;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using stp;

namespace PtU
{
	/// <summary>
	/// Tracks the live controller of each popup container, plus the windowless control host that
	/// opened it, and wires container events to those controllers. Build C's popup part of the
	/// platform services (ixjn.Fxjf): the containers are nfA.afH, the controllers RtD.Dte.
	/// </summary>
	public abstract class PopupHandlerBackend
	{
		/// <summary>
		/// Handlers that may see unmapped containers check ContainsKey first, while AddPopup and
		/// GetPopupWindowLocation index directly and test the result for null.
		/// </summary>
		private readonly TwoWayCollections.TwoWayDictionary<nfA.afH, RtD.Dte> PopupMap;

		/// <summary>
		/// Gets an entry only when AddPopup receives a control host; RemovePopupController clears
		/// it by value, so both maps stay in step.
		/// </summary>
		private readonly TwoWayCollections.TwoWayDictionary<tn0.Vnt, RtD.Dte> WindowlessPopupMap;

		/// <summary>
		/// NaN means no drag is armed; the constructor starts it at NaN.
		/// </summary>
		private global::Geometry.Vector2D dragLocation;
		/// <summary>
		/// Left true after ActivatePopupForm and false after ActivateFormUnflagged; during
		/// ActivateForm it keeps its previous value unless resetFlag cleared it.
		/// </summary>
		protected bool isProcessCommandKey;

        /// <summary>
        /// AddPopup dereferences the returned controller's WindowlessControlHost straight away, so
        /// neither may be null.
        /// </summary>
        protected abstract RtD.Dte CreatePopupController(nfA.afH containerInfo, global::Geometry.Vector2D location);

        /// <summary>
        /// Called after every event subscription and the map entry are in place, and before the
        /// popup's Start.
        /// </summary>
        protected abstract void InitPopupController(RtD.Dte controller);

		protected abstract void BringDependantWindow(RtD.Dte controller);

		protected abstract void RefreshWindow(RtD.Dte controller);

		public abstract void ActivateForm(bxT8.rxTa flag);

		public abstract Stream PrepareStreamForImage(Stream xformedStream, AxImageFormat srcFormat, global::Quaratia.SizeD imageSize, AxImageFormat dstFormat);

		/// <summary>
		/// Resolves host to controller to container and returns that container's gsxe();
		/// unregistered hosts give null.
		/// </summary>
		public GnV.JnP GetPopupParentFromControlHost(tn0.Vnt controlHost)
		{
			if (!WindowlessPopupMap.ContainsKey(controlHost))
			{
				return null;
			}
			return PopupMap.GetKeyFromValue(WindowlessPopupMap[controlHost]).gsxe();
		}

		public void AddPopup(nfA.afH containerInfo, global::Geometry.Vector2D location, tn0.Vnt controlHost = null)
		{
			// A container that is already mapped has its old controller torn down first, with
			// Csxw(true) and Csxw(false) around the removal and a diagnostic entry logged with
			// timing and the stack trace.
			RtD.Dte existingController = PopupMap[containerInfo];
			if (existingController != null)
			{
				UVR.EV6.nTiJ(wxDc.FxDB.bJku(385262) + (containerInfo.vsRA() ?? wxDc.FxDB.bJku(31236)) + wxDc.FxDB.bJku(13720) + DateTime.Now.ToString() + wxDc.FxDB.bJku(222150) + Environment.TickCount + Environment.NewLine + Environment.StackTrace);
				containerInfo.Csxw(true);
				RemovePopupController(existingController);
				containerInfo.Csxw(false);
			}
			RtD.Dte popupControllerBase = CreatePopupController(containerInfo, location);
			// The parent host comes from the control host, or is null when there is none, so
			// context menus then go nowhere.
			popupControllerBase.WindowlessControlHost.InitWindowEvent(new ContainerPopupHost(containerInfo, controlHost?.FsVc()));
			if (controlHost != null)
			{
				WindowlessPopupMap[controlHost] = popupControllerBase;
			}
			if (containerInfo.gsxe() != null)
			{
				// Only the first open popup whose content holds the new popup's owner is told of
				// the new window.
				foreach (nfA.afH key in PopupMap.Keys)
				{
					if (!containerInfo.gsxe().IsDescendantOf(key.gsxS()))
					{
						continue;
					}
					key.bsRf(new tvx.evs(containerInfo.gsxS()));
					break;
				}
			}
			containerInfo.ssRj(DateTime.Now.ToString() + wxDc.FxDB.bJku(222150) + Environment.TickCount + Environment.NewLine + Environment.StackTrace);
			// Mapped before the subscriptions and init so that handlers firing during them can
			// find the controller.
			PopupMap[containerInfo] = popupControllerBase;
			containerInfo.QsaZ(HandleContainerInfoCloseRequest);
			containerInfo.zsaH(HandleContainerInfoChanged);
			containerInfo.QsaD(HandleCloseOnOuterMouseClickChanged);
			containerInfo.OsaE(HandleRegisterContainerWindow);
			containerInfo.usa8(HandleContainerInfoLocationChanged);
			popupControllerBase.VisibleChanged += HandlePopupVisibleChanged;
			// Drag handlers are attached only to containers whose zsiP is true.
			if (containerInfo.zsiP)
			{
				containerInfo.Usa2(HandleDragMove);
				containerInfo.Gsae(StartDragPopup);
			}
			InitPopupController(popupControllerBase);
			// A null lsa0() result means there is nothing to start.
			LO1.jO5 popup = containerInfo.lsa0();
			if (popup == null)
			{
				return;
			}
			popup.Start();
		}

        private void HandleDragMove(object sender, QvZ.Sv4 e)
        {
            // Releasing the left button ends the drag; dragLocation stays NaN until the next
            // DragStart.
            if (!G2e.a2K.Left(e.HvP5()))
            {
                dragLocation = global::Geometry.Vector2D.NaN;
                return;
            }
            // The move is ignored until xmrq of the press point and the current point reaches 4. A
            // result of 3.9 does nothing, while 4 drags. dragLocation is not reset afterwards, so
            // every later move past the threshold calls DragPopup again.
            if (dragLocation.IsNaN() || exQj.dxQC.xmrq(dragLocation, e.Location) < 4d)
            {
                return;
            }
            nfA.afH containerInfo = (nfA.afH)sender;
            RtD.Dte popupControllerBase = PopupMap.ContainsKey(containerInfo) ? PopupMap[containerInfo] : null;
            if (popupControllerBase != null)
            {
                popupControllerBase.DragPopup();
            }
        }

        private void StartDragPopup(object sender, QvZ.Sv4 e)
        {
            dragLocation = e.Location;
        }

		public global::Geometry.Vector2D GetPopupWindowLocation(nfA.afH popup)
		{
			// Unknown popups give the zero point.
			RtD.Dte popupControllerBase = PopupMap[popup];
			if (popupControllerBase != null)
			{
				return popupControllerBase.AxLocation;
			}
			return global::Geometry.Vector2D.Zero;
		}

		private void HandleContainerInfoLocationChanged(object sender, EventArgs e)
		{
			nfA.afH containerInfo = (nfA.afH)sender;
			RtD.Dte popupControllerBase = PopupMap.ContainsKey(containerInfo) ? PopupMap[containerInfo] : null;
			if (popupControllerBase != null)
			{
				// Copies the container's ysxK() into the controller; unmapped containers are
				// ignored.
				popupControllerBase.AxLocation = containerInfo.ysxK();
			}
		}

		public void RemovePopup(tn0.Vnt controlHost)
		{
			if (WindowlessPopupMap.ContainsKey(controlHost))
			{
				// Unknown hosts are ignored.
				RemovePopupController(WindowlessPopupMap[controlHost]);
			}
		}

		private void RemovePopupController(RtD.Dte controller)
		{
			// GsR2 fires while the container is still mapped. VisibleChanged is unhooked before
			// ClosePopup, so closing cannot re-enter this method through
			// HandlePopupVisibleChanged.
			controller.ContainerInfo.GsR2(EventArgs.Empty);
			controller.VisibleChanged -= HandlePopupVisibleChanged;
			controller.ContainerInfo.SsaC(HandleContainerInfoCloseRequest);
			controller.ContainerInfo.rsa7(HandleCloseOnOuterMouseClickChanged);
			controller.ContainerInfo.nsaF(HandleContainerInfoChanged);
			controller.ContainerInfo.jsaI(HandleRegisterContainerWindow);
			controller.ContainerInfo.Esad(HandleContainerInfoLocationChanged);
			controller.ContainerInfo.Visible = false;
			controller.ClosePopup();
			// The maps are cleared last, after the controller is closed.
			PopupMap.Remove(controller.ContainerInfo);
			WindowlessPopupMap.RemoveValue(controller);
		}

		private void HandleCloseOnOuterMouseClickChanged(object sender, EventArgs e)
		{
			nfA.afH containerInfo = (nfA.afH)sender;
			// Indexes directly, so the container must still be mapped.
			PopupMap[containerInfo].CloseOnOuterMouseClick = containerInfo.lsxq();
		}

        private void HandleRegisterContainerWindow(object sender, tvx.evs e)
        {
            RtD.Dte popupControllerBase = PopupMap[(nfA.afH)sender];
            popupControllerBase.AddWindow(e.nvgd());
        }

        public virtual void OpenInBrowser(string url, Browser browser)
        {
            // None does nothing. A browser with no path from PClq falls back to Default, which
            // opens through dClV. Otherwise double quotes become %22 (a"b gives a%22b) and the URL
            // is wrapped in the same string on both sides.
            if (browser == Browser.None)
            {
                return;
            }
            Dictionary<Browser, string> browserPaths = AppRuntime.AppHost.Services.PClq();
            if (!browserPaths.ContainsKey(browser))
            {
                browser = Browser.Default;
            }
            if (browser == Browser.Default)
            {
                AppRuntime.AppHost.Services.dClV(url);
                return;
            }
            string safeUrl = url?.Replace("\"", "%22");
            AppRuntime.AppHost.Services.wClw(browserPaths[browser], wxDc.FxDB.bJku(38276) + safeUrl + wxDc.FxDB.bJku(38276));
        }

		public void ActivatePopupForm(bxT8.rxTa flag, bool resetFlag = false)
		{
			if (resetFlag)
			{
				// With resetFlag the flag is false during ActivateForm; afterwards it is always
				// true.
				isProcessCommandKey = false;
			}
			ActivateForm(flag);
			isProcessCommandKey = true;
		}

		public void ActivateFormUnflagged(bxT8.rxTa flag)
		{
			isProcessCommandKey = false;
			ActivateForm(flag);
		}

		/// <summary>
		/// A non-string value throws InvalidCastException and a null value throws
		/// NullReferenceException. Every occurrence of a fixed string is removed before trimming.
		/// </summary>
		public static string CleanText(object value)
		{
			return ((string)value).Replace(wxDc.FxDB.bJku(385384), "").Trim();
		}

        #region Helper Functions
        /// <summary>
        /// Writes an 8-bit indexed PNG with one byte per pixel in row-major order, so indexedPixels
        /// needs width*height bytes. With width 3, row 1 copies bytes 3 to 5.
        /// </summary>
        protected BmV.ImageAsset EncodeIndexedPng(byte[] indexedPixels, LiqPalette palette, int width, int height)
		{
			MemoryStream memoryStream = new MemoryStream();
			ImageInfo imageInfo = new ImageInfo(width, height, 8, false, false, true);
			PngWriter pngWriter = new PngWriter(memoryStream, imageInfo);
			PngChunkPLTE paletteChunk = new PngChunkPLTE(imageInfo);
			paletteChunk.SetNentries(palette.Count);
			PngChunkSRGB srgbChunk = new PngChunkSRGB(imageInfo);
			srgbChunk.Intent = 0;
			PngChunkTRNS transparencyChunk = new PngChunkTRNS(imageInfo);
			int[] alphas = new int[palette.Count];
			for (int colorIndex = 0; colorIndex < palette.Count; colorIndex++)
			{
				LiqColor color = palette.Entries[colorIndex];
				paletteChunk.SetEntry(colorIndex, color.R, color.G, color.B);
				alphas[colorIndex] = color.A;
			}
			transparencyChunk.SetPalletteAlpha(alphas);
			// Both chunks are marked as priority so the palette and its alphas are queued ahead of
			// the other chunks.
			transparencyChunk.Priority = true;
			paletteChunk.Priority = true;
			pngWriter.GetChunksList().Queue(paletteChunk);
			pngWriter.GetChunksList().Queue(transparencyChunk);
			pngWriter.GetChunksList().Queue(srgbChunk);
			byte[] row = new byte[width];
			for (int rowIndex = 0; rowIndex < pngWriter.ImgInfo.Rows; rowIndex++)
			{
				Array.Copy(indexedPixels, rowIndex * width, row, 0, width);
				pngWriter.WriteRowByte(row, rowIndex);
			}
			pngWriter.End();
			return new BmV.ImageAsset(memoryStream, wxDc.FxDB.bJku(2594), null, true);
		}

		/// <summary>
		/// A controller that becomes hidden is removed entirely.
		/// </summary>
		private void HandlePopupVisibleChanged(object sender, EventArgs e)
		{
			RtD.Dte popupControllerBase = (RtD.Dte)sender;
			if (!popupControllerBase.Visible)
			{
				RemovePopupController(popupControllerBase);
			}
		}

		/// <summary>
		/// Requests from containers that are no longer mapped are ignored.
		/// </summary>
		private void HandleContainerInfoCloseRequest(object sender, EventArgs e)
		{
			nfA.afH containerInfo = (nfA.afH)sender;
			if (PopupMap.ContainsKey(containerInfo))
			{
				RemovePopupController(PopupMap[containerInfo]);
			}
		}

        private void HandleContainerInfoChanged(object sender, EventArgs eventArgs)
        {
            nfA.afH containerInfo = (nfA.afH)sender;
            // BringDependantWindow always runs, and RefreshWindow runs only when fsxY() is true;
            // both index directly.
            BringDependantWindow(PopupMap[containerInfo]);
            if (!containerInfo.fsxY())
            {
                return;
            }
            RefreshWindow(PopupMap[containerInfo]);
        }

        protected PopupHandlerBackend()
        {
            PopupMap = new TwoWayCollections.TwoWayDictionary<nfA.afH, RtD.Dte>();
            WindowlessPopupMap = new TwoWayCollections.TwoWayDictionary<tn0.Vnt, RtD.Dte>();
            dragLocation = global::Geometry.Vector2D.NaN;
        }

		/// <summary>
		/// Entries is marshalled inline as 256 slots, and Count says how many are used.
		/// </summary>
		protected struct LiqPalette
		{
			public int Count;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
			public LiqColor[] Entries;
		}

		protected enum liq_error : int
		{
			/// <summary>
			/// Zero is success and the other codes use fixed values from 99 upward.
			/// </summary>
			LIQ_OK = 0,
			LIQ_QUALITY_TOO_LOW = 99,
			LIQ_VALUE_OUT_OF_RANGE = 100,
			LIQ_OUT_OF_MEMORY = 101,
			LIQ_ABORTED = 102,
			LIQ_BITMAP_NOT_AVAILABLE = 103,
			LIQ_BUFFER_TOO_SMALL = 104,
			LIQ_INVALID_POINTER = 105,
		}

		/// <summary>
		/// EncodeIndexedPng sends R, G and B to the palette chunk and A to the transparency chunk.
		/// </summary>
		protected struct LiqColor
		{
			public byte R;
			public byte G;
			public byte B;
			public byte A;
		}
        #endregion
    }
}
