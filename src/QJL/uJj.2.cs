/*
 * Writes style properties as name and value pairs to a writer that is cast to
 * `Quaratia.Writer.PrimitiveWriter`. `GTrt` handles the font and foreground-fill group: it
 * rebuilds those values from an `HxxX.lxxp` style, can replace them with theme-driven values,
 * normalizes some of them through `CssStyleConverter.GetFontStyles`, and then writes them. `uTrM`
 * opens an object scope and passes the selected properties to `LTry`. `LTry` writes a few property
 * names in special ways, then chooses a writer call by the generic value type, using the small
 * helpers further down for composite values. Each pair is written as a name call followed by one
 * or more value calls, so the order of these calls must be kept.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using dxd7;
using GxQJ;

namespace QJL
{
	public static partial class uJj
	{
		/// <summary>
		/// Returns without writing anything when `style` is not an `HxxX.lxxp`. `props` is passed
		/// by ref, so if it is built here when null, the caller gets that set back with the five
		/// font and fill names already removed.
		/// </summary>
		private static void GTrt(this object style, object writer, object fms, object toFms, ref Jr9.brh<PName> props)
		{
			HxxX.lxxp lps = style as HxxX.lxxp;
			if (lps is null)
			{
				return;
			}
			if (props == null)
			{
				// Only a null `props` is filled from the style's own `Props`; a set the caller
				// supplies is used as it is, even when it is empty.
				props = Wgh.zgc.jTqX<PName>(Wgh.zgc.Select<PropertyValue, PName>(((XxxR.jxx6)style).Props, new YgM.igb<PropertyValue, PName>(ahn.hvv.hwn)));
			}
			// These five names are dropped from the caller's set because this method writes them
			// itself from the dictionary below.
			props.Remove(PName.FONT_NAME);
			props.Remove(PName.FONT_WEIGHT);
			props.Remove(PName.FONT_STYLE);
			props.Remove(PName.FONT_STRETCH);
			props.Remove(PName.FORE_GROUND_FILL);
			// Holds only the names whose `Fm3h` check passes, so a name missing here is never
			// written, unless the theme branch below adds it.
			Dictionary<PName, object> dictionary = new Dictionary<PName, object>();
			if (Jxxn.nxxf.Fm3h(lps.imBj()))
			{
				dictionary[PName.FONT_NAME] = lps.FontName;
			}
			if (Jxxn.nxxf.Fm3h(lps.nmJP()))
			{
				dictionary[PName.FONT_WEIGHT] = lps.FontWeight;
			}
			if (Jxxn.nxxf.Fm3h(lps.SmJ3()))
			{
				dictionary[PName.FONT_STYLE] = lps.FontStyle;
			}
			if (Jxxn.nxxf.Fm3h(lps.jmJK()))
			{
				dictionary[PName.FONT_STRETCH] = lps.FontStretch;
			}
			if (Jxxn.nxxf.Fm3h(lps.lmJ5()))
			{
				dictionary[PName.FORE_GROUND_FILL] = lps.ForeGroundFill;
			}
			// Starts as the style's own typeface and is rebuilt only when the theme font branch
			// runs.
			xxAk.dxAN typeface = lps.Typeface;
			IxxO.hxx0 theme = ((cBB.QBo)fms).h0eV();
			if (theme is not null)
			{
				// Needs both the font-family capability on the style and a passing theme check;
				// otherwise the typeface and the collected values stay as they are.
				if (Quaratia.Platform.Controls.CapabilitiesHelper.FontFamily(lps.Capabilities) && Xxsz.fxsm.QmWR(theme))
				{
					// Only weight, style and stretch values that were already collected are
					// replaced with the `toFms` values; names that are absent stay absent.
					if (toFms != null)
					{
						if (dictionary.ContainsKey(PName.FONT_WEIGHT))
						{
							dictionary[PName.FONT_WEIGHT] = ((Sxxh.ixxc)toFms).FontWeight;
						}
						if (dictionary.ContainsKey(PName.FONT_STYLE))
						{
							dictionary[PName.FONT_STYLE] = ((Sxxh.ixxc)toFms).FontStyle;
						}
						if (dictionary.ContainsKey(PName.FONT_STRETCH))
						{
							dictionary[PName.FONT_STRETCH] = ((Sxxh.ixxc)toFms).FontStretch;
						}
					}
					// The font name is set from the theme whether or not it was collected above,
					// so in this branch `FONT_NAME` is always written.
					dictionary[PName.FONT_NAME] = theme.umk5().Value;
					// `BTrh` yields null for missing keys, so each nullable argument is null when
					// that name was not collected, for example `FONT_STYLE` with a failed check.
					typeface = new xxAk.dxAN((string)dictionary.BTrh(PName.FONT_NAME), (int?)dictionary.BTrh(PName.FONT_WEIGHT), (AxFontStyle?)dictionary.BTrh(PName.FONT_STYLE), (int?)dictionary.BTrh(PName.FONT_STRETCH));
					typeface = typeface.bmf0();
				}
				if (Quaratia.Platform.Controls.CapabilitiesHelper.FontFill(lps.Capabilities) && Xxsz.fxsm.QmWR(theme))
				{
					// `toFms` supplies the fill only when the style did not supply one; a fill
					// from the style takes priority.
					if (toFms != null && !dictionary.ContainsKey(PName.FORE_GROUND_FILL))
					{
						dictionary[PName.FORE_GROUND_FILL] = ((Sxxh.ixxc)toFms).ForeGroundFill;
					}
					if (dictionary.ContainsKey(PName.FORE_GROUND_FILL))
					{
						NxQk nxQk = (NxQk)dictionary[PName.FORE_GROUND_FILL];
						// The value returned by `yCxE` is given the theme's colour saturation and
						// stored back under the same key.
						nxQk = nxQk.yCxE();
						nxQk.gCxy(Xxsz.fxsm.ColorSaturation(theme));
						dictionary[PName.FORE_GROUND_FILL] = nxQk;
					}
				}
			}
			bool bUseTypefaceInfo = Wgh.zgc.WTqi<PName>(dictionary.Keys, new YgM.igb<PName, bool>(ahn.hvv.hwo));
			// `GetFontStyles` uses the possibly rebuilt typeface, and its string results replace
			// the name, weight and style values below; stretch and fill keep the values set above.
			Dictionary<string, string> dictionary2 = global::Quaratia.Rapid.Exporting.CssStyleConverter.GetFontStyles(lps, fms, true, typeface, bUseTypefaceInfo);
			if (dictionary.ContainsKey(PName.FONT_NAME))
			{
				dictionary[PName.FONT_NAME] = dictionary2[wxDc.FxDB.bJku(285344)];
			}
			if (dictionary.ContainsKey(PName.FONT_WEIGHT))
			{
				dictionary[PName.FONT_WEIGHT] = dictionary2[wxDc.FxDB.bJku(145976)];
			}
			if (dictionary.ContainsKey(PName.FONT_STYLE))
			{
				dictionary[PName.FONT_STYLE] = dictionary2[wxDc.FxDB.bJku(146002)];
			}
			// Each entry is written as a name and then a value: fills go through `wTrW`, and any
			// other value is written via `ToString`.
			foreach (KeyValuePair<PName, object> keyValuePair in dictionary)
			{
				((global::Quaratia.Writer.PrimitiveWriter)writer).oC5t(bTrJ(keyValuePair.Key), false);
				NxQk fill = keyValuePair.Value as NxQk;
				if (fill is not null)
				{
					wTrW(fill, writer, fms, true);
				}
				else
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(keyValuePair.Value.ToString(), false);
				}
			}
		}

		/// <summary>
		/// Returns null for a missing name instead of letting the indexer throw
		/// `KeyNotFoundException`.
		/// </summary>
		private static object BTrh(this Dictionary<PName, object> properties, PName name)
		{
			if (!properties.ContainsKey(name))
			{
				return null;
			}
			return properties[name];
		}

		public static void uTrM(this object value, object writer, object toFms, Jr9.brh<PName> props)
		{
			// The scope is disposed in `finally`, so it is closed even when `LTry` throws on an
			// unsupported value type.
			global::Quaratia.Writer.PrimitiveWriter.ObjectScope inE = ((global::Quaratia.Writer.PrimitiveWriter)writer).zTa9();
			try
			{
				LTry(((nxxY.StyleStack<Rxx1.cxx5>)value).SelectProps(props), writer, toFms, props);
			}
			finally
			{
				inE.Dispose();
			}
		}

		/// <summary>
		/// The values pass through `immX` with `props`, then through `Pmmz`, before being written.
		/// The names handled in the `switch` are written as single pairs with `NTac` and
		/// `continue`; every other value falls through to the type-based chain below.
		/// </summary>
		private static void LTry(this IEnumerable<PropertyValue> cnts, object writer, object toFms, Jr9.brh<PName> props)
		{
			foreach (PropertyValue current in Xxsz.fxsm.Pmmz(Xxsz.fxsm.immX(cnts, props)))
			{
				switch (current.Name)
				{
				case PName.BOLD:
				{
					BoolOverride? bold = (BoolOverride?)current.xCyo();
					// Bold is written only when `BT7K` accepts the override; its value chooses
					// between two fixed strings.
					if (KNC.iNT.BT7K(bold))
					{
						((global::Quaratia.Writer.PrimitiveWriter)writer).NTac(wxDc.FxDB.bJku(285370), KNC.iNT.True(bold.Value) ? wxDc.FxDB.bJku(138320) : wxDc.FxDB.bJku(285394), false, false);
					}
					continue;
				}
				case PName.ITALIC:
				{
					BoolOverride? italic = (BoolOverride?)current.xCyo();
					if (KNC.iNT.BT7K(italic))
					{
						((global::Quaratia.Writer.PrimitiveWriter)writer).NTac(wxDc.FxDB.bJku(285410), KNC.iNT.True(italic.Value) ? wxDc.FxDB.bJku(46064) : wxDc.FxDB.bJku(285394), false, false);
					}
					continue;
				}
				case PName.LINE_SPACING:
				{
					// A spacing within 1e-05 of zero, such as 0.000004, is written as the same
					// fixed string as the false bold and italic case, not as a CSS length.
					double dbvalue = (double)current.xCyo();
					((global::Quaratia.Writer.PrimitiveWriter)writer).NTac(wxDc.FxDB.bJku(285446), !global::Shared.Numerics.NumberExtensions.IsZero(dbvalue, 1e-05) ? global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssLength(dbvalue, PName.LINE_SPACING, toFms) : wxDc.FxDB.bJku(285394), false, false);
					continue;
				}
				case PName.CHARACTER_SPACING:
				{
					object spacing = (double)current.xCyo();
					((global::Quaratia.Writer.PrimitiveWriter)writer).NTac(wxDc.FxDB.bJku(285472), global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssLetterSpacing(spacing), false, false);
					continue;
				}
				case PName.PLACED:
					((global::Quaratia.Writer.PrimitiveWriter)writer).LTaU(jTpG(wxDc.FxDB.bJku(285432)), !((Bxdi.pxdy)(object)current).Placed, false);
					continue;
				}
				((global::Quaratia.Writer.PrimitiveWriter)writer).oC5t(bTrJ(current.Name), false);
				if (current is yxda.Cxdq<bool>)
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l((bool)current.xCyo());
				}
				else if (current is yxda.Cxdq<string>)
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(current.xCyo().ToString(), false);
				}
				else if (current is yxda.Cxdq<Guid>)
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l((Guid)current.xCyo());
				}
				else if (current is yxda.Cxdq<double>)
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssLength((double)current.xCyo(), current.Name, toFms), false);
				}
				else if (current is yxda.Cxdq<AxStringAlignment>)
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssAlignment((AxStringAlignment)current.xCyo(), current.Name), false);
				}
				else if (current is yxda.Cxdq<LetterCasing>)
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssTextTransform((LetterCasing)current.xCyo()), false);
				}
				else if (current is yxda.Cxdq<NxQk>)
				{
					// The last argument comes from `KNC.iNT.ATDS` applied to the property name.
					wTrW((NxQk)current.xCyo(), writer, toFms, KNC.iNT.ATDS(current.Name));
				}
				else if (current is yxda.Cxdq<LineStyle>)
				{
					mTrs(((yxda.Cxdq<LineStyle>)(object)current).Value, writer);
				}
				else if (current is yxda.Cxdq<wmY.fmF>)
				{
					wmY.fmF spx = (wmY.fmF)current.xCyo();
					// Opens a nested object in which each item's name is followed by that item's
					// output from `nTrw`, with `props` passed down; the scope is closed in
					// `finally`.
					global::Quaratia.Writer.PrimitiveWriter.ObjectScope inE = ((global::Quaratia.Writer.PrimitiveWriter)writer).zTa9();
					try
					{
						foreach (HxxX.lxxp item in spx)
						{
							((global::Quaratia.Writer.PrimitiveWriter)writer).oC5t(jTpG(item.Name), false);
							nTrw(item, writer, toFms, props, false, null);
						}
					}
					finally
					{
						inE.Dispose();
					}
				}
				else if (current is yxda.Cxdq<global::Quaratia.SizeD>)
				{
					kTrv((global::Quaratia.SizeD)current.xCyo(), writer);
				}
				else if (current is yxda.Cxdq<global::Geometry.Vector2D>)
				{
					tTr0((global::Geometry.Vector2D)current.xCyo(), writer);
				}
				else if (current is yxda.Cxdq<ColorStyle>)
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(FTp0((Enum)(ColorStyle)current.xCyo()), false);
				}
				else if (current is yxda.Cxdq<ImageRepeat>)
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssRepeat((ImageRepeat)current.xCyo()), false);
				}
				else if (current is yxda.Cxdq<LayoutAlignment>)
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(FTp0((Enum)(LayoutAlignment)current.xCyo()), false);
				}
				else if (current is yxda.Cxdq<kxTj.XxTC>)
				{
					wTrT((kxTj.XxTC)current.xCyo(), writer);
				}
				else if (current is yxda.Cxdq<BmV.ImageAsset>)
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).BC51();
				}
				else if (current is yxda.Cxdq<ColorTransforms.ImageColorTransform>)
				{
					((global::Quaratia.Writer.PrimitiveWriter)writer).BC51();
				}
				else if (current is yxda.Cxdq<Uxqk.uxqN>)
				{
					bTrB((Uxqk.uxqN)current.xCyo(), writer);
				}
				else if (!(current is yxda.Cxdq<Position>))
				{
					throw new Exception(string.Format(wxDc.FxDB.bJku(285508), current.GetType()));
				}
			}
		}

		/// <summary>
		/// Writes two plain values, horizontal then vertical, with no enclosing object scope,
		/// unlike `tTr0` and `kTrv`.
		/// </summary>
		public static void wTrT(this kxTj.XxTC style, object writer)
		{
			((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(FTp0((Enum)style.Horizontal), false);
			((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(FTp0((Enum)style.Vertical), false);
		}

		/// <summary>
		/// Writes X then Y as two named numbers inside their own object scope.
		/// </summary>
		public static void tTr0(this global::Geometry.Vector2D style, object writer)
		{
			global::Quaratia.Writer.PrimitiveWriter.ObjectScope inE = ((global::Quaratia.Writer.PrimitiveWriter)writer).zTa9();
			try
			{
				((global::Quaratia.Writer.PrimitiveWriter)writer).KTan(wxDc.FxDB.bJku(80828), style.X, false);
				((global::Quaratia.Writer.PrimitiveWriter)writer).KTan(wxDc.FxDB.bJku(80834), style.Y, false);
			}
			finally
			{
				inE.Dispose();
			}
		}

		/// <summary>
		/// Writes Width then Height as two named numbers inside their own object scope, closed in
		/// `finally`.
		/// </summary>
		public static void kTrv(this global::Quaratia.SizeD style, object writer)
		{
			global::Quaratia.Writer.PrimitiveWriter.ObjectScope inE = ((global::Quaratia.Writer.PrimitiveWriter)writer).zTa9();
			try
			{
				((global::Quaratia.Writer.PrimitiveWriter)writer).KTan(wxDc.FxDB.bJku(80840), style.Width, false);
				((global::Quaratia.Writer.PrimitiveWriter)writer).KTan(wxDc.FxDB.bJku(80854), style.Height, false);
			}
			finally
			{
				inE.Dispose();
			}
		}

		public static void mTrs(this LineStyle style, object writer)
		{
			// Maps the numeric enum values onto four output strings. For example, 5 falls in the
			// second group, and any value not listed, such as 0 or 1, uses the default string.
			switch ((int)style)
			{
			case 2:
			case 3:
			case 4:
			case 7:
				((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(wxDc.FxDB.bJku(285596), false);
				break;
			case 5:
			case 6:
			case 8:
				((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(wxDc.FxDB.bJku(285612), false);
				break;
			case 9:
				((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(wxDc.FxDB.bJku(271380), false);
				break;
			default:
				((global::Quaratia.Writer.PrimitiveWriter)writer).JC5l(wxDc.FxDB.bJku(41370), false);
				break;
			}
		}

		private static void cTrm(this nxAg.NxAU value, object writer)
		{
			// Writes four named components inside one object scope. The second and fourth values
			// come from method calls instead of fields, and the fourth is written with `KTan`
			// rather than `KTaN`.
			global::Quaratia.Writer.PrimitiveWriter.ObjectScope inE = ((global::Quaratia.Writer.PrimitiveWriter)writer).zTa9();
			try
			{
				((global::Quaratia.Writer.PrimitiveWriter)writer).KTaN(wxDc.FxDB.bJku(270830), value.R, false);
				((global::Quaratia.Writer.PrimitiveWriter)writer).KTaN(wxDc.FxDB.bJku(285628), value.OmoQ(), false);
				((global::Quaratia.Writer.PrimitiveWriter)writer).KTaN(wxDc.FxDB.bJku(28308), value.B, false);
				((global::Quaratia.Writer.PrimitiveWriter)writer).KTan(wxDc.FxDB.bJku(33518), value.cmok(), false);
			}
			finally
			{
				inE.Dispose();
			}
		}
	}
}
