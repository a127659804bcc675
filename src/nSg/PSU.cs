using System;
using Quaratia.Platform;
using PM6;
using YJv;
using vxqL = global::Geometry.Vector2D;

namespace nSg
{
	/// <summary>
	/// Connector tool (the editor's second tool; build B's twin is o0H.D0U, the readable twin
	/// Quaratia.Tools.ConnectorTool): mouse down fixes the start and mouse up adds a connector
	/// when the drag was long enough and does not join a connection point to itself. The hot
	/// zones of the connection points (lMo.IMY) tell it the start, end and hovered point.
	/// </summary>
	public partial class PSU : uSF.InteractionState
	{
		private readonly mM4.TML tracker;
		private bool isDragging;
		private vxqL startPoint;
		private oJ2 startObject;
		private Guid startPointName;
		private oJ2 endObject;
		private Guid endPointName;
		private oJ2 hoveredObject;
		private Guid hoveredPointName;

		internal PSU(RMZ editor) : base(editor)
		{
			tracker = new mM4.TML(editor, this);
		}

		public void cyaH(oJ2 value) { startObject = value; }

		public void Kya2(Guid value) { startPointName = value; }

		public void Fyae(oJ2 value) { endObject = value; }

		public void ByaS(Guid value) { endPointName = value; }

		public void lyaY(oJ2 value) { hoveredObject = value; }

		public void Wyap(Guid value) { hoveredPointName = value; }

		/// <summary>
		/// Starts a drag from a given point and clears any end chosen earlier, keeping the start
		/// object and connection point as they are.
		/// </summary>
		public void wyaQ(vxqL point)
		{
			startPoint = point;
			isDragging = true;
			endPointName = Guid.Empty;
			endObject = null;
		}

		/// <summary>
		/// The tracker is attached to the editor before its hot zones are shown; xCUR undoes these
		/// steps in reverse order.
		/// </summary>
		public override void uCMR(RMZ editor)
		{
			tracker.Editor = editor;
			tracker.Enter();
			editor.JMnL(tracker);
			tracker.HMco();
		}

		public override void xCUR(RMZ editor, uSF.InteractionState next)
		{
			tracker.hMcD();
			tracker.Leave();
			tracker.Editor = null;
			editor.oMnz(tracker);
		}

		public override bool kCSZ(RMZ editor)
		{
			// With nothing selected, Escape leaves the tool instead of going to the base tool.
			if (editor.Selection.Count == 0)
			{
				iygm();
				return true;
			}
			return base.kCSZ(editor);
		}

		public override bool gCSu(AxMouseButtons button, bool secondary = false, bool extend = false, bool forwarded = false)
		{
			// The buttons follow the select tool, with the last flag always false.
			return GetStates().FirstTool.gCSu(button, secondary, extend, false);
		}

		public override bool pCUv()
		{
			return true;
		}

		private static vxqL ToModel(RMZ editor, QvZ.Sv4 args, Ix7j.jx7C graphics)
		{
			vxqL point = exQj.dxQC.ymrJ(args.Location, graphics);
			// With snapping on, press and release snap alike.
			if (editor.gMUz())
			{
				point = point + editor.bMYw(point, graphics);
			}
			return point;
		}

		public override bool ECUp(RMZ editor, QvZ.Sv4 args, Ix7j.jx7C graphics)
		{
			if (!editor.IsEditable())
			{
				return false;
			}
			if (args.HvP5() != AxMouseButtons.Left)
			{
				return false;
			}
			// Each press starts clean, dropping any start, end and hover left over from an earlier
			// drag.
			ResetState();
			startPoint = ToModel(editor, args, graphics);
			isDragging = true;
			return true;
		}

		private void ResetState()
		{
			startPointName = Guid.Empty;
			startObject = null;
			endPointName = Guid.Empty;
			endObject = null;
			hoveredPointName = Guid.Empty;
			hoveredObject = null;
			isDragging = false;
		}
	}
}
