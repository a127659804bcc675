using System;
using System.Collections.Generic;
using Quaratia.Platform.RichTextServices;

namespace lqHN
{
    /// <summary>
    /// Native panel that renders its content and holds child panels and cached layers (build A;
    /// build C holds the same contract as rxLf.IPanelRenderer). Members are only those that build A's
    /// callers use.
    /// </summary>
    public interface yqHg : IDisposable
    {
        /// <summary>The root element the panel shows.</summary>
        YqMn.bqMv Root { get; }

        /// <summary>The panel this one is a child of, or null for a top-level panel.</summary>
        yqHg pL6W();

        /// <summary>The scroll offset in device pixels.</summary>
        global::Quaratia.Geometry.Vector2D wFVK();

        /// <summary>Bounds in device pixels, relative to the parent.</summary>
        global::Geometry.Rect Rect { get; set; }

        /// <summary>The drawing surface the panel's layers render into.</summary>
        uqAJ.IqA8 tFVn();

        /// <summary>The native window handle.</summary>
        nint cFVz();

        /// <summary>The control host that the panel's content is drawn for.</summary>
        QqHV.BqHc Host { get; set; }

        /// <summary>The background colour of the native window.</summary>
        KABK.fABu HLzH();

        IEnumerable<hqiW.yqi0> Children { get; }

        /// <summary>Adds a child frame.</summary>
        void uFVZ(hqiW.yqi0 child);

        /// <summary>Removes a child frame.</summary>
        void ALWB(hqiW.yqi0 child);

        /// <summary>Graphics for measuring text with the given line height rule.</summary>
        xAkU.PAk1 fFVe(LineHeightOptions options);

        /// <summary>
        /// jFVa (to the screen) and hFVk (from the screen) convert between the two coordinate
        /// spaces and are meant to be inverses.
        /// </summary>
        global::Quaratia.Geometry.Vector2D jFVa(global::Quaratia.Geometry.Vector2D point);

        global::Quaratia.Geometry.Vector2D hFVk(global::Quaratia.Geometry.Vector2D point);

        /// <summary>
        /// Scrolls by the given offsets and redraws unless redraw is false.
        /// </summary>
        void dFVS(double dx, double dy, bool redraw = true);

        void Update();

        void gFIx();

        void RFV8();

        void rFVp();

        /// <summary>Adds a cached layer drawn over the content.</summary>
        void tFV0(Aqjg.nqjr layer);

        IEnumerable<Aqjg.nqjr> TFVv();

        /// <summary>
        /// The layer that the panel's host draws its content into.
        /// </summary>
        Aqjg.nqjr jFV4();
    }
}
