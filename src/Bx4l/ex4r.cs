using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Quaratia.Platform.RichTextServices;
using Quaratia.Platform.Win32.Direct2d.Text;
using Lx4f;
using nx45;
using Tx40;
using VNQ;
using UxuM = global::Quaratia.SizeD;
using vxqL = global::Geometry.Vector2D;

namespace Bx4l
{
    /// <summary>
    /// The rich text editor that draws inside a parent window instead of a native window of its
    /// own (build C; build A's MqYG.cqY3). It holds the document, the two ends of the selection
    /// (each a place plus an extra offset), the undo history, the caret blink timer and the
    /// bitmap the text is drawn into, and raises its change, focus and key events.
    /// </summary>
    public partial class ex4r : IxiF.RxiJ, bxLI.pxL1, hXx.xXs, gXH.XXd, IDisposable
    {
        private Qx4N.TextStyle pendingFormat;
        private LineHeightOptions lineHeightOptions;
        private bool focused;
        private RichTextDocument data;
        private LO1.jO5 caretTimer;
        private bool caretVisible;
        private double scrollX;
        private List<gxqi.Qxqy> selectionRects;
        private gxqi.Qxqy caretRect;
        private lx4J.Ax4k selectionProps;
        private rxLf.IPanelRenderer host;
        private nxAg.NxAU backgroundColor;
        private gzw.qzn owner;
        private gxqi.Qxqy? clipRect;
        private vxqL location;
        private UxuM? size;
        private bool visible;
        private SharpDX.Direct2D1.DeviceContext deviceContext;
        private SharpDX.Direct2D1.Bitmap bitmap;
        private bool bitmapReady;
        private double zoom;
        private Edit pendingEdit;
        private bool batching;
        private readonly Events.WeakEvent<h2J.VariableEventArgs> pasteRequested;
        private readonly Events.WeakEvent<UvM.vvi> requested;
        private readonly rVz.qVm textChanged;
        private readonly rVz.qVm selectionChanged;
        private bool textChangePending;
        private bool selectionChangePending;
        private readonly rVz.qVm formatChanged;
        private readonly Events.WeakEvent<S29.PointEventArgs> contextMenuRequested;
        private readonly Events.WeakEvent<Cvq.gv7> keyPressed;
        private readonly int caretWidth;
        private bool richFormat;
        private bool historyEnabled;
        private List<Edit> undoStack;
        private List<Edit> redoStack;
        private readonly Events.WeakEvent<Cvq.gv7> keyReleased;
        private bool keyHandled;
        private bool dragging;
        private bool leftDown;
        private mx4g anchor;
        private int anchorShift;
        private mx4g caret;
        private int caretOffsetShift;
        private float? caretX;
        private readonly Events.WeakEvent<h2J.VariableEventArgs> focusRequested;
        private readonly Events.WeakEvent<EventArgs> gotFocus;
        private readonly Events.WeakEvent<EventArgs> lostFocus;
        private readonly Events.WeakEvent<h2J.VariableEventArgs> unfocusRequested;
        private bool ignoreTheme;
        private bool overwrite;
        private Quaratia.Platform.Controls.Capabilities capabilities;
        private bool multiline;
        private bool acceptsReturn;
        private bool singleParagraph;
        private bool masked;
        private bool closing;

        /// <summary>
        /// Starts with one empty paragraph, a zoom of 1, no explicit size and the caret at (0, 0).
        /// </summary>
        public ex4r(LineHeightOptions lineHeight)
        {
            pasteRequested = new Events.WeakEvent<h2J.VariableEventArgs>();
            requested = new Events.WeakEvent<UvM.vvi>();
            textChanged = new rVz.qVm();
            selectionChanged = new rVz.qVm();
            formatChanged = new rVz.qVm();
            contextMenuRequested = new Events.WeakEvent<S29.PointEventArgs>();
            keyPressed = new Events.WeakEvent<Cvq.gv7>();
            keyReleased = new Events.WeakEvent<Cvq.gv7>();
            focusRequested = new Events.WeakEvent<h2J.VariableEventArgs>();
            gotFocus = new Events.WeakEvent<EventArgs>();
            lostFocus = new Events.WeakEvent<EventArgs>();
            unfocusRequested = new Events.WeakEvent<h2J.VariableEventArgs>();
            undoStack = new List<Edit>();
            redoStack = new List<Edit>();
            selectionProps = ((Qx4N.TextStyle)null, DxTextProps.None);
            caretRect = gxqi.Qxqy.rWyH;
            // The caret is as wide as the system caret.
            caretWidth = System.Windows.Forms.SystemInformation.CaretWidth;
            zoom = 1.0;
            lineHeightOptions = lineHeight;
            data = RichTextDocument.CreateEmpty(lineHeight);
        }

