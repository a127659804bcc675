/*
 * Converts an RTF string into a P17A made of one V1k9 per line, each built from g1kh runs whose
 * formatting is uniform. PqQr loads the RTF into one lazily created RichTextBox that stays in
 * static fields and is reused by every call. It then walks the plain text one character at a time
 * and reads each character's formatting through mqQx. When MatchesFormat fails, the open run is
 * closed and ApplyFormat starts a new one. Each line end records the line's runs with its
 * alignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VVJB;
using Y1ko;
using M1kH;
using ILNR;
using c17M;
using KABK;
using eAhI;
using Utilities.Numerics;
using FontServices;
using oqVl;
using DAAo;
using EVXj;
using lLQ0;

namespace uqop
{
    public static class Iqo2
    {
        /// <summary>
        /// Created on the first PqQr call and reused afterwards; each call overwrites its Rtf.
        /// </summary>
        private static RichTextBox richTextBox;

        private static IntPtr richTextBoxHandle;

        /// <summary>
        /// InternFontName fills it so that equal family names map to one stored string.
        /// </summary>
        private static cVJj<string, string> fontNames;

        /// <summary>
        /// The struct is passed by reference, so the window writes its answer into p3.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern uint mqQx(IntPtr p0, int p1, int p2, ref vLNC p3);

        private static string InternFontName(object a)
        {
            string text;
            string text2 = fontNames[(string)a];
            // A stored non-null entry is returned as is; otherwise the name is stored under
            // itself, so later equal names return this first instance.
            if (text2 != null)
                return text2;
            return fontNames[(string)a] = (text = (string)a);
        }

        public static P17A PqQr(object a, double b)
        {
            if (richTextBox == null)
            {
                richTextBox = new RichTextBox();
                // Reading Handle makes WinForms create the native control; the handle is cached
                // for mqQx.
                richTextBoxHandle = richTextBox.Handle;
                fontNames = new cVJj<string, string>();
            }
            richTextBox.Rtf = (string)a;
            string text = StringExtensions.NormalizeNewLines(richTextBox.Text);
            string[] array = text.Split(new[] { '\n' }, StringSplitOptions.None);
            // Empty text returns an empty result before any formatting is queried.
            if (text.Length == 0)
            {
                return P17A.g17T("", null);
            }
            vLNC lParam = default(vLNC);
            // The struct's own marshaled size is written here, and the mask on the next line is
            // passed unchanged.
            lParam.gLN6 = (short)Marshal.SizeOf(typeof(vLNC));
            lParam.wLN5 = -536870905;
            List<g1kh> list = new List<g1kh>();
            List<V1k9> list2 = new List<V1k9>();
            // i indexes text, line indexes array, num is the character within that line, and start
            // is where the open run's text begins.
            int i = 0;
            int line = 0;
            int start = 0;
            int num = 0;
            g1kh g1kh = null;
            while (i < text.Length)
            {
                richTextBox.Select(i, 1);
                // Message 1082 with wParam 1 fills lParam with the formatting of the one-character
                // selection.
                mqQx(richTextBoxHandle, 1082, 1, ref lParam);
                // A line's first character opens a run; bulleted paragraphs start it with the
                // ELQe.ULf1(552104) text.
                if (g1kh == null)
                {
                    string tqQJ;
                    if (!richTextBox.SelectionBullet)
                    {
                        tqQJ = "";
                    }
                    else
                    {
                        tqQJ = ELQe.ULf1(552104);
                    }
                    g1kh = new g1kh(tqQJ, null);
                    ApplyFormat(g1kh, lParam, b);
                }
                else if (!MatchesFormat(g1kh, lParam, b))
                {
                    // The open run takes the characters before this one. For "abC" with a
                    // different C, num is 2, so Substring(0, 2) gives "ab".
                    g1kh.Text += array[line].Substring(start, num - start);
                    start = num;
                    list.Add(g1kh);
                    g1kh = new g1kh("", null);
                    ApplyFormat(g1kh, lParam, b);
                }
                // Until the line's last character, i and num advance together.
                if (num < array[line].Length - 1)
                {
                    num++;
                    i++;
                    continue;
                }
                bool isEmpty = array[line].Length <= 0;
                if (!isEmpty)
                {
                    // The run takes the rest of the line through num inclusive, and the line
                    // becomes one V1k9 with the current alignment.
                    g1kh.Text += array[line].Substring(start, num - start + 1);
                }
                list.Add(g1kh);
                list2.Add(new V1k9(list, KqVK.tqVp(richTextBox.SelectionAlignment), 0d, default(LAAh)));
                list.Clear();
                g1kh = null;
                line++;
                start = 0;
                num = 0;
                // An empty line is only its '\n', so i moves 1; otherwise it skips the last
                // character and the '\n'. In "ab\nc", i goes from 1 to 3, the 'c'.
                i += isEmpty ? 1 : 2;
            }
            // A trailing '\n' leaves an empty last line the loop never reaches; a run is built
            // from the caret's formatting at the end and added to list.
            if (array[array.Length - 1].Length == 0)
            {
                richTextBox.Select(text.Length, 0);
                mqQx(richTextBoxHandle, 1082, 1, ref lParam);
                string tqQJ2;
                if (!richTextBox.SelectionBullet)
                {
                    tqQJ2 = "";
                }
                else
                {
                    tqQJ2 = ELQe.ULf1(552104);
                }
                g1kh last = new g1kh(tqQJ2, null);
                ApplyFormat(last, lParam, b);
                list.Add(last);
            }
            P17A believableMask = new P17A(list2);
            believableMask.b17Z(false);
            return believableMask;
        }

        private static bool IsBold(this vLNC a)
        {
            // YLN4 bits are 1 for bold, 2 for italic and 4 for underline.
            return (a.YLN4 & 1) > 0;
        }

        private static bool IsItalic(this vLNC a)
        {
            return (a.YLN4 & 2) > 0;
        }

        private static bool IsUnderline(this vLNC a)
        {
            return (a.YLN4 & 4) > 0;
        }

        private static fABu GetColor(this vLNC a)
        {
            // On little-endian machines, bytes 0 to 2 are rLN2's three lowest-order bytes.
            byte[] bytes = BitConverter.GetBytes(a.rLN2);
            return fABu.iABR(bytes[0], bytes[1], bytes[2]);
        }

        public static double uqQI(double a)
        {
            // For example, 240 becomes 12.0.
            return a / 20.0;
        }

        private static bool MatchesFormat(object a, vLNC b, double c)
        {
            tAhV typeface = ((g1kh)a).Typeface;
            // The non-short-circuit | evaluates every test, and size is derived as in ApplyFormat
            // and compared within 1e-05.
            if ((typeface.Bold != b.IsBold()) | (typeface.Italic != b.IsItalic()) | (((g1kh)a).Underline != b.IsUnderline()) | (typeface.Family != b.lLcx) | (!NumericExtensions.IsNear(((g1kh)a).Size, FontSpec.wAo5(uqQI(b.BLN8), c), 1e-05)))
            {
                return false;
            }
            if (((g1kh)a).Color != b.GetColor())
            {
                return false;
            }
            return true;
        }

        private static void ApplyFormat(object a, vLNC b, double c)
        {
            ((g1kh)a).Family = InternFontName(b.lLcx);
            ((g1kh)a).Size = FontSpec.wAo5(uqQI(b.BLN8), c);
            ((g1kh)a).Underline = b.IsUnderline();
            ((g1kh)a).Color = b.GetColor();
            ((g1kh)a).p1kn(b.IsBold(), b.IsItalic());
        }
    }
}
