/*
 * A frameless window that shows an invitation link and, optionally, a password. The constructor
 * sets the title and token, then picks a size through ShowPassword. Setting ShowPassword only
 * resizes the window. All other properties are plain accessors over their backing fields. The
 * window always reports itself as not resizable.
 */
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;
using h49;
using hVv;
using norratra;
using o8J;
using pxAF;
using X5SG;
using gxqi;
using System;


namespace eZu
{
    /// <summary>
    /// 展示密码和链接的弹框
    /// </summary>
    public class PasswordLinkWindow : AxFramelessDialogWindow
    {
        private bool _customSetting;
        private bool _isInternet;
        private string _password;
        private ITokenWithLink _publishToken;
        private bool _showPassword;
        private bool _success = false;
        private Exception _error;
        private bool _copyNotification;

        /// <summary>
        /// Both parameters are optional, and a null token is stored as it is.
        /// </summary>
        public PasswordLinkWindow(ITokenWithLink publishToken = null, bool showPassword = false)
        {
            Title = Str.InvitationWindowTitle;
            PublishToken = publishToken;
            ShowPassword = showPassword;
        }

        public bool ShowPassword
        {
            // The property is write-only and never touches _showPassword. Reading that field goes
            // through PasswordShown instead.
            set
            {
                // For example, true gives a 300 by 190 size with a 1000 by 190 maximum. False
                // gives 150 by 100 with a 1000 by 100 maximum. In both cases the height stays
                // fixed while the width can grow to 1000.
                if (value)
                {
                    Size = new WPFSize(300, 190);
                    MaximumSize = new WPFSize(1000, 190);
                }
                else
                {
                    Size = new WPFSize(150, 100);
                    MaximumSize = new WPFSize(1000, 100);
                }
            }
        }

        public bool CustomSetting
        {
            get => _customSetting;
            set => _customSetting = value;
        }

        public bool IsInternet
        {
            get => _isInternet;
            set => _isInternet = value;
        }

        public string Password
        {
            get => _password;
            set => _password = value;
        }

        public ITokenWithLink PublishToken
        {
            get => _publishToken;
            set => _publishToken = value;
        }

        /// <summary>
        /// This property is separate from ShowPassword. Setting one does not change the other.
        /// </summary>
        public bool PasswordShown
        {
            get => _showPassword;
            set => _showPassword = value;
        }

        public bool Success
        {
            get => _success;
            set => _success = value;
        }

        public Exception Error
        {
            get => _error;
            set => _error = value;
        }

        public bool CopyNotification
        {
            get => _copyNotification;
            set => _copyNotification = value;
        }

        /// <summary>
        /// The getter always returns false, and any assignment is ignored.
        /// </summary>
        public override bool Resizable
        {
            get => false;
            set { }
        }
    }
}
