/*
 * An editor mode that passes viewport keyboard and mouse input to an inner editable overlay and
 * republishes interaction-state changes as Applied, Previewed and Committed events. Start stores
 * the elements and state and activates the mode through Session. Enter then selects those
 * elements, reports the last one's sizing rectangle, and adds and starts the overlay. Leave runs
 * Exit, which removes the overlay and clears the selection. Apply, Preview and Commit all go
 * through RaiseState, which stores the state and notifies only the matching event list.
 */
#region

using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Common;
using Drawing;
using Helper;
using Utility;
using ViewInterface;
using RectD = global::Geometry.Rect;
using S2p;

#endregion

namespace Editable;

public class TEditableViewportEditorApi : EditorMode
{
	private readonly EvlaRel.EditableApi _editableViewportEditorApi;

	private List<Element> _elements;

	private bool _raisingState;

	private InteractionState _state;

	private readonly EventList _applied;

	private readonly EventList _previewed;

	private readonly EventList _committed;

	internal bool PendingCommit;

	private readonly EventList _activeIndexChanged;

	private readonly EventList _sizingRectChanged;

	private readonly EventList _keyPressed;

	public List<Element> Elements
	{
		get => _elements;
		set => _elements = value;
	}

	/// <summary>
	/// The last entry of Elements. Enter reads its SizingRect, so Elements should be non-empty by
	/// the time the mode is entered.
	/// </summary>
	public Element CurrentElement => UtilList.Last((IList<Element>)Elements);

	public override bool HandlesKeyboard => true;

	public override bool HandlesMouse => true;

	public override bool ShowsAdornments => true;

	public override bool LocksSelection => true;

	public TEditableViewportEditorApi(ViewportSegment viewportSegment) : base(viewportSegment)
	{
		_applied = new EventList();
		_previewed = new EventList();
		_committed = new EventList();
		_activeIndexChanged = new EventList();
		_sizingRectChanged = new EventList();
		_keyPressed = new EventList();
		_editableViewportEditorApi = new EvlaRel.EditableApi(this, viewportSegment);
	}

	public InteractionState State
	{
		get => _state;
		set => _state = value;
	}

	public void Apply(InteractionState state)
	{
		RaiseState(state, _applied);
	}

	public void Preview(InteractionState state)
	{
		RaiseState(state, _previewed);
	}

	public void Commit(InteractionState state)
	{
		RaiseState(state, _committed);
	}

	/// <summary>
	/// Shared path for Apply, Preview and Commit. If a handler calls any of them while an event is
	/// being raised, the nested call returns at once and its state is dropped rather than stored.
	/// </summary>
	private void RaiseState(InteractionState state, EventList handlers)
	{
		if (_raisingState)
		{
			return;
		}

		// The scope drives _raisingState through SetRaisingState for the duration of the block,
		// which is what makes the reentry check above work.
		using (FlagScope.Enter(new ugr.Callback<bool>(SetRaisingState), false))
		{
			// The state is stored even when no document is open. Invalidation and event raising
			// happen only while a document is open.
			_state = state;
			if (DocumentUtil.IsOpen(Session.CurrentDocument()))
			{
				_editableViewportEditorApi?.Invalidate();
				handlers.Raise(this, new ValueEventArgs<InteractionState>(_state));
			}
		}
	}

	public void SetActiveIndex(int index)
	{
		_editableViewportEditorApi.SetActiveIndex(index);
	}

	public event EventHandler<ValueEventArgs<InteractionState>> Applied
	{
		add => _applied.Add(value, true);
		remove => _applied.Remove(value);
	}

	public event EventHandler<ValueEventArgs<InteractionState>> Previewed
	{
		add => _previewed.Add(value, true);
		remove => _previewed.Remove(value);
	}

	public event EventHandler<ValueEventArgs<InteractionState>> Committed
	{
		add => _committed.Add(value, true);
		remove => _committed.Remove(value);
	}

