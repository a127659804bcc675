/*
 * Part of HtN: draws a two-rectangle pin in the button group colour, paints the edit-state image
 * with a brush chosen from hover, disabled and canvas flags, exposes the colour replacement map,
 * and fills the class's static tables and sizes once.
 */
using System;
using SizeD = global::Quaratia.SizeD;

namespace norratra {
public abstract partial class HtN {

   /// <summary>
   /// The pin of a fixed dynamic panel: a body one unit below the top and a tab 6 wide along the
   /// top, both in the button group colour (build B's twin is hOX.TOf.LqMX).
   /// </summary>
   public static void uvcs (object a, gxqi.Qxqy b)
   {
      // One colour lookup serves both fills, so body and tab always match; a is cast to Ix7j.jx7C,
      // and any other type throws InvalidCastException.
      var color = avcn().ButtonGroupSelectedColor.Pm7S();
      ((Ix7j.jx7C)a).tCym(color, new gxqi.Qxqy(b.X, b.Y + 1, b.Width, b.Height - 1));
      ((Ix7j.jx7C)a).tCym(color, new gxqi.Qxqy(b.X, b.Y, 6, 1));
   }

   public void TvcN (Ix7j.jx7C rc, gxqi.Qxqy widget, bool mouseOver,
      global::Geometry.Vector2D offset, bool disabled = false, bool isCanvas = true)
   {
      ox7b.IImage state = uvO.Hv0.edit_state;
      var painter = state as PxAo.FxAY;

      // Only a vector icon can draw; any other image, or null, leaves the widget
      // unpainted.
      if (painter == null)
         return;

      // The callback ignores the brush it receives and always returns the brush built from the
      // captured flags.
      painter.tmej(new Func<yxAb.GxAR, yxAb.GxAR>(brush => svc5(mouseOver, disabled, false, isCanvas).Pm7S()));

      // The scope from km68 is disposed after painting, even if FmeY throws.
      using (exQj.dxQC.km68(rc, widget.Location + offset, double.NaN, double.NaN)) {
         // The image is drawn at its own Size, not at the widget's size.
         painter.FmeY(rc, new SizeD?(state.Size));
      }
   }

   private static sPO.LPv<nxAg.NxAU, nxAg.NxAU> Gvn2()
   {
      return avcn().ColorReplacements;
   }

   static HtN ()
   {
      // Digits are stored in order, so each index equals its digit's value.
      UvnN = new char[10]
      {
        '0',
        '1',
        '2',
        '3',
        '4',
        '5',
        '6',
        '7',
        '8',
        '9'
      };
      ivnS = new string[16]
      {
        StringTable.Get(392508),
        StringTable.Get(392514),
        StringTable.Get(204618),
        StringTable.Get(392520),
        StringTable.Get(131158),
        StringTable.Get(392526),
        StringTable.Get(392534),
        StringTable.Get(392542),
        StringTable.Get(392550),
        StringTable.Get(392558),
        StringTable.Get(195980),
        StringTable.Get(131166),
        StringTable.Get(392566),
        StringTable.Get(392574),
        StringTable.Get(392582),
        StringTable.Get(392590)
      };
      // The same 16 entries as ivnS follow one leading entry, so rvnn[i + 1] equals ivnS[i].
      rvnn = new string[17]
      {
        StringTable.Get(367384),
        StringTable.Get(392508),
        StringTable.Get(392514),
        StringTable.Get(204618),
        StringTable.Get(392520),
        StringTable.Get(131158),
        StringTable.Get(392526),
        StringTable.Get(392534),
        StringTable.Get(392542),
        StringTable.Get(392550),
        StringTable.Get(392558),
        StringTable.Get(195980),
        StringTable.Get(131166),
        StringTable.Get(392566),
        StringTable.Get(392574),
        StringTable.Get(392582),
        StringTable.Get(392590)
      };
      mvnU = global::Shared.Numerics.NumberExtensions.PixelsToPoints(1.0);
      CvnY = global::Shared.Numerics.NumberExtensions.PixelsToPoints(1638.0);
      ovn6 = new SizeD(12.0, 12.0);
      cvnr = new SizeD(13.0, 13.0);
      Vvnp = 28.0;
      rvUB = new SizeD(8.0, 8.0);
      PvUJ = new SizeD(32.0, 32.0);
      pvUR = 7;
      // One Random instance is shared by all users of the class.
      vvUx = new Random();
   }
}
}