        private Qx4N.TextStyle GetPendingFormat()
        {
            return pendingFormat;
        }

        private void SetPendingFormat(Qx4N.TextStyle value)
        {
            pendingFormat = value;
        }

        public LineHeightOptions GetLineHeightOptions()
        {
            return lineHeightOptions;
        }

        public bool IsFocused()
        {
            return focused;
        }

        private void SetFocused(bool value)
        {
            focused = value;
        }

        public bool IsEmpty => data.IsEmpty;

        private List<gxqi.Qxqy> GetSelectionRectsCache()
        {
            return selectionRects;
        }

        private void SetSelectionRectsCache(List<gxqi.Qxqy> value)
        {
            selectionRects = value;
        }

        private lx4J.Ax4k GetSelectionPropsCache()
        {
            return selectionProps;
        }

        private void SetSelectionPropsCache(lx4J.Ax4k value)
        {
            selectionProps = value;
        }

        private rxLf.IPanelRenderer Host => host;

        /// <summary>
        /// Setting the host rebuilds the bitmap, because its size and device come from the host.
        /// </summary>
        public void rBKv(rxLf.IPanelRenderer value)
        {
            host = value;
            RebuildBitmap();
        }

        public nxAg.NxAU BackgroundColor
        {
            get
            {
                return backgroundColor;
            }
            set
            {
                backgroundColor = value;
                Redraw(true);
            }
        }

        public gzw.qzn oBKB()
        {
            return owner;
        }

        public void mBKJ(gzw.qzn value)
        {
            owner = value;
        }

        public gxqi.Qxqy? GetClipRect()
        {
            return clipRect;
        }

        public void aBK4(gxqi.Qxqy? value)
        {
            clipRect = value;
        }

        public vxqL GetLocation()
        {
            return location;
        }

        public void qBKx(vxqL value)
        {
            location = value;
            Redraw(true);
        }

        public UxuM? GetSize()
        {
            return size;
        }

        /// <summary>
        /// A new explicit size affects both layout and drawing, so the bitmap is rebuilt and then
        /// redrawn.
        /// </summary>
        public void NBKg(UxuM? value)
        {
            size = value;
            RebuildBitmap();
            Redraw(true);
        }

        /// <summary>
        /// Builds the rectangle from the stored location and size. With no explicit size it takes
        /// the host's size, and with no host an empty size.
        /// </summary>
        public gxqi.Qxqy GetBounds()
        {
            vxqL at = GetLocation();
            UxuM? explicitSize = GetSize();
            UxuM extent;
            if (explicitSize.HasValue)
            {
                extent = explicitSize.GetValueOrDefault();
            }
            else
            {
                rxLf.IPanelRenderer panel = Host;
                extent = panel == null ? UxuM.Zero : panel.Rect.Size;
            }
            return new gxqi.Qxqy(at, extent);
        }

        /// <summary>
        /// Clips the rectangle from GetBounds to the host's area, but only when a host with a root
        /// exists; otherwise the unclipped rectangle is returned.
        /// </summary>
        public gxqi.Qxqy GetVisibleBounds()
        {
            rxLf.IPanelRenderer panel = Host;
            if (panel?.Root == null)
            {
                return GetBounds();
            }
            return GetBounds().Intersection(Px4R.ControlScaleExtensions.AbsoluteRect(Host));
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
                Redraw(true);
            }
        }

        /// <summary>
        /// Scales the point by Scale, offsets it by the location, then maps it through the host
        /// root. A host with a root must be present, because neither is checked.
        /// </summary>
        public vxqL WB3C(vxqL point)
        {
            return Host.Root.wCdd(point * Scale + GetLocation());
        }

