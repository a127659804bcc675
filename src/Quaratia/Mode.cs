/*
 * Defines the shared base for editor modes and a set of type tests over mode objects. Each mode
 * keeps its own hot zones and subscribes to their ZoneEntered event, so hover over guides, rulers,
 * canvas and resize handles is routed to the editor. Almost every other member forwards to the
 * Editor given at construction, so those members need Editor to be non-null when they are read.
 * The command and mouse hooks do nothing and return false by default, which means "not handled"
 * until a subclass overrides them. ModeExtensions lets callers test any object (including null,
 * which yields false for the plain type tests) for a particular mode kind.
 */
#nullable disable
using System;
using System.Collections.Generic;
using Quaratia;
using Quaratia.Constants;

namespace Quaratia
{
    public abstract class Mode
    {
        /// <summary>
        /// Holds the zones registered through AddHotZone, and HotZones exposes it; every zone in it
        /// also carries this mode's ZoneEntered handler until it is removed.
        /// </summary>
        private Quaratia.Interactions.HotZones _hotZones;
        private Diagram.Editor _editor;

        /// <summary>
        /// Creates an empty hot-zone set before storing Editor, so a subclass can add zones as soon
        /// as the base constructor returns; overText defaults HotZoneOverText to true.
        /// </summary>
        protected Mode(Diagram.Editor Editor, bool overText = true)
        {
            _hotZones = new Interactions.HotZones();
            HotZoneOverText = overText;
            this.Editor = Editor;
        }

        public IEnumerable<Interactions.IHotZone> HotZones
        {
            get { return _hotZones; }
        }

        /// <summary>
        /// Registers each zone in turn through the single-zone overload, so each one is both stored
        /// and subscribed.
        /// </summary>
        internal void AddHotZone(params Interactions.IHotZone[] zones)
        {
            zones.ForEach(AddHotZone);
        }

        /// <summary>
        /// Adding the same zone twice attaches the handler twice, so ZoneEntered then runs
        /// HotZone_ZoneEntered once per attachment.
        /// </summary>
        internal void AddHotZone(Interactions.IHotZone a)
        {
            _hotZones.Add(a);
            a.ZoneEntered += HotZone_ZoneEntered;
        }

        /// <summary>
        /// Unsubscribes as well as removing, so a removed zone no longer drives guide highlighting
        /// for this mode.
        /// </summary>
        internal void RemoveHotZone(Interactions.IHotZone a)
        {
            _hotZones.Remove(a);
            a.ZoneEntered -= HotZone_ZoneEntered;
        }

        private bool _hzo;
        public bool HotZoneOverText
        {
            get { return _hzo; }
            set { _hzo = value; }
        }

        public virtual Diagram.Editor Editor
        {
            get { return _editor; }
            set
            {
                _editor = value;
            }
        }

        /// <summary>
        /// Fetched from Editor on every read rather than cached, so it reflects the editor's
        /// current state.
        /// </summary>
        internal Document.Editing DrawUpdateEdit
        {
            get { return Editor.GetDrawUpdateEdit(); }
        }

        public virtual void Enter()
        {
        }
        public virtual void Exit()
        {
        }

        public ViewOptions ViewOptions
        {
            get { return Editor.GetViewOptions(); }
        }

        public DrawMode DrawMode
        {
            get { return Editor.GetDrawMode(); }
        }

        #region Commands

        public virtual void End()
        {
        }

        public virtual bool CanSelectAll
        {
            get { return false; }
        }
        public virtual bool CanDeselectAll
        {
            get { return false; }
        }

        public virtual bool Cut()
        {
            return false;
        }
        public virtual bool Copy()
        {
            return false;
        }
        public virtual bool Paste()
        {
            return false;
        }
        public virtual bool Delete()
        {
            return false;
        }

        public virtual bool DocumentMouseDown(Interactions.MouseInput input, Document.Editing edit)
        {
            return false;
        }
        public virtual bool DocumentMouseMove(Interactions.MouseInput input, Document.Editing edit)
        {
            return false;
        }
        public virtual bool DocumentMouseUp(Interactions.MouseInput input, Document.Editing edit)
        {
            return false;
        }
        public virtual bool DocumentClicked(Interactions.MouseInput input, Document.Editing edit)
        {
            return false;
        }

        public virtual void SelectionChanged(SelectionChange change)
        {
        }
        public virtual void SelectionPropertyChanged(SelectionChange change)
        {
        }
        public virtual void SelectionOutlineChanged(SelectionChange change)
        {
        }

