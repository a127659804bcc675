/*
 * Declares a disposable text box contract that also implements XUkp.FUk2 and IMdY.gMdB. It exposes
 * plain and attributed text, selection by start and length, caret bounds and edit sessions.
 * Formatting flags cover multiline, word wrap, spell check and password input, alongside zoom,
 * layout, tag and identity. Text, selection and validation handlers are attached through
 * Add/Remove methods, and Get/Set pairs tagged SpecialName act as property accessors.
 */
using System;

using Quaratia.Platform.Controls;

namespace AppUI {
    public interface ITextBox : XUkp.FUk2, IDisposable, IMdY.gMdB
    {
        [System.Runtime.CompilerServices.SpecialName] void AddTextChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveTextChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void AddSelectionChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveSelectionChangedHandler(EventHandler handler);
        /// <summary>
        /// Validating handlers receive O155.J15P arguments, the same type IAppWindow uses for
        /// BeforeClose.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] void AddValidatingHandler(EventHandler<O155.J15P> handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveValidatingHandler(EventHandler<O155.J15P> handler);
        [System.Runtime.CompilerServices.SpecialName] bool GetMultiline();
        [System.Runtime.CompilerServices.SpecialName] void SetMultiline(bool value);
        c17M.P17A AttributedString { get; set; }
        string Text { get; set; }
        /// <summary>
        /// Font is write-only; there is no getter.
        /// </summary>
        FontServices.FontSpec Font { set; }
        void ScrollToCaret();
        /// <summary>
        /// Positions and lengths are long. length defaults to 0L, so a call with only a start
        /// selects zero characters.
        /// </summary>
        void Select(long start, long length = 0L);
        void SelectAll();
        [System.Runtime.CompilerServices.SpecialName] long GetSelectionStart();
        [System.Runtime.CompilerServices.SpecialName] long GetSelectionLength();
        /// <summary>
        /// The selection can be read or replaced either as an attributed string or as plain text.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] c17M.P17A GetSelectedAttributedString();
        [System.Runtime.CompilerServices.SpecialName] void SetSelectedAttributedString(c17M.P17A value);
        [System.Runtime.CompilerServices.SpecialName] string GetSelectedText();
        [System.Runtime.CompilerServices.SpecialName] void SetSelectedText(string value);
        [System.Runtime.CompilerServices.SpecialName] global::Geometry.Rect GetCaretBounds();
        Capabilities Capabilities { get; set; }
        [System.Runtime.CompilerServices.SpecialName] bool GetWordWrap();
        [System.Runtime.CompilerServices.SpecialName] void SetWordWrap(bool value);
        [System.Runtime.CompilerServices.SpecialName] bool GetSpellCheck();
        [System.Runtime.CompilerServices.SpecialName] void SetSpellCheck(bool value);
        /// <summary>
        /// Pairs with FinishEdit. There, commit is required, while raiseEvents defaults to true,
        /// keepFocus to false and restoreSelection to true.
        /// </summary>
        void BeginEdit();
        /// <summary>
        /// AcceptsReturn, like IsEmpty below, has only a getter.
        /// </summary>
        bool AcceptsReturn { get; }
        void FinishEdit(bool commit, bool raiseEvents = true, bool keepFocus = false, bool restoreSelection = true);
        [System.Runtime.CompilerServices.SpecialName] object GetTag();
        [System.Runtime.CompilerServices.SpecialName] void SetTag(object value);
        /// <summary>
        /// format defaults to null, so a caller may pass only the value.
        /// </summary>
        void SetValue(object value, string format = null);
        [System.Runtime.CompilerServices.SpecialName] KABK.fABu GetIdentity();
        [System.Runtime.CompilerServices.SpecialName] void SetIdentity(KABK.fABu value);
        [System.Runtime.CompilerServices.SpecialName] bool GetIsPassword();
        [System.Runtime.CompilerServices.SpecialName] void SetIsPassword(bool value);
        bool ReadOnly { get; set; }
        [System.Runtime.CompilerServices.SpecialName] double GetZoom();
        [System.Runtime.CompilerServices.SpecialName] void SetZoom(double value);
        void UpdateLayout();
        double GetPreferredHeight();
        bool IsEmpty { get; }

    }
}
