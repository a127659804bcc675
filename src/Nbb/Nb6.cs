/*
 * Abstract base that ties a generic model of type T to an owner control and a host built around
 * it, with a text snapshot and an optional double value carried alongside. The constructor wires
 * everything: it captures the owner, builds the cMGL grid, creates and configures the host on the
 * owner, and subscribes BMGF to the owner so that the event runs the subclass's sC4k.
 */
using System;
using Quaratia;
using Quaratia.Platform;

namespace Nbb
{
    public abstract class Nb6<T> where T : fQd.wQx
    {
        private T _model;
        private readonly Gnl.Unr _owner;
        private nfA.afH _host;
        /// <summary>
        /// Copied from the owner's Text once in the constructor; later changes to the owner's text
        /// do not reach it.
        /// </summary>
        private readonly string _text;
        protected readonly nth.VtB<global::MelsaVan.Models.Grid.GridTrackSizeList> cMGL;
        private System.Nullable<double> _value;
        public abstract void sC4k();
        protected abstract void ECs8();
        public T iMGV()
        {
            return _model;
        }
        public void yMG2(T model)
        {
            _model = model;
        }
        public Gnl.Unr KMG5()
        {
            return _owner;
        }
        public nfA.afH GMGc()
        {
            return _host;
        }
        protected void bMGN(nfA.afH host)
        {
            _host = host;
        }
        public virtual bool cCsm()
        {
            return false;
        }
        protected string HMGn()
        {
            return _text;
        }
        protected Nb6(Gnl.Unr owner)
        {
			VxDz.txDm.oWct5B();
			_owner = owner;
			_text = KMG5().Text;

			cMGL = new nth.VtB<global::MelsaVan.Models.Grid.GridTrackSizeList>(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD)) { HorizontalAlignment = LayoutAlignment.Fit, VerticalAlignment = LayoutAlignment.Fit };

			_host = new nfA.afH(true);
			_host.WsxL(true);
			_host.qsxc(KMG5());
			_host.ssxQ(new global::Geometry.Vector2D(0, KMG5().Height));
			_host.fsxn(cMGL);
			_host.Dsag(true);
			bMGN(_host);

			// BMGF ignores its arguments and only forwards to sC4k.
			KMG5().osDP(BMGF);
		}
		protected void BMGF(object sender, C20.a2t e)
		{
			sC4k();
		}
        public System.Nullable<double> hMGY()
        {
            return _value;
        }
        public void UMG6(System.Nullable<double> value)
        {
            _value = value;
        }
	}
}
