/*
 * Drives a view, jrbO, from client events: an srbL editor panel when built for a chart, otherwise
 * an hrbG. The constructor subscribes three client handlers and Dispose removes them again.
 * Assigning DiagramObjects, or an editor update, leads to Update, which either hands the refresh
 * to the client editor or refreshes jrbO directly; srbL then shows a single-object or multi-object
 * geometry editor.
 */
using System;
using System.Collections.Generic;
using dLvA;
using eI6b;
using eVaz;
using grj8;
using I14L;
using iVn9;
using Jroa;
using Krj5;
using kroW;
using lLQ0;
using oOIL;
using OrbE;
using OrmC;
using pA5n = global::Geometry.Rect;
using qsM;
using V15o;
using wrbF;
using XOFN;

#pragma warning disable


namespace grj8
{
	public class Prj4 : IDisposable,sVns
	{
		public readonly zrjP jrbO;
		public zOIq vrbA;
		private readonly MsA client;
		private List<FI6j> diagramObjects;

		/// <summary>
		/// Drbr, irbg, Jrbc and CrbV cast jrbO to hrbG, so they only work on an instance built with
		/// isChart false; on the chart path the cast throws InvalidCastException.
		/// </summary>
		public YOFg Drbr() {
			return ((hrbG) jrbO).wrbd.grh4();
		}

		public void irbg(YOFg value) {
			((hrbG) jrbO).wrbd.grh8(value);
		}

		public YOFg Jrbc() {
			return ((hrbG) jrbO).wrbd.Srh2();
		}

		public void CrbV(YOFg value) {
			((hrbG) jrbO).wrbd.Irhp(value);
		}

		internal MsA Client => client;

		public Prj4(MsA client, bool isChart, YOFg additionalControlOnTheRight_optional = null) {
			DLvO.MTTr();
			this.client = client;
			Subscribe();
			if (isChart)
			{
				srbL srbL = new srbL(this);
				srbL.Width = 250d;
				jrbO = srbL;
				return;
			}
			jrbO = new hrbG(this, additionalControlOnTheRight_optional);
		}

		private void Subscribe() {
			Client.fLns(new EventHandler<g14q>(OnClientChanged));
			Client.qLnu().UpdateEditors.Info.OnFire += new EventHandler(OnEditorsUpdated);
			Client.Editor.Qcig(new EventHandler<N15m<ValueTuple<pA5n, Quaratia.Platform.GeometryEditType>>>(OnGeometryEdited));
		}

		private void Unsubscribe() {
			Client.mLn9(new EventHandler<g14q>(OnClientChanged));
			// The new delegate here still removes the one added in Subscribe, because delegates
			// compare equal by target and method.
			Client.qLnu().UpdateEditors.Info.OnFire -= new EventHandler(OnEditorsUpdated);
			Client.Editor.LciN(new EventHandler<N15m<ValueTuple<pA5n, Quaratia.Platform.GeometryEditType>>>(OnGeometryEdited));
		}

		public List<FI6j> DiagramObjects {
			set {
				diagramObjects = value;
				Update();
			}
			get {
				return diagramObjects;
			}
		}

		private void OnEditorsUpdated(object sender, EventArgs e) {
			if (mVap.jV7v<FI6j>(DiagramObjects)) {
				Update();
			}
		}

		public void Update() {
			// While ValidateEditProvider is true, the refresh goes to the editor through
			// BcAU(this) instead of updating jrbO directly.
			if (Client.ValidateEditProvider)
			{
				Client.Editor.BcAU(this);
				return;
			}
			jrbO.Update();
		}

		public void Focus() {
			jrbO.rLSC();
		}

		private void OnClientChanged(object sender, g14q e) {
			jrbO.oLSR();
		}

		private void OnGeometryEdited(object sender, N15m<ValueTuple<pA5n, Quaratia.Platform.GeometryEditType>> args) {
			jrbO.jLSD(args.Value.Item1, args.Value.Item2);
		}

		public void QLS6() {
			Update();
		}

		public void Dispose() {
			// Releases this instance from the editor through ucAO before detaching the handlers.
			Client.Editor.ucAO(this);
			Unsubscribe();
		}
	}

}

namespace wrbF
{
	public class srbL : YOFg,zrjP,IDisposable
	{
		private readonly Prj4 owner;

		private readonly grol geometryEditor;

		private readonly nro0 multiObjectEditor;

		private bool active;

		private urmD ActiveEditor() => (this.mOFa(0) as urmD);

		private List<FI6j> DiagramObjects
		{
			get
			{
				return owner.DiagramObjects;
			}
		}

		private bool IsActive => active;

		public void erbj(bool value) {
			active = value;
			owner.Update();
		}

		public srbL(Prj4 foil) {
			DLvO.MTTr();
			owner = foil;
			geometryEditor = new grol(foil.Client, Quaratia.Client.ToolBoxes.Components.GeometryEditorMode.Toolbar,"",null);
			multiObjectEditor = new nro0(foil.Client, Quaratia.Client.ToolBoxes.Components.GeometryEditorMode.Toolbar, ELQe.ULf1(52720), null);
			vOFS(geometryEditor, true);
		}

		public void jLSD(pA5n altered, Quaratia.Platform.GeometryEditType _param2)
		{
			ActiveEditor().SrhB(altered);
		}

		public void Update() {
			// When the view is inactive or mVap.owv holds for the list, nO94(false) runs, the
			// active editor gets Rrm8, and geometryEditor still receives the list through lVD1.
			if (!IsActive || mVap.owv((object)DiagramObjects))
			{
				nO94(false);
				ActiveEditor().Rrm8();
				geometryEditor.Objects = mVap.lVD1<FI6j>(DiagramObjects);
				return;
			}
			nO94(true);
			// Example: two objects whose first returns false from iI8B select multiObjectEditor; a
			// single object, or a first object returning true, keeps geometryEditor.
			bool useMultiObjectEditor = DiagramObjects.Count > 1 && !mVap.First<FI6j>(DiagramObjects).iI8B();
			if (useMultiObjectEditor)
			{
				if (this.mOFa(0) is grol)
				{
					jLpp();
					vOFS(multiObjectEditor, true);
				}
				multiObjectEditor.Objects = mVap.lVD1<FI6j>(DiagramObjects);
				return;
			}
			// Editors are swapped only when the other one sits in slot 0, so repeated updates
			// reuse the current editor.
			if (this.mOFa(0) is nro0)
			{
				jLpp();
				vOFS(geometryEditor, true);
			}
			geometryEditor.Objects = mVap.lVD1<FI6j>(DiagramObjects);
		}

		/// <summary>
		/// Disposing the panel also disposes its owner, which detaches the owner's client handlers.
		/// </summary>
		public override void Dispose() {
			owner.Dispose();
			base.Dispose();
		}

		public override void rLSC() {
			urmD editor = this.ActiveEditor();
			if (editor != null)
			{
				editor.arhX().grZA().rLSC();
			}
		}

		void zrjP.oLSR() {
			COF5();
		}

	}

}
