/*
 * A binding button that shows either its base icon at 24 by 24 or a rounded-corner thumbnail of an
 * assigned image asset. Assigning the asset with N7W runs j70, which picks size, corner radius and
 * tooltip, then reuses or renders the thumbnail through a static cache keyed by asset hash and
 * size and shared by every instance. N7T lays the button out afterwards; when showLabel is on and
 * the asset has no image, it turns the button into a 90-wide labeled micro button instead. v7u
 * reapplies N7T only when showLabel actually changes.
 */
using System;
using System.Runtime.CompilerServices;
#pragma warning disable
namespace CHz
{
	public class iHm : AHw.nHn
	{
		private readonly ox7b.IImage baseImage;
		private static Rln.bl0<ImageKey, ox7b.IImage> renderCache;
		private BmV.ImageAsset source;
		private bool showLabel;

		[SpecialName]
		private ox7b.IImage BaseImage()
		{
			return baseImage;
		}

		public iHm(ox7b.IImage image, nfA.afH binding, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.RegularWide, Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Panel, string text = "", bool flag = false)
		: base(image, binding, size, context, text, flag)
		{
			VxDz.txDm.oWct5B();
			baseImage = image;
		}

		[SpecialName]
		public BmV.ImageAsset r7m()
		{
			return source;
		}

		[SpecialName]
		public void N7W(BmV.ImageAsset value)
		{
			source = value;
			j70();
		}

		[SpecialName]
		public bool f7J()
		{
			return showLabel;
		}

		[SpecialName]
		public void v7u(bool value)
		{
			if (showLabel != value)
			{
				showLabel = value;
				N7T(value);
			}
		}

		public void N7T(bool active)
		{
			if (active)
			{
				BmV.ImageAsset state = r7m();
				// The label layout applies only when the caller asks for it, the asset has no
				// image and showLabel is set; every other case falls through to the plain layout
				// below.
				if (state.GetImage() == null && f7J())
				{
					Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(32052));
					esGr(true);
					PsEb(wxDc.FxDB.bJku(32074));
					ysEI(wxDc.FxDB.bJku(31434));
					DsEd(wxDc.FxDB.bJku(32112));
					WsGT(Quaratia.Platform.ControlSize.Micro);
					CornerRadius = 2.0;
					MinimumWidth = 90.0;
					Width = 90.0;
					esQd(new global::Geometry.Vector2D(20.0, 0.0));
					dsGB(new global::Quaratia.SizeD(15.0, 0.0));
					UsGZ(25.0);
					RsQr(new System.Nullable<global::Quaratia.SizeD>(new global::Quaratia.SizeD(10.0, 10.0)));
					return;
				}
			}

			Text = "";
			BmV.ImageAsset current = r7m();
			bool hasImage = current.GetImage() != null;
			esGr(!hasImage);
			WsGT(hasImage ? Quaratia.Platform.ControlSize.Micro : default(Quaratia.Platform.ControlSize));
			CornerRadius = hasImage ? 2 : 4;
			esQd(new global::Geometry.Vector2D(0.0, 0.0));
			ysEI("");
			ysEI("");
			System.Nullable<global::Quaratia.SizeD> padding;
			if (!hasImage)
			{
				padding = new System.Nullable<global::Quaratia.SizeD>(new global::Quaratia.SizeD(14.0, 14.0));
			}
			else
			{
				padding = default(System.Nullable<global::Quaratia.SizeD>);
			}
			RsQr(padding);
			// With an image the size comes from nsQ1(), the same size j70 renders and caches at;
			// without one the button is a fixed 24 by 24 icon.
			Size = hasImage ? nsQ1() : new global::Quaratia.SizeD(24.0, 24.0);
		}

		public void j70()
		{
			bool hasImage = r7m().GetImage() != null;
			WsGT(hasImage ? Quaratia.Platform.ControlSize.Micro : default(Quaratia.Platform.ControlSize));
			CornerRadius = hasImage ? 2 : 4;
			ToolTip = hasImage ? hVv.VV2.DT1g(wxDc.FxDB.bJku(32190)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(32168));
			// This size is both the render surface size and part of the cache key; without an
			// image it is the base icon's size.
			global::Quaratia.SizeD size = hasImage ? nsQ1() : BaseImage().Size;
			ImageKey key = default(ImageKey);
			key.Hash = r7m().GetHash();
			key.Size = size;
			ox7b.IImage image = renderCache[key];
			if (image == null)
			{
				ox7b.IImage surface = AppRuntime.AppHost.DebugConsole.iCx8(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out Ix7j.jx7C graphics, false, true);
				try
				{
					esGr(!hasImage);
					// With no image nothing is drawn or cached: the base icon is shown at 24 by
					// 24, and the finally block still disposes the unused surface.
					if (!hasImage)
					{
						Size = new global::Quaratia.SizeD(24.0, 24.0);
						Image = BaseImage();
						graphics.Dispose();
						N7T(f7J());
						Invalidate(false, false);
						RsQr(new System.Nullable<global::Quaratia.SizeD>(new global::Quaratia.SizeD(14.0, 14.0)));
						return;
					}
					gxqi.Qxqy bounds = new gxqi.Qxqy(0.0, 0.0, size);
					// The clip shape uses the CornerRadius of 2 set above for images.
					rxAc.PathData shape = rxAc.PathData.FromRoundedCorners(bounds, CornerRadius, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
					using (exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), double.NaN, double.NaN))
					{
						graphics.UCx7(shape, Quaratia.Platform.Drawing.CombineMode.Replace);
						// The asset image is fitted to the full bounds by FillTo, centered, and
						// drawn inside the rounded clip.
						gxqi.Qxqy target = r7m().GetImage().Size.FillTo(bounds, Quaratia.Platform.Position.Center);
						graphics.yCxI(r7m().GetImage(), target);
					}
					// Drawing ends before tvCF converts the surface; the surface itself is
					// disposed in finally, so the cache holds only the converted image.
					graphics.Dispose();
					image = lvt.gvv.tvCF(surface);
					renderCache[key] = image;
				}
				finally
				{
					if (surface != null)
					{
						surface.Dispose();
					}
				}
			}
			// Reached on a cache hit or after rendering; N7T receives !hasImage, so the label
			// layout is considered only when there is no image.
			N7T(!hasImage);
			Image = null;
			Image = image;
			Invalidate(false, false);
		}

		static iHm()
		{
			VxDz.txDm.oWct5B();
			renderCache = new Rln.bl0<ImageKey, ox7b.IImage>(50, null, false);
		}

		/// <summary>
		/// Hash and Size together identify one rendered thumbnail: the same asset at another size
		/// renders and caches separately, while two buttons showing the same asset at the same
		/// nsQ1() size build equal keys and the second reuses the first's image without drawing.
		/// </summary>
		private struct ImageKey
		{
			public string Hash { get; set; }

			public global::Quaratia.SizeD Size { get; set; }
		}
	}
}
