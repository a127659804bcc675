/*
 * A 50 by 22 two-part toggle whose left part selects an edit mode and whose right part selects a
 * swatch mode, held in outputEditMode. GL0S checks which part contains e.g14h() and sets the mode
 * through s48. s48 raises ResultChanged only when the mode actually changes. OnPaint puts an
 * accent highlight behind the selected part's icon, draws a small rounded gradient in the left
 * part and draws the swatches image in the right part.
 */
namespace h4P
{
    using System;
    using f1JK;
    using KABK;
    using Size2D = global::Geometry.Size2D;
    using pIyO;
    using xAkU;
    using y4Q;
    using YOL6;
    
    public class G46 : TOLR
    {
        private readonly SimpleWeakEvent ResultChanged;
        
        /// <summary>
        /// True selects the left (edit) part; it is read through K44 and written only through s48.
        /// </summary>
        private bool outputEditMode;
        
        private B4o value;
        
        #region Constructors
        public G46(B4o value)
        {
            this.ResultChanged = new SimpleWeakEvent();
            this.Width = 50;
            this.Height = 22;
            this.BO9L(new Size2D(Width, Height));
            this.UO9S(false);
            this.value = value;
        }
        #endregion
        #region Methods
        public void h42(System.EventHandler value)
        {
            this.ResultChanged.Add(value, true);
        }
        
        public void h4p(System.EventHandler value)
        {
            this.ResultChanged.Remove(value);
        }
        
        private void OnResultChanged(System.EventArgs e)
        {
            this.ResultChanged.Raise(this, e);
        }
        
        public bool K44()
        {
            return outputEditMode;
        }
        
        public void s48(bool value)
        {
            // An equal value returns without raising, so repeated presses on the same part send no
            // event.
            if (this.outputEditMode != value)
            {
                this.outputEditMode = value;
                this.OnResultChanged(EventArgs.Empty);
            }
        }
        
        public override void OnPaint(i1Ju e)
        {
            global::Geometry.Rect gradientRect = new global::Geometry.Rect(0.0, 0.0, 16.0, 12.0);
            global::Geometry.Rect iconRect = new global::Geometry.Rect(0.0, 0.0, 16.0, 16.0);
            global::Geometry.Rect editArea = new global::Geometry.Rect(1.0, 1.0, 23.0, 20.0);
            // The 16 by 16 icon box and the 16 by 12 gradient box are centered in the left area,
            // and the icon box is also centered in the right area.
            global::Geometry.Rect editIconRect = eAZd.PAZt.Center(iconRect, editArea);
            global::Geometry.Rect backRect = eAZd.PAZt.Center(gradientRect, editArea);
            global::Geometry.Rect swatchArea = new global::Geometry.Rect(26.0, 1.0, 23.0, 20.0);
            global::Geometry.Rect swatchIconRect = eAZd.PAZt.Center(iconRect, swatchArea);
            PAk1 nGraphics = e.a1Jl();
            // The accent box sits behind the icon of the current mode. It is moved up-left by 4
            // and enlarged by 8, so it reaches 4 past each side: a 24 by 24 box around a 16 by 16
            // icon.
            global::Geometry.Rect selectedRect = this.K44() ? editIconRect : swatchIconRect;
            fABu accentColor = gUig.yUir.zUBD().PrimaryUiAccentColor;
            nGraphics.tFgK(accentColor.VABz(1.0), selectedRect - new global::Quaratia.Geometry.Vector2D(4.0, 4.0) + new Size2D(8.0, 8.0));
            AAfl.ShapePath nPathData = new AAfl.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
            nPathData.AddRoundedRectangle((NA5v.GA5f)backRect, 2.0, Quaratia.Platform.Position.All);
            // The gradient's colors and alphas depend on vUBR(): alphas 250 and 200 when it is
            // true, and 150 and 190, ending in black, when it is false.
            if (gUig.yUir.Current.vUBR())
            {
                fABu nBackHighLight = fABu.OAtR().WithAlpha(250);
                nGraphics.QFgk(new VABn.hABv((NA5v.GA5f)gradientRect, nBackHighLight, fABu.tAtD().WithAlpha(200), 125.0), nPathData);
            }
            else
            {
                fABu nBackHighLight = fABu.OAtR().WithAlpha(150);
                nGraphics.QFgk(new VABn.hABv((NA5v.GA5f)gradientRect, nBackHighLight, fABu.Black.WithAlpha(190), 125.0), nPathData);
            }
            nGraphics.bFg8(pU1q.HU1M.swatches, swatchIconRect);
        }
        
        protected override void GL0S(b14t.c14w e)
        {
            // The hit areas split the width of 50 at 25. A position inside neither area leaves the
            // mode unchanged.
            global::Geometry.Rect editRect = new global::Geometry.Rect(0.0, 0.0, 25.0, 22.0);
            global::Geometry.Rect swatchRect = new global::Geometry.Rect(25.0, 0.0, 25.0, 22.0);
            if (editRect.Contains(e.g14h()))
            {
                this.s48(true);
            }
            else if (swatchRect.Contains(e.g14h()))
            {
                this.s48(false);
            }
        }
        #endregion
    }
}
