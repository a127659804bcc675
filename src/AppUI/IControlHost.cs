using System;

namespace AppUI {
    /// <summary>
    /// Scrollable host that wraps a windowless control host.
    /// </summary>
    public interface IControlHost : XUkp.FUk2, IDisposable
    {
        NOih.xOim WindowlessControlHost { get; }
        [System.Runtime.CompilerServices.SpecialName] lMNp.XMN2 GetContentSize();
        /// <summary>
        /// Viewport is the visible area; when content is larger, ScrollLocation selects the shown
        /// part.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] lMNp.XMN2 GetViewportSize();
        [System.Runtime.CompilerServices.SpecialName] lMNp.XMN2 GetMinimumSize();
        [System.Runtime.CompilerServices.SpecialName] void SetMinimumSize(lMNp.XMN2 value);
        /// <summary>
        /// Offset of the visible area within the content.
        /// </summary>
        xAPw.dAPE ScrollLocation { get; set; }
        [System.Runtime.CompilerServices.SpecialName] bool GetAutoScroll();
        [System.Runtime.CompilerServices.SpecialName] void SetAutoScroll(bool value);
        [System.Runtime.CompilerServices.SpecialName] bool GetIsEnabled();
        [System.Runtime.CompilerServices.SpecialName] void SetIsEnabled(bool value);
        void Focus();
        void Invalidate();
    }
}
