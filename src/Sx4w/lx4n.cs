using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sx4w
{
    /// <summary>
    /// Reads RTF into rich text through a hidden RichTextBox, one character's format at a time
    /// (build A's uqop.Iqo2, build B's HrEW.RtfRunConverter).
    /// </summary>
    public static class lx4n
    {
        // EM_GETCHARFORMAT (WM_USER + 58)
        private const int EmGetCharFormat = 1082;

        // SCF_SELECTION
        private const int ScfSelection = 1;

        // CFM_FACE | CFM_COLOR | CFM_SIZE | CFM_UNDERLINE | CFM_ITALIC | CFM_BOLD
        private const int CharFormatMask = unchecked((int)0xE0000007);

        private static RichTextBox richTextBox;
        private static IntPtr richTextBoxHandle;
        private static Dictionary<string, string> fontFamilyNames;

        /// <summary>The Win32 CHARFORMAT structure.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct CharFormat
        {
            public int cbSize;
            public int dwMask;
            public int dwEffects;
            public int yHeight;
            public int yOffset;
            public int crTextColor;
            public byte bCharSet;
            public byte bPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szFaceName;
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern uint SendMessage(IntPtr hWnd, int msg, int wParam, ref CharFormat lParam);

        /// <summary>Returns the cached instance of a font name, so equal names share one string.</summary>
        private static string InternFontFamily(string name)
        {
            string cached;
            if (fontFamilyNames.TryGetValue(name, out cached))
            {
                return cached;
            }
            fontFamilyNames[name] = name;
            return name;
        }

        public static Y2a.I2u FBCe(string rtf, double scale)
        {
            // The control and its handle are created once and reused by every later call.
            if (richTextBox == null)
            {
                richTextBox = new RichTextBox();
                richTextBoxHandle = richTextBox.Handle;
                fontFamilyNames = new Dictionary<string, string>();
            }

            richTextBox.Rtf = rtf;
            string text = global::MelsaVan.StringExtensions.NormalizeLineBreaks(richTextBox.Text);
            string[] lines = text.Split('\n');
            // Empty text returns a single empty result before any selection is made.
            if (text.Length == 0) return Y2a.I2u.gv4y("", null);

            // The structure size must be set before the message is sent, and the mask selects
            // which fields the control fills in.
            var format = new CharFormat { cbSize = Marshal.SizeOf(typeof(CharFormat)), dwMask = CharFormatMask };

            // A bulleted paragraph starts in the other builds with a hidden bullet string whose C
            // id is not known (A: ULf1(552104), B: qESJ(563634)); it is left out here.
            var runs = new List<C9f.z9O>();
            var paragraphs = new List<T2Q.M2A>();

            x2q.j27 run = null;
            int line = 0;
            int start = 0;
            int pos = 0;

            for (int i = 0; i < text.Length; i++)
            {
                richTextBox.Select(i, 1);
                // The reply overwrites format in place; each character is read on its own.
                SendMessage(richTextBoxHandle, EmGetCharFormat, ScfSelection, ref format);

                if (run == null)
                {
                    run = new x2q.j27("", null);
                    ApplyFormat(run, format, scale);
                }
                else if (!HasSameFormat(run, format, scale))
                {
                    // Close the current run at the character before this one, then start a new
                    // run with the format just read.
                    run.Text += lines[line].Substring(start, pos - start);
                    start = pos;
                    runs.Add(run);
                    run = new x2q.j27("", null);
                    ApplyFormat(run, format, scale);
                }

                // The run text is cut from the line only when the format changes or the line ends.
                if (pos < lines[line].Length - 1)
                {
                    pos++;
                    continue;
                }

                bool emptyLine = lines[line].Length <= 0;
                if (!emptyLine)
                {
                    run.Text += lines[line].Substring(start, pos - start + 1);
                }
                runs.Add(run);
                paragraphs.Add(new T2Q.M2A(runs, global::mxjo.VxjY.bBsu(richTextBox.SelectionAlignment), 0d, default(global::TextLists.TextListStyle)));
                runs = new List<C9f.z9O>();
                run = null;
                line++;
                start = 0;
                pos = 0;

                // skip the line break that ends a non-empty line
                if (!emptyLine) i++;
            }

            // A trailing empty line yields no loop iteration, so its format is read from a
            // zero-length selection at the end of the text; as in the other builds the run goes
            // into no paragraph, so a final line break adds no paragraph.
            if (lines[lines.Length - 1].Length == 0)
            {
                richTextBox.Select(text.Length, 0);
                SendMessage(richTextBoxHandle, EmGetCharFormat, ScfSelection, ref format);

                var last = new x2q.j27("", null);
                ApplyFormat(last, format, scale);
                runs.Add(last);
            }

            var result = new Y2a.I2u(paragraphs);
            result.hv4Q(false);
            return result;
        }

        private static bool IsBold(CharFormat format)
        {
            return (format.dwEffects & 1) > 0;
        }

        private static bool IsItalic(CharFormat format)
        {
            return (format.dwEffects & 2) > 0;
        }

        private static bool IsUnderline(CharFormat format)
        {
            return (format.dwEffects & 4) > 0;
        }

        private static nxAg.NxAU GetTextColor(CharFormat format)
        {
            // The colour holds red, green and blue in its low three bytes.
            byte[] bytes = BitConverter.GetBytes(format.crTextColor);
            return nxAg.NxAU.Um7F(bytes[0], bytes[1], bytes[2]);
        }

        /// <summary>Sizes come in twentieths of a point, so 240 becomes 12, then scaled to the dpi.</summary>
        private static double GetSize(CharFormat format, double scale)
        {
            return pxAF.gxAJ.bm5Z(format.yHeight / 20.0, scale);
        }

        private static bool HasSameFormat(x2q.j27 run, CharFormat format, double scale)
        {
            xxAk.dxAN typeface = run.Typeface;
            // Sizes are compared with a tolerance of 1e-05, so rounding alone does not split a run.
            return typeface.Family == format.szFaceName
                && global::Shared.Numerics.NumberExtensions.IsNear(run.Size, GetSize(format, scale), 1E-05)
                && typeface.Bold == IsBold(format) && typeface.Italic == IsItalic(format)
                && run.Underline == IsUnderline(format)
                && run.Color == GetTextColor(format);
        }

        private static void ApplyFormat(x2q.j27 run, CharFormat format, double scale)
        {
            run.Family = InternFontFamily(format.szFaceName);
            run.Size = GetSize(format, scale);
            run.Underline = IsUnderline(format);
            run.Color = GetTextColor(format);
            xxAk.dxAN typeface = run.Typeface;
            typeface.Bold = IsBold(format);
            typeface.Italic = IsItalic(format);
            run.Typeface = typeface;
        }
    }
}
