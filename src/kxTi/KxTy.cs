namespace kxTi
{
    /// <summary>
    /// The client's style controller (Xdn.Controller): the merged style of the selected objects,
    /// read and written by property name, with the text alignment and format commands. Declared
    /// here under the name its callers use; its members are still to be written (see the style
    /// panel Jqt.Jqv for the uses).
    /// </summary>
    public class KxTy
    {
        private readonly jxTc.fxTB insertLink;

        /// <summary>
        /// Build A's twin (TextFormatting.TextFormatController) takes the style with it; the style
        /// half is not written yet.
        /// </summary>
        public KxTy(jxTc.fxTB insertLink)
        {
            this.insertLink = insertLink;
        }

        /// <summary>The insert-link command; the text editors fire it from their menus.</summary>
        public jxTc.fxTB InsertLink
        {
            get { return insertLink; }
        }
    }
}