        public virtual void SelectionStart()
        {
        }
        public virtual void SelectionEnd()
        {
        }
        public virtual void SelectionUpdate()
        {
        }

        /// <summary>
        /// Return true if you processed the event.
        /// </summary>
        /// <returns></returns>
        public virtual bool CommandKeyPress(AxKeys action)
        {
            return false;
        }

        public virtual void ToggleGuides(Geometry.Point position)
        {
        }

        #endregion

        internal Document.IClient Client
        {
            get { return Editor.Client; }
        }
        internal bool Client_LoggedIn
        {
            get { return Client.LoggedIn; }
        }

        internal SceneTree.Diagram Diagram
        {
            get
            {
                return Editor.Diagram;
            }
        }

        internal Document.EditSession GetEdit
        {
            get { return Editor.GetEdit(); }
        }

        internal Document.EditSession GetEditLoudly
        {
            get { return Editor.GetEditLoudly(); }
        }
        internal Document.EditSession RightClickEdit
        {
            get
            {
                return Editor.GetRightClickEdit();
            }
        }
        internal Selection Selection
        {
            get { return Editor.Selection; }
        }

        /// <summary>
        /// A non-null value marks that a tween edit is in progress, which InTweenEdit reports.
        /// </summary>
        internal ITweenEditing TweenEdit;
        internal bool InTweenEdit
        {
            get { return TweenEdit != null; }
        }

        internal void BeginTweenEdit(ITweenEditing a, bool b = true)
        {
            Editor.BeginTweenEdit(a, b);
        }

        /// <summary>
        /// Passes the current TweenEdit back to Editor.BeginTweenEdit with the caller's flag and
        /// then clears the field; when no tween edit is active, null is passed.
        /// </summary>
        internal virtual void CancelTweenEdit(bool b)
        {
            BeginTweenEdit(TweenEdit, b);
            TweenEdit = null;
        }

        /// <summary>
        /// Returns a disposable wrapping a procedure that calls BeginTweenEdit(a, true); when that
        /// procedure runs is decided by DisposableAction.
        /// </summary>
        internal System.IDisposable UsingModifiableTweenEdit(ITweenEditing a)
        {
            return new Utils.DisposableAction(new Utils.Procedure(() => BeginTweenEdit(a, true)), null);
        }

        /// <summary>
        /// Same hand-back as CancelTweenEdit with the flag fixed to true, but it does nothing when
        /// no tween edit is active.
        /// </summary>
        internal void QuitTweenEdit()
        {
            if (TweenEdit != null)
            {
                BeginTweenEdit(TweenEdit, true);
                TweenEdit = null;
            }
        }

        private void HotZone_ZoneEntered(object sender, EventArgs e)
        {
            // Ignores zone entries until both an editor and a diagram exist, and ignores them
            // entirely when the client is read-only.
            if (Editor == null || Diagram == null)
            {
                return;
            }
            if (Editor.Client.IsReadOnly())
            {
                return;
            }
            Interactions.IHotZone iHotZone = (Interactions.IHotZone)sender;
            // Resize, corner and edge handles clear the editor's hover state; these zones then
            // also fall to the final else and clear guide highlights.
            if (iHotZone is Interactions.ResizeHotZone || iHotZone is Interactions.CornerHotZone || iHotZone is Interactions.EdgeHotZone)
                Editor.ClearHover();
            if (iHotZone is Interactions.GuideHotZone || iHotZone is Interactions.RulerHotZone || iHotZone is Interactions.CanvasHotZone)
            {
                // Guide work happens inside an edit obtained from BeginGuideEdit(true), which the
                // finally block disposes even if highlighting throws.
                Document.Editing currentDiagram = Editor.BeginGuideEdit(true);
                try
                {
                    // The editor's guide offset is added to the points that get highlighted;
                    // multiplying by 1.0 leaves the value unchanged.
                    double offset = 1.0 * Editor.GetGuideOffset();
                    Quaratia.Geometry.Point p = iHotZone.GetLocation();
                    // The canvas clears any guide highlight, because the pointer is no longer over
                    // a guide.
                    if (iHotZone is Interactions.CanvasHotZone)
                    {
                        Editor.SetGuideHighlight(null);
                    }
                    else if (iHotZone is Interactions.GuideHotZone && Editor.RenderGuidesInBack)
                    {
                        // The zone's location is highlighted only when it is not empty, but the
                        // anchor is always highlighted, so one entry can set two highlights.
                        if (!p.IsEmpty())
                            Editor.HighlightGuide(p + offset);
                        Editor.HighlightGuide(iHotZone.GetAnchor() + offset);
                    }
                    else if (iHotZone is Interactions.RulerHotZone)
                    {
                        // Rulers show a marker at the anchor and drop any guide highlight.
                        Editor.ShowRulerMarker(iHotZone.GetAnchor(), null);
                        Editor.SetGuideHighlight(null);
                    }
                    else
                    {
                        // A guide zone reaches this branch when RenderGuidesInBack is false, so no
                        // guide stays highlighted.
                        Editor.SetGuideHighlight(null);
                    }
                }
                finally
                {
                    if (currentDiagram != null)
                        currentDiagram.Dispose();
                }
            }
            else
            {
                // Any zone that is not a guide, ruler or canvas zone clears all guide highlights.
                Editor.ClearGuideHighlights();
            }
        }
    }

