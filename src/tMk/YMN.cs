/*
 * Base hot zone bound to a single diagram object. Binding through myvV subscribes to the object's
 * DataChanged and registers the zone with the owner, and rebinding undoes both for the previous
 * object. Each data change goes through Update, which refreshes visibility at once or hands the
 * zone to Editor.QMnT when iyiY holds. Visibility comes from SCUa, and pCUc lays out geometry only
 * while visible. Edits start through gyvd and are committed by ECUl, usually through the
 * disposable from Vyv9.
 */
using Quaratia.Platform;
using ISP;
using lMo;

namespace tMk
{
	public abstract partial class YMN: ModeHotZone, Vp0.Gpt
	{
		YJv.oJ2 diagramObject;
		public YJv.oJ2 SyvF() => diagramObject;
		public void myvV(YJv.oJ2 value)
		{
			// Rebinding the same object is skipped, so the handler and the registration are never
			// added twice.
			if (diagramObject!=value)
			{
				if (diagramObject!=null)
				{
					diagramObject.DataChanged -= OnObjectModified;
					myvj.UnregisterHotZone(this);
				}

				diagramObject=value;

				if (diagramObject!=null)
				{
					diagramObject.DataChanged += OnObjectModified;
					myvj.RegisterHotZone(this);
				}
			}
		}

		protected static readonly global::Quaratia.SizeD Xyvr;
		protected static readonly global::Quaratia.SizeD Lyvp;
		protected static readonly global::Geometry.Vector2D VyvX;
		protected abstract void pCUc();

		internal readonly IMY myvj;

		protected YMN(YJv.oJ2 obj, IMY owner): base(owner)
		{
			// myvj is set first because myvV registers the zone through it.
			myvj=owner;
			myvV(obj);
		}

		void OnObjectModified(object sender, S2p.ValueEventArgs<object> e)=>Update();
		public void Update()
		{
			if (!iyiY())
				RefreshVisibility();
			else
				Editor.QMnT(this);
		}
		void RefreshVisibility()
		{
			// Hidden zones skip pCUc, so their geometry refreshes only once they are visible
			// again.
			Visible=SCUa();

			if (Visible)
				pCUc();
		}
		public void Oyvo() => Editor.nMSv(SyvF(), null);

		public void Tyv8(global::MelsaVanLib.Edits.CommandEditBase value)=>Mode.ApplyEdit(value, true);

		public bool Uyvf() => Mode.HasPendingEdit;

		/// <summary>
		/// Returns false without touching Mode.edit when Uyvf already holds.
		/// </summary>
		internal bool gyvd()
		{
			// An edit that is already pending is kept, and fCUt is not called.
			if (Uyvf())
				return false;

			Mode.edit=fCUt();

			return true;
		}

		/// <summary>
		/// The edit that a drag of this hot zone starts; a hot zone that makes no edit leaves none
		/// pending (null, as for DiagramMode.edit).
		/// </summary>
		public virtual global::MelsaVanLib.Edits.CommandEditBase fCUt()
		{
			return null;
		}

		internal virtual void ECUl(bool getFocus=true)
		{
			Mode.CommitEdit(getFocus);
			Update();
		}


		internal System.IDisposable Vyv9(bool getFocus = true)
		{
			// The result is ignored: with an edit already pending, disposing still commits that
			// existing edit.
			gyvd();
			return new Disposables.DisposableAction(new Lg5.Ogg(delegate { ECUl(getFocus); }), Client.OR8(true));
		}

		public virtual bool SCUa()
		{
			if (SyvF()!=null)
				return Editor.IsSelected(SyvF());

			return false;
		}
		public void Clear()
		{
			Editor.SMn0(this);

			if (diagramObject!=null)
			{
				diagramObject.DataChanged -= OnObjectModified;
				myvj.UnregisterHotZone(this);
			}
		}

		protected global::Geometry.Vector2D pyve() => Mode.Origin;
		/// <summary>
		/// Object coordinates are shifted by Mode.Origin; for example, a rect at (10,20) with
		/// origin (100,50) becomes (110,70).
		/// </summary>
		protected gxqi.Qxqy VyvN()=>SyvF().Rect+pyve();
		protected global::Geometry.Vector2D qyvn()=>SyvF().Location+pyve();
		protected nxqb.IPointQuad kyvY()=>SyvF().SizingRect.Translate(pyve());
		/// <summary>
		/// Returns a square of side size centred on the shifted point.
		/// </summary>
		protected gxqi.Qxqy JyvH(global::Geometry.Vector2D point, double size) => (point+pyve()).SquareAt(size, Position.Center);

		public virtual bool gCU1() => false;

		public void DCDF() => RefreshVisibility();
	}
}
