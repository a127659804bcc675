/*
 * Exports page widgets as image files for an output context and reports each file name back to
 * that context. v0n4 builds names from a base name plus adaptive-view and style-state suffixes.
 * K0nR chooses how to get a widget's image: reuse the source image, reuse a hash cached under a
 * resource key, render by widget type, or rasterize. W0ng writes an image once per result hash and
 * records the name in FileMap. O0nJ writes one numbered file per SVG piece of a vector shape, C0nq
 * writes a single image, and both then pass the name to F05d.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.GarbageCollection;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.RichTextServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using RectD = global::gxqi.Qxqy;

namespace Ecx
{
	public static partial class Rcs
	{
		/// <summary>
		/// Returns one entry per piece, in piece order. An empty-sized piece adds L0nE without
		/// using an index, so pieces sized [non-empty, empty, non-empty] get suffixes ".0" and
		/// ".1", with L0nE between them.
		/// </summary>
		private static List<string> O0nJ(this object widget, object output, object name, IxStyleState state, out List<RectD> regions)
		{
			IOutput context = (IOutput)output;
			List<string> list = new List<string>();
			int num = 0;
			string fileName = Rcs.v0n4(output, name, state);
			MasterOverrides mo = context.s051(((pxsC.gxsT)widget).EmsJ());
			using (List<BmV.ImageAsset>.Enumerator enumerator = ((VectorShape)widget).RenderToSvgPieces(context, out regions).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					BmV.ImageAsset piece = enumerator.Current;
					if (piece.Size.IsEmpty())
					{
						list.Add(Rcs.L0nE);
					}
					else
					{
						// The key is built from the shape, h0eV and the overrides. If
						// ResourceNames already holds a value for it, that stored value is written
						// instead of the piece.
						BB0.pBt key = new VectorShapeStyles.VectorShapeStyle((VectorShape)widget, context.h0eV(), mo, true);
						ImageResult vi;
						if (!context.ResourceNames.ContainsKey(key))
						{
							vi = new ImageResult(piece);
						}
						else
						{
							vi = new ImageResult(context.ResourceNames[key]);
						}
						ImageResult result = vi;
						try
						{
							// The index goes before the view and state suffixes: base "btn" in a
							// non-Normal state becomes "btn.0" followed by the state suffix from
							// v0n4.
							string text = string.Format(".{0}", num);
							string pieceName = Rcs.v0n4(output, (string)name + text, state);
							string value2 = Rcs.r0na(result.B0NL, context.PrefixFileName(pieceName, ((YJv.oJ2)widget).Name), output);
							widget.s0ni(output, result, pieceName);
							string text2 = context.PrefixFileName(fileName, ((YJv.oJ2)widget).Name);
							string.Concat(context.GetImagePath(text2, default(BmV.ImageAsset)), IVT.HVG.Extension(value2));
							list.Add(value2);
							string cssFile;
							// A CSS file name is passed only when k0er returns something.
							if (context.k0er() != null)
							{
								cssFile = (string)name;
							}
							else
							{
								cssFile = null;
							}
							context.F05d((YJv.oJ2)widget, value2, state, text, cssFile);
						}
						catch (ArgumentOutOfRangeException ex)
						{
							UVR.EV6.RTi4(ex);
						}
						// The index still advances after a logged ArgumentOutOfRangeException, so
						// later pieces keep their positions.
						num++;
					}
				}
			}
			return list;
		}

		private static string D0nu(this object widget, object output, object name, IxStyleState state)
		{
			return widget.C0nq(output, name, state, ((YJv.oJ2)widget).Rect);
		}

		/// <summary>
		/// If aWyE holds for the rect or the widget is not placed, nothing is written and L0nE is
		/// reported. F05d is called in both cases.
		/// </summary>
		private static string C0nq(this object widget, object output, object name, IxStyleState state, RectD rect)
		{
			IOutput context = (IOutput)output;
			string fileName = Rcs.L0nE;
			if (!rect.aWyE() && ((YJv.oJ2)widget).Placed)
			{
				using (((YJv.oJ2)widget).c0hC(0.0))
				{
					// The rect is extended by the u0hj offset before rendering. The action path is
					// recorded inside the c0hC(0.0) scope, together with the file.
					fileName = widget.y0nO(output, rect + ((YJv.oJ2)widget).u0hj(context.h0eV(), true, false), Rcs.v0n4(output, name, state), double.NaN);
					context.RecordActionPathString((YJv.oJ2)widget, state, fileName);
				}
			}
			context.F05d((YJv.oJ2)widget, fileName, state, null, (context.k0er() != null) ? (string)name : null);
			return fileName;
		}

		/// <summary>
		/// A default adaptive view adds no suffix, and neither does the Normal state. For example,
		/// "img" in the default view and Normal state stays "img"; otherwise "." plus r0en() and/or
		/// "." plus the state text are appended in that order.
		/// </summary>
		private static string v0n4(object output, object name, IxStyleState state)
		{
			IOutput context = (IOutput)output;
			string arg;
			if (WwO.Gw0.IsDefault(context.CurrentAdaptiveView))
			{
				arg = "";
			}
			else
			{
				arg = "." + context.r0en();
			}
			string text = arg;
			string arg2;
			if (state == IxStyleState.Normal)
			{
				arg2 = "";
			}
			else
			{
				arg2 = "." + QJL.uJj.HTrq(state);
			}
			return (string)name + text + arg2;
		}

		/// <summary>
		/// An ArgumentException from rendering or writing is logged and turned into L0nE instead of
		/// propagating.
		/// </summary>
		private static string y0nO(this object widget, object output, RectD rect, object name, double width = double.NaN)
		{
			string result;
			try
			{
				result = widget.s0ni(output, widget.K0nR(output, rect, name, width), name);
			}
			catch (ArgumentException ex)
			{
				UVR.EV6.RTi4(ex);
				result = Rcs.L0nE;
			}
			return result;
		}

		private static ImageResult K0nR(this object widget, object output, RectD rect, object name, double width = double.NaN)
		{
			IOutput context = (IOutput)output;
			ImageBox imageBox = widget as ImageBox;
			MasterOverrides masterOverrides = context.s051(((pxsC.gxsT)widget).EmsJ());
			bool plainImage = false;
			// plainImage is set only for an ImageBox with no corner clipping, no active outer
			// shadow, no active filter, and only when P0eI is false.
			if (imageBox != null && !imageBox.NeedsCornerClipping(true) && (imageBox.OuterShadow == null || !imageBox.OuterShadow.On) && !imageBox.ImageFilter.On)
			{
				plainImage = !context.P0eI();
			}
			if (plainImage && imageBox.ImageFilter.Im6a() && !imageBox.IsBaseImageVector && !masterOverrides.HasImage)
			{
				// The source image is returned as is: nothing is rendered, and nothing is stored
				// in ResourceNames.
				return new ImageResult(imageBox.Image);
			}
			// n0Nz may give null, and then the cache is neither read nor written.
			BB0.pBt imageKey = BB0.pBt.n0Nz(widget, context.h0eV(), masterOverrides);
			if (imageKey != null && context.ResourceNames.ContainsKey(imageKey))
			{
				return new ImageResult(context.ResourceNames[imageKey]);
			}
			BmV.ImageAsset image;
			if (imageBox != null)
			{
				// A vector base image that has a stream is reused unchanged instead of being
				// re-rendered.
				if (plainImage && imageBox.IsBaseImageVector && imageBox.Image.GetStream() != null)
				{
					image = imageBox.Image;
				}
				else
				{
					image = imageBox.U0hL(rect, (cBB.QBo)output, false);
				}
			}
			else if (widget is VectorShape || widget is PlainTextObject || widget is SelectionButton || (Rcs.x0nb && widget is Screenshot))
			{
				image = ((YJv.oJ2)widget).U0hL(rect, (cBB.QBo)output, false);
			}
			else
			{
				Connector connector = widget as Connector;
				if (connector != null)
				{
					image = connector.U0hL(SxqS.SxqM.YWyU(rect, width), (cBB.QBo)output, false);
				}
				else
				{
					// The lease from pClX is held only while the bitmap is rasterized and
					// converted.
					using (Disposables.DisposableAction gcLease = AppRuntime.AppHost.Services.pClX(GCLevel.Normal))
					{
						using (ox7b.IImage bitmap = ((YJv.oJ2)widget).y0hA(rect, context.h0eV(), default(RectD), width, default(global::Quaratia.SizeD), false))
						{
							image = lvt.gvv.CvCf(bitmap);
						}
					}
				}
			}
			if (imageKey != null)
			{
				// Storing the hash lets a later call with an equal key return at the ResourceNames
				// check without rendering.
				context.ResourceNames[imageKey] = image.GetHash();
			}
			return new ImageResult(image);
		}

		/// <summary>
		/// Each call flips the flag that routes Screenshot widgets in K0nR.
		/// </summary>
		public static void N0nx()
		{
			Rcs.x0nb = !Rcs.x0nb;
		}

		/// <summary>
		/// When P0eI is false, the image is written directly. Otherwise it is first drawn onto a
		/// new bitmap of its own size, over a filled background, and that copy is written.
		/// </summary>
		public static string r0na(this BmV.ImageAsset image, object name, object output)
		{
			IOutput context = (IOutput)output;
			if (!context.P0eI())
			{
				return Rcs.W0ng(new ImageResult(image), name, output);
			}
			// SetViewValue below maps the source hash to the copy's hash. W0ng uses that hash as
			// its FileMap key, so a repeat call for the same image returns here without redrawing.
			string key = context.GetViewValue(image.GetHash());
			if (context.FileMap.ContainsKey(key))
			{
				return context.FileMap[key];
			}
			Ix7j.jx7C surface;
			using (ox7b.IImage bitmap = AppRuntime.AppHost.DebugConsole.iCx8(image.GetSize(), LineHeightOptions.Browser, out surface, false, true))
			{
				surface.tCym((yxAb.GxAR)new bxAi.MxAy(nxAg.NxAU.Lmoe()), 0.0, 0.0, (double)bitmap.Width, (double)bitmap.Height);
				using (Ix7j.jx7C layer = ixuW.hxuD.LWuE(surface, context.h0eV(), true))
				{
					layer.yCxI(image.GetImage(), global::Geometry.Vector2D.Zero);
				}
				// The surface is disposed before the bitmap is converted.
				surface.Dispose();
				ImageResult result = new ImageResult(lvt.gvv.CvCf(bitmap));
				name = Rcs.W0ng(result, name, output);
				context.SetViewValue(image.GetHash(), result.g0Nj);
				return (string)name;
			}
		}

		private static string s0ni(this object widget, object output, object image, object name)
		{
			// The widget's Name is prefixed to the file name before writing.
			return Rcs.W0ng(image, ((IOutput)output).PrefixFileName((string)name, ((YJv.oJ2)widget).Name), output);
		}

		/// <summary>
		/// FileMap is keyed by the result hash, so equal images share one file. An empty or default
		/// image returns L0nE and is not recorded.
		/// </summary>
		private static string W0ng(object imageResult, object name, object output)
		{
			ImageResult result = (ImageResult)imageResult;
			IOutput context = (IOutput)output;
			string key = result.g0Nj;
			if (context.FileMap.ContainsKey(key))
			{
				return context.FileMap[key];
			}
			BmV.ImageAsset image = result.B0NL;
			if (image == BmV.ImageAsset.Empty || image == default(BmV.ImageAsset))
			{
				return Rcs.L0nE;
			}
			string value = image.GetEffectiveExtension();
			name = context.GetImagePath((string)name, image) + value;
			Func<string, string> resolvePath = new Func<string, string>(context.GetOutputPath);
			if (image.IsSvg())
			{
				// The stream is rewound so the whole SVG is copied whatever was read from it
				// before.
				using (FileStream fileStream = new FileStream(resolvePath((string)name), FileMode.Create))
				{
					image.GetStream().Position = 0L;
					image.GetStream().CopyTo(fileStream);
				}
			}
			else
			{
				try
				{
					image.SaveToFile(resolvePath((string)name), image.GetExportFormat());
				}
				catch (Exception ex)
				{
					UVR.EV6.nTiJ(string.Format("\tFailed to save. Can we transcode to Png? [Ext: {0}] [Name: {1}] [Exception: {2}]", value, name, ex));
					// If rTx8 rejects the extension and the extension is non-empty, the last
					// occurrence of it is replaced and the image is saved again as PNG. For
					// example, "pics/a.tif" becomes "pics/a.png".
					if (!IVT.HVG.rTx8(value))
					{
						try
						{
							if (!string.IsNullOrEmpty(value))
							{
								name = global::MelsaVan.StringExtensions.ReplaceLast((string)name, value, ".png");
								image.SaveToFile(resolvePath((string)name), AxImageFormat.Png);
							}
						}
						catch (Exception ex2)
						{
							UVR.EV6.nTiJ(string.Format("\tFailed Png transcode [Ext: {0}] [Name: {1}] [Exception: {2}]", value, name, ex2));
						}
					}
				}
			}
			// The recorded name is the last one tried, so after a PNG retry it is the ".png" name.
			context.FileMap[key] = (string)name;
			return (string)name;
		}

		private static void m0nP(this object widget, object output)
		{
			IOutput context = (IOutput)output;
			// This applies only to vector shapes that refer to a page package and to screenshots
			// with a non-empty package id.
			if ((widget is VectorShape && ((VectorShape)widget).ReferencePagePackageInfo != null) || (widget is Screenshot && ((Screenshot)widget).ReferredPackageId != Guid.Empty))
			{
				string arg = context.a054((YJv.oJ2)widget) + "?";
				context.k0eT().E0N1((YJv.oJ2)widget, "");
				Dictionary<string, string> nameValueCollection = new Dictionary<string, string>();
				if (!((YJv.oJ2)widget).j0yY() || !((YJv.oJ2)widget).Placed)
				{
					// The toolbar is turned off under the same condition under which S0n3 returns
					// false.
					nameValueCollection["toolbar"] = "false";
				}
				context.k0eT().p0cz(arg, "waspw", null, null, true, null, true, nameValueCollection);
				// A 1-by-1 frame is placed at QChL of the sizing rect, shifted by (-8, -10).
				context.k0es().N02F(arg, new RectD(((YJv.oJ2)widget).SizingRect.QChL() - new global::Geometry.Vector2D(8.0, 10.0), 1.0, 1.0), 0.0, 1.0, null, null, null, false, default(FrameScrollBars), false, false);
			}
		}

		private static void U0nk(this object widget, object output, string name = null)
		{
			((IOutput)output).k0eT().E0N1((YJv.oJ2)widget, name);
			((IOutput)output).CreatePathId((YJv.oJ2)widget);
		}

		private static bool S0n3(this object widget)
		{
			// True only when j0yY holds and the widget is placed.
			if (!((YJv.oJ2)widget).j0yY() || !((YJv.oJ2)widget).Placed)
			{
				return false;
			}
			return true;
		}

		static Rcs()
		{
			// K0nG and L0nE are built from k0nK, so k0nK must be assigned before them.
			Rcs.a0n1 = IVT.HVG.tTxS(new string[] { "[AogHHKIAFPf4sHA5pwQoPky0pTvQlRpeYg01HYJ8CVgPEK]", "_r" });
			Rcs.k0nK = IVT.HVG.tTxS(new string[] { "[AogHHKIAFPf4sHA5pwQoPky0pTvQlRpeYg01HYJ8CVgPEK]", "wr" });
			Rcs.N0nQ = IVT.HVG.tTxS(new string[] { "[AogHHKIAFPf4sHA5pwQoPky0pTvQlRpeYg01HYJ8CVgPEK]", "e" });
			Rcs.K0nG = IVT.HVG.tTxS(new string[] { Rcs.k0nK, "t" });
			Rcs.L0nE = IVT.HVG.tTxS(new string[] { Rcs.k0nK, "data:,a" });
			Rcs.i0nI = IVT.HVG.tTxS(new string[] { "key=", "YOUR_KEY_HERE" });
			// Lists the seven non-Normal style states.
			Rcs.S0nl = new IxStyleState[]
			{
				IxStyleState.MouseOver,
				IxStyleState.MouseDown,
				IxStyleState.Selected,
				IxStyleState.Focused,
				IxStyleState.SelectedFocused,
				IxStyleState.Disabled,
				IxStyleState.Error
			};
			// Captures the host and the rest of the path of an http or https URL.
			Rcs.g0nC = new Regex("^http(?:s?)\\://([^/]+)/(.*)$", RegexOptions.Compiled | RegexOptions.Singleline);
		}

		private partial class c9g : IDisposable
		{
			/// <summary>
			/// Returns an instance only inside a repeater, for a widget that handles its own HTML
			/// link and has a non-dynamic single-click action. Every other case gives null.
			/// </summary>
			internal static Rcs.c9g xvJe(object widget, object output)
			{
				if (!((IOutput)output).IsInRepeater)
				{
					return null;
				}
				if (!((YJv.oJ2)widget).HandlesOwnHtmlLink())
				{
					return null;
				}
				IxLinkAction ixLinkAction = ((YJv.oJ2)widget).SingleClickLinkAction;
				if (ixLinkAction == null)
				{
					return null;
				}
				if (ixLinkAction.IsDynamicLink)
				{
					return null;
				}
				return new Rcs.c9g((YJv.oJ2)widget, (IOutput)output, ixLinkAction);
			}

			private readonly IOutput QvJc;

			private static Rcs.c9g ldrs;
		}
	}
}
