using System;
using System.Collections.Generic;

namespace Jtq
{
    /// <summary>
    /// The operating-system information that AppRuntime.AppHost.SetInformation stores as
    /// AppHost.Options: the OS, its version and description, the system's input metrics, the
    /// installed font faces, the web proxy and the .NET release. kxj2.Sxj9 is the Windows
    /// implementation.
    /// </summary>
    public interface xt7
    {
        /// <summary>The double-click area.</summary>
        global::Quaratia.SizeD qCnQ();

        /// <summary>Pixels per inch of the screen (build A's IAppInformation.aLJE, B's dFA6).</summary>
        double uCnM();

        /// <summary>The vertical scroll bar width.</summary>
        int LCn2();

        /// <summary>The horizontal scroll bar height.</summary>
        int kCnR();

        /// <summary>The mouse wheel scroll delta.</summary>
        int FCnP();

        /// <summary>The double-click time in milliseconds.</summary>
        int RCnD();

        bool bCn9();

        Quaratia.Platform.OS wCns();

        /// <summary>The operating system's version.</summary>
        fXY.SXF cCnU();

        /// <summary>A description of the operating system, its culture and bitness.</summary>
        string BCnS();

        /// <summary>The installed font families.</summary>
        IEnumerable<string> NCnc();

        /// <summary>The faces of an installed font family.</summary>
        IEnumerable<xxAk.dxAN> PCnY(string name);

        string xCni(xxAk.dxAN font);

        string zCne(xxAk.dxAN font);

        int kCnn(xxAk.dxAN font1, xxAk.dxAN font2);

        void aCnt(List<string> tags, xxAk.dxAN font);

        bool WCnl(string family);

        void NCn1(string fontName);

        System.Net.IWebProxy HCnG(string url);

        bool HCnx();

        /// <summary>The installed .NET Framework release number (0 when absent).</summary>
        int DotNetRelease { get; }

        bool cCnh();

        bool fCnd();
    }
}
