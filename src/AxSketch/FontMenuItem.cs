/*
 * Builds menu entries for the fonts Global.Information.FamiliesAccept returns, each drawn in a
 * font taken from its own properties, and ranks them with CompareTo; FromData sorts ascending and
 * then reverses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using QuaratiaRP;

namespace AxSketch
{
	public class FontMenuItem : SketchMenuItem, IComparable
	{
		private readonly string _name;
		private readonly bool _isHeader;

		private readonly ISupportedFont _props;
		public ISupportedFont Props() => _props;
		private int Weight => Props().Weight;
		private AxFontStyle Style => Props().Style;
		private int Stretch => Props().Stretch;

		public FontMenuItem(ISupportedFont a) : base("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
		{
			Properties.Set<double>(this, MenuItemProperties.Indent, 10d);
			_name = a.Name;
			_isHeader = a.IsHeader();
			_props = a;
			Text = _name;
			ToolTip = _name;
			// Uses the entry's family at the theme scale, merges its other properties, then swaps
			// in the theme label family when IsTrueFontFamily accepts the family.
			Font = new FontSketch(Props().Family, Global.GetTheme().GetScaleSize());
			Font.MergeCef(Props());
			Global.Information.IsTrueFontFamily(Props().Family);
			if (Global.Information.IsTrueFontFamily(Props().Family))
			{
				Font.Family = Global.GetTheme().GetLabelFontFamily();
			}
		}


		public override string ToString() => _name;

		public int CompareTo(object obj)
		{
			// Headers rank above non-headers; among the rest, weight 400 Normal stretch 5 ranks
			// lowest, then lower weight, stretch 5, smaller stretch, Normal, then Italic style.
			if (!(obj is FontMenuItem other)) return -1;
			if (_isHeader != other._isHeader)
			{
				return _isHeader ? 1 : -1;
			}
			const AxFontStyle normal = AxFontStyle.Normal;
			if (Weight == 400 && Style == normal && Stretch == 5) return -1;
			if (other.Weight == 400 && other.Style == normal && other.Stretch == 5) return 1;
			// E.g. weight 300 against 700 gives -400, so -1; after FromData's Reverse the 700
			// entry comes first.
			int weightDiff = Weight - other.Weight;
			if (weightDiff != 0)
			{
				return weightDiff > 0 ? 1 : -1;
			}
			else if (Stretch != other.Stretch)
			{
				if (Stretch == 5) return -1;
				else if (other.Stretch == 5) return 1;
				else if (Stretch < other.Stretch) return -1;
				return 1;
			}
			else if (Style != other.Style)
			{
				if (Style == normal) return -1;
				else if (other.Style == normal) return 1;
				else if (Style == AxFontStyle.Italic) return -1;
				return 1;
			}
			return 0;
		}

		public static IEnumerable<FontMenuItem> AllFonts => FromData("");

		public static IEnumerable<FontMenuItem> FromData(object data)
		{
			// The cast needs a string or null.
			return Global.Information.FamiliesAccept((string)data)
				.Select(x => new FontMenuItem(x))
				.OrderBy(x => x)
				.Reverse();
		}

	}
}
