using System;
using System.Globalization;
using nxAg;

namespace AxaR
{
    /// <summary>
    /// Reads a color attribute of an imported drawing (axQg reads a text line's color with it):
    /// "#rgb", "#rrggbb", "rgb(r, g, b)" / "rgba(r, g, b, a)" (each part, alpha too, a whole number,
    /// a percentage scaled by 2.56 or a fraction scaled by 256, clamped to 0-255) and the named
    /// colors System.Drawing knows. Malformed '#' text, or a part that does not parse, throws.
    /// Declared nowhere in the tree; written from its caller.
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
                if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) throw new ArgumentException(s);
                switch (hex.Length)
                {
                    case 3:
                        color = NxAU.Um7F((int)((v >> 8) & 0xF) * 17, (int)((v >> 4) & 0xF) * 17, (int)(v & 0xF) * 17);
                        return true;
                    case 6:
                        color = NxAU.Um7F((int)((v >> 16) & 0xFF), (int)((v >> 8) & 0xFF), (int)(v & 0xFF));
                        return true;
                    default:
                        throw new ArgumentException(s);
                }
            }
            int open = s.IndexOf('(');
            if (open > 0 && s.EndsWith(")", StringComparison.Ordinal))
            {
                string[] parts = s.Substring(open + 1, s.Length - open - 2).Split(',');
                if (parts.Length != 3 && parts.Length != 4) return false;
                int[] rgb = new int[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                {
                    string p = parts[i].Trim();
                    bool percent = p.EndsWith("%", StringComparison.Ordinal);
                    double d;
                    if (percent || !int.TryParse(p, NumberStyles.Integer, CultureInfo.InvariantCulture, out rgb[i]))
                    {
                        if (!double.TryParse(percent ? p.TrimEnd('%') : p, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) throw new ArgumentException(s);
                        rgb[i] = (int)(percent ? d * 2.56 : d * 256d);
                    }
                    rgb[i] = Math.Max(0, Math.Min(255, rgb[i]));
                }
                color = NxAU.zm78(parts.Length == 4 ? rgb[3] : 255, rgb[0], rgb[1], rgb[2]);
                return true;
            }
            System.Drawing.Color named = System.Drawing.Color.FromName(s);
            if (!named.IsKnownColor) return false;
            color = NxAU.zm78(named.A, named.R, named.G, named.B);
            return true;
        }
    }
}