	public event EventHandler<ValueEventArgs<int>> ActiveIndexChanged
	{
		add => _activeIndexChanged.Add(value, true);
		remove => _activeIndexChanged.Remove(value);
	}

	internal void OnActiveIndexChanged(int index)
	{
		_activeIndexChanged.Raise(this, new ValueEventArgs<int>(index));
	}

	public event EventHandler<ValueEventArgs<RectD>> SizingRectChanged
	{
		add => _sizingRectChanged.Add(value, true);
		remove => _sizingRectChanged.Remove(value);
	}

	/// <summary>
	/// Must run before Enter, because Enter selects and invalidates Elements. The state is
	/// initialized here before the mode is activated.
	/// </summary>
	public void Start(List<Element> elements, InteractionState state)
	{
		Elements = elements;
		_state = state;
		_state.Initialize();
		Session.Activate(this, true, false);
		_editableViewportEditorApi?.Invalidate();
	}

	public override void Enter(ViewportSegment editor)
	{
		editor.SetModeActive(true);
		editor.SetAdornmentsVisible(false);
		editor.SelectElements(Elements, false, false);
		// Raised before the overlay is attached, so listeners see the rectangle before any overlay
		// interaction starts.
		_sizingRectChanged.Raise(this, new ValueEventArgs<RectD>(CurrentElement.SizingRect));
		editor.InvalidateElements(Elements);
		_editableViewportEditorApi.Editor = editor;
		editor.AddOverlay(_editableViewportEditorApi);
		_editableViewportEditorApi.Start();
	}

	public event EventHandler<KeyInputEventArgs> KeyPressed
	{
		add => _keyPressed.Add(value, true);
		remove => _keyPressed.Remove(value);
	}

	internal void OnKeyPressed(object sender, KeyInputEventArgs args)
	{
		_keyPressed.Raise(sender, args);
	}

	/// <summary>
	/// Back and Delete delete the selection and always report handled. KeyPressed is still raised
	/// for every key, so listeners see those keys too. Any other key counts as handled only if a
	/// listener sets args.Handled.
	/// </summary>
	public override bool KeyDown(ViewportSegment editor, AxKeys key)
	{
		var handled = false;
		if (key == AxKeys.Back || key == AxKeys.Delete)
		{
			_editableViewportEditorApi.DeleteSelection();
			handled = true;
		}

		var args = new KeyInputEventArgs(key, default(char?));
		OnKeyPressed(this, args);
		if (handled)
		{
			return true;
		}

		return args.Handled;
	}

	/// <summary>
	/// Each mouse handler forwards to the overlay and returns true, so this mode consumes all mouse
	/// input while active.
	/// </summary>
	public override bool MouseDown(ViewportSegment editor, ViewPoint point, MouseInput input)
	{
		_editableViewportEditorApi.MouseDown(point, input);
		return true;
	}

	public override bool MouseMove(ViewportSegment editor, ViewPoint point, MouseInput input)
	{
		_editableViewportEditorApi.MouseMove(point, input);
		return true;
	}

	public override bool MouseUp(ViewportSegment editor, ViewPoint point, MouseInput input)
	{
		_editableViewportEditorApi.MouseUp(point, input);
		return true;
	}

	/// <summary>
	/// The overlay is removed and adornments restored before the null check, so these steps happen
	/// even when no elements were set.
	/// </summary>
	public void Exit(ViewportSegment editor)
	{
		editor.RemoveOverlay(_editableViewportEditorApi);
		editor.SetAdornmentsVisible(true);
		_editableViewportEditorApi.Exit();
		if (Elements == null)
		{
			return;
		}

		editor.InvalidateElements(Elements);
		editor.ClearSelection();
	}

	/// <summary>
	/// Clears the mode-active flag that Enter set, then tears down through Exit.
	/// </summary>
	public override void Leave(ViewportSegment editor, EditorMode nextMode)
	{
		editor.SetModeActive(false);
		Exit(editor);
	}

	private void SetRaisingState(bool value)
	{
		_raisingState = value;
	}
}
