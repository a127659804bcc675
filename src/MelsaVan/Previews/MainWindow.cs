/*
 * Loads AXP files from a path typed into a text entry and paints them as a labelled grid.
 * buf1_resp rebuilds the shared static Xaps list and asks xTab to redraw; presbut1_r draws every
 * item at the width and height taken from the two number inputs. The static controls must be
 * assigned before either handler runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelsaVan;
using SizeD = global::Geometry.Size2D;
using RectD = global::Geometry.Rect;
using PointD = global::Quaratia.Geometry.Vector2D;
using Theme = global::Quaratia.RP.Core.Theme;

namespace MelsaVan.Previews
{
    public abstract class MainWindow
    {
        static TextEntry te;
        static NumberInput bf;
        static NumberInput borf;
        static XTab xTab;
        static ListView listView;
        static List<AXP> Xaps = new List<AXP>();

        static void presbut1_r(object a, object b)
        {
            var can = ((CanvasPaintEventArgs)b).GetCanvas();
            var do333 = new SizeD(bf.Value, borf.Value);
            int lstart = 0;
            int ly = 0;
            // Each cell is at least 150 wide. For example, width 100 puts cells at x 0, 155 and
            // 310; the next step reaches 465, which is over 450, so it wraps.
            double max = Math.Max(150, do333.Width);
            foreach (var item in Xaps)
            {
                // Shifts the origin so each item draws from (0,0).
                using (CanvasOffset.Push(can, new PointD(lstart, ly), double.NaN, double.NaN))
                {
                    item.Draw(can, do333);
                    can.DrawText(item.Name, Theme.Current.GetDefaultFont(), DrawColor.Black.ToBrush(),
                                 new RectD(0, do333.Height + 2, max, 20));
                    can.DrawRectangle(DrawColor.Default().ToPen(1), 0, 0, do333.Width, do333.Height);
                }

                lstart += (int)max + 5;
                if (lstart > 450)
                {
                    lstart = 0;
                    // The extra 20 leaves room for the name label at height+2.
                    ly += (int)do333.Height + 20;
                }
            }
        }

        static void buf1_resp(object a, object b)
        {
            // Clearing first makes each load replace the list rather than append to it.
            Xaps.Clear();
            // Strips surrounding quotes, as in pasted paths.
            string uri = te.Text.Trim('"');
            var appdir = new DirectoryInfo(uri);
            var list = new List<string>();
            if (appdir.Exists)
            {
                list.AddRange(appdir.ReadQuaratiaFiles(StringTable.Get(2606), true).Select(x => x.FullName));
            }
            else if (File.Exists(uri))
            {
                list.Add(uri);
            }

            foreach (var item in list)
            {
                var xap = MelsaVan.AXP.Load(MelsaVan.AXP.ReadFile(item));
                xap.Name = new FileInfo(item).Name;

                Xaps.Add(xap);
            }

            xTab.Redraw(false, false);
        }
    }
}
