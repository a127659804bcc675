using System.Collections.Generic;
using Quaratia.Platform;

namespace B7o
{
    /// <summary>
    /// Build B's system information that O78.Information holds: the operating system and its
    /// version, mouse metrics, screen scale, installed fonts and their faces and the proxy. Build
    /// A's twin is B12G.IAppInformation, build C's Jtq.xt7 (kxj2.Sxj9 implements it).
    /// </summary>
    public interface IAppInformation
    {
        /// <summary>The operating system the program runs on.</summary>
        OS MFAA();

        /// <summary>The operating system's version.</summary>
        global::Platform.Versioning.VersionNumber UFAR();

        /// <summary>The double-click time in milliseconds.</summary>
        int gFAs();

        /// <summary>The double-click size: how far the mouse may move between the two clicks.</summary>
        xrnm.wrnp VFA8();

        /// <summary>Pixels per inch of the screen.</summary>
        double dFA6();

        /// <summary>The operating system description: version, culture and word size.</summary>
        string OFA7();

        /// <summary>Whether the system shows its dark colour mode.</summary>
        bool WFAG();

        bool jFAz();

        bool cFAh();

        /// <summary>The installed font families.</summary>
        IEnumerable<string> TFAV();

        /// <summary>The faces of one font family.</summary>
        IEnumerable<NrKX.CrKf> wFAQ(string family);

        /// <summary>The family and face name of a font.</summary>
        string cFAH(NrKX.CrKf font);

        /// <summary>The description of a font.</summary>
        string DFAW(NrKX.CrKf font);

        /// <summary>How closely two fonts match; higher is closer.</summary>
        int zFAX(NrKX.CrKf font1, NrKX.CrKf font2);

        /// <summary>Adds the names a font is also known by to the list.</summary>
        void BFAy(List<string> names, NrKX.CrKf font);

        /// <summary>Called with each address before a web request is made to it.</summary>
        void oFAf(string url);

        /// <summary>The proxy for a proxy server address.</summary>
        System.Net.IWebProxy UFA4(string url);
    }
}
