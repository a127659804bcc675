/*
 * Abstract pane usable as an fKQ.yKm splitter: subclasses supply GridSize and kFrh, and a lock
 * flag written by dFrO is read back by NFre.
 */
using System;

using Quaratia.Platform;

namespace GridCells {
    public abstract class GridPane : Qw3.kwG, fKQ.yKm {
        private bool locked;

        public abstract GridSizing.GridSize GridSize {
            get;
        }

        public abstract ValueTuple<DrxM.prxs, DockStyle> kFrh();

        public virtual bool NFre() {
            return locked;
        }

        public virtual void dFrO(bool value) {
            locked = value;
        }

        public Qw3.kwG XFrB() {
            return this;
        }

        protected GridPane() {
        }
    }
}
