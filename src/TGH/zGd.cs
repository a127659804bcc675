/*
 * Builds a library from a folder tree on disk. LoadLibrary resets all state and calls ItY7 on the
 * root, which gives each folder holding matching image files a category and each file a new Guid
 * mapped to its path. Thumbnails are loaded on demand at 50x50 through dC6l and kept in
 * imageCache, while fC6y loads an uncached image and pairs it with its path. Expand state is kept
 * under the library key At6m() in the shared pdN.Yd3.DirectoryLibCollapsed map, indexed by
 * category path.
 */
using Quaratia.GarbageCollection;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TGH
{
    public class zGd : FGa.TGu
    {
        /// <summary>
        /// Shared by all instances and drawn once by the first constructor: a 50x50 image with an
        /// outlined 40x40 square inset by 5 and centred text.
        /// </summary>
        private static ox7b.IImage placeholderImage;
        /// <summary>
        /// Counts files added across the whole recursive scan; ItY7 stops at 10000 and LoadLibrary
        /// resets it.
        /// </summary>
        private int imageCount;

        /// <summary>
        /// Lower-case extensions a file must have to be listed; ItY7 compares them with the
        /// lower-cased extension of each file.
        /// </summary>
        public static readonly string[] stYd = new string[]
        {
            wxDc.FxDB.bJku(72554),
            wxDc.FxDB.bJku(72610),
            wxDc.FxDB.bJku(72622),
            wxDc.FxDB.bJku(2594),
            wxDc.FxDB.bJku(80206),
            wxDc.FxDB.bJku(2606)
        };
        private readonly Rln.bl0<Guid, ox7b.IImage> imageCache;
        private readonly Dictionary<Guid, string> imagePaths;

        public zGd(string a) : base(a, a)
        {
            imageCache = new Rln.bl0<Guid, ox7b.IImage>(500, null, true);
            imagePaths = new Dictionary<Guid, string>();
            St61(false);
            Yt6G(false);
            wt6P(true);
            if (placeholderImage == null)
            {
                using (AppRuntime.AppHost.Services.pClX(GCLevel.Normal))
                {
                    global::Quaratia.SizeD b = new global::Quaratia.SizeD(50, 50);
                    Ix7j.jx7C d = Jx78.rx7a.xmjJ(AppRuntime.AppHost.DebugConsole, LineHeightOptions.Default, b, true);
                    d.JCyH(new global::Strokes.StrokePen(nxAg.NxAU.smFS(), 1), new gxqi.Qxqy(5, 5, 40, 40));
                    d.fCxL(wxDc.FxDB.bJku(80106), new pxAF.gxAJ(wxDc.FxDB.bJku(80116), 9), new bxAi.MxAy(nxAg.NxAU.smFS()), new gxqi.Qxqy(0, 0, 50, 50), new bxAt.VxAv(AxStringAlignment.Center, AxStringAlignment.Center, AxStringTrimming.None, AxStringFormatFlags.None));
                    placeholderImage = Jx78.rx7a.Xmju(AppRuntime.AppHost.DebugConsole, d);
                }
            }
        }

        public override pJE.tJh jC6t(oGq.PG7 a)
        {
            return null;
        }

        public override ox7b.IImage dC6l(Guid a, bool b = false)
        {
            try
            {
                // When b is true the cache is neither read nor written and the placeholder is
                // skipped, so fC6y always loads the file itself.
                if (!b && imageCache.MTRB(a))
                {
                    return imageCache[a];
                }
                // An unknown id throws here and, like any load failure, ends in the catch
                // returning null.
                string imagePath = imagePaths[a];
                // Files with this one extension are shown as the shared placeholder instead of
                // being loaded as a thumbnail.
                if (!b && IVT.HVG.Extension(imagePath).ToLower() == wxDc.FxDB.bJku(2606))
                {
                    return placeholderImage;
                }
                ox7b.IImage image = AppRuntime.AppHost.DebugConsole.PCx3(imagePath, new global::Quaratia.SizeD(50, 50));
                if (!b)
                {
                    imageCache[a] = image;
                }
                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override bool qC61(zuJ.Duk a)
        {
            // Categories with an empty path always count as expanded.
            if (global::MelsaVan.StringExtensions.IsEmpty(a.Path))
            {
                return true;
            }
            if (pdN.Yd3.DirectoryLibCollapsed.TryGetValue(At6m(), out Jr9.brh<string> a2))
			{
				return !a2.Contains(a.Path);
			}
			return true;
		}

		public override bool rC6G(zuJ.Duk a, bool b)
		{
			if (!qt6C.Contains(a))
			{
				return false;
			}
			if (b)
			{
				// Expanding assumes a set already exists for this library key and only drops the
				// path from it.
				Jr9.brh<string> a3 = pdN.Yd3.DirectoryLibCollapsed[At6m()];
				if (a3 != null)
				{
					a3.Remove(a.Path);
				}
				return true;
			}
			// Collapsing creates the per-library set on first use, then records the path.
			if (!pdN.Yd3.DirectoryLibCollapsed.TryGetValue(At6m(), out Jr9.brh<string> a2))
			{
				a2 = new Jr9.brh<string>();
				pdN.Yd3.DirectoryLibCollapsed[At6m()] = a2;
			}
			a2.Add(a.Path);
			return true;
		}

		public override string yC6E(Guid a)
        {
            return imagePaths[a];
        }
		
        protected override void Dispose(bool a)
        {
            if (a)
            {
                imageCache.Clear();
            }
        }

        public ox7b.IImage btYD(string a, int b = 2)
        {
			return null;
        }

        public bool ItY7(string a)
        {
            // Trailing separators are trimmed before the path is scanned, compared with wt6v() and
            // stored on the category.
            a = a.TrimEnd('\\', '/');
            // Keeps only files whose lower-cased extension appears in stYd; the items stay full
            // paths, since the loop below takes their file names and stores them as paths.
            frU.Orp<string> d1 = Wgh.zgc.XTqv<string, string>(Wgh.zgc.bTuF<string>(Directory.EnumerateFiles(a), f => Wgh.zgc.zT4Q<string>(stYd, System.IO.Path.GetExtension(f)?.ToLower())), System.IO.Path.GetFileName);
            if (Wgh.zgc.PTqx<string>(d1))
            {
                string a2 = atYz(a);
                string text = a;
                // The root folder passes an empty string to StYL in place of its folder name.
                string text2 = (text == wt6v()) ? "" : a2;
                zuJ.Duk d2 = new zuJ.Duk(Guid.NewGuid(), a2, StYL(text2, Name), a)
                {
                    ToolTip = a
                };
                qt6C.Add(d2);
                foreach (string c in d1)
                {
                    // Returning false at the cap unwinds every recursive call, so no further files
                    // or folders are read.
                    if (imageCount >= 10000)
                    {
                        return false;
                    }
                    imageCount++;
                    Guid guid = System.Guid.NewGuid();
                    Ht60(new oGq.PG7(guid, System.IO.Path.GetFileName(c), d2));
                    imagePaths.Add(guid, c);
                }
            }
            foreach (string a3 in Directory.EnumerateDirectories(a))
            {
                // An exception from one subfolder, such as a denied directory, skips it and the
                // scan continues with its siblings.
                try
                {
                    if (!ItY7(a3))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                }
            }
            return true;
        }

        public bool LoadLibrary()
        {
            try
            {
                imagePaths.Clear();
                qt6C.Clear();
                imageCache.Clear();
                // GetFileName of a drive root such as C:\ is empty, so the next check falls back
                // to the full path as the name.
                Name = System.IO.Path.GetFileName(At6m() ?? wt6v());
                if (global::MelsaVan.StringExtensions.IsEmpty(Name))
                {
                    Name = At6m() ?? wt6v();
                }
                imageCount = 0;
                // The result is ignored, so LoadLibrary reports true even when the 10000 cap cut
                // the scan short; only an exception from the root scan returns false.
                ItY7(wt6v());
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public override I2Z.b24 fC6y(Guid a)
        {
			// Passing true bypasses the thumbnail cache and the placeholder.
			ox7b.IImage d = dC6l(a, true);
			if (d == null)
			{
				return null;
			}
			I2Z.b24 b = new I2Z.b24(false);
			b.gvR4(wxDc.FxDB.bJku(80130), d);
			b.gvR4(wxDc.FxDB.bJku(80194), imagePaths[a]);
			return b;
        }
		
    }
}