        public SharpDX.Direct2D1.DeviceContext GetDeviceContext()
        {
            return deviceContext;
        }

        private void SetDeviceContext(SharpDX.Direct2D1.DeviceContext value)
        {
            deviceContext = value;
        }

        public SharpDX.Direct2D1.Bitmap GetBitmap()
        {
            return bitmap;
        }

        private void SetBitmap(SharpDX.Direct2D1.Bitmap value)
        {
            bitmap = value;
        }

        public double sBKF()
        {
            return zoom;
        }

        /// <summary>
        /// Changes smaller than 1e-05 are ignored, so rounding noise triggers no rebuild.
        /// </summary>
        public void EBKV(double value)
        {
            if (Math.Abs(zoom - value) >= 1e-05)
            {
                zoom = value;
                RebuildBitmap();
                Redraw(true);
            }
        }

        public void yBGk(EventHandler<h2J.VariableEventArgs> handler)
        {
            pasteRequested.Add(handler, true);
        }

        public void yBG3(EventHandler<h2J.VariableEventArgs> handler)
        {
            pasteRequested.Remove(handler);
        }

        /// <summary>
        /// Raised before a paste; a handler that sets the value cancels it.
        /// </summary>
        public virtual void OnPasteRequested(h2J.VariableEventArgs e)
        {
            pasteRequested.Raise(this, e);
        }

        public void GBGK(EventHandler<UvM.vvi> handler)
        {
            requested.Add(handler, true);
        }

        public void GBGQ(EventHandler<UvM.vvi> handler)
        {
            requested.Remove(handler);
        }

        public void yBGE(EventHandler handler)
        {
            textChanged.Add(handler, true);
        }

        public void WBGI(EventHandler handler)
        {
            textChanged.Remove(handler);
        }

        public virtual void OnTextChanged(EventArgs e)
        {
            textChanged.Raise(this, e);
        }

        public void BBGZ(EventHandler handler)
        {
            selectionChanged.Add(handler, true);
        }

        public void EBGC(EventHandler handler)
        {
            selectionChanged.Remove(handler);
        }

        public virtual void OnSelectionChanged(EventArgs e)
        {
            selectionChanged.Raise(this, e);
        }

