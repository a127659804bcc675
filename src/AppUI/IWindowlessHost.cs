/*
 * Declares a disposable windowless host that also implements NqHr.GqHx. It has a root, a parent of
 * its own type and a collection of hqiW.yqi0 children that can be added and removed. It exposes
 * bounds, location, visibility, z-index, handle, cursor, renderer and a settable host. Further
 * members convert points between client and screen coordinates, invalidate, scroll, update, lay
 * out, focus, reset state, manage adorners and list overlays.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform.RichTextServices;

namespace AppUI {
    public interface IWindowlessHost : NqHr.GqHx, IDisposable
    {
        YqMn.bqMv Root { get; }
        [System.Runtime.CompilerServices.SpecialName] IWindowlessHost GetParent();
        [System.Runtime.CompilerServices.SpecialName] global::Quaratia.Geometry.Vector2D GetLocation();
        global::Geometry.Rect Rect { get; set; }
        bool Visible { get; set; }
        [System.Runtime.CompilerServices.SpecialName] int GetZIndex();
        [System.Runtime.CompilerServices.SpecialName] uqAJ.IqA8 GetCursor();
        [System.Runtime.CompilerServices.SpecialName] nint GetHandle();
        QqHV.BqHc Host { get; set; }
        [System.Runtime.CompilerServices.SpecialName] EqT2.EqTJ GetRenderer();
        IEnumerable<hqiW.yqi0> Children { get; }
        void AddChild(hqiW.yqi0 child);
        void RemoveChild(hqiW.yqi0 child);
        [System.Runtime.CompilerServices.SpecialName] KABK.fABu GetIdentity();
        [System.Runtime.CompilerServices.SpecialName] void SetIdentity(KABK.fABu value);
        xAkU.PAk1 GetTextMetrics(LineHeightOptions lineHeight);
        /// <summary>
        /// PointToScreen and PointToClient both take and return a Vector2D.
        /// </summary>
        global::Quaratia.Geometry.Vector2D PointToScreen(global::Quaratia.Geometry.Vector2D point);
        global::Quaratia.Geometry.Vector2D PointToClient(global::Quaratia.Geometry.Vector2D point);
        /// <summary>
        /// rect is nullable and defaults to null, so a call with no argument passes no rectangle.
        /// </summary>
        void Invalidate(global::Geometry.Rect? rect = null);
        /// <summary>
        /// update defaults to true.
        /// </summary>
        void Scroll(double x, double y, bool update = true);
        void Update();
        void PerformLayout();
        void Focus();
        void ResetState();
        void AddAdorner(Aqjg.nqjr adorner);
        void RemoveAdorner(Aqjg.nqjr adorner);
        [System.Runtime.CompilerServices.SpecialName] System.Collections.Generic.IEnumerable<rqjU.Qqj1> GetOverlays();
    }
}
