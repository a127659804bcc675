/*
 * Describes a disposable host built around a windowless ControlHost. It exposes content, viewport
 * and minimum sizes, scroll position, auto-scroll and enabled state, plus focus and repaint
 * requests. It also implements XUkp.FUk2, which lets IApplication.GetComponent accept it.
 */
using System;

namespace AppUI {
    public interface IControlHost : XUkp.FUk2, IDisposable
    {
        Quaratia.UI.Controls.ControlHost WindowlessControlHost { get; }
        [System.Runtime.CompilerServices.SpecialName] global::Geometry.Size2D GetContentSize();
        [System.Runtime.CompilerServices.SpecialName] global::Geometry.Size2D GetViewportSize();
        [System.Runtime.CompilerServices.SpecialName] global::Geometry.Size2D GetMinimumSize();
        [System.Runtime.CompilerServices.SpecialName] void SetMinimumSize(global::Geometry.Size2D value);
        /// <summary>
        /// ScrollLocation is a true read/write property, unlike the Get/Set method pairs around it.
        /// </summary>
        global::Quaratia.Geometry.Vector2D ScrollLocation { get; set; }
        [System.Runtime.CompilerServices.SpecialName] bool GetAutoScroll();
        [System.Runtime.CompilerServices.SpecialName] void SetAutoScroll(bool value);
        [System.Runtime.CompilerServices.SpecialName] bool GetIsEnabled();
        [System.Runtime.CompilerServices.SpecialName] void SetIsEnabled(bool value);
        void Focus();
        void Invalidate();
    }
}
