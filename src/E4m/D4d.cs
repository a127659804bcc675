/*
 * A NumericTextBox subclass that sets Base 16, width 66 and hidden spin buttons. It keeps a text
 * value in its own field through an override pair, and takes focus when handling an event.
 */
namespace E4m
{
    using mUmu;
    using q1JU;
    
    public class D4d : NumericTextBox
    {
        private string temporaryText;
        
        #region Constructors
        public D4d() : base(true)
        {
            temporaryText = lLQ0.ELQe.ULf1(33088);
            this.UO9S(false);
            Base = 16;
            this.PUfd(true);
            this.OUf4(lLQ0.ELQe.ULf1(33200));
            this.Text = lLQ0.ELQe.ULf1(33206);
            this.Width = 66;
            this.RO9Q(66.0);
            this.SetSpinButtonsHidden(true);
        }
        
        #endregion
        #region Additions
        /// <summary>
        /// Returns the value stored by jLZp, or the constructor's initial value.
        /// </summary>
        public override string ILZ2()
        {
            return temporaryText;
        }
        
        public override void jLZp(string value)
        {
            temporaryText = value;
        }
        
        public override void DL04(P1J1 e)
        {
            // Reads tOHB() before Focus() runs, so SelectAll happens only when it returned false.
            bool wasFocused = this.tOHB();
            this.Focus();
            if (!wasFocused)
            {
                this.SelectAll();
            }
            e.b1Jm(true);
        }
        #endregion
    }
}
