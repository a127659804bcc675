using Quaratia.Constants;
using Quaratia.Diagram;
using Quaratia.UI;
using LSO;
using MS3;
using System;
using System.Collections.Generic;
namespace cSr
{
	/// <summary>
	/// Base for an editor interaction mode. It owns the hot zones it registers, at most one pending
	/// edit, and no-op defaults for clipboard, mouse, drag and key hooks that subclasses override.
	/// </summary>
	public abstract class DiagramMode
	{
		private readonly hSt.ZoneCollection _zones;
		private bool _canUndo;
		private bool _enabled = true;
		private IDiagramEditor _editor;
		/// <summary>
		/// Pending edit; null means nothing is pending. CommitEdit and FlushEdit apply it and reset
		/// it to null.
		/// </summary>
		internal global::MelsaVanLib.Edits.CommandEditBase edit;
		protected DiagramMode(IDiagramEditor editor, bool canUndo = true)
		{
			_zones = new hSt.ZoneCollection();
			CanUndo = canUndo;
			Editor = editor;
		}
		public IEnumerable<Zone> HotZones
		{
			get
			{
				return _zones;
			}
		}
		internal void AddHotZones(params Zone[] zones)
		{
			Array.ForEach(zones, new Action<Zone>(AddHotZone));
		}
		internal void AddHotZone(Zone zone)
		{
			_zones.Add(zone);
			// Every zone is routed to HandleMouseOperation on activation; RemoveHotZone detaches
			// the same handler so a removed zone stops driving this mode.
			zone.AddActivatedHandler(new EventHandler(HandleMouseOperation));
		}
		internal void RemoveHotZone(Zone zone)
		{
			_zones.Remove(zone);
			zone.RemoveActivatedHandler(new EventHandler(HandleMouseOperation));
		}
		public bool CanUndo
		{
			get
			{
				return _canUndo;
			}
			set
			{
				_canUndo = value;
			}
		}
		/// <summary>
		/// Whether the mode is active; it starts enabled (build B's twin is E0G.Q0q.NO3f). The
		/// editor's zone lists take hot zones only from enabled modes.
		/// </summary>
		public bool wyi3()
		{
			return _enabled;
		}
		/// <summary>
		/// Switches the mode on or off (build B's twin is E0G.Q0q.vO3T).
		/// </summary>
		public void Qyi1(bool value)
		{
			_enabled = value;
		}
		public virtual IDiagramEditor Editor
		{
			get
			{
				return _editor;
			}
			set
			{
				_editor = value;
			}
		}
		internal global::Geometry.Vector2D Origin
		{
			get
			{
				return Editor.GetOrigin();
			}
		}
		public virtual void Enter()
		{
		}
		/// <summary>
		/// Starts the mode's work once it is entered and attached to the editor (the readable
		/// SliceController calls it as Begin); the base has nothing to start, like Enter and Leave.
		/// </summary>
		public virtual void uCMR()
		{
		}
		public virtual void Leave()
		{
		}
		public uSF.InteractionState ActiveTool
		{
			get
			{
				return Editor.cMjt();
			}
		}
		public HSE.EditorTools DrawingMode
		{
			get
			{
				return Editor.xMjy();
			}
		}
		public virtual void Refresh()
		{
		}
		public virtual bool CapturesInput
		{
			get
			{
				return false;
			}
		}
		public virtual bool IsBusy
		{
			get
			{
				return false;
			}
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
		/// <summary>
		/// Input hooks return false by default, meaning the event was not handled by this mode.
		/// </summary>
		public virtual bool MouseDown(QvZ.Sv4 input, Ix7j.jx7C renderer)
		{
			return false;
		}
		public virtual bool MouseMove(QvZ.Sv4 input, Ix7j.jx7C renderer)
		{
			return false;
		}
		public virtual bool MouseUp(QvZ.Sv4 input, Ix7j.jx7C renderer)
		{
			return false;
		}
		/// <summary>The release that the editor routes here instead of MouseUp while its aMjY() holds (see BRISANEX.ESp.kCUC).</summary>
		public virtual bool aCSL(QvZ.Sv4 input, Ix7j.jx7C renderer)
		{
			return false;
		}
		public virtual bool DoubleClick(QvZ.Sv4 input, Ix7j.jx7C renderer)
		{
			return false;
		}
		public virtual void DragEnter(pvQ.DragDropEventArgs input)
		{
		}
		public virtual void DragOver(pvQ.DragDropEventArgs input)
		{
		}
		public virtual void DragDrop(pvQ.DragDropEventArgs input)
		{
		}
		public virtual void DragLeave()
		{
		}
		public virtual void MouseEnter()
		{
		}
		public virtual void MouseLeave()
		{
		}
		public virtual bool KeyDown(AxKeys key)
		{
			return false;
		}
		public virtual void ViewChanged(gxqi.Qxqy bounds)
		{
		}
		internal hdw.Xdn Client
		{
			get
			{
				return Editor.Client;
			}
		}
		internal bool IsShared
		{
			get
			{
				return Client.PCAU().Team.FvBh();
			}
		}
		internal pJE.tJh Diagram
		{
			get
			{
				return Editor.Diagram;
			}
		}
		internal global::Geometry.Vector2D StartPoint
		{
			get
			{
				return Editor.DMLM();
			}
		}
		internal hF7.SameContainerObjectList Selection
		{
			get
			{
				return Editor.Selection;
			}
		}
		internal bool HasPendingEdit
		{
			get
			{
				return edit != null;
			}
		}
		internal void ApplyEdit(global::MelsaVanLib.Edits.CommandEditBase edit, bool commit = true)
		{
			Editor.mMUh(edit, commit);
		}
		/// <summary>
		/// Applies the pending edit even when it is null, then clears it, unlike FlushEdit, which
		/// does nothing when no edit is pending.
		/// </summary>
		internal virtual void CommitEdit(bool commit)
		{
			ApplyEdit(edit, commit);
			edit = null;
		}
		/// <summary>
		/// The edit is applied, always committed, only when the returned object is disposed, so a
		/// using block can wrap the work it covers.
		/// </summary>
		internal IDisposable DeferEdit(global::MelsaVanLib.Edits.CommandEditBase edit)
		{
			return new Disposables.DisposableAction(new Lg5.Ogg(delegate
			{
				ApplyEdit(edit, true);
			}), null);
		}
		internal void FlushEdit()
		{
			if (edit != null)
			{
				ApplyEdit(edit, true);
				edit = null;
			}
		}
		/// <summary>
		/// Ignores activation with no editor, no diagram or a read-only client, so nothing is
		/// committed or drawn in those cases.
		/// </summary>
		private void HandleMouseOperation(object sender, EventArgs args)
		{
			if (Editor == null)
			{
				return;
			}
			if (Diagram == null)
			{
				return;
			}
			if (!Editor.Client.NCQo())
			{
				return;
			}
			// Drawing zones commit any open inline edit. The inline-text, guide, ruler-marker and
			// corner zones and the editor's drag-guide calls have no build C twin yet, so their
			// handling is left out here.
			if (sender is DrawingHotZone)
			{
				Editor.EndEdit(true);
			}
		}
	}
}
