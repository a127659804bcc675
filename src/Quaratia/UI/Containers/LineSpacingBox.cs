/*
 * Extends a numeric text box for line spacing, where a value of zero stands for the default line
 * height drawn from the style. Typing text that matches any keyword replaces the box text with the
 * first keyword and keeps the prior value in result. Pressing Enter sets capture and calls COF5.
 * cLSa then sets Value to zero if capture is set or the text is empty, and otherwise restores
 * result.
 */
using System;
using System.Linq;

namespace Quaratia.UI.Containers
{
    /// <summary>Provides the interactive footprint for a line spacing input that also accepts keywords.</summary>
    public class LineSpacingBox : mUmu.NumericTextBox
    {
            #region Private Data

        private readonly TextFormatting.TextFormatController props;
        private readonly Quaratia.Constants.PName[] fontProps;
        private bool flag;
        /// <summary>
        /// Holds Value as it was when keyword input replaced the text, so cLSa can restore it.
        /// </summary>
        private double result;
        /// <summary>
        /// Set only by Enter and cleared at the end of cLSa.
        /// </summary>
        private bool capture;
        private readonly string[] switchKeywords;
        private string zeroValueText;

        /// <summary>Refreshes when any of the font properties change.</summary>
        private void OnStylePropertiesChanged( object sender , QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName> args )
        {
            // Refreshes only when the changed properties overlap fontProps.
            if (args.Tooltip.Intersect( this.fontProps ).Any())
                this.COF6( false , false );
        }

			#endregion

			#region Protected Interface

        [System.Runtime.CompilerServices.SpecialName]
        protected override string TLpJ()
        {
            // Zero shows the formatted default height, unless the box is indeterminate.
            if ( !this.Indeterminate && this.LineSpacing == 0.0 )
            {
                return this.DefaultLineHeightText;
            }
            return base.TLpJ();
        }

        public double DefaultLineHeight => this.props.Style.FO8E();

        private string DefaultLineHeightText => string.Format( lLQ0.ELQe.ULf1(404384) , DefaultLineHeight );

        /// <summary>
        /// The cast throws if the LINE_SPACING property is not a DataProperty&lt;double&gt;.
        /// </summary>
        private double LineSpacing => ( ( Quaratia.DataModel.Properties.DataProperty<double> ) this.props.GetProperty( Quaratia.Constants.PName.LINE_SPACING ) ).Value;

        protected override void StepValue( double height )
        {
            // From zero, the step is offset by the default height, so 0.1 with a default of 1.2
            // passes 1.3 to the base.
            if ( this.Value == 0.0 )
                height += this.DefaultLineHeight;
            base.StepValue( height );
        }


        protected internal override void GLaE( j1J6.r1JR e )
        {
            if (!this.IsKeyword( e.Text ))
            {
                base.GLaE( e );
                return;
            }

            this.result = this.Value;
            e.I1J4( true );
            string text = this.switchKeywords[ 0 ];
            // The Text assignment runs inside a scope built from SetFlag and flag; qLp7 skips base
            // handling while flag is true.
            using ( YVS5.dVSP.QVS4( new bVak.tVal<bool>( this.SetFlag ) , this.flag ) )
            {
                this.Text = text;
            }
            // Puts the caret just after the typed text's start in the first keyword; if only a
            // later keyword matched, IndexOf gives -1 and the caret goes to 0.
            this.Select( text.IndexOf( e.Text , System.StringComparison.InvariantCultureIgnoreCase ) + 1 , 0L );
        }


        protected override void qLp7( System.EventArgs e )
        {
            if ( this.flag ) return;

            base.qLp7(e);
        }


        protected internal override void OL0r( S18i.p18b a )
        {
            if (a.Q18m() == Quaratia.Constants.AxKeys.Enter)
            {
                a.J18n( true );
                this.capture = true;
                this.COF5();
                return;
            }

            base.OL0r( a );
        }


        public override void cLSa( System.EventArgs e )
        {
            if ( this.IsKeyword( this.Text ) )
            {
                if ( this.capture || EVXj.StringExtensions.IsNullOrEmpty( this.Text ) )
                    this.Value = 0.0;
                else
                    this.Value = this.result;
            }
            else if ( EVXj.StringExtensions.IsNullOrEmpty( this.Text ) )
            {
                this.Value = 0.0;
            }

            this.capture = false;
            base.cLSa( e );
        }

        private bool IsKeyword( string text )
        {
            // An empty text matches every keyword, because Contains of an empty string is true.
            return switchKeywords.Any( keyword => keyword.Contains( text , System.StringComparison.OrdinalIgnoreCase ) );
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string ILZ2()
        {
            if ( this.Value == 0.0 )
                return this.zeroValueText;

            return base.ILZ2();
        }

        private void SetFlag( bool value ) => this.flag = value;

        #endregion
    }
}
