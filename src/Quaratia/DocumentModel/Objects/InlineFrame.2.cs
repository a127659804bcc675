#pragma warning disable CS1591

namespace Quaratia.DocumentModel.Objects
{
	/// <summary>
	/// The painting of InlineFrame on build C's Render(Wrappers.RenderContext) and canvas
	/// Ix7j.jx7C: the clip and origin scopes are exQj.dxQC's wm69 and km68, the scroll bar size the
	/// host options' LCn2/kCnR, the view for the frame's size RFO.SF0.GetAdaptiveView, the preview
	/// shapes C's fills (tCym, uCyb, gCy3 with rxAc.PathData) and the scroll bars
	/// Quaratia.Platform.RenderUtilities, as Dynamic.Panel and ComboBox paint theirs.
	/// </summary>
	public partial class InlineFrame
	{
		public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context)
		{
			var bounds = this.Rect;
			Ix7j.jx7C gfx = context.z0uW();
			var scrollbarSize = new global::Quaratia.SizeD(AppRuntime.AppHost.Options.LCn2(), AppRuntime.AppHost.Options.kCnR());


			// Everything drawn below, including the embedded page, is clipped to the frame bounds.
			using (var clip = exQj.dxQC.wm69(gfx, bounds, Quaratia.Platform.Drawing.CombineMode.Intersect, default(global::Geometry.Vector2D)))
			{

				using (Disposables.DisposableAction.Guard(value => gfx.rCyS(value), gfx.sCyU()))
				{
					gfx.tCym(new bxAi.MxAy(nxAg.NxAU.Lmoe()), bounds);
				}

				// Both bars default to shown, so Scroll mode, a failed render and every preview
				// placeholder draw both bars unless Scrollbars is Hidden.
				bool needScrollbarsV = true;
				bool needScrollbarsH = true;
				if (this.PageForRender != null)
				{
					// The page draws in its own coordinates, so it is shifted to the frame's
					// top-left corner.
					using (exQj.dxQC.km68(gfx, bounds.Location, double.NaN, double.NaN))
					{
						var diagram = this.PageForRender.Diagram;
						// The embedded page is laid out for this frame's size; the adaptive view
						// is undone when the using block ends.
						using (diagram.PageFragment.M0ay(RFO.SF0.GetAdaptiveView(this.PageForRender, bounds.Size)))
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
								UVR.EV6.nTiJ(global::Errors.ExceptionExtensions.ToDetailedString(global::Errors.ExceptionExtensions.Wrap(ex, new System.Diagnostics.StackTrace())));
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
							if (image.HasStream())
							{
								gfx.yCxI(this.CustomImage.GetImage(), new gxqi.Qxqy(bounds.Location, this.CustomImage.Size));
							}
							break;
						}

						case Quaratia.DocumentModel.Objects.FramePreview.Video:
						{
							// video
							{
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(204, 204, 204));
								gfx.tCym(fillBrush, bounds);
							}
							// The play circle is half the shorter side, e.g. 300x200 bounds give a
							// diameter of 100, centered on the frame.
							var outerDiameter = System.Math.Min(0.5 * bounds.Height, 0.5 * bounds.Width);
							{
								var circleRect = new gxqi.Qxqy(bounds.Center - new global::Geometry.Vector2D(outerDiameter / 2, outerDiameter / 2), new global::Quaratia.SizeD(outerDiameter, outerDiameter));
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(255, 255, 255));
								gfx.uCyb(fillBrush, circleRect);
							}

							// triangle
							var innerDiameter = 0.6 * outerDiameter;
							{
								const double distortion = 0.1;
								var triangleRect = new gxqi.Qxqy(bounds.Center - new global::Geometry.Vector2D(innerDiameter / 2 - innerDiameter * distortion, innerDiameter / 2), new global::Quaratia.SizeD(innerDiameter, innerDiameter));
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(204, 204, 204));
								gfx.gCy3(fillBrush, rxAc.PathData.FromTriangle(triangleRect, 90));
							}
							break;
						}

						case Quaratia.DocumentModel.Objects.FramePreview.Map:
						{
							// map
							{
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(204, 204, 204));
								gfx.tCym(fillBrush, bounds);
							}

