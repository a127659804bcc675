/*
 * A dialog window that exposes its link info read-only through Link, backed by a readonly field.
 */
using H4h;
using W0C;

namespace rZ7
{
    public class EditLinkWindow : AxDialogWindow
    {
        #region Variables
        private readonly AxLinkInfo _link;
        #endregion

        #region Properties
        public AxLinkInfo Link => _link;
        #endregion
    }
}
