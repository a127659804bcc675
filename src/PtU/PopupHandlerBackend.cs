using Quaratia.Events;
using Quaratia.Interface;
using Quaratia.NewPopup;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using stp;
using AxSize = global::Geometry.Size2D;

namespace PtU
{
	/// <summary>
	/// Tracks the live controller of each popup container, plus the windowless control host that
	/// opened it, and wires container events to those controllers.
	/// </summary>
	public abstract class PopupHandlerBackend
	{
		private readonly LinkMap<PopupContainerInfo, PopupControllerBase> PopupMap;

		private readonly LinkMap<WindowlessControlHost, PopupControllerBase> WindowlessPopupMap;

		private Location dragLocation;
		protected bool isProcessCommandKey;

        protected abstract PopupControllerBase CreatePopupController(PopupContainerInfo containerInfo, Location location);

        protected abstract void InitPopupController(PopupControllerBase controller);

		protected abstract void BringDependantWindow(PopupControllerBase controller);

		protected abstract void RefreshWindow(PopupControllerBase controller);

		public abstract void ActivateForm(ClientOptionFlag flag);

		public abstract Stream PrepareStreamForImage(Stream xformedStream, AxImageFormat srcFormat, AxSize imageSize, AxImageFormat dstFormat);

		public PopupParent GetPopupParentFromControlHost(WindowlessControlHost controlHost)
		{
			// A control host with no open popup yields null rather than throwing.
			if (!WindowlessPopupMap.ContainsKey(controlHost))
			{
				return null;
			}
			return PopupMap.GetKeyFromValue(WindowlessPopupMap[controlHost]).GetParent();
		}

		public void AddPopup(PopupContainerInfo containerInfo, Location location, WindowlessControlHost controlHost = null)
		{
			// The indexer is expected to yield null for an unknown container, since that result is
			// tested here.
			PopupControllerBase existingController = PopupMap[containerInfo];
			if (existingController != null)
			{
				Logger.LogMessage(StringResources.Get(385262) + (containerInfo.GetName() ?? StringResources.Get(31236)) + StringResources.Get(13720) + DateTime.Now.ToString() + StringResources.Get(222150) + Environment.TickCount + Environment.NewLine + Environment.StackTrace);
				// The replacing flag is set only while the old controller is torn down, so closing
				// handlers can tell a replacement from a real close.
				containerInfo.SetReplacing(true);
				RemovePopupController(existingController);
				containerInfo.SetReplacing(false);
			}
			PopupControllerBase popupControllerBase = CreatePopupController(containerInfo, location);
			// The new host forwards context menus to the opening control's host when there is one.
			popupControllerBase.WindowlessControlHost.InitWindowEvent(new ContainerPopupHost(containerInfo, controlHost?.GetPopupHost()));
			if (controlHost != null)
			{
				WindowlessPopupMap[controlHost] = popupControllerBase;
			}
			if (containerInfo.GetParent() != null)
			{
				// Only the first open popup whose parent owns this id is told of the new window.
				foreach (PopupContainerInfo key in PopupMap.Keys)
				{
					if (!containerInfo.GetParent().IsParentOf(key.GetId()))
					{
						continue;
					}
					key.RaiseRegisterContainerWindow(new WindowIdEventArgs(containerInfo.GetId()));
					break;
				}
			}
			// The creation trace and the container's time and tick count match the duplicate
			// message above.
			containerInfo.SetCreationTrace(DateTime.Now.ToString() + StringResources.Get(222150) + Environment.TickCount + Environment.NewLine + Environment.StackTrace);
			PopupMap[containerInfo] = popupControllerBase;
			containerInfo.CloseRequest += HandleContainerInfoCloseRequest;
			containerInfo.Changed += HandleContainerInfoChanged;
			containerInfo.CloseOnOuterMouseClickChanged += HandleCloseOnOuterMouseClickChanged;
			containerInfo.RegisterContainerWindow += HandleRegisterContainerWindow;
			containerInfo.LocationChanged += HandleContainerInfoLocationChanged;
			popupControllerBase.VisibleChanged += HandlePopupVisibleChanged;
			// Drag handlers are attached only for draggable containers and are not detached on
			// removal.
			if (containerInfo.IsDraggable)
			{
				containerInfo.DragMove += HandleDragMove;
				containerInfo.DragStart += StartDragPopup;
			}
			InitPopupController(popupControllerBase);
			IPopup popup = containerInfo.GetPopup();
			if (popup == null)
			{
				return;
			}
			popup.Start();
		}

