namespace h4P
{
    using System;
    using f1JK;
    using KABK;
    using lMNp;
    using pIyO;
    using xAkU;
    using y4Q;
    using YOL6;
    
    public class G46 : TOLR
    {
        private readonly UIyU ResultChanged;
        
        private bool outputEditMode;
        
        private B4o value;
        
        #region Constructors
        public G46(B4o value)
        {
            this.ResultChanged = new UIyU();
            this.Width = 50;
            this.Height = 22;
            this.BO9L(new XMN2(Width, Height));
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
            this.ResultChanged.vIyi(this, e);
        }
        
        public bool K44()
        {
            return outputEditMode;
        }
        
        /// <summary>
        /// Only a real change of mode is stored and announced, so setting the same mode twice
        /// raises nothing.
        /// </summary>
        public void s48(bool value)
        {
            if (this.outputEditMode != value)
            {
                this.outputEditMode = value;
                this.OnResultChanged(EventArgs.Empty);
            }
        }
        
        public override void OnPaint(i1Ju e)
        {
            QA5e.pA5n gradientRect = new QA5e.pA5n(0.0, 0.0, 16.0, 12.0);
            QA5e.pA5n iconRect = new QA5e.pA5n(0.0, 0.0, 16.0, 16.0);
            QA5e.pA5n editArea = new QA5e.pA5n(1.0, 1.0, 23.0, 20.0);
            // Icons are centred in two 23x20 areas at x = 1 and x = 26, leaving a gap between the
            // halves.
            QA5e.pA5n editIconRect = eAZd.PAZt.Center(iconRect, editArea);
            QA5e.pA5n backRect = eAZd.PAZt.Center(gradientRect, editArea);
            QA5e.pA5n swatchArea = new QA5e.pA5n(26.0, 1.0, 23.0, 20.0);
            QA5e.pA5n swatchIconRect = eAZd.PAZt.Center(iconRect, swatchArea);
            PAk1 nGraphics = e.a1Jl();
            // The accent highlight sits behind the edit icon in edit mode and behind the swatch
            // icon otherwise.
            QA5e.pA5n selectedRect = this.K44() ? editIconRect : swatchIconRect;
            fABu accentColor = gUig.yUir.zUBD().PrimaryUiAccentColor;
            // Highlight rectangle is moved up-left by 4 and grown by 8, so it overhangs the 16x16
            // icon by 4 on every side.
            nGraphics.tFgK(accentColor.VABz(1.0), selectedRect - new xAPw.dAPE(4.0, 4.0) + new XMN2(8.0, 8.0));
            AAfl.fAfK nPathData = new AAfl.fAfK(1.0, Quaratia.Platform.BoxModel.BorderBox);
            nPathData.rAvT((NA5v.GA5f)backRect, 2.0, Quaratia.Platform.Position.All);
            // The two branches differ only in gradient alpha: 250 and 200 in one theme, 150 and a
            // black end at 190 in the other.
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
            // Hit areas split the 50x22 button in half at x = 25; a press outside both changes
            // nothing.
            QA5e.pA5n editRect = new QA5e.pA5n(0.0, 0.0, 25.0, 22.0);
            QA5e.pA5n swatchRect = new QA5e.pA5n(25.0, 0.0, 25.0, 22.0);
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
