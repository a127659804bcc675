namespace w8h
{
    /// <summary>
    /// Dialog content that edits the text of a string literal (build C; build B's Fgc.cgL, the
    /// readable RichTextExpressionEditor): one multi-line text box with the literal's text. The
    /// content is its dialog's content from construction on; after the dialog closes, TtnV gives
    /// the edited text and wtn5 the literal's scope (local variables), which this editor keeps as
    /// it was given. The data sets of the object the literal belongs to and of the target object
    /// are the literal's repeater scopes (Data and ctnD).
    /// </summary>
    public class B8c : H4h.k4c
    {
        private readonly lFX.aFp scope;
        private readonly uJ0.ILifeCycleItem thisObject;
        private readonly Gxd9.MxdE targetObject;
        private readonly P0y.H0b textBox;
        private VJc.ProjectDocument document;
        private bool option;

        public B8c(h49.O4E dialog, hdw.Xdn client, pJE.tJh diagram, lFX.aFp scope, object text, uJ0.ILifeCycleItem thisObject, Gxd9.MxdE targetObject) : base(dialog)
        {
            this.scope = scope;
            this.thisObject = thisObject;
            this.targetObject = targetObject;
            textBox = new P0y.H0b();
            // The box wraps and takes line breaks, so a long or multi-line text stays readable.
            textBox.Fvj7(true);
            textBox.XvjH(true);
            textBox.Text = text == null ? string.Empty : text.ToString();
            Content = textBox;
        }

        /// <summary>The data set of the object the literal belongs to, its repeater scope.</summary>
        public UJo.BJY Data
        {
            get
            {
                YJv.oJ2 owner = thisObject as YJv.oJ2;
                return owner == null ? null : owner.Data;
            }
        }

        /// <summary>The data set of the target object, the literal's target repeater scope.</summary>
        public UJo.BJY ctnD()
        {
            YJv.oJ2 target = targetObject as YJv.oJ2;
            return target == null ? null : target.Data;
        }

        /// <summary>The project document the literal's variables come from.</summary>
        public void KtnH(VJc.ProjectDocument value)
        {
            document = value;
        }

        /// <summary>
        /// The option flag the callers pass on (the grid its vhoU flag); the plain text editor
        /// keeps it for the richer editor it stands in for.
        /// </summary>
        public void Ptn8(bool value)
        {
            option = value;
        }

        /// <summary>The edited text.</summary>
        public string TtnV()
        {
            return textBox.Text;
        }

        /// <summary>The literal's scope, as given.</summary>
        public lFX.aFp wtn5()
        {
            return scope;
        }
    }
}
