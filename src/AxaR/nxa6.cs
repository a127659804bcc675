using System;
using System.Globalization;
using nxAg;

namespace AxaR
{
    /// <summary>
    /// Reads a color attribute of an imported drawing (axQg reads a text line's color with it):
    /// "#rgb", "#rrggbb", "#aarrggbb", "rgb(r, g, b)" / "rgba(r, g, b, a)" (channels 0-255 or
    /// percentages, alpha 0-1) and the named colors System.Drawing knows. Declared nowhere in the
    /// tree; written from its caller.
    /// </summary>
    public static class nxa6
    {
        public static bool hWac(string text, out NxAU color)
        {
            color = NxAU.Black;
            if (string.IsNullOrWhiteSpace(text)) return false;
            string s = text.Trim();
            if (s[0] == '#')
            {
                string hex = s.Substring(1);
                uint v;
                if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false;
                switch (hex.Length)
                {
                    case 3:
                        color = NxAU.Um7F((int)((v >> 8) & 0xF) * 17, (int)((v >> 4) & 0xF) * 17, (int)(v & 0xF) * 17);
                        return true;
                    case 6:
                        color = NxAU.Um7F((int)((v >> 16) & 0xFF), (int)((v >> 8) & 0xFF), (int)(v & 0xFF));
                        return true;
                    case 8:
                        color = NxAU.zm78((int)(v >> 24), (int)((v >> 16) & 0xFF), (int)((v >> 8) & 0xFF), (int)(v & 0xFF));
                        return true;
                    default:
                        return false;
                }
            }
            int open = s.IndexOf('(');
            if (open > 0 && s.EndsWith(")", StringComparison.Ordinal))
            {
                string[] parts = s.Substring(open + 1, s.Length - open - 2).Split(',');
                if (parts.Length != 3 && parts.Length != 4) return false;
                int[] rgb = new int[3];
                for (int i = 0; i < 3; i++)
                {
                    string p = parts[i].Trim();
                    bool percent = p.EndsWith("%", StringComparison.Ordinal);
                    double d;
                    if (!double.TryParse(percent ? p.TrimEnd('%') : p, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return false;
                    rgb[i] = (int)Math.Round(Math.Max(0d, Math.Min(255d, percent ? d * 2.55 : d)));
                }
                double alpha = 1d;
                if (parts.Length == 4 && !double.TryParse(parts[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out alpha)) return false;
                color = NxAU.zm78((int)Math.Round(Math.Max(0d, Math.Min(1d, alpha)) * 255d), rgb[0], rgb[1], rgb[2]);
                return true;
            }
            System.Drawing.Color named = System.Drawing.Color.FromName(s);
            if (!named.IsKnownColor) return false;
            color = NxAU.zm78(named.A, named.R, named.G, named.B);
            return true;
        }
    }
}
