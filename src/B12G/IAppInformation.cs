using System.Collections.Generic;
using Quaratia.Platform;

namespace B12G
{
    /// <summary>
    /// Build A's system information that C123.Information holds: the operating system and its
    /// version, mouse and wheel metrics, screen scale, installed fonts and their faces, the proxy
    /// and the installed .NET release. Build C's twin is the information object kxj2.Sxj9 hands to
    /// AppRuntime.AppHost.SetInformation; build A's Windows version is sqIA.UqIO.
    /// </summary>
    public interface IAppInformation
    {
        /// <summary>The operating system the program runs on.</summary>
        OS oLJQ();

        /// <summary>The double-click time in milliseconds.</summary>
        int lLJm();

        /// <summary>The double-click size: how far the mouse may move between the two clicks.</summary>
        global::Geometry.Size2D FLJG();

        /// <summary>The mouse wheel delta of one notch.</summary>
        int ELJd();

        /// <summary>Pixels per inch of the screen.</summary>
        double aLJE();

        /// <summary>The operating system's version, compared with the thresholds of sqIA.UqIO.</summary>
        tV0a.TV0l iLJf();

        /// <summary>The operating system description: version, culture and word size.</summary>
        string hLJv();

        string WLJP();

        bool XLJc();

        bool FLJC();

        bool ILJR();

        bool kLJ6();

        /// <summary>The path of the image optimizer program.</summary>
        string tLJn();

        /// <summary>The default font family.</summary>
        string CLJW();

        /// <summary>The installed font families.</summary>
        IEnumerable<string> WLJ0();

        /// <summary>The faces of one font family.</summary>
        IEnumerable<eAhI.tAhV> kLJX(string family);

        /// <summary>The face name of a font; empty when it has none.</summary>
        string WLJS(eAhI.tAhV font);

        /// <summary>The family and face name of a font.</summary>
        string bLJZ(eAhI.tAhV font);

        /// <summary>How closely two fonts match; higher is closer.</summary>
        int MLJu(eAhI.tAhV font1, eAhI.tAhV font2);

        /// <summary>Adds the tags of a font's face to the list.</summary>
        void vLJK(List<string> tags, eAhI.tAhV font);

        /// <summary>Whether the family is a symbol font.</summary>
        bool yLJl(string family);

        /// <summary>Called with each address before a web request is made to it.</summary>
        void zLJa(string url);

        /// <summary>The proxy for a proxy server address.</summary>
        System.Net.IWebProxy MLJk(string url, bool flag);

        /// <summary>The installed .NET Framework release number; 0 when it cannot be read.</summary>
        int DotNetRelease { get; }
    }
}
