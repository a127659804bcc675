/*
 * Shows a hint panel on the editor and lets outside code subscribe, through a weak event, to the
 * panel's action label. A dismissed flag controls the panel. Changing the flag calls vO3T with its
 * inverse and re-runs UpdateOverlay. UpdateOverlay refreshes the panel from the editor when NO3f()
 * holds and hides it otherwise. The overridden SFjU and LFjJ hooks can only turn the panel on, and
 * pFjZ turns it off before delegating.
 */
namespace CBg
{
    
    public class pBS : E0G.Q0q
    {
        /// <summary>
        /// Starts false; only DOyQ changes it, and the panel's dismiss button calls DOyQ with true.
        /// </summary>
        private bool dismissed;
        
        /// <summary>
        /// Subscribers added by lOyh and removed by DOyo; raised with this tool as sender when the
        /// action label fires.
        /// </summary>
        private readonly EventHelpers.WeakEvent activatedHandlers;
        
        /// <summary>
        /// Created hidden; RefreshOverlayVisibility is the only place that sets it visible.
        /// </summary>
        private readonly CBn.XBx overlay;
        
        /// <summary>
        /// Builds the hidden hint panel on the editor: its action label raises this tool's
        /// activation, its dismiss button dismisses the tool, and it follows the editor's view
        /// changes.
        /// </summary>
        public pBS(sQP.HQ4 editor) : base(editor)
        {
            this.activatedHandlers = new EventHelpers.WeakEvent();
            this.overlay = new CBn.XBx();
            this.overlay.Visible = false;
            this.overlay.actionLabel.eYmH(new System.EventHandler<P57.H55>(this.OnOverlayActivated));
            this.overlay.dismissButton.eYmH(new System.EventHandler<P57.H55>(this.OnOverlayDismissed));
            editor.lYUx(this.overlay, true);
            editor.yGzu(new System.EventHandler(this.OnEditorChanged));
            editor.cGzE(new System.EventHandler(this.OnEditorChanged));
            this.UpdateOverlay();
        }
        
        public void lOyh(System.EventHandler handler)
        {
            this.activatedHandlers.Add(handler, true);
        }
        
        public void DOyo(System.EventHandler handler)
        {
            this.activatedHandlers.Remove(handler);
        }
        
        private void OnOverlayActivated(object sender, P57.H55 e)
        {
            this.activatedHandlers.Raise(this, System.EventArgs.Empty);
            e.kqFe(true);
        }
        
        private void OnOverlayDismissed(object sender, P57.H55 e)
        {
            this.DOyQ(true);
            e.kqFe(true);
        }
        
        public bool OOyU()
        {
            return this.dismissed;
        }
        
        public void DOyQ(bool value)
        {
            // Returning early on an unchanged value avoids a redundant vO3T call and overlay
            // refresh.
            if (this.dismissed == value)
            {
                return;
            }
            this.dismissed = value;
            // Passes the opposite of the flag, so dismissing passes false and undoing it passes
            // true.
            this.vO3T(!this.dismissed);
            this.UpdateOverlay();
        }
        
        private void OnEditorChanged(object sender, System.EventArgs e)
        {
            this.UpdateOverlay();
        }
        
        private void UpdateOverlay()
        {
            // When NO3f() is false the panel is hidden whatever the dismissed flag says; when true
            // it is refreshed but its Visible setting is left as it was.
            if (this.NO3f())
            {
                this.overlay.Update(Editor.KGCZ().lFWF());
            }
            else
            {
                this.overlay.Visible = false;
            }
        }
        
        public override void SFjU(G7N.I7e args)
        {
            this.RefreshOverlayVisibility();
            base.SFjU(args);
        }
        
        public override bool LFjJ(K7T.C7v args, lrbk.FrbA graphics)
        {
            this.RefreshOverlayVisibility();
            return base.LFjJ(args, graphics);
        }
        
        private void RefreshOverlayVisibility()
        {
            // Only ever sets Visible to true, so hiding is left to UpdateOverlay and pFjZ.
            if (!this.dismissed & this.NO3f())
            {
                this.overlay.Visible = true;
            }
        }
        
        public override void pFjZ()
        {
            this.overlay.Visible = false;
            base.pFjZ();
        }
    }
}