							// Road width is 3% of the shorter side, e.g. 6 for a 300x200 frame;
							// rectangles are rounded to whole units.
							var roadWidth = System.Math.Min(0.03 * bounds.Width, 0.03 * bounds.Height);
							{
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(255, 255, 255));
								gfx.tCym(fillBrush, new gxqi.Qxqy(bounds.Location + new global::Geometry.Vector2D(0.22 * bounds.Width, 0), new global::Quaratia.SizeD(roadWidth, bounds.Height)).MWMV(0));
							}
							{
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(255, 255, 255));
								gfx.tCym(fillBrush, new gxqi.Qxqy(bounds.Location + new global::Geometry.Vector2D(0.35 * bounds.Width, 0), new global::Quaratia.SizeD(roadWidth, bounds.Height)).MWMV(0));
							}
							{
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(255, 255, 255));
								gfx.tCym(fillBrush, new gxqi.Qxqy(bounds.Location + new global::Geometry.Vector2D(0.22 * bounds.Width, 0.5 * bounds.Height), new global::Quaratia.SizeD(0.78 * bounds.Width, roadWidth)).MWMV(0));
							}
							{
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(255, 255, 255));
								gfx.tCym(fillBrush, new gxqi.Qxqy(bounds.Location + new global::Geometry.Vector2D(0.22 * bounds.Width, 0.7 * bounds.Height), new global::Quaratia.SizeD(0.78 * bounds.Width, roadWidth)).MWMV(0));
							}

							{
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(160, 160, 160));
								gfx.tCym(fillBrush, new gxqi.Qxqy(bounds.Location + new global::Geometry.Vector2D(0.715 * bounds.Width, 0.295 * bounds.Height), new global::Quaratia.SizeD(0.285 * bounds.Width, 0.705 * bounds.Height)).MWMV(0));
							}

							{
								var polygon = rxAc.PathData.FromPoints(new global::Geometry.Vector2D[]
								{
									bounds.Location,
									bounds.Location + new global::Geometry.Vector2D(0.19 * bounds.Width, 0),
									bounds.Location + new global::Geometry.Vector2D(0.15 * bounds.Width, 0.5 * bounds.Height),
									bounds.Location + new global::Geometry.Vector2D(0.15 * bounds.Width, bounds.Height),
									bounds.Location + new global::Geometry.Vector2D(0, bounds.Height),
									bounds.Location
								});
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(22, 155, 213));
								gfx.gCy3(fillBrush, polygon);
							}

							// The darker roads are 7% of the shorter side and end at 72% of the
							// width and 30% of the height.
							var thickness = System.Math.Min(0.07 * bounds.Width, 0.07 * bounds.Height);
							{
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(130, 130, 130));
								gfx.tCym(fillBrush, new gxqi.Qxqy(bounds.Location + new global::Geometry.Vector2D(0.72 * bounds.Width - thickness, 0), new global::Quaratia.SizeD(thickness, bounds.Height)).MWMV(0));
							}
							{
								var fillBrush = new bxAi.MxAy(nxAg.NxAU.Um7F(130, 130, 130));
								gfx.tCym(fillBrush, new gxqi.Qxqy(bounds.Location + new global::Geometry.Vector2D(0, 0.3 * bounds.Height - thickness), new global::Quaratia.SizeD(bounds.Width, thickness)).MWMV(0));
							}
							break;
						}
					}
				}

				using (Disposables.DisposableAction.Guard(value => gfx.rCyS(value), gfx.sCyU()))
				{
					if (this.ShowBorder)
					{
						gfx.JCyH(new global::Strokes.StrokePen(nxAg.NxAU.Black, 1d), bounds);
					}

					if (this.Scrollbars != Quaratia.DocumentModel.Objects.FrameScrollBars.Hidden)
					{
						// With a border the bars are inset 1 horizontally and 2 vertically so they
						// sit inside the drawn outline.
						global::Quaratia.SizeD margins;
						if (!this.ShowBorder)
						{
							margins = new global::Quaratia.SizeD(0, 0);
						}
						else
						{
							margins = new global::Quaratia.SizeD(1, 2);
						}
						gxqi.Qxqy vRect;
						vRect = default(gxqi.Qxqy);
						if (needScrollbarsV)
						{
							// A vertical bar is drawn only when the frame is taller than two
							// scrollbar heights, leaving room for both arrow buttons; otherwise
							// vRect stays default.
							if (this.Height > scrollbarSize.Height * 2)
							{
								vRect = new gxqi.Qxqy(bounds.X + bounds.Width - margins.Width - scrollbarSize.Width, bounds.Y + margins.Height, scrollbarSize.Width, (bounds.Height - scrollbarSize.Height - margins.Height));

								// draw bg
								Quaratia.Platform.RenderUtilities.DrawScrollTrack(gfx, vRect, false, true);

								// draw up arrow
								var vUpArrowRect = new gxqi.Qxqy(vRect.X, vRect.Y, vRect.Width, vRect.Width);
								Quaratia.Platform.RenderUtilities.DrawScrollArrow(gfx, vUpArrowRect, Quaratia.Platform.Direction.Up, false);

								// down
								var vDownArrorRect = new gxqi.Qxqy(vRect.X, vRect.Bottom - vRect.Width, vRect.Width, vRect.Width);
								Quaratia.Platform.RenderUtilities.DrawScrollArrow(gfx, vDownArrorRect, Quaratia.Platform.Direction.Down, false);
							}
						}
						gxqi.Qxqy hRect;
						hRect = default(gxqi.Qxqy);
						// Same rule horizontally: wider than two scrollbar widths, else hRect
						// stays default.
						if (needScrollbarsH && this.Width > scrollbarSize.Width * 2)
						{
							// The horizontal track stops one scrollbar width short of the right
							// edge, leaving the corner to the vertical bar.
							hRect = new gxqi.Qxqy(bounds.X + margins.Width, bounds.Y + bounds.Height - scrollbarSize.Height, bounds.Width - scrollbarSize.Width - 2 * margins.Width, scrollbarSize.Height);

							// draw bg
							Quaratia.Platform.RenderUtilities.DrawScrollTrack(gfx, hRect, true, true);

							// draw left
							var hLeftArrowRect = new gxqi.Qxqy(hRect.X, hRect.Y, hRect.Height, hRect.Height);
							Quaratia.Platform.RenderUtilities.DrawScrollArrow(gfx, hLeftArrowRect, Quaratia.Platform.Direction.Left, false);

							// right
							var hRightArrowRect = new gxqi.Qxqy(hRect.Right - hRect.Height, hRect.Y, hRect.Height, hRect.Height);
							Quaratia.Platform.RenderUtilities.DrawScrollArrow(gfx, hRightArrowRect, Quaratia.Platform.Direction.Right, false);
						}
						if (needScrollbarsH && needScrollbarsV)
						{
							// knock out corner
							gfx.tCym(new bxAi.MxAy(nxAg.NxAU.Lmoe()), new gxqi.Qxqy(hRect.Right, hRect.Top, vRect.Width, hRect.Height - 1));

						}
					}
				}
			}

			base.Render(context);
		}
	}
}

#pragma warning restore CS1591