        /// <summary>
        /// Raises the text change at once, or, while an edit is recorded or a batch runs, only
        /// marks it so that FlushPending raises it later a single time.
        /// </summary>
        private void NotifyTextChanged()
        {
            if (IsRecording() || batching)
            {
                textChangePending = true;
                return;
            }
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Same as NotifyTextChanged for the selection change.
        /// </summary>
        private void NotifySelectionChanged()
        {
            if (IsRecording() || batching)
            {
                selectionChangePending = true;
                return;
            }
            OnSelectionChanged(EventArgs.Empty);
        }

        public void lBGD(EventHandler handler)
        {
            formatChanged.Add(handler, true);
        }

        public void MBG7(EventHandler handler)
        {
            formatChanged.Remove(handler);
        }

        public void OBG8(EventHandler<S29.PointEventArgs> handler)
        {
            contextMenuRequested.Add(handler, true);
        }

        public void NBGd(EventHandler<S29.PointEventArgs> handler)
        {
            contextMenuRequested.Remove(handler);
        }

        public virtual void OnContextMenuRequested(S29.PointEventArgs e)
        {
            contextMenuRequested.Raise(this, e);
        }

        /// <summary>
        /// Starts a batch: change notifications are only marked until the returned handle is
        /// disposed, which puts back the previous batch state so batches can nest.
        /// </summary>
        private IDisposable BeginBatch()
        {
            bool oldValue = batching;
            batching = true;
            return new Disposables.DisposableAction(() =>
            {
                batching = oldValue;
                FlushPending();
            });
        }

        /// <summary>
        /// Raises each change that was held back during a batch and clears its mark, so several
        /// held changes produce at most one event of each kind.
        /// </summary>
        private void FlushPending()
        {
            if (batching || IsRecording())
            {
                return;
            }
            if (textChangePending)
            {
                OnTextChanged(EventArgs.Empty);
            }
            textChangePending = false;
            if (selectionChangePending)
            {
                OnSelectionChanged(EventArgs.Empty);
            }
            selectionChangePending = false;
        }

        public void vBGH(EventHandler<Cvq.gv7> handler)
        {
            keyPressed.Add(handler, true);
        }

        public void fBGF(EventHandler<Cvq.gv7> handler)
        {
            keyPressed.Remove(handler);
        }

        /// <summary>
        /// Raised for a key press before the editor handles it; a handler that takes the key keeps
        /// the editor from handling it.
        /// </summary>
        public virtual void OnKeyPressed(Cvq.gv7 e)
        {
            keyPressed.Raise(this, e);
        }

        public void rBG2(EventHandler<Cvq.gv7> handler)
        {
            keyReleased.Add(handler, true);
        }

        public void jBGf(EventHandler<Cvq.gv7> handler)
        {
            keyReleased.Remove(handler);
        }

        public virtual void OnKeyReleased(Cvq.gv7 e)
        {
            keyReleased.Raise(this, e);
        }

        public void xBGe(EventHandler<h2J.VariableEventArgs> handler)
        {
            focusRequested.Add(handler, true);
        }

        public void hBGc(EventHandler<h2J.VariableEventArgs> handler)
        {
            focusRequested.Remove(handler);
        }

        public void uBGS(EventHandler handler)
        {
            gotFocus.Add(handler, true);
        }

        public void uBGn(EventHandler handler)
        {
            gotFocus.Remove(handler);
        }

        public void jBGY(EventHandler handler)
        {
            lostFocus.Add(handler, true);
        }

        public void xBG6(EventHandler handler)
        {
            lostFocus.Remove(handler);
        }

        public void UBGp(EventHandler<h2J.VariableEventArgs> handler)
        {
            unfocusRequested.Add(handler, true);
        }

        public void lBGX(EventHandler<h2J.VariableEventArgs> handler)
        {
            unfocusRequested.Remove(handler);
        }

        /// <summary>
        /// The caret width; in overwrite mode the width of the character under the caret.
        /// </summary>
        private double GetCaretWidth()
        {
            if (!IsInverted())
            {
                return caretWidth;
            }
            return GetCharacterWidth();
        }

        /// <summary>
        /// Half the caret width outside overwrite mode, so a caret of 10 is centred by 5, and 0 in
        /// overwrite mode.
        /// </summary>
        private double GetCaretCentring()
        {
            if (!IsInverted())
            {
                return caretWidth / 2f;
            }
            return 0f;
        }

        /// <summary>
        /// The scaled width of the character after the caret, never less than the caret width.
        /// </summary>
        private double GetCharacterWidth()
        {
            SharpDX.DirectWrite.TextLayout1 layout = GetCaretParagraph().Layout;
            mx4g position = GetCaret() + 1;
            layout.HitTestTextPosition(position.Location, false, out float right, out _);
            layout.HitTestTextPosition(Math.Max(position.Location - 1, 0), false, out float left, out _);
            return Math.Max((right - left) * Scale, (double)caretWidth);
        }

        /// <summary>
        /// In overwrite mode the caret covers the character it stands on.
        /// </summary>
        private bool IsInverted()
        {
            return overwrite;
        }

        /// <summary>
        /// Releases the document, the bitmap and its device context and the caret timer, then
        /// clears each field so that a second call finds nothing left to dispose.
        /// </summary>
        public void Dispose()
        {
            data?.Dispose();
            data = null;
            // The bitmap is released before the device context it belongs to.
            GetBitmap()?.Dispose();
            GetDeviceContext()?.Dispose();
            SetBitmap(null);
            SetDeviceContext(null);
            caretTimer?.Dispose();
            caretTimer = null;
            bitmapReady = false;
        }

        /// <summary>
        /// Never read-only: making the editor read-only is not implemented.
        /// </summary>
        public bool bBKN()
        {
            return false;
        }

        public void cBKS(bool value)
        {
            if (value)
                AppRuntime.AppHost.NotImplemented(0);
        }

        public bool sBKU()
        {
            return richFormat;
        }

        public void TBKY(bool value)
        {
            richFormat = value;
        }

        public RichTextDocument Data
        {
            get
            {
                return data;
            }
            set
            {
                data?.Dispose();
                value.SetFlag(IsMasked());
                data = value;
                UpdateLayoutWidth();
                Redraw(true);
            }
        }

        public double Scale
        {
            get
            {
                // Without a host the scale falls back to 1, times the editor's own zoom.
                return (Host == null ? 1f : Px4R.ControlScaleExtensions.Scale(Host)) * sBKF();
            }
        }

        /// <summary>
        /// Wraps at the explicit width (in unscaled units) when the editor is multi-line, and never
        /// wraps otherwise.
        /// </summary>
        private void UpdateLayoutWidth()
        {
            if (!IsMultiline())
            {
                Data.Width = float.MaxValue;
                return;
            }
            double? width = GetSize()?.Width / Scale;
            Data.Width = width ?? float.MaxValue;
        }

        /// <summary>
        /// The bottom of the last paragraph. Assumes at least one paragraph.
        /// </summary>
        public double UBKA()
        {
            Ix4t lastLine = Data.Paragraphs[Data.GetParagraphCount() - 1];
            return lastLine.PCHR() + lastLine.GCHA().Height;
        }

        public bool EC5g()
        {
            return historyEnabled;
        }

        public void VC5r(bool value)
        {
            historyEnabled = value;
        }

        /// <summary>
        /// With history turned off, nothing can be undone or redone, even when the stacks hold
        /// entries.
        /// </summary>
        public bool wCQi()
        {
            if (!EC5g())
                return false;
            return undoStack.Count > 0;
        }

        public bool HCQe()
        {
            if (!EC5g())
                return false;
            return redoStack.Count > 0;
        }

        public void SB3f()
        {
            undoStack.Clear();
            redoStack.Clear();
        }

        public void Undo()
        {
            using (BeginBatch())
            {
                // An edit still being recorded is committed first, so the history is current.
                CommitEdit();
                if (undoStack.Count == 0)
                    return;
                Edit edit = undoStack[undoStack.Count - 1];
                Data.Paragraphs.Clear();
                Data.Paragraphs.AddRange(edit.ParagraphsBefore);
                edit.StartParagraph.DBZi(edit.StartBefore, default(UxuM));
                gx4U.Cx4X.RB3s(edit.StartParagraph, (float)Data.Width);
                Data.UpdateParagraphPositions(edit.SelectionBefore.Item1.Paragraph);
                NotifyTextChanged();
                Data.RefreshParagraphs();
                (anchor, anchorShift, caret, caretOffsetShift) = edit.SelectionBefore;
                // Each edit moves between the two stacks as a whole, so undo and redo mirror
                // each other.
                undoStack.RemoveAt(undoStack.Count - 1);
                redoStack.Add(edit);
                NotifyTextChanged();
                Redraw(true);
            }
        }

        public void Redo()
        {
            using (BeginBatch())
            {
                CommitEdit();
                if (redoStack.Count == 0)
                    return;
                Edit edit = redoStack[redoStack.Count - 1];
                Data.Paragraphs.Clear();
                Data.Paragraphs.AddRange(edit.ParagraphsAfter);
                edit.StartParagraph.DBZi(edit.StartAfter, default(UxuM));
                Data.UpdateParagraphPositions(edit.SelectionAfter.Item1.Paragraph);
                Data.RefreshParagraphs();
                (anchor, anchorShift, caret, caretOffsetShift) = edit.SelectionAfter;
                redoStack.RemoveAt(redoStack.Count - 1);
                undoStack.Add(edit);
                NotifyTextChanged();
                Redraw(true);
            }
        }

        public bool IsRecording() => pendingEdit != null;

        public void CommitEdit()
        {
            if (!IsRecording())
                return;
            pendingEdit.End();
            pendingEdit = null;
        }

        /// <summary>
        /// Deletes the selection as one undoable edit.
        /// </summary>
        public void DeleteSelection()
        {
            using (BeginBatch())
            {
                DeleteSelection(true);
            }
        }

        public bool JCQF()
        {
            return !bBKN();
        }

        public bool BCQc()
        {
            return !bBKN();
        }

        public bool vCQa()
        {
            return !bBKN();
        }

        public bool dCQY()
        {
            return !bBKN();
        }

        public void Cut()
        {
            Copy();
            using (BeginBatch())
            {
                DeleteSelection();
            }
        }

        public void Delete()
        {
            using (BeginBatch())
            {
                DeleteSelection();
            }
        }

        public void SelectAll()
        {
            SetSelection(SelectionMove.All, true, null, null, true, true);
        }

        public Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get
            {
                return capabilities;
            }
            set
            {
                capabilities = value;
            }
        }

