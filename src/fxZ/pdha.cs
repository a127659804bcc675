/*
 * Manages editing of diagram objects for a client. wxB applies preview styles to objects and later
 * disposes them. Nxo subscribes to client, editor-update and geometry-edit events and forwards
 * them to an editing surface, Kju3, which is either a toolbar CxU or an Oxu.Yx6. Setting
 * DiagramObjects runs Update, which refreshes the surface directly or hands this object to
 * Client.Editor. CxU switches between a single-object editor and a multi-object editor depending
 * on the selection.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.ToolBoxes.Components;
using Quaratia.Platform;
using C5a;
using DrxM;
using Err8;
using ex8;
using FRF;
using kHp;
using Qw3;
using qreK;
using t5F;
using vrr2;

namespace fxZ
{
	public class wxB
	{
		/// <summary>
		/// Maps each object to the handle returned by its TrapPreviewStyle, so Nj18 can dispose
		/// every handle later.
		/// </summary>
		private readonly Dictionary<sR1, IDisposable> previewStyles;

		private readonly iej.eew client;

		private readonly bool isEnabled;

		[System.Runtime.CompilerServices.SpecialName]
		public bool hj1t()
		{
			return FHt.jHD.F2en(previewStyles);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int Qjur()
		{
			// Five per styled object: for example, 3 entries give 15.
			return previewStyles.Count * 5;
		}

		public wxB(bool isEnabled, iej.eew client)
		{
			previewStyles = new Dictionary<sR1, IDisposable>();
			this.client = client;
			this.isEnabled = isEnabled;
		}

		public void Ij1C(List<sR1> objects)
		{
			using IDisposable disposable = client.mRo(true);
			// Objects already in the map are skipped, so a repeated call never traps a second
			// style for the same object.
			foreach (sR1 item in CRj.LogicExtensions.ExceptObjects(objects, previewStyles.Keys))
			{
				previewStyles.Add(item, item.TrapPreviewStyle());
				item.vgrD();
			}
		}

		public void Nj18()
		{
			using IDisposable disposable = client.mRo(true);
			foreach (KeyValuePair<sR1, IDisposable> item in previewStyles)
			{
				// The rect is read while the style is still applied and passed to vgrD after the
				// handle is disposed.
				prxs objects = item.Key.InvalidRect(true);
				item.Value.Dispose();
				item.Key.vgrD(objects);
			}
			// Clearing only after the loop leaves the dictionary unchanged during enumeration,
			// which would otherwise throw.
			previewStyles.Clear();
		}
	}
}
namespace txJ
{
	public class Nxo : IDisposable, No7.co5
	{
		private readonly iej.eew client;

		private List<sR1> diagramObjects;

		public readonly cxa Kju3;

		public sWC.MWO bjuF;

		internal iej.eew Client => client;

		public List<sR1> DiagramObjects
		{
			get
			{
				return diagramObjects;
			}
			set
			{
				diagramObjects = value;
				Update();
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public kwG mjuc()
		{
			// This getter and the three accessors below cast Kju3 to Oxu.Yx6, so they throw
			// InvalidCastException on an instance built with useToolbar.
			return ((Oxu.Yx6)Kju3).OjuQ.mjd3();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void HjuI(kwG value)
		{
			((Oxu.Yx6)Kju3).OjuQ.kjdF(value);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public kwG Jjue()
		{
			return ((Oxu.Yx6)Kju3).OjuQ.mjd5();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void xju1(kwG value)
		{
			((Oxu.Yx6)Kju3).OjuQ.tjdy(value);
		}

		public Nxo(iej.eew client, bool useToolbar, kwG editor = null)
		{
			this.client = client;
			AttachEvents();
			if (useToolbar)
			{
				YxH.CxU cxU = new YxH.CxU(this);
				cxU.Width = 250.0;
				Kju3 = cxU;
			}
			else
			{
				Kju3 = new Oxu.Yx6(this, editor);
			}
		}

		private void AttachEvents()
		{
			Client.kF3O(OnClientNotification);
			Client.KF3R().UpdateEditors.Info.ncof(OnUpdateEditors);
			Client.Editor.XGzn(OnGeometryEdited);
		}

		private void DetachEvents()
		{
			Client.MF30(OnClientNotification);
			Client.KF3R().UpdateEditors.Info.qcoT(OnUpdateEditors);
			Client.Editor.TGzc(OnGeometryEdited);
		}

		private void OnUpdateEditors(object sender, EventArgs e)
		{
			if (FHt.jHD.L2ec(DiagramObjects))
			{
				Update();
			}
		}

		public void Update()
		{
			// When JFYe returns true, Client.Editor receives this object instead of the surface
			// being updated here.
			if (!Client.JFYe())
			{
				Kju3.Update();
			}
			else
			{
				Client.Editor.SGDx(this);
			}
		}

		public void Focus()
		{
			Kju3.TakeFocus();
		}

		private void OnClientNotification(object sender, d51 e)
		{
			Kju3.UFNx();
		}

		private void OnGeometryEdited(object sender, j5B<(prxs Rect, GeometryEditType Type)> e)
		{
			Kju3.yFN7(e.Value.Rect, e.Value.Type);
		}

		public void mFNV()
		{
			Update();
		}

		public void Dispose()
		{
			// Removes this object from Client.Editor, then detaches the three handlers added by
			// AttachEvents.
			Client.Editor.yGD9(this);
			DetachEvents();
		}
	}
}
namespace YxH
{
	public class CxU : kwG, cxa, IDisposable
	{
		private readonly txJ.Nxo owner;

		private readonly Cnn.cnx singleEditor;

		private readonly dnb.jnV multiEditor;

		private bool active;

		[System.Runtime.CompilerServices.SpecialName]
		private Jny.uxz CurrentEditor()
		{
			return YYUQ(0) as Jny.uxz;
		}

		private List<sR1> DiagramObjects => owner.DiagramObjects;

		public CxU(txJ.Nxo owner)
		{
			this.owner = owner;
			singleEditor = new Cnn.cnx(owner.Client, GeometryEditorMode.Toolbar, "");
			multiEditor = new dnb.jnV(owner.Client, GeometryEditorMode.Toolbar, "");
			lYUx(singleEditor);
		}

		public void yFN7(prxs rect, GeometryEditType type)
		{
			CurrentEditor().Hj4M(rect);
		}

		public void Update()
		{
			// If the editor is inactive, or the pqo check on the objects holds, the editor is
			// hidden and reset, and the single editor still receives the objects.
			if (!IsActive() || FHt.jHD.pqo(DiagramObjects))
			{
				VYLW(visible: false);
				CurrentEditor().rj4d();
				singleEditor.Objects = FHt.jHD.c2ed(DiagramObjects);
				return;
			}
			VYLW(visible: true);
			// For example, three objects whose first reports dgOK false select the multi editor; a
			// single object, or a first object with dgOK true, keeps the single editor.
			bool useMultiEditor = DiagramObjects.Count > 1 && !FHt.jHD.First(DiagramObjects).dgOK();
			if (useMultiEditor)
			{
				// The swap runs only when slot 0 holds the other editor type, so repeated updates
				// reuse the editor already installed.
				if (YYUQ(0) is Cnn.cnx)
				{
					oFSc();
					lYUx(multiEditor);
				}
				multiEditor.Objects = FHt.jHD.c2ed(DiagramObjects);
				return;
			}
			if (YYUQ(0) is dnb.jnV)
			{
				oFSc();
				lYUx(singleEditor);
			}
			singleEditor.Objects = FHt.jHD.c2ed(DiagramObjects);
		}

		[System.Runtime.CompilerServices.SpecialName]
		private bool IsActive()
		{
			return active;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void Pjuk(bool value)
		{
			active = value;
			// Goes through the owner, whose Update may call back into Update here.
			owner.Update();
		}

		public override void TakeFocus()
		{
			Jny.uxz uxz = YYUQ(0) as Jny.uxz;
			if (uxz != null)
			{
				uxz.ejdO().bjUL().TakeFocus();
			}
		}

		public override void Dispose()
		{
			// Disposing the toolbar also disposes its owner, which detaches the owner's event
			// handlers.
			owner.Dispose();
			base.Dispose();
		}

		void cxa.UFNx()
		{
			OYUP();
		}
	}
}
