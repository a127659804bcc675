/*
 * Turns free-form date and time text into a string that holds milliseconds since 1970-01-01, and
 * also builds key scopes for a repeater or one of its items. NameEval reads the space-separated
 * tokens from the end. ParseTime reads a trailing time and reports how many tokens it used. The
 * tokens before the time are read either as a numeric date split on '-' or '/', or as up to four
 * separate words with a month name looked up in f1IN. MakeTimestamp then checks the parts and
 * builds the result, and most text that can't be read gives null.
 */
using System;
using System.Linq;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
        string NameEval(string name)
        {
            // Text that already fits the fixed weekday-month-day-year-time layout comes back
            // unchanged. Every other path returns null or the millisecond string from
            // MakeTimestamp.
            DateTime? date = ParseDateTime(name);
            if (date.HasValue) return name;
            string[] parts = name.Split(' ');
            int i = parts.Length - 1;
            int? hour, minute, second;
            // If the last token is no time, the token before it is tried, which allows one
            // trailing word after a time; the increment counts that word among the tokens used.
            int timeParts = ParseTime(parts, i, out hour, out minute, out second);
            if (timeParts == 0)
            {
                timeParts = ParseTime(parts, i - 1, out hour, out minute, out second);
                if (timeParts != 0) timeParts++;
            }
            // i now points at the last date token, so text made only of a time, such as "10:30",
            // makes it negative.
            i = i - timeParts;
            if (i < 0) return null;

            int y = 2001, d = 1, m = 1;
            string[] p = parts[i].Split('-');
            if (p.Length == 1) p = parts[i].Split('/');
            bool spaced = false;
            if (p.Length == 1)
            {
                if (i == 0) return null;
                p = parts[i - 1].Split('-');
                if (p.Length == 1) p = parts[i - 1].Split('/');
            }
            // When neither token holds a separator, up to four tokens ending at parts[i] become
            // the parts, and a lone token can't form a date.
            if (p.Length == 1)
            {
                spaced = true;
                p = new string[Math.Min(4, i + 1)];
                if (p.Length == 1) return null;
                int start = i - p.Length + 1;
                for (int s = 0; s < p.Length; s++)
                {
                    string t = parts[s + start];
                    if (t.EndsWith("<unreadable>")) t = t.Substring(0, t.Length - 1);
                    p[s] = t;
                }
            }

            int monthPos = -1;
            // A four-element separated date skips its first element here, and the numeric branch
            // below also reads only elements 1 to 3.
            for (int v = (!spaced && p.Length == 4) ? 1 : 0; v < p.Length; v++)
            {
                SectionMatcher matcher = new SectionMatcher();
                matcher.sect = p[v];
                string monthName = Array.Find(f1IN, matcher.IsMatch);
                if (monthName != null)
                {
                    monthPos = v;
                    // m is the name's position in f1IN, and MakeTimestamp accepts only 1 to 12, so
                    // a match at position 0 ends in null.
                    m = Array.IndexOf(f1IN, monthName);
                    break;
                }
            }

            if (monthPos == -1)
            {
                bool ok = int.TryParse(p[p.Length != 4 ? 0 : 1], out m);
                if (ok && p.Length != 2)
                {
                    ok = int.TryParse(p[p.Length != 4 ? 1 : 2], out d) && int.TryParse(p[p.Length != 4 ? 2 : 3], out y);
                    if (!ok) return null;
                    // The values rotate when the first number is over 12. For "25-2023-03", m 25,
                    // d 2023 and y 3 become day 25, month 3 and year 2023.
                    if (m > 12)
                    {
                        int tmp = m;
                        m = y;
                        y = d;
                        d = tmp;
                    }
                    ParseTime(parts, i - 2, out hour, out minute, out second);
                    return MakeTimestamp(y, m, d, hour, minute, second, 0, false);
                }
                if (!ok && p.Length == 2) return null;
                // The last two parts are read as month and day, and a value too large for its slot
                // becomes the year with day 1. So "05/2023" gives 1 May 2023, and "2023-05" gives
                // year 2023, month 5.
                if (!int.TryParse(p[p.Length - 2], out m) || !int.TryParse(p[p.Length - 1], out d)) return null;
                if (d > 31)
                {
                    y = d;
                    d = 1;
                }
                else if (m > 12)
                {
                    y = m;
                    m = d;
                    d = 1;
                }
                ParseTime(parts, i - 2, out hour, out minute, out second);
                return MakeTimestamp(y, m, d, hour, minute, second, 0, false);
            }

            bool matched = false;
            // Four words: the day and year come from the first two positions that are not the
            // month, and they swap when the day exceeds 31. If they don't parse, the first word is
            // dropped and the last three are retried below, unless the month itself was that word.
            if (p.Length == 4 && spaced)
            {
                int dayPos = monthPos == 0 ? 1 : 0;
                int yearPos = monthPos >= 2 ? 1 : 2;
                bool found = int.TryParse(p[dayPos], out d) && int.TryParse(p[yearPos], out y);
                if (found && d > 31)
                {
                    int tmp = d;
                    d = y;
                    y = tmp;
                }
                if (found)
                {
                    matched = true;
                    i = i - 4;
                }
                else if (monthPos == 0) return null;
                p = new string[] { p[1], p[2], p[3] };
                monthPos--;
            }
            // Here too the day and year come from the first two positions that are not the month.
            // For "2023 May 17" the day reads 2023, so the swap gives day 17 and year 2023.
            // Without a day, the month and one neighbour go on as a two-part date: the pair after
            // a parsed year, otherwise the first two.
            if (!matched && p.Length == 3)
            {
                int dayPos = monthPos == 0 ? 1 : 0;
                int yearPos = monthPos == 2 ? 1 : 2;
                bool hasYear = int.TryParse(p[yearPos], out y);
                bool hasDay = hasYear && int.TryParse(p[dayPos], out d);
                if (hasDay && d > 31)
                {
                    int tmp = d;
                    d = y;
                    y = tmp;
                }
                if (hasDay)
                {
                    matched = true;
                    i = i - 3;
                }
                else if (monthPos == 0) return null;
                int shift = hasYear ? 1 : 0;
                p = new string[] { p[shift], p[1 + shift] };
                monthPos = monthPos - shift;
                if (!hasDay && shift == 0) i--;
            }
            // The element that is not the month is the day, or the year with day 1 when it is
            // above 31; otherwise the year is 2001.
            if (!matched && p.Length == 2)
            {
                if (!int.TryParse(p[monthPos == 0 ? 1 : 0], out d)) return null;
                i = i - 2;
                if (d > 31)
                {
                    y = d;
                    d = 1;
                }
                else
                {
                    y = 2001;
                }
            }
            // When no time followed the date, the token at i, which the branches above moved back
            // by the date's part count, is tried as a time. ParseTime leaves all three values null
            // if that token is no time.
            if (timeParts == 0) ParseTime(parts, i, out hour, out minute, out second);
            return MakeTimestamp(y, m, d, hour, minute, second, 0, false);
        }

        /// <summary>
        /// Reads an H:M or H:M:S token at pos, or the token before an am/pm marker at pos, and
        /// returns how many tokens it used. "3:45 PM" gives hour 15 and returns 2, and "12:05 am"
        /// gives hour 0.
        /// </summary>
        int ParseTime(string[] dateParts, int pos, out int? hour, out int? minute, out int? second)
        {
            hour = null; minute = null; second = null;
            if (pos < 0) return 0;
            int consumed = 0;
            bool hasMarker = false;
            bool isPm = false;
            string part = dateParts[pos];
            string partLower = part.ToLower();

            if (pos > 0 && (partLower == "am" || partLower == "pm"))
            {
                hasMarker = true;
                isPm = partLower == "pm";
                part = dateParts[pos - 1];
                consumed++;
            }
            string[] parts = part.Split(':');
            if (parts.Length < 2) return 0;
            bool isInt = int.TryParse(parts[0], out int hr);
            isInt = isInt & int.TryParse(parts[1], out int min);
            if (!isInt) return 0;
            int newHour;
            // Without a marker the hour is kept as written, so 24-hour times pass through.
            if (hasMarker && hr == 12 && !isPm) newHour = 0;
            else if (hasMarker && hr != 12 && isPm) newHour = hr + 12;
            else newHour = hr;
            hour = newHour;
            minute = min;
            if (parts.Length >= 3)
            {
                isInt = int.TryParse(parts[2], out int s);
                if (!isInt) return 0;
                second = s;
            }
            return consumed + 1;
        }
        /// <summary>
        /// Formats a DateTime the same way as MakeTimestamp, keeping its milliseconds and applying
        /// the local offset.
        /// </summary>
        private static string ToTimestamp(DateTime d)
        {
            return MakeTimestamp(d.Year, d.Month, d.Day, new int?(d.Hour), new int?(d.Minute), new int?(d.Second), new int?(d.Millisecond), false);
        }
        private static string MakeTimestamp(int year, int month, int day, int? hour, int? minute, int? second, int? millisec = 0, bool ignoreTZ = false)
        {
            // Impossible calendar dates are turned away before DateTime is built: months outside
            // 1-12, days outside 1-31, the 31st of April, June, September or November, and
            // February days past 28 or 29.
            if (month > 12 || month < 1 || day < 1 || day > 31) return null;
            if ((month == 4 || month == 6 || month == 9 || month == 11) && day == 31) return null;
            if (month == 2)
            {
                // The leap test runs before 2000 is added to two-digit years, and it gives the
                // same answer because 2000 is a multiple of 400. So 24 and 2024 both count as leap
                // years, while 1900 does not.
                bool isLeapYear = year % 4 == 0 && (year % 400 == 0 || year % 100 != 0);
                if (day > (isLeapYear ? 29 : 28)) return null;
            }
            if (year < 100) year += 2000;

            DateTime d = new DateTime(year, month, day);
            // Time parts are added rather than passed to the constructor, so a value past its
            // usual range rolls over: hour 25 lands at 01:00 on the next day.
            if (hour != null) d = d.AddHours(hour.Value);
            if (minute != null) d = d.AddMinutes(minute.Value);
            if (second != null) d = d.AddSeconds(second.Value);
            if (millisec != null) d = d.AddMilliseconds(millisec.Value);
            //The unix timestamp is defined in GMT, so our date is parsed using current local timezone offSet.
            if (!ignoreTZ) d = d.AddMinutes(GetTimeZoneOffset(d));
            // One millisecond is 10,000 ticks, so this gives milliseconds since 1970-01-01, which
            // is negative for earlier dates.
            return ((d.Ticks - new DateTime(1970, 1, 1).Ticks) / 10000).ToString();
        }
        private static int GetTimeZoneOffset(DateTime d)
        {
            TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(d);
            // The sign applies only to the minutes part. For an offset of −03:30, Hours is −3, so
            // sign is 1 and the result is 3*60 + 30 = 210.
            int sign = offset.Hours > 0 ? -1 : 1;
            offset = offset.Duration();
            return offset.Hours * 60 + offset.Minutes * sign;
        }

        /// <summary>
        /// Expects at least five space-separated parts: a weekday, a month name matched exactly
        /// against f1IN, the day, the year and an H:M:S time. Returns null on any mismatch instead
        /// of throwing.
        /// </summary>
        private static DateTime? ParseDateTime(object a)
        {
            string[] sections = ((string)a).Split(' ');
            if (sections.Length < 5)
            {
                return null;
            }
            string text = Array.Find(f1IN, (string d) => sections[1] == d);
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            int num = Array.IndexOf<string>(f1IN, text);
            bool num2 = num != -1;
            num2 &= int.TryParse(sections[2], out int day);
            num2 &= int.TryParse(sections[3], out int year);
            // sections is reused here to hold the fields of the time token, since the date fields
            // have already been read.
            sections = sections[4].Split(':');
            if (!num2 || sections.Length != 3)
            {
                return null;
            }
            num2 &= int.TryParse(sections[0], out int hour);
            num2 &= int.TryParse(sections[1], out int minute);
            num2 &= int.TryParse(sections[2], out int second);
            if (!num2)
            {
                return null;
            }
            // The constructor throws ArgumentOutOfRangeException for out-of-range parts such as
            // hour 25 or second 60, since only the integer parsing is checked above. The index of
            // the month name is passed as the month, as NameEval takes it.
            return new DateTime(year, num, day, hour, minute, second);
        }

        /// <summary>
        /// Builds the scope key for one repeater item as "[item", the GUID, the item number and
        /// "]".
        /// </summary>
        static string GetItemString(Guid guid, int item)
        {
            return String.Format("[item {0} {1}]", guid, item);
        }

        public static IDisposable PushItem(Guid repeaterGuid, int? itemId = null)
        {
            // With no item id, the key is the repeater's GUID alone. The IDisposable comes
            // straight from KeyScope.Enter.
            return global::KeyScopes.KeyScope.Enter(itemId == null ? repeaterGuid.ToString() : GetItemString(repeaterGuid, itemId.Value));
        }

        /// <summary>
        /// Holds one section of the date text, so Array.Find can test month names against it. A
        /// name matches only when it equals the section exactly, as in ParseDateTime.
        /// </summary>
        private class SectionMatcher
        {
            public string sect;

            public bool IsMatch(string name)
            {
                return sect == name;
            }
        }
    }
}