        public bool IsMultiline()
        {
            return multiline;
        }

        public void vBGJ(bool value)
        {
            multiline = value;
            UpdateLayoutWidth();
        }

        public bool nBGq()
        {
            return acceptsReturn;
        }

        public void pBG4(bool value)
        {
            acceptsReturn = value;
        }

        public bool IsSingleParagraph()
        {
            return singleParagraph;
        }

        public void gBGx(bool value)
        {
            singleParagraph = value;
        }

        public bool IsMasked()
        {
            return masked;
        }

        /// <summary>
        /// Shows every character as a bullet, for password entry. Switching the mask turns off
        /// multi-line editing and Return.
        /// </summary>
        public void SetMasked(bool value)
        {
            masked = value;
            Data.SetFlag(value);
            vBGJ(false);
            pBG4(false);
            Redraw(true);
        }

        /// <summary>
        /// Whether the caret and selection colours ignore the current theme.
        /// </summary>
        public bool gBGw()
        {
            return ignoreTheme;
        }

        public void uBGt(bool value)
        {
            ignoreTheme = value;
        }

        /// <summary>
        /// Gives the keyboard focus to the host's window and the editor focus to this editor.
        /// </summary>
        public void SB1c()
        {
            rxLf.IPanelRenderer panel = Host;
            panel?.Root?.qBzg();
            if (!IsFocused())
            {
                TakeFocus();
            }
        }

