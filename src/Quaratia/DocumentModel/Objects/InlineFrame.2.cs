#pragma warning disable CS1591

namespace Quaratia.DocumentModel.Objects
{
	/// <summary>
	/// The member of InlineFrame that waits on pieces the tree lacks: its painting is written
	/// against a paint API build C does not have (Quaratia.Platform.Drawing.RenderContext,
	/// GraphicsExtensions, GfxColor, GfxBrush, CombineMode on that API, Quaratia.Maths geometry,
	/// BoxModel.BoxGeometry, ScopedValue, DocumentModelUtilities.GetAdaptiveView, the page
	/// diagram's PageFragment and t0wi(Wrappers.RenderContext, bool), ImageAsset.IsSet/Asset/Size, Logger and
	/// CrashReport), and the model base has no Render of that kind to override (C's oJ2 renders
	/// through Render(Wrappers.RenderContext)); out of build until those exist.
	/// </summary>
	public partial class InlineFrame
	{
		public override void Render(Quaratia.Platform.Drawing.RenderContext context)
		{
			var bounds = this.Rect;
			var gfx = context.GetGraphics();
			var scrollbarSize = new Quaratia.Maths.Size2D(Quaratia.Platform.Drawing.GraphicsExtensions.GetScrollbarWidth(), Quaratia.Platform.Drawing.GraphicsExtensions.GetScrollbarHeight());


			// Everything drawn below, including the embedded page, is clipped to the frame bounds.
			using (var clip = gfx.WithClip(bounds, Quaratia.Platform.Drawing.CombineMode.Intersect, default(Quaratia.Maths.Vector2D)))
			{

				using (Quaratia.Utilities.ScopedValue.Restore(new System.Action<bool>(value => gfx.SetAntialias(value)), gfx.GetAntialias()))
				{
					gfx.FillRect(Quaratia.Platform.Drawing.GfxColor.GetTransparent().ToBrush(), bounds);
				}

				// Both bars default to shown, so Scroll mode, a failed render and every preview
				// placeholder draw both bars unless Scrollbars is Hidden.
				bool needScrollbarsV = true;
				bool needScrollbarsH = true;
				if (this.PageForRender != null)
				{
					// The page draws in its own coordinates, so it is shifted to the frame's
					// top-left corner.
					using (gfx.WithTranslate(bounds.Location, double.NaN, double.NaN))
					{
						var diagram = this.PageForRender.Diagram;
						// The embedded page is laid out for this frame's size; the adaptive view
						// is undone when the using block ends.
						using (diagram.PageFragment.M0ay(Quaratia.Utilities.DocumentModelUtilities.GetAdaptiveView(this.PageForRender, bounds.Size)))
						{
							diagram.PageFragment.s0xj(true, false, false, true);

							try
							{
								// Scrollbar sizing reads diagram.Bounds after this call, so it
								// must follow the render.
								diagram.t0wi(context, false);

								// determine scrollbars
								if (Scrollbars == Quaratia.DocumentModel.Objects.FrameScrollBars.Auto)
								{
									var bnd = diagram.Bounds;
									if (bnd.Right <= Size.Width)
									{
										needScrollbarsH = false;
									}
									if (needScrollbarsH ? bnd.Bottom <= Size.Height - scrollbarSize.Height : bnd.Bottom <= Size.Height)
									{
										needScrollbarsV = false;
									}
									if (needScrollbarsV && bnd.Right > Size.Width - scrollbarSize.Width)
									{
										needScrollbarsH = true;
									}
								}
							}
							catch (System.Exception ex)
							{
								Logger.ReportError(Quaratia.CrashReport.ExceptionError.CreateErrorFromCaughtException(ex, new System.Diagnostics.StackTrace()));
							}
						}
					}
				}
				else
				{
					// render preview image
					switch (this.Preview)
					{
						case Quaratia.DocumentModel.Objects.FramePreview.Custom:
						{
							var image = this.CustomImage;
							// With no image set, the Custom preview draws nothing beyond the
							// transparent fill.
							if (image.IsSet())
							{
								gfx.DrawImage(this.CustomImage.Asset(), this.CustomImage.Size.WithPos(bounds.Location));
							}
							break;
						}

						case Quaratia.DocumentModel.Objects.FramePreview.Video:
						{
							// video
							{
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetBounds(bounds);
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(204, 204, 204));
								gfx.FillPath(fillBrush, geometry);
							}
							// The play circle is half the shorter side, e.g. 300x200 bounds give a
							// diameter of 100, centered on the frame.
							var outerDiameter = System.Math.Min(0.5 * bounds.Height, 0.5 * bounds.Width);
							{
								var circleRect = new Quaratia.Maths.Rectangle2D(bounds.Center - new Quaratia.Maths.Vector2D(outerDiameter / 2, outerDiameter / 2), new Quaratia.Maths.Size2D(outerDiameter, outerDiameter));
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetEllipse(circleRect);
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(255, 255, 255));
								gfx.FillPath(fillBrush, geometry);
							}

							// triangle
							var innerDiameter = 0.6 * outerDiameter;
							{
								const double distortion = 0.1;
								var triangleRect = new Quaratia.Maths.Rectangle2D(bounds.Center - new Quaratia.Maths.Vector2D(innerDiameter / 2 - innerDiameter * distortion, innerDiameter / 2), new Quaratia.Maths.Size2D(innerDiameter, innerDiameter));
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetTriangle(new Quaratia.Maths.TriangleGeometry(triangleRect, 90), 0, Quaratia.Platform.Drawing.TurnDirection.None);
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(204, 204, 204));
								gfx.FillPath(fillBrush, geometry);
							}
							break;
						}

						case Quaratia.DocumentModel.Objects.FramePreview.Map:
						{
							// map
							{
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetBounds(bounds);
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(204, 204, 204));
								gfx.FillPath(fillBrush, geometry);
							}

							// Road width is 3% of the shorter side, e.g. 6 for a 300x200 frame;
							// rectangles are rounded to whole units.
							var roadWidth = System.Math.Min(0.03 * bounds.Width, 0.03 * bounds.Height);
							{
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetBounds(new Quaratia.Maths.Rectangle2D(bounds.Location + new Quaratia.Maths.Vector2D(0.22 * bounds.Width, 0), new Quaratia.Maths.Size2D(roadWidth, bounds.Height)).Round(0));
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(255, 255, 255));
								gfx.FillPath(fillBrush, geometry);
							}
							{
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetBounds(new Quaratia.Maths.Rectangle2D(bounds.Location + new Quaratia.Maths.Vector2D(0.35 * bounds.Width, 0), new Quaratia.Maths.Size2D(roadWidth, bounds.Height)).Round(0));
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(255, 255, 255));
								gfx.FillPath(fillBrush, geometry);
							}
							{
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetBounds(new Quaratia.Maths.Rectangle2D(bounds.Location + new Quaratia.Maths.Vector2D(0.22 * bounds.Width, 0.5 * bounds.Height), new Quaratia.Maths.Size2D(0.78 * bounds.Width, roadWidth)).Round(0));
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(255, 255, 255));
								gfx.FillPath(fillBrush, geometry);
							}
							{
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetBounds(new Quaratia.Maths.Rectangle2D(bounds.Location + new Quaratia.Maths.Vector2D(0.22 * bounds.Width, 0.7 * bounds.Height), new Quaratia.Maths.Size2D(0.78 * bounds.Width, roadWidth)).Round(0));
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(255, 255, 255));
								gfx.FillPath(fillBrush, geometry);
							}

							{
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetBounds(new Quaratia.Maths.Rectangle2D(bounds.Location + new Quaratia.Maths.Vector2D(0.715 * bounds.Width, 0.295 * bounds.Height), new Quaratia.Maths.Size2D(0.285 * bounds.Width, 0.705 * bounds.Height)).Round(0));
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(160, 160, 160));
								gfx.FillPath(fillBrush, geometry);
							}

							{
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetPolygon(new Quaratia.Maths.Vector2D[]
								{
									bounds.Location,
									bounds.Location + new Quaratia.Maths.Vector2D(0.19 * bounds.Width, 0),
									bounds.Location + new Quaratia.Maths.Vector2D(0.15 * bounds.Width, 0.5 * bounds.Height),
									bounds.Location + new Quaratia.Maths.Vector2D(0.15 * bounds.Width, bounds.Height),
									bounds.Location + new Quaratia.Maths.Vector2D(0, bounds.Height),
									bounds.Location
								}, 0);
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(22, 155, 213));
								gfx.FillPath(fillBrush, geometry);
							}

							// The darker roads are 7% of the shorter side and end at 72% of the
							// width and 30% of the height.
							var thickness = System.Math.Min(0.07 * bounds.Width, 0.07 * bounds.Height);
							{
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetBounds(new Quaratia.Maths.Rectangle2D(bounds.Location + new Quaratia.Maths.Vector2D(0.72 * bounds.Width - thickness, 0), new Quaratia.Maths.Size2D(thickness, bounds.Height)).Round(0));
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(130, 130, 130));
								gfx.FillPath(fillBrush, geometry);
							}
							{
								var geometry = new Quaratia.Platform.BoxModel.BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
								geometry.SetRadius(new Quaratia.Maths.RadiusGeometry(0));
								geometry.SetBounds(new Quaratia.Maths.Rectangle2D(bounds.Location + new Quaratia.Maths.Vector2D(0, 0.3 * bounds.Height - thickness), new Quaratia.Maths.Size2D(bounds.Width, thickness)).Round(0));
								var fillBrush = new Quaratia.Platform.Drawing.GfxBrush(Quaratia.Platform.Drawing.GfxColor.FromRgb(130, 130, 130));
								gfx.FillPath(fillBrush, geometry);
							}
							break;
						}
					}
				}

				using (Quaratia.Utilities.ScopedValue.Restore(new System.Action<bool>(value => gfx.SetAntialias(value)), gfx.GetAntialias()))
				{
					if (this.ShowBorder)
					{
						gfx.DrawRect(bounds);
					}

					if (this.Scrollbars != Quaratia.DocumentModel.Objects.FrameScrollBars.Hidden)
					{
						// With a border the bars are inset 1 horizontally and 2 vertically so they
						// sit inside the drawn outline.
						Quaratia.Maths.Size2D margins;
						if (!this.ShowBorder)
						{
							margins = new Quaratia.Maths.Size2D(0, 0);
						}
						else
						{
							margins = new Quaratia.Maths.Size2D(1, 2);
						}
						Quaratia.Maths.Rectangle2D vRect;
						vRect = default(Quaratia.Maths.Rectangle2D);
						if (needScrollbarsV)
						{
							// A vertical bar is drawn only when the frame is taller than two
							// scrollbar heights, leaving room for both arrow buttons; otherwise
							// vRect stays default.
							if (this.Height > scrollbarSize.Height * 2)
							{
								vRect = new Quaratia.Maths.Rectangle2D(bounds.X + bounds.Width - margins.Width - scrollbarSize.Width, bounds.Y + margins.Height, scrollbarSize.Width, (bounds.Height - scrollbarSize.Height - margins.Height));

								// draw bg
								gfx.DrawScrollbarTrack(vRect, false, needScrollbarsH);

								// draw up arrow
								var vUpArrowRect = new Quaratia.Maths.Rectangle2D(vRect.X, vRect.Y, vRect.Width, vRect.Width);
								gfx.DrawScrollbarButton(vUpArrowRect, Quaratia.Platform.Direction.Up, false);

								// down
								var vDownArrorRect = new Quaratia.Maths.Rectangle2D(vRect.X, vRect.Bottom - vRect.Width, vRect.Width, vRect.Width);
								gfx.DrawScrollbarButton(vDownArrorRect, Quaratia.Platform.Direction.Down, false);
							}
						}
						Quaratia.Maths.Rectangle2D hRect;
						hRect = default(Quaratia.Maths.Rectangle2D);
						// Same rule horizontally: wider than two scrollbar widths, else hRect
						// stays default.
						if (needScrollbarsH && this.Width > scrollbarSize.Width * 2)
						{
							// The horizontal track stops one scrollbar width short of the right
							// edge, leaving the corner to the vertical bar.
							hRect = new Quaratia.Maths.Rectangle2D(bounds.X + margins.Width, bounds.Y + bounds.Height - scrollbarSize.Height, bounds.Width - scrollbarSize.Width - 2 * margins.Width, scrollbarSize.Height);

							// draw bg
							gfx.DrawScrollbarTrack(hRect, true, needScrollbarsV);

							// draw left
							var hLeftArrowRect = new Quaratia.Maths.Rectangle2D(hRect.X, hRect.Y, hRect.Height, hRect.Height);
							gfx.DrawScrollbarButton(hLeftArrowRect, Quaratia.Platform.Direction.Left, false);

							// right
							var hRightArrowRect = new Quaratia.Maths.Rectangle2D(hRect.Right - hRect.Height, hRect.Y, hRect.Height, hRect.Height);
							gfx.DrawScrollbarButton(hRightArrowRect, Quaratia.Platform.Direction.Right, false);
						}
						if (needScrollbarsH && needScrollbarsV)
						{
							// knock out corner
							gfx.FillRect(Quaratia.Platform.Drawing.GfxColor.GetTransparent().ToBrush(), new Quaratia.Maths.Rectangle2D(hRect.TopRight(), vRect.Width, hRect.Height - 1));

						}
					}
				}
			}

			base.Render(context);
		}
	}
}

#pragma warning restore CS1591