        private void HandleDragMove(object sender, LocationEventArgs e)
        {
            // Releasing the left button ends the drag; dragLocation stays NULL until the next
            // DragStart.
            if (!MouseButtonState.Left(e.GetButtons()))
            {
                dragLocation = Location.NULL;
                return;
            }
            // Movement under 4 units from the start point does not start a drag, so a plain click
            // does not move the popup.
            if (dragLocation.IsNull() || GeometryUtil.Distance(dragLocation, e.Location) < 4d)
            {
                return;
            }
            PopupContainerInfo containerInfo = (PopupContainerInfo)sender;
            PopupControllerBase popupControllerBase = PopupMap.ContainsKey(containerInfo) ? PopupMap[containerInfo] : null;
            if (popupControllerBase != null)
            {
                popupControllerBase.DragPopup();
            }
        }

        private void StartDragPopup(object sender, LocationEventArgs e)
        {
            dragLocation = e.Location;
        }

		public Location GetPopupWindowLocation(PopupContainerInfo popup)
		{
			// Unknown popups give Location.EMPTY.
			PopupControllerBase popupControllerBase = PopupMap[popup];
			if (popupControllerBase != null)
			{
				return popupControllerBase.AxLocation;
			}
			return Location.EMPTY;
		}

		private void HandleContainerInfoLocationChanged(object sender, EventArgs e)
		{
			PopupContainerInfo containerInfo = (PopupContainerInfo)sender;
			PopupControllerBase popupControllerBase = PopupMap.ContainsKey(containerInfo) ? PopupMap[containerInfo] : null;
			if (popupControllerBase != null)
			{
				popupControllerBase.AxLocation = containerInfo.GetLocation();
			}
		}

		public void RemovePopup(WindowlessControlHost controlHost)
		{
			if (WindowlessPopupMap.ContainsKey(controlHost))
			{
				RemovePopupController(WindowlessPopupMap[controlHost]);
			}
		}

		private void RemovePopupController(PopupControllerBase controller)
		{
			// OnClosing runs before handlers are detached and the popup is hidden, so listeners
			// still see a registered popup.
			controller.ContainerInfo.OnClosing(EventArgs.Empty);
			controller.VisibleChanged -= HandlePopupVisibleChanged;
			controller.ContainerInfo.CloseRequest -= HandleContainerInfoCloseRequest;
			controller.ContainerInfo.CloseOnOuterMouseClickChanged -= HandleCloseOnOuterMouseClickChanged;
			controller.ContainerInfo.Changed -= HandleContainerInfoChanged;
			controller.ContainerInfo.RegisterContainerWindow -= HandleRegisterContainerWindow;
			controller.ContainerInfo.LocationChanged -= HandleContainerInfoLocationChanged;
			// Handlers are removed first, so hiding the container and closing the popup do not
			// call back into this class for a controller that is being removed.
			controller.ContainerInfo.Visible = false;
			controller.ClosePopup();
			// Both maps drop the controller last; a controller with no control host entry is
			// simply not found by RemoveValue.
			PopupMap.Remove(controller.ContainerInfo);
			WindowlessPopupMap.RemoveValue(controller);
		}

		private void HandleCloseOnOuterMouseClickChanged(object sender, EventArgs e)
		{
			PopupContainerInfo containerInfo = (PopupContainerInfo)sender;
			PopupMap[containerInfo].CloseOnOuterMouseClick = containerInfo.IsCloseOnOuterMouseClick();
		}

        private void HandleRegisterContainerWindow(object sender, WindowIdEventArgs e)
        {
            PopupControllerBase popupControllerBase = PopupMap[(PopupContainerInfo)sender];
            popupControllerBase.AddWindow(e.GetWindowId());
        }

        public virtual void OpenInBrowser(string url, Browser browser)
        {
            // Browser.None opens nothing.
            if (browser == Browser.None)
            {
                return;
            }
            Dictionary<Browser, string> browserPaths = AppPlatform.Current().GetBrowserPaths();
            if (!browserPaths.ContainsKey(browser))
            {
                // A browser with no known path falls back to the default browser.
                browser = Browser.Default;
            }
            if (browser == Browser.Default)
            {
                AppPlatform.Current().OpenWithDefaultBrowser(url);
                return;
            }
            // Quotes are escaped because the URL is passed between quote strings as a single
            // process argument; a null URL gives an empty argument.
            string safeUrl = url?.Replace("\"", "%22");
            AppPlatform.Current().StartProcess(browserPaths[browser], StringResources.Get(38276) + safeUrl + StringResources.Get(38276));
        }

		/// <summary>
		/// The flag is set to true after activation, so any command keys raised during ActivateForm
		/// see the earlier value unless resetFlag clears it first.
		/// </summary>
		public void ActivatePopupForm(ClientOptionFlag flag, bool resetFlag = false)
		{
			if (resetFlag)
			{
				isProcessCommandKey = false;
			}
			ActivateForm(flag);
			isProcessCommandKey = true;
		}

