/*
 * A partial UI element class that keeps lists of weakly held handlers, raises them from its
 * virtual notification methods, and reaches its host for hover, mouse capture, focus and graphics.
 * Each handler list stays null until its first add, and every raise method checks for null first,
 * so raising with no subscribers does nothing. When the Host setter attaches or detaches the
 * element, it ends hover, clears focus and releases capture through the old host before storing
 * the new one. The same host is then pushed down to every child. Static helpers measure text and
 * cut a string down until it fits a width.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using k18N;
using lIy9;
using pIyO;
using q1JU;

namespace XOFN
{
    public partial class YOFg : IDisposable
    {
        /// <summary>
        /// Backing field for Name; while it is null, Name returns the runtime type name.
        /// </summary>
        private string? name;

        /// <summary>
        /// Falls back to the runtime type name when no name has been set.
        /// </summary>
        public string Name
        {
            get => name ?? GetType().Name;
            set => name = value;
        }

        /// <summary>
        /// Releases any mouse capture this element holds before the mObc handlers run. Because iOs5
        /// raises vLpl only on a real change, that notification comes before these handlers are
        /// called.
        /// </summary>
        public virtual void zLWM( P1J1 e )
        {
            this.iOs5( false );
            // The field is read once into a local, so the null check and the call use the same
            // list even if the field is reassigned in between. The other raise methods follow the
            // same pattern.
            var handlers = mObc;
            if ( handlers != null )
            {
                handlers.vIyi( this , e );
            }
        }

        public virtual void TL0C( P1J1 e )
        {
            var handlers = gObV;
            if ( handlers != null )
            {
                handlers.vIyi( this , e );
            }
        }

        /// <summary>
        /// Returns the cached hover flag, which OnMouseEnter sets to true and iL06 sets back to
        /// false.
        /// </summary>
        [SpecialName]
        public bool YOs7( )
        {
            return zOb9;
        }

        /// <summary>
        /// Only writes the flag. cLWe is raised by OnMouseEnter and iL06 after they call this, not
        /// by this setter.
        /// </summary>
        [SpecialName]
        private void iOsD( bool value )
        {
            zOb9 = value;
        }

        /// <summary>
        /// Unlike YOs7, this asks the host directly rather than reading the cached flag, and gives
        /// false when there is no host.
        /// </summary>
        [SpecialName]
        public bool TOsR( )
        {
            if ( this.Host == null )
            {
                return false;
            }
            return this.Host.IsHovered( this );
        }

        /// <summary>
        /// Creates the SimpleWeakEvent list on first subscription. That list is the one cLWe raises
        /// after each hover change.
        /// </summary>
        [SpecialName]
        public void jOTf( EventHandler handler )
        {
            if ( this.iObH == null )
            {
                this.iObH = new SimpleWeakEvent();
            }
            iObH.Add( handler, true );
        }

        /// <summary>
        /// Removing a handler before anything was added returns without creating the list.
        /// </summary>
        [SpecialName]
        public void gOTv( EventHandler handler )
        {
            SimpleWeakEvent? handlers = iObH;
            if ( handlers == null )
            {
                return;
            }
            handlers.Remove( handler );
        }

        protected virtual void cLWe( EventArgs e )
        {
            var handlers = iObH;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
        }

        /// <summary>
        /// Runs the rObU handlers first, then sets the hover flag, then raises cLWe. The rObU
        /// handlers therefore still see YOs7 as it was before the enter.
        /// </summary>
        public virtual void OnMouseEnter( P1J1 e )
        {
            var handlers = rObU;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
            iOsD( true );
            cLWe( EventArgs.Empty );
        }

        /// <summary>
        /// Mirror of OnMouseEnter for leaving: handlers first, then the flag is cleared, then cLWe.
        /// The Host setter calls this when the element is hovered at the moment its host changes.
        /// </summary>
        public virtual void iL06( System.EventArgs e )
        {
            var handlers = tObO;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
            iOsD( false );
            cLWe( EventArgs.Empty );
        }

        public virtual void gLX1( P1J1 e )
        {
            var handlers = HObI;
            if ( handlers != null )
            {
                handlers.vIyi( this , e );
            }
        }

        /// <summary>
        /// Any exception escaping from the oOby handlers is caught and discarded, so the caller of
        /// RFxR never sees it.
        /// </summary>
        public virtual void RFxR( P1J1 e )
        {
            try
            {
                var handlers = oOby;
                if ( handlers != null )
                {
                    handlers.vIyi( this , e );
                }
            }
            catch ( System.Exception )
            {
            }
        }

        public virtual void BFr1( P1J1 e )
        {
            var handlers = iObs;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
        }

        public virtual void nFrU( P1J1 e )
        {
            var handlers = SOb1;
            if ( handlers != null )
            {
                handlers.vIyi( this , e );
            }
        }

        public virtual void XLWj( P1J1 e )
        {
            var handlers = xObA;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
        }

        public virtual void GFrO( P1J1 e )
        {
            var handlers = UObM;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
        }

        public virtual void aFrA( P1J1 e )
        {
            var handlers = WObq;
            if ( handlers != null )
            {
                handlers.vIyi( this , e );
            }
        }

        public virtual void TFrM( P1J1 e )
        {
            var handlers = tObL;
            if ( handlers != null )
            {
                handlers.vIyi( this , e );
            }
        }

        public virtual void CFrq( P1J1 e )
        {
            var handlers = BObF;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
        }

        /// <summary>
        /// Raised by the Host setter after the new host has been stored.
        /// </summary>
        protected virtual void NLXy( EventArgs e )
        {
            var handlers = lOjp;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
        }

        /// <summary>
        /// Raised by the Host setter before any state is changed, while Host still returns the old
        /// host.
        /// </summary>
        protected virtual void KLXI( EventArgs e )
        {
            var handlers = tOj2;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
        }

        /// <summary>
        /// Add/remove pairs follow from here, each lazily creating one list. XOTe/pOT0 use CObT,
        /// kOTX/JOTZ use lObj, eOTu/BOTK use BObb, FOTa/FOTk use NObi, EOTD/SOTC use SObB,
        /// pOT6/TOTP use lObY, ROT4/EOT8 use kOb3, and MOT2/ROTp use XObG.
        /// </summary>
        [SpecialName]
        public void XOTe( EventHandler<u18g> handler )
        {
            if ( CObT == null )
            {
                CObT = new WeakEvent<u18g>();
            }
            CObT.Add( handler, true );
        }

        [SpecialName]
        public void pOT0( EventHandler<u18g> handler )
        {
            WeakEvent<u18g>? handlers = CObT;
            if ( handlers == null )
            {
                return;
            }
            handlers.Remove( handler );
        }

        [SpecialName]
        public void kOTX( EventHandler<u18g> handler )
        {
            if ( lObj == null )
            {
                lObj = new WeakEvent<u18g>();
            }
            lObj.Add( handler, true );
        }

        [SpecialName]
        public void JOTZ( EventHandler<u18g> handler )
        {
            WeakEvent<u18g>? handlers = lObj;
            if ( handlers == null )
            {
                return;
            }
            handlers.Remove( handler );
        }

        [SpecialName]
        public void eOTu( EventHandler<u18g> handler )
        {
            if ( BObb == null )
            {
                BObb = new WeakEvent<u18g>();
            }
            BObb.Add( handler, true );
        }

        [SpecialName]
        public void BOTK( EventHandler<u18g> handler )
        {
            WeakEvent<u18g>? handlers = BObb;
            if ( handlers == null )
            {
                return;
            }
            handlers.Remove( handler );
        }

        [SpecialName]
        public void FOTa( EventHandler handler )
        {
            if ( NObi == null )
            {
                NObi = new SimpleWeakEvent();
            }
            NObi.Add( handler, true );
        }

        [SpecialName]
        public void FOTk( EventHandler handler )
        {
            SimpleWeakEvent? handlers = NObi;
            if ( handlers == null )
            {
                return;
            }
            handlers.Remove( handler );
        }

        [SpecialName]
        public void EOTD( EventHandler<u18g> handler )
        {
            if ( SObB == null )
            {
                SObB = new WeakEvent<u18g>();
            }
            SObB.Add( handler, true );
        }

        [SpecialName]
        public void SOTC( EventHandler<u18g> handler )
        {
            WeakEvent<u18g>? handlers = SObB;
            if ( handlers == null )
            {
                return;
            }
            handlers.Remove( handler );
        }

        [SpecialName]
        public void pOT6( EventHandler<u18g> handler )
        {
            if ( lObY == null )
            {
                lObY = new WeakEvent<u18g>();
            }
            lObY.Add( handler, true );
        }

        [SpecialName]
        public void TOTP( EventHandler<u18g> handler )
        {
            WeakEvent<u18g>? handlers = lObY;
            if ( handlers == null )
            {
                return;
            }
            handlers.Remove( handler );
        }

        [SpecialName]
        public void ROT4( EventHandler<u18g> handler )
        {
            if ( kOb3 == null )
            {
                kOb3 = new WeakEvent<u18g>();
            }
            kOb3.Add( handler, true );
        }

        [SpecialName]
        public void EOT8( EventHandler<u18g> handler )
        {
            WeakEvent<u18g>? handlers = kOb3;
            if ( handlers == null )
            {
                return;
            }
            handlers.Remove( handler );
        }

        [SpecialName]
        public void MOT2( EventHandler<u18g> handler )
        {
            if ( XObG == null )
            {
                XObG = new WeakEvent<u18g>();
            }
            XObG.Add( handler, true );
        }

        [SpecialName]
        public void ROTp( EventHandler<u18g> handler )
        {
                WeakEvent<u18g>? handlers = XObG;
                if ( handlers == null )
                {
                    return;
                }
                handlers.Remove( handler );
        }

        /// <summary>
        /// Raise methods for the lists above: nLXa raises XObG, QOFs raises NObi, LLX0 raises kOb3,
        /// SOF9 raises BObb, zLXK raises SObB, AOFH raises lObj, bOFT raises CObT and sLXu raises
        /// lObY.
        /// </summary>
        protected internal virtual void nLXa( u18g e )
        {
            var handlers = XObG;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
        }

        /// <summary>
        /// NObi holds plain EventHandler subscribers from FOTa, and the u18g value is handed to
        /// them as the event argument.
        /// </summary>
        protected internal void QOFs( u18g e )
        {
            var handlers = NObi;
            if ( handlers != null )
            {
                handlers.vIyi( this , e );
            }
        }

        protected internal virtual void LLX0( u18g e )
        {
            var handlers = kOb3;
            if ( handlers != null )
            {
                handlers.vIyi( this , e );
            }
        }

        /// <summary>
        /// This one calls Raise on the list, where the other raise methods call vIyi.
        /// </summary>
        protected internal void SOF9( u18g e )
        {
            WeakEvent<u18g>? handlers = BObb;
            if ( handlers != null )
            {
                handlers.Raise( this , e );
            }
        }

        protected internal virtual void zLXK( u18g e )
        {
            var handlers = SObB;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
        }

        protected internal void AOFH( u18g e )
        {
            var handlers = lObj;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
        }

        protected internal void bOFT( u18g e )
        {
            var handlers = CObT;
            if ( handlers != null )
            {
                handlers.vIyi( this , e );
            }
        }

        protected internal virtual void sLXu( u18g e )
        {
            var handlers = lObY;
            if ( handlers != null )
            {
                handlers.vIyi( this, e );
            }
        }

        public virtual Quaratia.UI.Controls.ControlHost Host
        {
            get
            {
                return this.sObE;
            }

            set
            {
                // All work inside this block happens only when the host object actually differs,
                // compared by reference.
                if ( !ReferenceEquals( this.sObE, value ) )
                {
                    KLXI( System.EventArgs.Empty );
                    if ( this.YOs7() )
                        this.iL06( System.EventArgs.Empty );
                    if ( this.sObE != null )
                    {
                        // This runs before sObE is reassigned, so MOsl, jOsa, kOsP and iOs5 all
                        // act on the old host. If the element had focus there, focus is cleared.
                        // Capture is released only when the element is being detached (value is
                        // null).
                        if ( ReferenceEquals( this, this.MOsl() ) )
                            this.jOsa( null );
                        if ( value == null && this.kOsP() )
                            this.iOs5( false );
                    }
                    this.sObE = value;
                    this.NLXy( System.EventArgs.Empty );
                }
                // This loop is outside the change check, so even assigning the same host again
                // pushes it to every child returned by mOsB.
                foreach ( YOFg child in this.mOsB() )
                {
                    child.Host = this.Host;
                }
            }
        }

        /// <summary>
        /// Asks the host for a graphics object with default line height. Without a host it falls
        /// back to the object produced by D1px().wFN6 with the same option.
        /// </summary>
        public xAkU.PAk1 WOFj( )
        {
            if ( this.Host != null )
            {
                return this.Host.CreateGraphics( Quaratia.Platform.RichTextServices.LineHeightOptions.Default );
            }
            return B12G.C123.D1px().wFN6( Quaratia.Platform.RichTextServices.LineHeightOptions.Default );
        }

        /// <summary>
        /// Measures text with default line height. maxWidth defaults to 10000, and flag is passed
        /// through unchanged.
        /// </summary>
        public static global::Geometry.Size2D bOFb( object? text, object? font, double maxWidth = 10000d, bool flag = true )
        {
            return TextRendering.TextRendererBase.MeasureText( text , font , Quaratia.Platform.RichTextServices.LineHeightOptions.Default , maxWidth , flag );
        }

        /// <summary>
        /// Drops one trailing character at a time and remeasures until the width fits. For example,
        /// if "Hello" measures 50 and maxWidth is 30, it tries "Hell", then "Hel", and so on,
        /// stopping at the first prefix no wider than 30. Text that fits at the start is returned
        /// unchanged.
        /// </summary>
        public static string fOFi( object? text, double maxWidth, object? font, bool appendSuffix, bool trim )
        {
            // Every measurement uses a fixed width of 10000, not maxWidth. The loop compares the
            // measured width itself against maxWidth.
            global::Geometry.Size2D measured = bOFb( text , font , 10000d , true );
            double width = measured.Width;
            int length = ((string)text).Length;
            bool truncated = false;

            while ( width > maxWidth )
            {
                length = length - 1;
                text = ((string)text).Substring( 0, length );
                measured = bOFb( text , font , 10000d , true );
                width = measured.Width;
                truncated = true;
            }

            // Trimming and the suffix apply only after at least one character was removed. The
            // suffix from ULf1 is appended after the loop, so its width is not part of any
            // measurement.
            if ( truncated && trim )
                text = ((string)text).Trim();
            if ( truncated && appendSuffix )
                text = System.String.Concat( (string)text , lLQ0.ELQe.ULf1( 30980 ) );
            return (string)text;
        }

        /// <summary>
        /// Same truncation as fOFi, measured with this element's Font.
        /// </summary>
        public string aOFB( string text, double maxWidth, bool appendSuffix, bool trim )
        {
            return YOFg.fOFi( text , maxWidth , this.Font , appendSuffix , trim );
        }

        /// <summary>
        /// Truncates with this element's Font and stores the result in Text. Trimming is always off
        /// here.
        /// </summary>
        public void FOFY( string text, double maxWidth, bool appendSuffix )
        {
            this.Text = this.aOFB( text , maxWidth , appendSuffix , false );
        }

        /// <summary>
        /// True only when the host reports this exact element as its captured control; false
        /// without a host.
        /// </summary>
        [SpecialName]
        public bool kOsP( )
        {
            if ( this.Host == null )
            {
                return false;
            }
            return this.Host.CapturedControl == this;
        }

        /// <summary>
        /// Returns early without a host or when the capture state already matches value. As a
        /// result, vLpl is raised only when capture really changes through the host.
        /// </summary>
        [SpecialName]
        public void iOs5( bool value )
        {
            if ( this.Host == null )
            {
                return;
            }
            if ( this.kOsP() == value )
            {
                return;
            }
            if ( value )
            {
                this.Host.SetCapture( this );
            }
            else
            {
                this.Host.ReleaseCapture();
            }
            // Raised after SetCapture or ReleaseCapture has been called on the host, so handlers
            // see the updated kOsP.
            this.vLpl( System.EventArgs.Empty );
        }

        /// <summary>The element that has the keyboard focus on this element's host; null without a host.</summary>
        [SpecialName]
        public YOFg? MOsl( )
        {
            if ( this.Host == null )
            {
                return null;
            }
            return this.Host.FocusedControl;
        }

        /// <summary>
        /// Moves the host's focus to value; null clears it. Without a host nothing happens.
        /// </summary>
        [SpecialName]
        public void jOsa( YOFg? value )
        {
            if ( this.Host == null )
            {
                return;
            }
            if ( value == null )
            {
                this.Host.ClearFocus();
            }
            else
            {
                this.Host.Focus( value );
            }
        }
    }
}
