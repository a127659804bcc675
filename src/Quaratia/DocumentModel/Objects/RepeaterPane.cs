/*
 * Diagram element for a Repeater that draws a 40-high header row with an icon, a caption and a
 * details text. Editing, sizing and clipboard work all go through a single RepeaterAddCommand,
 * which also holds the Repeater itself. When expanded, the caption shows the catalog name. When
 * collapsed, the caption is blanked and the centered details text summarizes the data set counts.
 */
using Size = global::Geometry.Size2D;
using Theme = global::Quaratia.RP.Core.Theme;
namespace Quaratia.DocumentModel.Objects
{
	using System;
	using Quaratia.Client.Common.Document;
	using Quaratia.Client.Common.UI.Diagram;
	using Quaratia.Client.Common.UI.Interaction;
	using Quaratia.Client.Common.UI.Screen;
	using Quaratia.Platform;
	using Quaratia.Translation;
	using BusinessModel;
	using Objects;
	using Renderer;
	using Sketches;
	using Utils;

	public class RepeaterPane : SprucedElement
	{
		private readonly ViewComposite caption;
		private readonly ViewComposite _captionDetails;

		public RepeaterPane(ElementContext context)
			: base(context)
		{
			// Created first, because Editor, Repeater, the size properties and the clipboard
			// overrides all read this command.
			AddCommand = new RepeaterAddCommand(context.Client);

			this.caption = new ViewComposite(DocumentModel.Context.Translate(Strings.Catalog.Name), Theme.Current.CaptionText, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Margin = new Thickness(9, 0, 0, 0)
			};
			this._captionDetails = new ViewComposite(string.Empty, Theme.Current.DetailsText, AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Regular, true);
			var table = new TableView
			{
				ColumnDefinitions = new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Star, GridSizing.GridSize.Auto },
				RowDefinitions = new[] { GridSizing.GridSize.Star },
				Height = 40,
				Children = new ViewElement[]
				{
					new RendererComposite
					{
						Source = ImageResources.Load(AxIcons.repeater_icon, "", -1, true),
						Size = new Size(17, 13),
						Margin = new Thickness(19, 0, 0, 0),
						VerticalAlignment = LayoutAlignment.Center
					},
					new ContentPresenter(LayoutAlignment.Near, LayoutAlignment.Center, default(Thickness)) {Content = this.caption},
					new ContentPresenter(LayoutAlignment.Center, LayoutAlignment.Center, default(Thickness)) {Content = this._captionDetails},
				}
			};

			this.Editor = AddCommand;

			SetContent(table);
			Client = context.Client;
		}

		public RepeaterAddCommand AddCommand { get; }

		public Repeater Repeater
		{
			get
			{
				return AddCommand.Repeater;
			}
			set
			{
				AddCommand.Repeater = value;
				// Refresh runs only after the command holds the new repeater, so it sees the new
				// value.
				Refresh();
			}
		}

		public override bool CanCopy
		{
			get
			{
				return true;
			}
		}

		public override bool CanPaste
		{
			get
			{
				return true;
			}
		}

		protected override double DefaultWidth => 354;

		/// <summary>
		/// Height is the header table's height (40, set in the constructor) plus whatever height
		/// the add command reports.
		/// </summary>
		public override Size DefaultSize => new Size(DefaultWidth, GetContent().Height + AddCommand.GetHeight());

		public override Guid TargetId
		{
			get
			{
				// With no repeater attached there is no task to target, so the empty Guid is
				// returned.
				if (Repeater == null)
				{
					return Guid.Empty;
				}
				return Repeater.Data.TaskId;
			}
		}

		protected override OverlayParameters PopupParameters
		{
			get
			{
				OverlayParameters rs = new OverlayParameters();
				rs.CustomHitFailure = false;
				// Centers the 440-wide popup horizontally, with x at the editor's center minus
				// 220. Its top sits 208 above the editor's bottom, so the 208-high popup ends at
				// that bottom edge.
				rs.Location = new Point(DiagramEditor.Bounds.CenterX - 220, DiagramEditor.Bounds.Bottom - 208);
				rs.Size = new Size(440, 208);
				return rs;
			}
		}

		public override Size ExpandedSize
		{
			get
			{
				return AddCommand.PanelSize + new Size(0, GetContent().Height);
			}
		}

		public override void Copy()
		{
			AddCommand.Copy();
		}

		public override void Paste()
		{
			AddCommand.Paste();
		}

		public override void Cut()
		{
			AddCommand.Cut();
		}

		public override void Collapse()
		{
			base.Collapse();
			this.caption.Text = DocumentModel.Context.Translate(Strings.Empty);

			// A missing repeater or missing data counts as zero data sets.
			int dataSetCount = AddCommand.Repeater?.Data?.DataSetCount ?? 0;
			int dataSetIfEnabledCount = AddCommand.Repeater?.Data?.DataSetIfEnabledCount ?? 0;

			// Only counts above one take the plural, so 3 gives RepeaterDataSets while 0 and 1
			// both give RepeaterDataSet.
			string first = dataSetCount > 1 ? Strings.Catalog.RepeaterDataSets : Strings.Catalog.RepeaterDataSet;
			string second = dataSetIfEnabledCount > 1 ? "datasets" : "dataset";

			// Slogan arguments in order: total count, translated word with a trailing space,
			// enabled count, translated word.
			this._captionDetails.Text = String.Format(Strings.Catalog.RepeaterSlogan, dataSetCount, DocumentModel.Context.Translate(first + " "), dataSetIfEnabledCount, DocumentModel.Context.Translate(second));
		}

		public override void Expand()
		{
			base.Expand();
			this.caption.Text = DocumentModel.Context.Translate(Strings.Catalog.Name);
			this._captionDetails.Text = string.Empty;
		}
	}
}
