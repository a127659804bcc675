namespace s02
{
    /// <summary>
    /// Base of the editor's hot zones: areas drawn over the canvas that react to the mouse.
    /// </summary>
    public class u0C
    {
        protected u0C(sQP.HQ4 editor)
        {
            Lraj.eraw.uYtZJ6();
            Editor = editor;
        }

        public sQP.HQ4 Editor { get; }
    }
}
