/*
 * Provides date arithmetic, date and time text formatting, and the evaluation of an item property
 * into a string. EvaluateItemProperty first tries an item-property reference against the current
 * row O1VW of Data. It then resolves the target name through M1Np and answers property names for
 * the element A1VK, for a repeater, or for the row's position among the repeater's item ids. A
 * failed lookup yields Error(). The ItemId branch also sets imageResult, and the RepeaterItem Item
 * branch reassigns A1VK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;

namespace Quaratia.DocumentModel.Interaction
{
	public partial class IxEvaluator
	{
		/// <summary>
		/// The image of the last item cell read as an image (build C's image).
		/// </summary>
		private BmV.ImageAsset imageResult;

		/// <summary>
		/// Adds b units of the unit named by c. A non-string c makes the cast throw, and an unknown
		/// or null unit returns a unchanged.
		/// </summary>
		private static DateTime AddToDate(DateTime a, int b, object c)
		{
			switch ((string)c)
			{
			case "years":
				return a.AddYears(b);
			case "months":
				return a.AddMonths(b);
			case "days":
				return a.AddDays(b);
			case "hours":
				return a.AddHours(b);
			case "minutes":
				return a.AddMinutes(b);
			case "seconds":
				return a.AddSeconds(b);
			case "milliseconds":
				return a.AddMilliseconds(b);
			default:
				return a;
			}
		}

		private static string FormatDateTime(DateTime a, bool b = false, bool c = false)
		{
			// With c set, the M/D/Y date is followed by a slash, then a space and the 12-hour
			// time.
			return FormatDate(a, b, c) + (c ? "/" : "") + " " + FormatTime(a, b, c);
		}

		private static string FormatDate(DateTime a, bool b = false, bool c = false)
		{
			string text;
			if (c)
			{
				text = $"{a.Month}/{a.Day}/{a.Year}";
			}
			else
			{
				if (b)
				{
					a = a.ToUniversalTime();
				}
				DayOfWeek dayOfWeek = a.DayOfWeek;
				// Keeps the first three letters of the day name, so Monday becomes Mon. f1IN is
				// indexed by month minus one (0 to 11), so it needs twelve entries of at least
				// three characters.
				text = dayOfWeek.ToString().Substring(0, 3);
				text = text + "," + a.Day + " " + f1IN[a.Month - 1].Substring(0, 3) + " " + a.Year;
			}
			return text;
		}

		private static string FormatTime(DateTime a, bool b = false, bool c = false)
		{
			if (c)
			{
				// Uses a 12-hour clock, so hour 0 becomes 12 AM and hour 13 becomes 1 PM. Minutes
				// and seconds are not zero-padded.
				int hour = a.Hour % 12;
				if (hour == 0)
				{
					hour = 12;
				}
				return string.Format("{0}:{1}:{2} {3}", hour, a.Minute, a.Second, (a.Hour < 12) ? "AM" : "PM");
			}
			if (b)
			{
				a = a.ToUniversalTime();
			}
			TimeZone currentTimeZone = TimeZone.CurrentTimeZone;
			bool isDaylight = currentTimeZone.IsDaylightSavingTime(a);
			TimeSpan utcOffset = currentTimeZone.GetUtcOffset(a);
			// When b converts to UTC, both the offset and the zone name are left empty. Otherwise
			// a one-hour offset gives 0100.
			string offset = b ? "" : (((utcOffset.Hours < 0) ? "-" : "") + PadNumber(Math.Abs(utcOffset.Hours), 2) + PadNumber(utcOffset.Minutes, 2));
			string zoneName = b ? "" : (" (" + (isDaylight ? currentTimeZone.DaylightName : currentTimeZone.StandardName) + ")");
			return string.Format("{0}:{1}:{2} {3} {4}", a.Hour, a.Minute, a.Second, offset, zoneName);
		}

		private static string PadNumber(int a, int b, bool c = false)
		{
			string text = a.ToString();
			while (text.Length < b)
			{
				// Pads with zeros on the left, or on the right when c is set, so PadNumber(7, 2)
				// gives 07. A string already b long or longer is returned unchanged.
				text = ((!c) ? (0 + text) : (text + 0));
			}
			return text;
		}

		private string EvaluateItemProperty(CLrB.RLri a, wqp6.OqpR b)
		{
			if (a.FLrG().HLry() == Quaratia.StringFunctionsParser.Type.ItemProp)
			{
				fLx5.zLxP obj = a.CLrY() as fLx5.zLxP;
				if (obj == null)
				{
					return Error();
				}
				// The item's column and its cell in the current row, on build C's data set.
				fJ1.EJ5 varByName = Data.hTjH(obj.gLxJ());
				if (varByName == null)
				{
					return Error();
				}
				NJk.BJN cIa = Data.eTLs(O1VW, Data.Columns.IndexOf(varByName));
				if (cIa.IsEmpty())
				{
					return Error();
				}
				string text = a.FLrG().Name;
				// Within this branch a failed lookup returns Error(). Names other than text,
				// ItemId and Count fall through to the general resolution below.
				if (text == "text")
				{
					return cIa.PTAL();
				}
				if (text == "ItemId")
				{
					// Stores the cell's image for the caller and returns the marker string instead
					// of the image.
					imageResult = cIa.aTjw();
					return "ItemId";
				}
				if (text == "Count")
				{
					return Error();
				}
			}
			string text2 = M1Np(a.CLrY(), b);
			if (text2 == null)
			{
				return Error();
			}
			if (text2 == "Item" && A1VK != null)
			{
				// K1co() is opened as a disposable scope only for a repeater or when both W1Vl
				// collections have equal counts. Otherwise the using on null does nothing.
				bool flag = A1VK is Repeater || W1Vl.F0Ja().Count == W1Vl.H0JO().Count;
				using (flag ? K1co() : null)
				{
					Repeater repeater = A1VK as Repeater;
					if (repeater != null)
					{
						string repeaterProperty = a.FLrG().Name;
						if (repeaterProperty == "first")
						{
							if (repeater.PageNoLimit)
							{
								return repeater.Data.lTjr().ToString();
							}
							// The first step computes the page's start index and the second the
							// items left on it. With 25 items, 10 per page and page 3, the start
							// is 20 and the count is 5.
							int num3 = Math.Min(repeater.Data.lTjr(), repeater.ItemsPerPage * (repeater.StartPage - 1));
							num3 = Math.Min(repeater.Data.lTjr(), num3 + repeater.ItemsPerPage) - num3;
							return num3.ToString();
						}
						if (repeaterProperty == "length" || repeaterProperty == "last")
						{
							return repeater.Data.lTjr().ToString();
						}
						if (repeaterProperty == "middle")
						{
							// Rounds the page count up, so 25 items at 10 per page gives 3.
							int pageCount = ((!repeater.PageNoLimit) ? ((int)Math.Ceiling((double)repeater.Data.lTjr() / (double)repeater.ItemsPerPage)) : 1);
							return pageCount.ToString();
						}
						if (repeaterProperty == "pagenumber")
						{
							return repeater.StartPage.ToString();
						}
					}
					switch (a.FLrG().Name)
					{
					case "top":
					case "bottom":
						return A1VK.X.ToString();
					case "height":
					case "topright":
						return A1VK.Y.ToString();
					case "right":
						return A1VK.Right.ToString();
					case "bottomleft":
						return A1VK.Bottom.ToString();
					case "topleft":
						return A1VK.Width.ToString();
					case "left":
						return A1VK.Height.ToString();
					case "text":
						IHasText ihasText = A1VK as IHasText;
						return (ihasText != null) ? ihasText.Text : Error();
					case "id":
						return A1VK.Name;
					}
				}
			}
			if (text2 == "RepeaterItem")
			{
				List<int> itemIds = n1VH(i1V0).ToList();
				// Gives the 1-based position of row O1VW among the item ids. A result of 0 means
				// the row is absent, which ItemNum reports as NaN and Even as false.
				int num4 = itemIds.IndexOf(O1VW) + 1;
				bool flag2 = num4 == 0;
				switch (a.FLrG().Name)
				{
				case "ItemNum":
					return (!flag2) ? num4.ToString() : "NaN";
				case "First":
					return (num4 == 1).ToString();
				case "Last":
					return (num4 == itemIds.Count).ToString();
				case "Even":
					return (!flag2 && num4 % 2 == 0).ToString();
				case "Odd":
					return (num4 % 2 == 1).ToString();
				case "Item":
					// Makes i1V0 the current element, so later Item lookups read its properties.
					A1VK = i1V0;
					return "Item";
				}
			}
			if (a.FLrG().Name == "OtherCount")
			{
				// Returns the length of the resolved name string.
				return text2.Length.ToString();
			}
			return Error();
		}
	}
}
