/*
 * Runs a drawer tool that puts the editor into ProtoAx mode over a list of target shapes and hands
 * mouse, key and delete input to a ProtoAxInteractionMap overlay. Start stores the targets and
 * selection, then activates the tool. AfterToolOn needs a non-empty Targets list, because it reads
 * Target. BeforeToolOff undoes the mode and calls Exit to take the overlay down. Viewport
 * selection changes come in through three Send methods that share HandleSelectionUpdate, and each
 * one fires its own event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using MelsaVan.Editing;
using MelsaVan.Events;
using MelsaVan.Model;
using S2p;
using AxKeyEventArgs = global::Cvq.gv7;

namespace MelsaVan.Drawers
{
    public class ProtoAxDrawer : Drawer
    {
        private readonly ProtoAxInteractionMap Map;
        private List<Shape> _targets;
        /// <summary>
        /// Guard set through SetSuspendUpdates inside HandleSelectionUpdate's TemporaryFlag scope.
        /// While it is true, incoming selection updates are dropped, so a handler that sends a
        /// selection back does not recurse.
        /// </summary>
        private bool _suspendUpdates;
        private ViewportSelection _selection;
        readonly EventSource _selectionChanged;
        readonly EventSource _selecting;
        readonly EventSource _selected;
        internal bool Cut;
        readonly EventSource _zOrderChanged;
        readonly EventSource _sizingRectChanged;
        readonly EventSource _focusShapeChanged;

        public List<Shape> Targets
        {
            get { return _targets; }
            set { _targets = value; }
        }

        /// <summary>
        /// The last shape in Targets. Last throws if Targets is empty and also fails if Targets is
        /// null, so Start must have supplied at least one shape before this is read.
        /// </summary>
        public Shape Target
        {
            get { return Targets.Last(); }
        }

        public override bool ShiftMakesStraight
        {
            get { return true; }
        }

        public override bool CanTakeInspectFocus
        {
            get { return true; }
        }

        public override bool CanTakeMenuFocus
        {
            get { return true; }
        }

        public override bool Important
        {
            get { return true; }
        }

        public ProtoAxDrawer(Editor editor) : base(editor)
        {
            InteractiveMapLoader.EnsureInteractiveMap();
            _selectionChanged = new EventSource();
            _selecting = new EventSource();
            _selected = new EventSource();
            _zOrderChanged = new EventSource();
            _sizingRectChanged = new EventSource();
            _focusShapeChanged = new EventSource();
            Map = new ProtoAxInteractionMap(this, editor);
        }

        public ViewportSelection Selection
        {
            get { return _selection; }
            set { _selection = value; }
        }

        public void SendViewportSelection(ViewportSelection a)
        {
            HandleSelectionUpdate(a, _selectionChanged);
        }

        public void SendViewportSelecting(ViewportSelection a)
        {
            HandleSelectionUpdate(a, _selecting);
        }

        public void SendViewportSelected(ViewportSelection a)
        {
            HandleSelectionUpdate(a, _selected);
        }

        /// <summary>
        /// Despite its name, the first parameter is the new selection. It is stored even when the
        /// current tool is not ProtoAx, but the map refresh and the event only happen while a
        /// ProtoAx tool is current.
        /// </summary>
        private void HandleSelectionUpdate(ViewportSelection editor, EventSource updater)
        {
            if (_suspendUpdates)
                return;
            // Keeps the suspend flag in effect for the whole update, so nested Send calls made by
            // event handlers return early at the check above.
            using (TemporaryFlag.Raise(new Setter<bool>(SetSuspendUpdates), false))
            {
                _selection = editor;
                if (DrawerState.IsProtoAx(Tools.CurrentTool()))
                {
                    Map?.Refresh();
                    updater.Fire(this, new ValueEventArgs<ViewportSelection>(_selection));
                }
            }
        }

        public void RefreshAxProperties(int index)
        {
            Map.RefreshAxProperties(index);
        }

        public event EventHandler<ValueEventArgs<ViewportSelection>> SelectionUpdated
        {
            add { _selectionChanged.Add(value, true); }
            remove { _selectionChanged.Remove(value); }
        }

        public event EventHandler<ValueEventArgs<ViewportSelection>> Selecting
        {
            add { _selecting.Add(value, true); }
            remove { _selecting.Remove(value); }
        }

        public event EventHandler<ValueEventArgs<ViewportSelection>> Selected
        {
            add { _selected.Add(value, true); }
            remove { _selected.Remove(value); }
        }

        public event EventHandler<ValueEventArgs<int>> ZOrderChanged
        {
            add { _zOrderChanged.Add(value, true); }
            remove { _zOrderChanged.Remove(value); }
        }

        internal void OnZOrderChanged(int value)
        {
            _zOrderChanged.Fire(this, new ValueEventArgs<int>(value));
        }

        public event EventHandler<ValueEventArgs<AxRectangle>> SizingRectChanged
        {
            add { _sizingRectChanged.Add(value, true); }
            remove { _sizingRectChanged.Remove(value); }
        }

        /// <summary>
        /// The selection is used without a null check, so it must be non-null. Targets should hold
        /// at least one shape, since switching the tool on reads Target.
        /// </summary>
        public void Start(List<Shape> targets, ViewportSelection selection)
        {
            Targets = targets;
            _selection = selection;
            _selection.EnsureLoaded();
            Tools.Activate(this, true, false);
            Map?.Refresh();
        }

        public override void AfterToolOn(Editor editor)
        {
            editor.SetProtoAxMode(true);
            editor.SetShapeEditingEnabled(false);
            // The targets are selected first, then the sizing rectangle of the last target is
            // announced. After that the shapes are redrawn.
            editor.Select(Targets, false, false);
            _sizingRectChanged.Fire(this, new ValueEventArgs<AxRectangle>(Target.SizingRect));
            editor.InvalidateShapes(Targets);
            // The map gets the editor before it is added as an overlay and entered, so Enter can
            // use it.
            Map.Editor = editor;
            editor.AddOverlay(Map);
            Map.Enter();
        }

        public event EventHandler<AxKeyEventArgs> FocusShapeChanged
        {
            add { _focusShapeChanged.Add(value, true); }
            remove { _focusShapeChanged.Remove(value); }
        }

        internal void OnFocusChange(object sender, AxKeyEventArgs args)
        {
            _focusShapeChanged.Fire(sender, args);
        }

        /// <summary>
        /// Back and Delete go to the map and are always reported as handled. Every key, including
        /// those two, is also raised to FocusShapeChanged subscribers with a null second argument.
        /// For any other key, the result is whatever IsHandled reports after the subscribers have
        /// run.
        /// </summary>
        public override bool AcceptKey(Editor editor, AxKeys data)
        {
            bool handled = false;
            if (data == AxKeys.Back || data == AxKeys.Delete)
            {
                Map.DeleteButtonPressed();
                handled = true;
            }
            AxKeyEventArgs args = new AxKeyEventArgs(data, null);
            OnFocusChange(this, args);
            if (!handled)
                return args.IsHandled();
            return true;
        }

        /// <summary>
        /// This and the other mouse overrides forward to the map and always return true, whatever
        /// the map did.
        /// </summary>
        public override bool MouseEnter(Editor drawer, CanvasPoint location, MouseData data)
        {
            Map.MouseEnter(location, data);
            return true;
        }

        public override bool MouseMoved(Editor editor, CanvasPoint location, MouseData data)
        {
            Map.MouseMoved(location, data);
            return true;
        }

        public override bool MouseDown(Editor editor, CanvasPoint location, MouseData data)
        {
            Map.MouseDown(location, data);
            return true;
        }

        /// <summary>
        /// The overlay is removed, shape editing is turned back on and the map is exited even when
        /// Targets is null. Only redrawing the shapes and refreshing the canvas depend on having
        /// targets. ProtoAx mode itself is turned off by BeforeToolOff, not here.
        /// </summary>
        public void Exit(Editor editor)
        {
            editor.RemoveOverlay(Map);
            editor.SetShapeEditingEnabled(true);
            Map.Exit();
            if (Targets == null)
                return;
            editor.InvalidateShapes(Targets);
            editor.RefreshCanvas();
        }

        public override void BeforeToolOff(Editor editor, Drawer nextdrawer)
        {
            editor.SetProtoAxMode(false);
            Exit(editor);
        }

        /// <summary>
        /// Passed as a Setter delegate so TemporaryFlag can change the suspend flag.
        /// </summary>
        private void SetSuspendUpdates(bool value)
        {
            _suspendUpdates = value;
        }
    }
}
