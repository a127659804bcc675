namespace Ngb0
{
    /// <summary>
    /// Build A's element that shows one YgbA.ugbU row of the tree T: it lays out the row's header,
    /// shows the row's placeholder item fgbp below it, and draws the selection fill beneath the
    /// tree and the selection outline on top of it (wgbX).
    /// </summary>
    public abstract class igbn<T> : z7f.D7Q where T : SZF.TZL
    {
        public mggS.yggZ fgbp;

        protected igbn(fD0.rDe a) : base(a)
        {
        }

        public YgbA.ugbU<T> fgbK()
        {
            return (YgbA.ugbU<T>)h7t();
        }

        public T dgba()
        {
            return (T)c7X();
        }

        /// <summary>The placeholder item this row shows below it; none by default.</summary>
        public virtual mggS.yggZ sLKY()
        {
            return null;
        }

        /// <summary>
        /// Adds the placeholder item from sLKY when show is set, and removes it otherwise.
        /// </summary>
        protected void Ygb8(bool show)
        {
            if (show == (fgbp != null))
            {
                return;
            }
            if (show)
            {
                fgbp = sLKY();
                if (fgbp != null)
                {
                    vOFS(fgbp);
                }
                return;
            }
            ALWB(fgbp);
            fgbp = null;
        }

        /// <summary>
        /// A micro button for the row, shown at once only while the row is hovered; the caller adds
        /// it to the element.
        /// </summary>
        protected oOIL.zOIq egbu(string text)
        {
            return new oOIL.zOIq(text, Quaratia.Platform.ControlSize.Micro, true) { Visible = mgb6() };
        }

        /// <summary>
        /// The y that centers an element of the given height in the row's 23-high header, below
        /// the top margin, rounded up and moved down by 1.
        /// </summary>
        protected double IgbS(double height)
        {
            return global::Utilities.Numerics.NumericExtensions.Ceiling((23 - height) / 2 + fgbK().TopMargin()) + 1;
        }

        protected bool mgb6()
        {
            return MouseOver;
        }

        /// <summary>The row's content area, inside its insets.</summary>
        public virtual global::Geometry.Rect pLK3()
        {
            return new global::Geometry.Rect(0, fgbK().TopMargin(), Width, Height - fgbK().VerticalMargin());
        }

        public override void OnMouseEnter(q1JU.P1J1 e)
        {
            base.OnMouseEnter(e);
            XLKS();
        }

        public override void iL06(System.EventArgs e)
        {
            base.iL06(e);
            FLKu();
        }

        /// <summary>Runs when the pointer enters the row.</summary>
        public virtual void XLKS()
        {
        }

        /// <summary>Runs when the pointer leaves the row.</summary>
        protected virtual void FLKu()
        {
        }

        /// <summary>Draws the row's guide lines in tree coordinates.</summary>
        public virtual void NLKG(xAkU.PAk1 a)
        {
        }

        /// <summary>
        /// Draws the selection fill (beneath the tree's content) or the selection outline (on
        /// top of it); the predicate tells which rows count as selected for it.
        /// </summary>
        public void wgbX(xAkU.PAk1 a, bool beneath)
        {
            if (beneath)
            {
                mLKw(a, row => row.yLKm());
                return;
            }
            XLKE(a, new AxShape.AxLinePen(gUig.yUir.zUBD().IconSelectedColor, 1.0), row => row.MLKh());
        }

        protected virtual void mLKw(xAkU.PAk1 a, pVaY.jVai<YgbA.ugbU<T>> b)
        {
            a.aFg7(gUig.yUir.zUBD().BL8Z().pABp(), b(fgbK()) ? pLK3() + Location : GO90());
        }

        protected virtual void XLKE(xAkU.PAk1 a, AxShape.AxLinePen b, pVaY.jVai<YgbA.ugbU<T>> c)
        {
            if (c(fgbK()))
            {
                CgbZ(a, b, GO90(), true, true, true, true);
            }
        }

        /// <summary>
        /// Draws the chosen sides of the outline rectangle, so the outlines of adjoining rows join.
        /// The top and left lines are moved in by half the pen width (rounded down) and the bottom
        /// and right ones sit on the last row and column inside r, as B's Mki.T7cu and C's
        /// ElementConnect.XhW7 draw them.
        /// </summary>
        protected void CgbZ(xAkU.PAk1 a, AxShape.AxLinePen b, global::Geometry.Rect r, bool top, bool bottom, bool left, bool right)
        {
            double inset = global::Utilities.Numerics.NumericExtensions.Floor(b.Width / 2d);
            if (top)
            {
                a.GFgX(b, r.X, r.Y + inset, r.Right, r.Y + inset);
            }
            if (bottom)
            {
                a.GFgX(b, r.X, r.Bottom - 1d, r.Right, r.Bottom - 1d);
            }
            if (left)
            {
                a.GFgX(b, r.X + inset, r.Bottom, r.X + inset, r.Y);
            }
            if (right)
            {
                a.GFgX(b, r.Right - 1d, r.Bottom, r.Right - 1d, r.Y);
            }
        }
    }
}
