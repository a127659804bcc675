/*
 * Wraps a text editor control as a password field, with Password reading and writing the control's
 * Text and ShowPassword forwarding to the inner Editor. IsShowPassword and ReadOnly just hold
 * values in their own fields.
 */
namespace Quaratia.Core.SharedControls
{
    public class RequestPasswordDialog : TextEditorControl
    {
        public string Password
        {
            get { return Text; }
            set { Text = value; }
        }

        public void clearPassword()
        {
            Text = "";
        }

        public void resetPassword()
        {
            // Goes through the Password setter, so the fixed value ends up in Text.
            Password = "12345678";
        }




        private bool _isShowPassword;
        private bool _readOnly;

        public bool IsShowPassword
        {
            get { return _isShowPassword; }
            set { _isShowPassword = value; }
        }

        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
            }
        }

        /// <summary>
        /// Unlike IsShowPassword, this state lives on Editor rather than in this class.
        /// </summary>
        public bool ShowPassword
        {
            get { return Editor.ShowPassword; }
            set { Editor.ShowPassword = value; }
        }
    }
}
