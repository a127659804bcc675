using System;

namespace TextRendering
{
    public class WinText : rrES.grEn
    {
        brxk.DrxA _drawableElement;
        public brxk.DrxA Text
        {
            get { return _drawableElement; }
            // Moving the zoom handler from the old element to the new one keeps only the current
            // text raising zoom for this view.
            private set
            {
                if (_drawableElement != null)
                {
                    _drawableElement.vcrK(new EventHandler<wrxg.BrxS>(OnZoom));
                }
                _drawableElement = value;
                if (_drawableElement != null)
                {
                    _drawableElement.ncro(new EventHandler<wrxg.BrxS>(OnZoom));
                }
            }
        }

        void OnZoom(object sender, wrxg.BrxS args)
        {
            Zoom(args.Scale, args.Anchor);
        }

        public virtual Quaratia.Platform.RichTextServices.LineHeightOptions qFXP()
        {
            return Quaratia.Platform.RichTextServices.LineHeightOptions.Browser;
        }

        public override string Name
        {
            get
            {
                var text = Text;
                // Returns an empty string when there is no text or the text has no name.
                return (text != null ? text.Name : null) ?? "";
            }
        }

        public WinText(orTC.yrTO view, brxk.DrxA text) : base(view)
        {
            Text = text;
        }

        public override void CFX0(FrTc.prTL drawing)
        {
            // Throws when the view was built with no text, since there is no null check here.
            Text.XcrJ(drawing);
        }
    }
}
