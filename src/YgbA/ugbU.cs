/*
 * An abstract wrapper around a shape of type TShape supplies typed access to that shape and to its
 * parent wrapper. It derives layout sizes from fixed constants and overridable hooks. Several
 * public members delegate to short-named virtuals, such as HasNoFill to LLKT, BorderInset to vLKj
 * and TopPadding to BLKe, while yLKm, MLKh and tLKX delegate the other way. Overriding both sides
 * of such a pair so each calls the other recurses without end.
 */
namespace YgbA
{
    public abstract class ugbU<TShape> : DrZd.ErZt
        where TShape : SZF.TZL
    {
        /// <summary>
        /// The cast throws InvalidCastException when nCS returns an object that is not a TShape.
        /// </summary>
        public TShape TargetShape() => (TShape)nCS();

        public ugbU<TShape> ParentWrapper() => (ugbU<TShape>)yLZt();
        public bool IsFrameShape() => TargetShape() is lN7E.PN7G;

        #region FrameType

        // transitory
        public bool IsTransitory() => transitory;

        /// <summary>
        /// Defaults to false, and only SetTransitory changes it; CanShowTransitory reads it.
        /// </summary>
        private bool transitory;

        public void SetTransitory(bool b)
        {
            transitory = b;
        }

        #endregion

        protected ugbU()
        {
            // Runs on every construction, before any subclass constructor body.
            dLvA.DLvO.MTTr();
        }

        /// <summary>
        /// Both insets on gives 3 + 3 = 6; with none it gives 0.
        /// </summary>
        public int VerticalInset() => TopInset() + BottomInset();

        public virtual int TopInset()
        {
            if (HasTopInset()) return 3;

            return 0;
        }

        public int BottomInset()
        {
            if (HasBottomInset()) return 3;
            return 0;
        }

        /// <summary>
        /// With the defaults this is 16 + 15 = 31.
        /// </summary>
        public int PaddingSize() => HorizontalPadding() + BottomPadding();

        /// <summary>
        /// Defaults give 0 + 23 = 23, or 26 when a top inset is present.
        /// </summary>
        public int HeaderHeight() => TopInset() + 23;

        public virtual int HorizontalPadding() => 16;
        public virtual int BottomPadding() => 15;
        public virtual int TopPadding() => BLKe();

        public int TopMargin() => TopInset() + TopPadding();
        public int BottomMargin() => BorderInset() + BottomInset();
        public int VerticalMargin() => TopMargin() + BottomMargin();

        public virtual bool HasBottomInset() => false;
        public virtual bool HasTopInset() => false;
        public virtual bool HasNoFill() => LLKT();
        public virtual int BorderInset() => vLKj();

        /// <summary>
        /// Overriding BorderInset or vLKj therefore also changes GLZC.
        /// </summary>
        public override int GLZC() => BorderInset();

        public virtual bool CanShowTransitory()
        {
            // True only when the wrapper is transitory and both XLZD and pRN are false.
            if (IsTransitory() && !XLZD()) return !pRN();
            return false;
        }

        public virtual bool CanShowNote()
        {
            // XLZD and pRN veto first; Current then returns true without consulting OCd.
            if (XLZD()) return false;
            if (pRN()) return false;
            if (Current) return true;

            return OCd();
        }

        // Build A's callers and subclasses know CanShowTransitory, CanShowNote, IsPrimaryWrapper,
        // HasNoFill, BorderInset and TopPadding as yLKm, MLKh, tLKX, LLKT, vLKj and BLKe (build
        // C's twin gT3.VTP: QC4w, JC4X, eC4A, cC4u, zC4I, nC4g).
        public virtual bool yLKm() => CanShowTransitory();

        public virtual bool MLKh() => CanShowNote();

        /// <summary>
        /// True for the last row among its siblings, where a group's outline closes.
        /// </summary>
        public virtual bool tLKX() => IsPrimaryWrapper();

        /// <summary>
        /// Whether the row shows its placeholder item below it; none by default.
        /// </summary>
        public virtual bool LLKT() => false;

        public virtual int vLKj() => 0;

        /// <summary>
        /// With this default, TopMargin equals TopInset.
        /// </summary>
        public virtual int BLKe() => 0;

        /// <summary>
        /// Compares identity, so an equal but distinct instance does not count.
        /// </summary>
        public virtual bool IsPrimaryWrapper() =>
            ReferenceEquals(
                eVaz.mVap.IV7D<fD0.rDe>(yLZt().cC0()), this);

        public virtual bool IsSecondaryWrapper() =>
            ReferenceEquals(
                eVaz.mVap.WV7Y<fD0.rDe>(yLZt().cC0()), this);

        public override void ELZm()
        {
            // Shapes that are not Dg9g, and frame shapes, skip Ug9q.
            if (nCS().nLad())
            {
                var container = nCS() as Dg9N.Dg9g;
                if (container != null && !IsFrameShape())
                    container.Ug9q();
            }
        }

        public global::Quaratia.Geometry.Vector2D BottomAnchor()
        {
            var bounds = TargetShape().LZs(this);

            double y = 0d;
            // For example, Bottom 100 with BorderInset 0 gives (0, 100); null bounds give (0, 0),
            // and x is always 0.
            if (bounds != null)
                y = bounds.Bottom - BorderInset();

            return new global::Quaratia.Geometry.Vector2D(0d, y);
        }
    }
}