        /// <summary>
        /// The edit being recorded between BeginEdit and CommitEdit: the paragraph list and the
        /// selection before and after, and the content of the paragraph the edit started in.
        /// </summary>
        private class Edit
        {
            private IDisposable scope;

            public List<Ix4t> ParagraphsBefore;
            public List<Ix4t> ParagraphsAfter;
            public Ix4t StartParagraph;
            public T2Q.M2A StartBefore;
            public T2Q.M2A StartAfter;
            public (mx4g, int, mx4g, int) SelectionBefore;
            public (mx4g, int, mx4g, int) SelectionAfter;

            /// <summary>
            /// The paragraph list and the selection are captured before any change, so undo can
            /// restore both. The returned scope captures them after the edit, stores this record
            /// in the undo stack and ends the recording.
            /// </summary>
            public IDisposable Open(ex4r editor, Ix4t startParagraph)
            {
                editor.CommitEdit();
                editor.pendingEdit = this;
                ParagraphsBefore = editor.Data.Paragraphs.ToList();
                SelectionBefore = (editor.anchor, editor.anchorShift, editor.caret, editor.caretOffsetShift);
                T2Q.M2A before = startParagraph.PBZx(null, false, null, false);
                return new Disposables.DisposableAction(() =>
                {
                    SelectionAfter = (editor.anchor, editor.anchorShift, editor.caret, editor.caretOffsetShift);
                    T2Q.M2A after = startParagraph.PBZx(null, false, null, false);
                    StartParagraph = startParagraph;
                    StartBefore = before;
                    StartAfter = after;
                    ParagraphsAfter = editor.Data.Paragraphs.ToList();
                    editor.Data.OnParagraphChanged(startParagraph);
                    editor.undoStack.Add(this);
                    editor.pendingEdit = null;
                    editor.FlushPending();
                });
            }

            public void End()
            {
                scope.Dispose();
                scope = null;
            }
        }

        private enum SelectionMove
        {
            None, Left, Right, Up, Down, LeftWord, RightWord, Home, End, First, Last, All, Range
        }

        private enum CharType
        {
            LetterOrNumber, Punctuation, Whitespace, Other
        }
    }
}