    /// <summary>
    /// Each method is an extension on object, so it can be called on any value; the is-based tests
    /// return false for null.
    /// </summary>
    public static class ModeExtensions
    {
        public static bool Select(this object mode)
        {
            return mode is SelectMode;
        }
        public static bool TextEdit(this object a)
        {
            return a is TextEditMode;
        }

        public static bool Connector(this object mode)
        {
            return mode is ConnectorMode;
        }
        public static bool EditVector(this object a)
        {
            return a is EditVectorMode;
        }

        /// <summary>
        /// True only for an EditVectorMode that is not new, so a mode that is drawing a fresh
        /// vector counts as EditVector but not as EditExistingVector.
        /// </summary>
        public static bool EditExistingVector(this object a)
        {
            EditVectorMode vectorMode = a as EditVectorMode;
            if (vectorMode == null)
            {
                return false;
            }
            return !vectorMode.IsNew();
        }

        /// <summary>
        /// Non-shape modes give false; for a ShapeDrawMode the answer comes from IsRectangle, and
        /// Oval works the same way with IsOval.
        /// </summary>
        public static bool Rectangle(this object mode)
        {
            ShapeDrawMode drawMode = mode as ShapeDrawMode;
            if (drawMode == null)
            {
                return false;
            }
            return drawMode.IsRectangle();
        }

        public static bool Oval(this object mode)
        {
            ShapeDrawMode drawMode = mode as ShapeDrawMode;
            if (drawMode == null)
            {
                return false;
            }
            return drawMode.IsOval();
        }

        public static bool Paragraph(this object mode)
        {
            return mode is ParagraphMode;
        }

        public static bool Line(this object mode)
        {
            return mode is LineMode;
        }

        /// <summary>
        /// Null gives false, but any other value is cast to DrawMode, so a non-null object of
        /// another type throws InvalidCastException.
        /// </summary>
        public static bool Shape(this object mode)
        {
            if (mode == null)
            {
                return false;
            }
            return ((DrawMode)mode).IsShape();
        }

        public static bool Hotspot(this object a)
        {
            return a is HotspotMode;
        }

        public static bool EditConnectorPoints(this object mode)
        {
            return mode is EditConnectorPointsMode;
        }

        /// <summary>
        /// True for ConnectorMode or EditConnectorPointsMode.
        /// </summary>
        public static bool AnyConnector(this object a)
        {
            if (Connector(a))
            {
                return true;
            }
            return EditConnectorPoints(a);
        }

        public static bool EditCurve(this object a)
        {
            return a is EditCurveMode;
        }

        /// <summary>
        /// True for a mode that edits points: vector, curve or connector-point editing.
        /// </summary>
        public static bool EditsPoints(this object a)
        {
            if (EditVector(a) || EditCurve(a))
            {
                return true;
            }
            return EditConnectorPoints(a);
        }

        public static bool Repeater(this object mode)
        {
            return mode is RepeaterMode;
        }

        /// <summary>
        /// b must be a string or null, because the cast throws for other types; the ids are
        /// compared with string equality, so a null b matches only a null widget id.
        /// </summary>
        public static bool InsertWidget(this object a, object b)
        {
            InsertWidgetMode widgetMode = a as InsertWidgetMode;
            if (widgetMode == null)
            {
                return false;
            }
            return widgetMode.GetWidgetId() == (string)b;
        }
    }
}
