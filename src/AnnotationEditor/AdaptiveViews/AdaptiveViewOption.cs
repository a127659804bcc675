/*
 * Keeps an option in step with an adaptive view: the constructor and each change notification from
 * the view pass VMvM() to nO94. GL0S sets Info.Value to true before base handling, but only when
 * CO95() allows.
 */
using System;

namespace AnnotationEditor.AdaptiveViews
{
    public class AdaptiveViewOption : oOIL.zOIq
    {
        private HMfC.RMfD AdaptiveView { get; set; }

        public AdaptiveViewOption(HMfC.RMfD adaptiveView) 
        {
            this.AdaptiveView = adaptiveView;
            this.nO94(adaptiveView.VMvM());
            this.AdaptiveView.gMvH(new EventHandler(this.OnAdaptiveViewChanged));
        }

        private void OnAdaptiveViewChanged(object sender, EventArgs e)
        {
            this.nO94(this.AdaptiveView.VMvM());
        }

        protected override void GL0S(b14t.c14w e)
        {
            if (!this.CO95())
                return;
            this.AdaptiveView.Info.Value = true;
            base.GL0S(e);
        }
    }
}
