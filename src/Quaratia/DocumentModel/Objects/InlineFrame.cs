/*
 * Holds the settings of an inline frame diagram object: border visibility, scroll bar mode,
 * preview kind with an optional custom image, a default interaction target and a page kept for
 * rendering. The constructor fills in defaults, and Dispose releases the render page before the
 * base object. Static helpers turn the scroll bar and preview enums into display strings, and
 * convert the preview enum to and from an integer index from 0 to 3, falling back to None for
 * unknown input. One fixed list of five interaction event types serves as both the primary and the
 * supported set.
 */
#pragma warning disable CS1591

namespace Quaratia.DocumentModel.Objects
{
	public partial class InlineFrame
		: DiagramObject
	{
		/// <summary>
		/// Both event-type properties return this same array, so the primary set and the supported
		/// set are always identical; callers get the array itself rather than a copy.
		/// </summary>
		private static readonly Quaratia.Constants.IxEventType[] _supportedIxEventTypes = 
		{
			Quaratia.Constants.IxEventType.OnMove,
			Quaratia.Constants.IxEventType.OnShow,
			Quaratia.Constants.IxEventType.OnHide,
			Quaratia.Constants.IxEventType.OnResize,
			Quaratia.Constants.IxEventType.OnLoad
		};

		protected override System.Collections.Generic.IEnumerable<Quaratia.Constants.IxEventType> PrimaryInteractionEventTypes => _supportedIxEventTypes;

		public override System.Collections.Generic.IEnumerable<Quaratia.Constants.IxEventType> SupportedIxEventTypes => _supportedIxEventTypes;

		/// <summary>
		/// Each frame receives a fresh Guid identity through the base constructor, and its default
		/// target is built on the same view document the frame belongs to.
		/// </summary>
		public InlineFrame(gzw.qzn viewDocument)
			: base(viewDocument, System.Guid.NewGuid())
		{

			this.DefaultTarget = new Quaratia.DocumentModel.Interaction.IxTarget(viewDocument);

			this.ShowBorder = true;
			this.Scrollbars = FrameScrollBars.Auto;
			this.Preview = FramePreview.Custom;
			this.CustomImage = BmV.ImageAsset.Empty;
		}

		/// <summary>
		/// Starts out null, and stays null until something assigns a page; Dispose disposes
		/// whatever page is held here.
		/// </summary>
		private yFn.SFf _pageForRender;
		public yFn.SFf PageForRender
		{
			get
			{
				return _pageForRender;
			}
			set
			{
				_pageForRender = value;
			}
		}

		/// <summary>
		/// The render page is disposed and the reference cleared before base disposal, so a second
		/// Dispose call finds null and does not dispose the page again.
		/// </summary>
		public override void Dispose()
		{
			bool hasPageForRender = this.PageForRender != null;
			if (hasPageForRender.Equals(true))
			{
				this.PageForRender.Dispose();
				this.PageForRender = null;
			}

			base.Dispose();
		}


		public override string TypeName
		{
			get
			{
				return "Inline Frame";
			}
		}


		private Quaratia.DocumentModel.Interaction.IxTarget _defaultTarget;
		public Quaratia.DocumentModel.Interaction.IxTarget DefaultTarget
		{
			get
			{
				return _defaultTarget;
			}
			set
			{
				_defaultTarget = value;
			}
		}


		/// <summary>
		/// A fixed combination of flags joined with bitwise OR; it does not depend on any instance
		/// state.
		/// </summary>
		public override Quaratia.Platform.Controls.Capabilities Capabilities
		{
			get
			{
				return Quaratia.Platform.Controls.Capabilities.Pin | Quaratia.Platform.Controls.Capabilities.FixedWidth | Quaratia.Platform.Controls.Capabilities.FixedHeight | Quaratia.Platform.Controls.Capabilities.Visible;
			}
		}

		private bool _showBorder;
		public bool ShowBorder
		{
			get
			{
				return _showBorder;
			}
			set
			{
				
				_showBorder = value;
			}
		}


		/// <summary>
		/// Default is Auto, set in the constructor; GetFrameScrollBarsString gives the display text
		/// for each value.
		/// </summary>
		private FrameScrollBars _scrollbars;
		public FrameScrollBars Scrollbars
		{
			get
			{
				return _scrollbars;
			}
			set
			{
				_scrollbars = value;
			}
		}
		/// <summary>
		/// The Scroll value maps to the Always string rather than to a string named after the enum
		/// member, and any value outside the three checked here yields an empty string.
		/// </summary>
		public static string GetFrameScrollBarsString(FrameScrollBars scrollBars)
		{
			bool isAuto = scrollBars.Equals(Quaratia.DocumentModel.Objects.FrameScrollBars.Auto);
			if (isAuto.Equals(true))
			{
				return Quaratia.Strings.FrameScrollBars.Auto;
			}

			else
			{
				bool isScroll = scrollBars.Equals(Quaratia.DocumentModel.Objects.FrameScrollBars.Scroll);
				if (isScroll.Equals(true))
				{
					return Quaratia.Strings.FrameScrollBars.Always;
				}

				else
				{
					bool isHidden = scrollBars.Equals(Quaratia.DocumentModel.Objects.FrameScrollBars.Hidden);
					if (isHidden.Equals(true))
					{
						return Quaratia.Strings.FrameScrollBars.Hidden;
					}
				}
			}
			return "";
		}
		/// <summary>
		/// Yields exactly three strings in the order Auto, Scroll, Hidden, one per enum value
		/// handled by GetFrameScrollBarsString.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<string> AllFrameScrollBarsStrings()
		{
			yield return GetFrameScrollBarsString(Quaratia.DocumentModel.Objects.FrameScrollBars.Auto);
			yield return GetFrameScrollBarsString(Quaratia.DocumentModel.Objects.FrameScrollBars.Scroll);
			yield return GetFrameScrollBarsString(Quaratia.DocumentModel.Objects.FrameScrollBars.Hidden);
		}


		private FramePreview _preview;
		public FramePreview Preview
		{
			get
			{
				return _preview;
			}
			set
			{
				_preview = value;
			}
		}
		/// <summary>
		/// Unlike the scroll bar helper, an unrecognised value falls back to the None string
		/// instead of an empty string.
		/// </summary>
		public static string GetFramePreviewString(FramePreview preview)
		{
			bool isNone = preview.Equals(Quaratia.DocumentModel.Objects.FramePreview.None);
			if (isNone.Equals(true))
			{
				return Quaratia.Strings.FramePreview.None;
			}

			else
			{
				bool isVideo = preview.Equals(Quaratia.DocumentModel.Objects.FramePreview.Video);
				if (isVideo.Equals(true))
				{
					return Quaratia.Strings.FramePreview.Video;
				}

				else
				{
					bool isMap = preview.Equals(Quaratia.DocumentModel.Objects.FramePreview.Map);
					if (isMap.Equals(true))
					{
						return Quaratia.Strings.FramePreview.Map;
					}

					else
					{
						bool isCustom = preview.Equals(Quaratia.DocumentModel.Objects.FramePreview.Custom);
						if (isCustom.Equals(true))
						{
							return Quaratia.Strings.FramePreview.Custom;
						}
					}
				}
			}
			return Quaratia.Strings.FramePreview.None;
		}
		/// <summary>
		/// Yields the strings in the order None, Video, Map, Custom, which matches the indexes 0 to
		/// 3 used by GetFramePreview, so a string's position in this sequence equals its preview
		/// index.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<string> AllFramePreviewStrings()
		{
			yield return GetFramePreviewString(Quaratia.DocumentModel.Objects.FramePreview.None);
			yield return GetFramePreviewString(Quaratia.DocumentModel.Objects.FramePreview.Video);
			yield return GetFramePreviewString(Quaratia.DocumentModel.Objects.FramePreview.Map);
			yield return GetFramePreviewString(Quaratia.DocumentModel.Objects.FramePreview.Custom);
		}

		/// <summary>
		/// For example, Map gives 2 and Custom gives 3; any unrecognised enum value gives 0, the
		/// same as None.
		/// </summary>
		public static int GetFramePreview(Quaratia.DocumentModel.Objects.FramePreview preview)
		{
			bool isNone = preview.Equals(Quaratia.DocumentModel.Objects.FramePreview.None);
			if (isNone.Equals(true))
			{
				return 0;
			}

			else
			{
				bool isVideo = preview.Equals(Quaratia.DocumentModel.Objects.FramePreview.Video);
				if (isVideo.Equals(true))
				{
					return 1;
				}

				else
				{
					bool isMap = preview.Equals(Quaratia.DocumentModel.Objects.FramePreview.Map);
					if (isMap.Equals(true))
					{
						return 2;
					}

					else
					{
						bool isCustom = preview.Equals(Quaratia.DocumentModel.Objects.FramePreview.Custom);
						if (isCustom.Equals(true))
						{
							return 3;
						}
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Inverse of the enum-to-index overload for 0 to 3, so passing Map through both calls
		/// returns Map; any other index, such as 7 or -1, gives None.
		/// </summary>
		public static Quaratia.DocumentModel.Objects.FramePreview GetFramePreview(int index)
		{
			bool isNoneIndex = index.Equals(0);
			if (isNoneIndex.Equals(true))
			{
				return Quaratia.DocumentModel.Objects.FramePreview.None;
			}

			else
			{
				bool isVideoIndex = index.Equals(1);
				if (isVideoIndex.Equals(true))
				{
					return Quaratia.DocumentModel.Objects.FramePreview.Video;
				}

				else
				{
					bool isMapIndex = index.Equals(2);
					if (isMapIndex.Equals(true))
					{
						return Quaratia.DocumentModel.Objects.FramePreview.Map;
					}

					else
					{
						bool isCustomIndex = index.Equals(3);
						if (isCustomIndex.Equals(true))
						{
							return Quaratia.DocumentModel.Objects.FramePreview.Custom;
						}
					}
				}
			}
			return Quaratia.DocumentModel.Objects.FramePreview.None;
		}


		/// <summary>
		/// The constructor sets this to ImageAsset.Empty, and the setter stores any value without
		/// checking it.
		/// </summary>
		private BmV.ImageAsset _customImage;
		public BmV.ImageAsset CustomImage
		{
			get
			{
				return _customImage;
			}
			set
			{
				
				_customImage = value;
			}
		}

	}
}


#pragma warning restore CS1591
