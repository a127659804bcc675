/*
 * Converts a value, which must be a string, into an fABu color. It tries each form in turn: one
 * keyword, a '#' hex code with six or three digits, a match of rgbPattern or rgbaPattern, and
 * finally the namedColors table. The rgb and rgba branches split their captured text with
 * QuaratiaXmlHandler.Tokenize. They pass the tokens to TryParseChannels, which runs each one
 * through TryParseChannel and clamps it to 0–255. Malformed hex or channel text throws
 * ArgumentException, while blank or unrecognised input returns false with the color from
 * fABu.QAY8.
 */
using KABK;
using lLQ0;
using Quaratia.Import;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AIVB;
using Utilities.Numerics;

namespace NMAR
{
    public abstract class hMAC
    {
        /// <summary>
        /// Looked up with the trimmed input after ToLowerInvariant, so only lowercase keys can ever
        /// be found.
        /// </summary>
        private static readonly Dictionary<string, fABu> namedColors;
        /// <summary>
        /// Group 1 of a successful match supplies the component text, which must tokenize into
        /// exactly three parts.
        /// </summary>
        private static readonly Regex rgbPattern;
        /// <summary>
        /// Group 1 of a successful match must tokenize into exactly four parts, the fourth becoming
        /// alpha through WithAlpha.
        /// </summary>
        private static readonly Regex rgbaPattern;

        public static bool VMA6(object value, out fABu color)
        {
            // The cast throws InvalidCastException for a non-string value, while null or
            // whitespace returns false instead of throwing.
            if (string.IsNullOrWhiteSpace((string)value))
            {
                color = fABu.QAY8();
                return false;
            }

            string text = ((string)value).Trim();
            // One keyword, compared case-insensitively after trimming, maps straight to black.
            if (text.ToLower().Equals(ELQe.ULf1(520428)))
            {
                color = fABu.Black;
                return true;
            }

            // Text starting with '#' is settled inside this branch: it either returns true or
            // throws, and never reaches the rgb or named checks.
            if (text[0] == '#')
            {
                if (text.Length == 7)
                {
                    int red;
                    int green;
                    int blue;
                    // The non-short-circuit & runs all three TryParseHex calls, so red, green and
                    // blue are definitely assigned even when an earlier pair fails. For "#ff8000"
                    // the pairs give 255, 128 and 0.
                    bool parsed = EVXj.StringExtensions.TryParseHex(text.Substring(1, 2), out red) & EVXj.StringExtensions.TryParseHex(text.Substring(3, 2), out green) & EVXj.StringExtensions.TryParseHex(text.Substring(5, 2), out blue);
                    color = fABu.jABk(255, red, green, blue);
                    if (parsed)
                    {
                        return true;
                    }
                }
                else if (text.Length == 4)
                {
                    int red;
                    int green;
                    int blue;
                    bool parsed = EVXj.StringExtensions.TryParseHex(text.Substring(1, 1), out red) & EVXj.StringExtensions.TryParseHex(text.Substring(2, 1), out green) & EVXj.StringExtensions.TryParseHex(text.Substring(3, 1), out blue);
                    // Each single hex digit is divided by 15 into a 0–1 fraction for fABu.MAB7, so
                    // "#f80" gives 1.0, about 0.533 and 0.
                    color = fABu.MAB7(1d, red / 15d, green / 15d, blue / 15d);
                    if (parsed)
                    {
                        return true;
                    }
                }

                // Reached when a hex digit fails to parse or when the length is neither 7 nor 4,
                // as with "#ff80".
                throw new ArgumentException(sIVi.UIVh(ELQe.ULf1(525478) + text));
            }

            Match rgbMatch = rgbPattern.Match(text);
            if (rgbMatch.Success)
            {
                string components = rgbMatch.Groups[1].Value.Trim();
                string[] parts = global::Quaratia.Import.QuaratiaXmlHandler.Tokenize(components);
                // A wrong token count throws rather than returning false.
                if (parts.Length != 3)
                {
                    throw new ArgumentException(sIVi.UIVh(ELQe.ULf1(525512) + components));
                }

                int[] channels;
                bool parsed = TryParseChannels(parts, out channels);
                // channels is always sized to the parts, so indexing works even after a failed
                // parse; that failure is reported by the throw below.
                color = fABu.jABk(255, channels[0], channels[1], channels[2]);
                if (!parsed)
                {
                    throw new ArgumentException(sIVi.UIVh(ELQe.ULf1(525512) + components));
                }

                return true;
            }

            Match rgbaMatch = rgbaPattern.Match(text);
            if (rgbaMatch.Success)
            {
                string components = rgbaMatch.Groups[1].Value.Trim();
                string[] parts = global::Quaratia.Import.QuaratiaXmlHandler.Tokenize(components);
                if (parts.Length != 4)
                {
                    throw new ArgumentException(sIVi.UIVh(ELQe.ULf1(525554) + components));
                }

                int[] channels;
                bool parsed = TryParseChannels(parts, out channels);
                fABu opaque = fABu.jABk(255, channels[0], channels[1], channels[2]);
                // The fourth token follows the same channel rules, so alpha is also an integer
                // clamped to 0–255.
                color = opaque.WithAlpha(channels[3]);
                if (!parsed)
                {
                    throw new ArgumentException(sIVi.UIVh(ELQe.ULf1(525554) + components));
                }

                return true;
            }

            fABu named;
            // Only after every pattern misses is the lowercase text looked up by name; an unknown
            // name returns false.
            if (namedColors.TryGetValue(text.ToLowerInvariant(), out named))
            {
                color = named;
                return true;
            }

            color = fABu.QAY8();
            return false;
        }

        /// <summary>
        /// The non-short-circuit &amp;= parses every part and fills every slot, giving false if any
        /// part failed. A string array satisfies the object[] cast through array covariance.
        /// </summary>
        private static bool TryParseChannels(object parts, out int[] channels)
        {
            channels = new int[((Array)parts).Length];
            bool result = true;
            for (int i = 0; i < ((Array)parts).Length; i++)
            {
                result &= TryParseChannel(((object[])parts)[i], out channels[i]);
            }

            return result;
        }

        /// <summary>
        /// Three forms are chosen by marker strings. Text ending in one marker is a double times
        /// 2.56, so 50 gives 128. Text containing another marker is a double times 256, so 0.5
        /// gives 128. Anything else is read as an integer.
        /// </summary>
        private static bool TryParseChannel(object part, out int channel)
        {
            string text = (string)part;
            bool result;
            if (text.EndsWith(ELQe.ULf1(18342)))
            {
                double percent;
                result = EVXj.StringExtensions.TryParseDouble(text.Substring(0, text.Length - 1), out percent);
                channel = (int)(percent * 2.56);
            }
            else if (text.Contains(ELQe.ULf1(1512)))
            {
                double fraction;
                result = EVXj.StringExtensions.TryParseDouble(text, out fraction);
                channel = (int)(fraction * 256.0);
            }
            else
            {
                result = EVXj.StringExtensions.TryParseInt(text, out channel);
            }

            // Clamping applies whatever the parse result, so 300, or 100 with the suffix (256),
            // becomes 255 and still counts as success.
            channel = NumericExtensions.Clamp(channel, 0, 255);
            return result;
        }
    }
}