		public void ActivateFormUnflagged(ClientOptionFlag flag)
		{
			isProcessCommandKey = false;
			ActivateForm(flag);
		}

		public static string CleanText(object value)
		{
			// Throws if the value is not a string or is null.
			return ((string)value).Replace(StringResources.Get(385384), "").Trim();
		}

        #region Helper Functions
        /// <summary>
        /// Writes an 8-bit indexed PNG whose PLTE holds RGB and whose tRNS holds alpha for each
        /// palette entry.
        /// </summary>
        protected ImageResource EncodeIndexedPng(byte[] indexedPixels, LiqPalette palette, int width, int height)
		{
			MemoryStream memoryStream = new MemoryStream();
			// 8 bits per index allows up to 256 entries, the fixed size of LiqPalette.Entries.
			ImageInfo imageInfo = new ImageInfo(width, height, 8, false, false, true);
			PngWriter pngWriter = new PngWriter(memoryStream, imageInfo);
			PngChunkPLTE paletteChunk = new PngChunkPLTE(imageInfo);
			paletteChunk.SetNentries(palette.Count);
			PngChunkSRGB srgbChunk = new PngChunkSRGB(imageInfo);
			srgbChunk.SetIntent(0);
			PngChunkTRNS transparencyChunk = new PngChunkTRNS(imageInfo);
			int[] alphas = new int[palette.Count];
			for (int colorIndex = 0; colorIndex < palette.Count; colorIndex++)
			{
				LiqColor color = palette.Entries[colorIndex];
				paletteChunk.SetEntry(colorIndex, color.R, color.G, color.B);
				alphas[colorIndex] = color.A;
			}
			transparencyChunk.SetPalletteAlpha(alphas);
			// PLTE and tRNS are marked priority so they are written before the image data as PNG
			// requires.
			transparencyChunk.SetPriority(true);
			paletteChunk.SetPriority(true);
			pngWriter.GetChunksList().Queue(paletteChunk);
			pngWriter.GetChunksList().Queue(transparencyChunk);
			pngWriter.GetChunksList().Queue(srgbChunk);
			byte[] row = new byte[width];
			// indexedPixels is row-major with no padding: row 2 of a 100-wide image starts at
			// offset 200, so it must hold at least width × height bytes.
			for (int rowIndex = 0; rowIndex < pngWriter.ImgInfo.Rows; rowIndex++)
			{
				Array.Copy(indexedPixels, rowIndex * width, row, 0, width);
				pngWriter.WriteRowByte(row, rowIndex);
			}
			pngWriter.End();
			return new ImageResource(memoryStream, StringResources.Get(2594), null, true);
		}

		private void HandlePopupVisibleChanged(object sender, EventArgs e)
		{
			PopupControllerBase popupControllerBase = (PopupControllerBase)sender;
			// Hiding a popup removes it for good; it is not kept for reuse.
			if (!popupControllerBase.Visible)
			{
				RemovePopupController(popupControllerBase);
			}
		}

		private void HandleContainerInfoCloseRequest(object sender, EventArgs e)
		{
			PopupContainerInfo containerInfo = (PopupContainerInfo)sender;
			if (PopupMap.ContainsKey(containerInfo))
			{
				RemovePopupController(PopupMap[containerInfo]);
			}
		}

        private void HandleContainerInfoChanged(object sender, EventArgs eventArgs)
        {
            PopupContainerInfo containerInfo = (PopupContainerInfo)sender;
            BringDependantWindow(PopupMap[containerInfo]);
            // BringDependantWindow runs on every change; a refresh only when the container asks
            // for one.
            if (!containerInfo.NeedsRefresh())
            {
                return;
            }
            RefreshWindow(PopupMap[containerInfo]);
        }

        protected PopupHandlerBackend()
        {
            PopupMap = new LinkMap<PopupContainerInfo, PopupControllerBase>();
            WindowlessPopupMap = new LinkMap<WindowlessControlHost, PopupControllerBase>();
            dragLocation = Location.NULL;
        }

		protected struct LiqPalette
		{
			public int Count;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
			public LiqColor[] Entries;
		}

		protected enum liq_error : int
		{
			LIQ_OK = 0,
			LIQ_QUALITY_TOO_LOW = 99,
			LIQ_VALUE_OUT_OF_RANGE = 100,
			LIQ_OUT_OF_MEMORY = 101,
			LIQ_ABORTED = 102,
			LIQ_BITMAP_NOT_AVAILABLE = 103,
			LIQ_BUFFER_TOO_SMALL = 104,
			LIQ_INVALID_POINTER = 105,
		}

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
