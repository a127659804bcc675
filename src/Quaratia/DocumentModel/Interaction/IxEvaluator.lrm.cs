/*
 * Evaluates a function call made on a target value and returns the result as a string. O1cr gets
 * the target text from M1Np and builds the argument strings through a closure. It lower-cases the
 * function name and then tries groups of functions in a fixed order. Number formatting applies
 * when the target parses as a double, math functions when the target equals one fixed text, and
 * date parts and date arithmetic when ParseDateTime accepts the target. Date construction applies
 * to a second fixed target, and text functions apply to any target. A group that does not know the
 * name falls through to the next group, and a name no group knows ends in Error().
 */
using System;
using System.Collections.Generic;

namespace Quaratia.DocumentModel.Interaction {
    public partial class IxEvaluator {
        /// <summary>
        /// Returns a string in every case: a computed value, an empty string, a fixed ULf1 text, or
        /// Error() when no branch matches or an argument required by a math function is missing.
        /// </summary>
        private string O1cr(aLrA.xLrO node, wqp6.OqpR scope)
        {
            // The closure carries this evaluator and the scope, so the delegate closure.kpo can
            // use both while it maps each element of node.ALrs() to a string.
            IxEvaluator.axx closure = new IxEvaluator.axx();
            closure.kpn = this;
            closure.scope = scope;
            // The argument list keeps the order of node.ALrs(), and args[0], args[1] and later
            // entries are read by position below.
            List<string> args = eVaz.mVap.lVD1<string>(eVaz.mVap.Select<eLxi.mLxb, string>(node.ALrs(), new LVaf.gVah<eLxi.mLxb, string>(closure.kpo)));
            string target = M1Np(node.ILrM(), closure.scope);
            // Lower-casing the name makes every comparison with the ULf1 texts below
            // case-insensitive on the caller's side.
            string functionName = node.pLrL().Name.ToLower();

            // Functions on a numeric target
            double number;
            // A numeric target only enters this group; if none of its three names match, control
            // continues to the math, date and text groups with the same target.
            if (double.TryParse(target, out number))
            {
                // Splits the number into one lead digit, a fraction and a decimal exponent; for
                // 1234.5 the text "1234.5" has its point at index 4, giving exponent 3 and lead
                // index 0, and with no point the text length stands in for the point index.
                if (functionName == lLQ0.ELQe.ULf1(342384))
                {
                    string digits = number.ToString();
                    int pointIndex = digits.IndexOf('.');
                    if (pointIndex == -1)
                    {
                        pointIndex = digits.Length;
                    }
                    int exponent = pointIndex - 1;
                    int leadIndex = 0;
                    // For text starting with ULf1(342458), the scan from index 2 finds the first
                    // non-'0' character; that character becomes the lead digit and gives a
                    // negative exponent of -(index - 1).
                    if (digits.StartsWith(lLQ0.ELQe.ULf1(342458)))
                    {
                        for (int index = 2; index < digits.Length; index++)
                        {
                            if (digits[index] != '0')
                            {
                                exponent = -(index - 1);
                                leadIndex = index;
                                break;
                            }
                        }
                    }
                    string fraction = "";
                    // A fraction is built only when characters follow the lead digit; the
                    // remainder is split on '.' and the pieces are rejoined through yVCi with kmi
                    // after the ULf1(1512) prefix.
                    if (digits.Length - 1 > leadIndex)
                    {
                        string[] parts = digits.Substring(leadIndex + 1).Split(new[] { '.' }, StringSplitOptions.None);
                        fraction = lLQ0.ELQe.ULf1(1512) + eVaz.mVap.yVCi<string>(parts, new LVaf.gVah<string, string>(IxEvaluator.awu.kla.kmi));
                    }
                    // Trailing '0' characters are dropped from the end of the fraction, and the
                    // '.' is also dropped when it would be left last; a fraction made only of '0'
                    // characters stays unchanged because the loop never finds a stopping point.
                    for (int last = fraction.Length - 1; last >= 0; last--)
                    {
                        if (fraction[last] != '0')
                        {
                            fraction = fraction.Substring(0, fraction[last] != '.' ? last + 1 : last);
                            break;
                        }
                    }
                    return string.Format(lLQ0.ELQe.ULf1(342466), digits[leadIndex], fraction, exponent);
                }
                if (functionName == lLQ0.ELQe.ULf1(342414))
                {
                    int decimals = 0;
                    // No argument means zero decimals, while a non-integer or negative argument
                    // makes decimals negative, which gives Error().
                    if (args.Count > 0 && !int.TryParse(args[0], out decimals))
                    {
                        decimals = -1;
                    }
                    if (decimals < 0)
                    {
                        return Error();
                    }
                    // With zero decimals the value is truncated toward zero by the int cast, so
                    // 3.9 gives "3" and -3.9 gives "-3".
                    if (decimals == 0)
                    {
                        return ((int)number).ToString();
                    }
                    // The format string is a prefix, one ULf1(31112) per requested decimal and a
                    // suffix, and it is then applied to number by string.Format.
                    string format = lLQ0.ELQe.ULf1(342490);
                    for (int count = 0; count < decimals; count++)
                    {
                        format = format + lLQ0.ELQe.ULf1(31112);
                    }
                    format = format + lLQ0.ELQe.ULf1(45470);
                    return string.Format(format, number);
                }
                if (functionName == lLQ0.ELQe.ULf1(342432))
                {
                    int precision = 0;
                    // Without an integer first argument the plain ToString text is returned, and a
                    // precision below 1 gives an empty string.
                    bool hasPrecision = args.Count > 0 && int.TryParse(args[0], out precision);
                    string text = number.ToString();
                    if (!hasPrecision)
                    {
                        return text;
                    }
                    if (precision < 1)
                    {
                        return "";
                    }
                    // A target whose text equals ULf1(31112) is answered directly: with precision
                    // 1 it returns that text, otherwise ULf1(342458) followed by precision - 1
                    // more copies of ULf1(31112).
                    if (text == lLQ0.ELQe.ULf1(31112))
                    {
                        if (precision == 1)
                        {
                            return lLQ0.ELQe.ULf1(31112);
                        }
                        string zeros = lLQ0.ELQe.ULf1(342458);
                        for (int count = 2; count <= precision; count++)
                        {
                            zeros = zeros + lLQ0.ELQe.ULf1(31112);
                        }
                        return zeros;
                    }
                    // The offset moves the cut past characters that are not significant digits: 2
                    // for text starting with ULf1(342458), 1 when the point falls before the
                    // precision, and 0 otherwise.
                    int offset;
                    if (text.StartsWith(lLQ0.ELQe.ULf1(342458)))
                    {
                        offset = 2;
                    }
                    else if (text.Contains(lLQ0.ELQe.ULf1(1512)) && text.IndexOf('.') < precision)
                    {
                        offset = 1;
                    }
                    else
                    {
                        offset = 0;
                    }
                    // The exponent counts integer digits beyond the precision; for "12345.6" with
                    // precision 3 it is 5 - 3 = 2, and with no point IndexOf returns -1 so the
                    // exponent is 0.
                    int exponent = global::Utilities.Numerics.NumericExtensions.Max(0, text.IndexOf('.') - precision);
                    int cut = precision + offset;
                    // The text is long enough to cut, so it is rounded; for "12345.6" with
                    // precision 3 the cut is 3, giving "123", and the next digit '4' leaves it
                    // unchanged.
                    if (cut < text.Length)
                    {
                        string rounded = text.Substring(0, cut);
                        char next = text[cut];
                        // The point is shifted to '/', which sorts below '5', so a point at the
                        // cut position never causes rounding up.
                        if (next == '.')
                        {
                            next = (char)(next + 1);
                        }
                        // Rounding up walks left from the cut and skips the point; for "12375.6"
                        // with precision 3, '3' becomes '4' and the result is "124".
                        if (next >= '5')
                        {
                            rounded = "";
                            for (int position = cut - 1; position >= 0; position--)
                            {
                                char digit = text[position];
                                if (digit == '.')
                                {
                                    continue;
                                }
                                if (digit != '9')
                                {
                                    digit = (char)(digit + 1);
                                    rounded = text.Substring(0, position) + digit.ToString() + rounded;
                                    break;
                                }
                                // Each '9' passed over becomes ULf1(31112); when the carry reaches
                                // position 0, ULf1(129922) is prefixed and the last character is
                                // removed so the digit count stays the same.
                                rounded = lLQ0.ELQe.ULf1(31112) + rounded;
                                if (position == 0)
                                {
                                    rounded = lLQ0.ELQe.ULf1(129922) + rounded.Substring(0, rounded.Length - 1);
                                    // An extra leading digit with no point in the result raises
                                    // the exponent by one to keep the value's magnitude.
                                    if (rounded.IndexOf('.') == -1)
                                    {
                                        exponent = exponent + 1;
                                    }
                                    if (rounded[rounded.Length - 1] == '.')
                                    {
                                        rounded = rounded.Substring(rounded.Length - 1);
                                    }
                                }
                            }
                        }
                        // A positive exponent is appended after ULf1(342504), so the "12345.6"
                        // example returns "123" followed by that marker and "2".
                        if (exponent > 0)
                        {
                            rounded = rounded + lLQ0.ELQe.ULf1(342504) + exponent.ToString();
                        }
                        return rounded;
                    }
                    // The text is shorter than the cut, so it is padded instead: ULf1(1512) is
                    // added once if missing, which moves the cut by one, and ULf1(31112) is then
                    // appended until the length reaches the cut.
                    if (!text.Contains(lLQ0.ELQe.ULf1(1512)))
                    {
                        text = text + lLQ0.ELQe.ULf1(1512);
                        cut = cut + 1;
                    }
                    while (text.Length < cut)
                    {
                        text = text + lLQ0.ELQe.ULf1(31112);
                    }
                    return text;
                }
            }

            // Math functions
            if (target == lLQ0.ELQe.ULf1(342360))
            {
                // Both arguments are parsed once for every math function; a function taking one
                // argument ignores the second, and a function taking two returns Error() unless
                // both parse.
                double first = 0d;
                double second = 0d;
                bool hasFirst = args.Count >= 1 && double.TryParse(args[0], out first);
                bool hasSecond = args.Count >= 2 && double.TryParse(args[1], out second);

                if (functionName == lLQ0.ELQe.ULf1(342546))
                {
                    return hasFirst ? System.Math.Atan(first).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342648))
                {
                    // Arguments are ignored here, and a new Random is created on each call.
                    return new Random().NextDouble().ToString();
                }
                if (functionName == lLQ0.ELQe.ULf1(342512))
                {
                    return hasFirst ? System.Math.Abs(first).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342522))
                {
                    return hasFirst ? System.Math.Acos(first).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342618))
                {
                    return hasFirst ? System.Math.Log(first).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342638))
                {
                    return hasFirst & hasSecond ? System.Math.Pow(first, second).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342572))
                {
                    return hasFirst ? System.Math.Ceiling(first).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342594))
                {
                    return hasFirst ? System.Math.Exp(first).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342674))
                {
                    return hasFirst ? System.Math.Sqrt(first).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342686))
                {
                    return hasFirst ? System.Math.Tan(first).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342604))
                {
                    return hasFirst ? System.Math.Floor(first).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342558))
                {
                    return hasFirst & hasSecond ? System.Math.Atan2(first, second).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(130522))
                {
                    return hasFirst & hasSecond ? System.Math.Min(first, second).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342628))
                {
                    return hasFirst & hasSecond ? System.Math.Max(first, second).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342664))
                {
                    return hasFirst ? System.Math.Sin(first).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342584))
                {
                    return hasFirst ? System.Math.Cos(first).ToString() : Error();
                }
                if (functionName == lLQ0.ELQe.ULf1(342534))
                {
                    return hasFirst ? System.Math.Asin(first).ToString() : Error();
                }
            }

            // Functions on a date target
            DateTime? parsedDate = ParseDateTime(target);
            if (parsedDate.HasValue)
            {
                DateTime date = parsedDate.Value;
                // When the function name contains the text ULf1(342696), the part getters below
                // read the date converted to universal time; the add, format, tick and offset
                // functions still use the date as parsed.
                DateTime partsDate = functionName.Contains(lLQ0.ELQe.ULf1(342696)) ? date.ToUniversalTime() : date;

                if (functionName == lLQ0.ELQe.ULf1(343564) || functionName == lLQ0.ELQe.ULf1(343612) || functionName == lLQ0.ELQe.ULf1(343526) || functionName == lLQ0.ELQe.ULf1(343588) || functionName == lLQ0.ELQe.ULf1(343504) || functionName == lLQ0.ELQe.ULf1(343484) || functionName == lLQ0.ELQe.ULf1(343544))
                {
                    int amount;
                    // The seven add functions need an integer first argument and otherwise return
                    // the fixed text ULf1(343706) instead of Error().
                    if (args.Count < 1 || !int.TryParse(args[0], out amount))
                    {
                        return lLQ0.ELQe.ULf1(343706);
                    }
                    // The name minus its first three characters is passed to AddToDate as the unit
                    // of the amount, and the result is formatted with both FormatDateTime flags
                    // false.
                    return FormatDateTime(AddToDate(date, amount, functionName.Substring(3)), false, false);
                }
                if (functionName == lLQ0.ELQe.ULf1(343092))
                {
                    // f1IN is indexed by the month number 1 to 12, so it needs an entry at each of
                    // those indices.
                    return f1IN[date.Month];
                }
                if (functionName == lLQ0.ELQe.ULf1(343398))
                {
                    return FormatDateTime(date, true, false);
                }
                if (functionName == lLQ0.ELQe.ULf1(342814) || functionName == lLQ0.ELQe.ULf1(342846))
                {
                    return partsDate.Year.ToString();
                }
                if (functionName == lLQ0.ELQe.ULf1(342992) || functionName == lLQ0.ELQe.ULf1(343022))
                {
                    return partsDate.Minute.ToString();
                }
                if (functionName == lLQ0.ELQe.ULf1(342748) || functionName == lLQ0.ELQe.ULf1(342776) || functionName == lLQ0.ELQe.ULf1(342798))
                {
                    // The result is the position of the day-of-week name in k1Ig, found by
                    // eVaz.mVap.eVRb, rather than the DayOfWeek enum value.
                    int dayIndex = eVaz.mVap.eVRb<string>(k1Ig, partsDate.DayOfWeek.ToString());
                    return dayIndex.ToString();
                }
                if (functionName == lLQ0.ELQe.ULf1(343174))
                {
                    return date.Ticks.ToString();
                }
                if (functionName == lLQ0.ELQe.ULf1(343046) || functionName == lLQ0.ELQe.ULf1(343072))
                {
                    return partsDate.Month.ToString();
                }
                if (functionName == lLQ0.ELQe.ULf1(342958) || functionName == lLQ0.ELQe.ULf1(342918))
                {
                    return partsDate.Millisecond.ToString();
                }
                if (functionName == lLQ0.ELQe.ULf1(343230))
                {
                    return FormatDate(date, false, false);
                }
                if (functionName == lLQ0.ELQe.ULf1(342706) || functionName == lLQ0.ELQe.ULf1(342730))
                {
                    return partsDate.Day.ToString();
                }
                if (functionName == lLQ0.ELQe.ULf1(343366))
                {
                    return FormatDateTime(date, false, true);
                }
                if (functionName == lLQ0.ELQe.ULf1(343120) || functionName == lLQ0.ELQe.ULf1(343150))
                {
                    return partsDate.Second.ToString();
                }
                if (functionName == lLQ0.ELQe.ULf1(343326))
                {
                    return FormatTime(date, false, true);
                }
                if (functionName == lLQ0.ELQe.ULf1(343286))
                {
                    return FormatDate(date, false, true);
                }
                if (functionName == lLQ0.ELQe.ULf1(343466))
                {
                    return ToTimestamp(date);
                }
                if (functionName == lLQ0.ELQe.ULf1(343258))
                {
                    return FormatTime(date, false, false);
                }
                if (functionName == lLQ0.ELQe.ULf1(343424) || functionName == lLQ0.ELQe.ULf1(343450))
                {
                    // Month, day, hour, minute and second are padded to two digits and
                    // milliseconds to three with the third PadNumber flag set; the values are read
                    // from date even for a name that selects universal time elsewhere.
                    return string.Format(lLQ0.ELQe.ULf1(343646), new object[] { date.Year, PadNumber(date.Month, 2, false), PadNumber(date.Day, 2, false), PadNumber(date.Hour, 2, false), PadNumber(date.Minute, 2, false), PadNumber(date.Second, 2, false), PadNumber(date.Millisecond, 3, true) });
                }
                if (functionName == lLQ0.ELQe.ULf1(342872) || functionName == lLQ0.ELQe.ULf1(342898))
                {
                    return partsDate.Hour.ToString();
                }
                if (functionName == lLQ0.ELQe.ULf1(343192))
                {
                    return GetTimeZoneOffset(date).ToString();
                }
            }

            // Date construction functions
            if (target == lLQ0.ELQe.ULf1(342372))
            {
                // Any argument is passed to NameEval, and with no argument the fixed text
                // ULf1(343748) is returned.
                if (functionName == lLQ0.ELQe.ULf1(343734))
                {
                    if (args.Count != 0)
                    {
                        return NameEval(args[0]);
                    }
                    return lLQ0.ELQe.ULf1(343748);
                }
                if (functionName == lLQ0.ELQe.ULf1(342696))
                {
                    // Year, month and day are required integers; hour, minute, second and
                    // millisecond are taken in that order from arguments 4 to 7 only when present,
                    // and stay null otherwise.
                    if (args.Count < 3)
                    {
                        return lLQ0.ELQe.ULf1(343748);
                    }
                    int year, month, day;
                    // Any part that is present but not an integer makes the whole call return
                    // ULf1(343748), and arguments beyond the seventh are ignored.
                    if (!int.TryParse(args[0], out year) || !int.TryParse(args[1], out month) || !int.TryParse(args[2], out day))
                    {
                        return lLQ0.ELQe.ULf1(343748);
                    }
                    int? hour = null;
                    int? minute = null;
                    int? second = null;
                    int? millisecond = null;
                    if (args.Count >= 4)
                    {
                        int parsedHour;
                        if (!int.TryParse(args[3], out parsedHour))
                        {
                            return lLQ0.ELQe.ULf1(343748);
                        }
                        hour = parsedHour;
                    }
                    if (args.Count >= 5)
                    {
                        int parsedMinute;
                        if (!int.TryParse(args[4], out parsedMinute))
                        {
                            return lLQ0.ELQe.ULf1(343748);
                        }
                        minute = parsedMinute;
                    }
                    if (args.Count >= 6)
                    {
                        int parsedSecond;
                        if (!int.TryParse(args[5], out parsedSecond))
                        {
                            return lLQ0.ELQe.ULf1(343748);
                        }
                        second = parsedSecond;
                    }
                    if (args.Count >= 7)
                    {
                        int parsedMillisecond;
                        if (!int.TryParse(args[6], out parsedMillisecond))
                        {
                            return lLQ0.ELQe.ULf1(343748);
                        }
                        millisecond = parsedMillisecond;
                    }
                    return MakeTimestamp(year, month, day, hour, minute, second, millisecond, true);
                }
            }

            // Text functions
            if (functionName == lLQ0.ELQe.ULf1(343968))
            {
                return target.ToUpper();
            }
            if (functionName == lLQ0.ELQe.ULf1(343942))
            {
                return target.ToLower();
            }
            if (functionName == lLQ0.ELQe.ULf1(343994))
            {
                return target.Trim();
            }
            if (functionName == lLQ0.ELQe.ULf1(344006))
            {
                return target;
            }
            if (functionName == lLQ0.ELQe.ULf1(343912) || functionName == lLQ0.ELQe.ULf1(343876) || functionName == lLQ0.ELQe.ULf1(343890))
            {
                bool valid = false;
                int start = 0;
                int end = 0;
                // A start index is required; when a second argument is given but is not an
                // integer, the result is an empty string rather than a default.
                if (args.Count > 0 && int.TryParse(args[0], out start))
                {
                    valid = true;
                    if (args.Count > 1 && !int.TryParse(args[1], out end))
                    {
                        valid = false;
                    }
                }
                // A start outside 0 to length - 1, an invalid argument or a negative second
                // argument all give an empty string.
                if (!valid || start < 0 || start >= target.Length)
                {
                    return "";
                }
                if (args.Count > 1 && end < 0)
                {
                    return "";
                }
                if (args.Count == 1)
                {
                    return target.Substring(start);
                }
                // For the first of the three names, the second argument is a length; for "abcdef"
                // with 1 and 3 the end becomes 4, giving "bcd".
                if (functionName == lLQ0.ELQe.ULf1(343912))
                {
                    end = start + end;
                }
                else if (start > end)
                {
                    int swap = end;
                    end = start;
                    start = swap;
                }
                // An end past the text is clamped by taking the rest of the text from start.
                if (end >= target.Length)
                {
                    return target.Substring(start);
                }
                return target.Substring(start, end - start);
            }
            if (functionName == lLQ0.ELQe.ULf1(343774) || functionName == lLQ0.ELQe.ULf1(343758))
            {
                bool charCode = functionName == lLQ0.ELQe.ULf1(343774);
                int position = 0;
                // Without arguments the position defaults to 0; a non-integer or out-of-range
                // position gives an empty string, and the first name returns the numeric UTF-16
                // code of the character instead of the character.
                if (args.Count >= 1 && !int.TryParse(args[0], out position))
                {
                    return "";
                }
                if (position < 0 || position >= target.Length)
                {
                    return "";
                }
                if (charCode)
                {
                    int code = target[position];
                    return code.ToString();
                }
                return target[position].ToString();
            }
            if (functionName == lLQ0.ELQe.ULf1(343928))
            {
                if (args.Count == 0)
                {
                    return target;
                }
                // A missing or non-integer second argument leaves the limit at -1, which selects
                // the split with no piece count.
                int limit = -1;
                if (args.Count >= 2 && !int.TryParse(args[1], out limit))
                {
                    limit = -1;
                }
                string[] separators = new string[] { args[0] };
                string[] pieces;
                if (limit == -1)
                {
                    pieces = target.Split(separators, StringSplitOptions.None);
                }
                else
                {
                    pieces = target.Split(separators, limit, StringSplitOptions.None);
                }
                return pieces.ToString();
            }
            if (functionName == lLQ0.ELQe.ULf1(343814))
            {
                // The search is ordinal, so it is case- and culture-sensitive character by
                // character, and with no argument the result is -1.
                int index = args.Count != 0 ? target.IndexOf(args[0], StringComparison.Ordinal) : -1;
                return index.ToString();
            }
            if (functionName == lLQ0.ELQe.ULf1(343832))
            {
                int index = args.Count != 0 ? target.LastIndexOf(args[0], StringComparison.Ordinal) : -1;
                return index.ToString();
            }
            if (functionName == lLQ0.ELQe.ULf1(343858))
            {
                // With fewer than two arguments the target is returned unchanged; otherwise every
                // occurrence of the first argument is replaced by the second.
                if (args.Count < 2)
                {
                    return target;
                }
                return target.Replace(args[0], args[1]);
            }
            if (functionName == lLQ0.ELQe.ULf1(343798))
            {
                // The first argument is appended when present; extra arguments are ignored.
                return target + (args.Count <= 0 ? "" : args[0]);
            }
            // This is reached when no group recognised the function name for this target.
            return Error();
        }
    }
}
