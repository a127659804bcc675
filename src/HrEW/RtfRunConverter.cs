/*
 * Turns an RTF string into paragraphs of formatted runs by loading it into a hidden RichTextBox
 * and reading each character's format with EM_GETCHARFORMAT. FromRtf walks the text one character
 * at a time. It closes a run whenever family, size, bold, italic, underline or colour changes, and
 * closes a paragraph at each line end. The control, its handle and the family-name cache are built
 * on the first call and reused by every later one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace HrEW
{
    public static class RtfRunConverter
    {
        // EM_GETCHARFORMAT (WM_USER + 58)
        private const int EmGetCharFormat = 1082;

        // SCF_SELECTION
        private const int ScfSelection = 1;

        // CFM_FACE | CFM_COLOR | CFM_SIZE | CFM_UNDERLINE | CFM_ITALIC | CFM_BOLD
        private const int CharFormatMask = unchecked((int)0xE0000007);

        /// <summary>
        /// Created by the first FromRtf call and kept afterwards, so each call replaces the
        /// control's content and selection.
        /// </summary>
        private static RichTextBox richTextBox;
        private static IntPtr richTextBoxHandle;
        private static hdO.ydF<string, string> fontFamilyNames;

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern uint SendMessage(
            IntPtr hWnd, int msg, int wParam, ref XrpW.wrp2 lParam);

        /// <summary>
        /// Returns the cached string for a family name. When the lookup gives null, the name itself
        /// is stored and returned, so later runs reuse that first instance.
        /// </summary>
        private static string InternFontFamily(object name)
        {
            string cached = fontFamilyNames[(string)name];
            if (cached != null)
                return cached;

            string value = (string)name;
            fontFamilyNames[(string)name] = value;
            return value;
        }

        public static P5x.t5b FromRtf(object rtf, double scale)
        {
            if (richTextBox == null)
            {
                richTextBox = new RichTextBox();
                // Reading Handle forces the window to exist, which SendMessage needs.
                richTextBoxHandle = richTextBox.Handle;
                fontFamilyNames = new hdO.ydF<string, string>();
            }

            richTextBox.Rtf = (string)rtf;
            string text = hUM.aUs.v2q6(richTextBox.Text);

            string[] lines = text.Split('\n');
            // Split on an empty text still yields one empty line, so this returns before the loop
            // would use it.
            if (text.Length == 0) return P5x.t5b.oqeM("", null);

            // The size and mask are set once, and every EM_GETCHARFORMAT call below refills this
            // same struct.
            var format = new XrpW.wrp2
            {
                YI0C = (short)Marshal.SizeOf(typeof(XrpW.wrp2)),
                HI0t = CharFormatMask
            };

            var runs = new List<U5V.I5K>();
            var paragraphs = new List<H5N.B5e>();

            U5V.I5K run = null;
            int line = 0;
            int start = 0;
            // start is where the open run's text begins in the current line; pos is character i's
            // column in that line.
            int pos = 0;

            // i indexes the whole text while line and pos track the same character, and they stay
            // in step because each line break is skipped below.
            for (int i = 0; i < text.Length; i++)
            {
                richTextBox.Select(i, 1);
                SendMessage(richTextBoxHandle, EmGetCharFormat, ScfSelection, ref format);

                if (run == null)
                {
                    // Only a paragraph's first run carries bullet text, and only when the control
                    // reports a bullet here; later runs start empty.
                    string bullet = richTextBox.SelectionBullet ? fraD.xraI.qESJ(563634) : "";
                    run = new U5V.I5K(bullet, null);
                    ApplyFormat(run, format, scale);
                }
                else if (!HasSameFormat(run, format, scale))
                {
                    // Closes the run with the characters from start up to, but not including, the
                    // one whose format differs.
                    run.Text += lines[line].Substring(start, pos - start);
                    start = pos;
                    runs.Add(run);
                    run = new U5V.I5K("", null);
                    ApplyFormat(run, format, scale);
                }

                if (pos < lines[line].Length - 1)
                {
                    pos++;
                    continue;
                }

                // For "ab\ncd", at i=1 pos is 1, so "ab" is appended and i skips the '\n' to reach
                // 'c' at 3. An empty line's character is its own '\n', so nothing is appended or
                // skipped.
                bool emptyLine = lines[line].Length <= 0;
                if (!emptyLine)
                {
                    run.Text += lines[line].Substring(start, pos - start + 1);
                }
                runs.Add(run);
                // Alignment comes from the selection still on this line's last character.
                paragraphs.Add(new H5N.B5e(runs, drv9.YrvR.ToAxStringAlignment(richTextBox.SelectionAlignment), 0d, default(zalrevo.TextIndent)));
                runs.Clear();
                run = null;
                line++;
                start = 0;
                pos = 0;

                // skip the line break that ends a non-empty line
                if (!emptyLine) i++;
            }

            // Text ending in a line break leaves an empty last element the loop never reaches, so
            // its format is read at the caret after the final character.
            if (lines[lines.Length - 1].Length == 0)
            {
                richTextBox.Select(text.Length, 0);
                SendMessage(richTextBoxHandle, EmGetCharFormat, ScfSelection, ref format);

                string bullet = richTextBox.SelectionBullet ? fraD.xraI.qESJ(563634) : "";
                var last = new U5V.I5K(bullet, null);
                ApplyFormat(last, format, scale);
                runs.Add(last);
            }

            var result = new P5x.t5b(paragraphs);
            result.yq1q(false);
            return result;
        }

        /// <summary>
        /// Effect bits 1, 2 and 4 match the bold, italic and underline flags in CharFormatMask.
        /// </summary>
        private static bool IsBold(this XrpW.wrp2 format)
        {
            return (format.dI0z & 1) > 0;
        }

        private static bool IsItalic(this XrpW.wrp2 format)
        {
            return (format.dI0z & 2) > 0;
        }

        private static bool IsUnderline(this XrpW.wrp2 format)
        {
            return (format.dI0z & 4) > 0;
        }

        /// <summary>
        /// On a little-endian machine bytes 0 to 2 are the value's lowest three bytes, which in a
        /// Win32 COLORREF are red, green and blue.
        /// </summary>
        private static XrKJ.WrKo GetTextColor(this XrpW.wrp2 format)
        {
            byte[] bytes = BitConverter.GetBytes(format.dIC7);
            return XrKJ.WrKo.inQj(bytes[0], bytes[1], bytes[2]);
        }

        /// <summary>
        /// Twenty twips per point: 240 twips gives 12.0.
        /// </summary>
        public static double TwipsToPoints(double twips)
        {
            return twips / 20.0;
        }

        /// <summary>
        /// Size is compared within 1e-05 after the same conversion ApplyFormat uses, so a run built
        /// from this struct compares as the same.
        /// </summary>
        private static bool HasSameFormat(object run, XrpW.wrp2 format, double scale)
        {
            NrKX.CrKf typeface = ((U5V.I5K)run).Typeface;
            return typeface.Family == format.fIC2
                && global::MathUtilities.MathExtensions.IsClose(((U5V.I5K)run).Size, orKY.DrKi.DnWV(TwipsToPoints(format.jICr), scale), 1e-05)
                && typeface.Bold == IsBold(format) && typeface.Italic == IsItalic(format)
                && ((U5V.I5K)run).Underline == IsUnderline(format)
                && ((U5V.I5K)run).Color == GetTextColor(format);
        }

        private static void ApplyFormat(object run, XrpW.wrp2 format, double scale)
        {
            ((U5V.I5K)run).Family = InternFontFamily(format.fIC2);
            ((U5V.I5K)run).Size = orKY.DrKi.DnWV(TwipsToPoints(format.jICr), scale);
            ((U5V.I5K)run).Underline = IsUnderline(format);
            ((U5V.I5K)run).Color = GetTextColor(format);
            ((U5V.I5K)run).HqeO(IsBold(format), IsItalic(format));
        }
    }
}
