/*
 * Holds the state of a dialog built on O4E: a password, a publish token, success and error
 * results, and flags for custom setting, internet, password display and copy notification. Several
 * fields can be reached both through a property and through short-named get and set methods that
 * work on the same field, so a change made one way is seen the other way. ShowPassword only
 * resizes the dialog, and the flag that PasswordShown reports is a separate value set on its own.
 */
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;
using ITokenWithLink = global::o8J.u8k;
using h49;
using hVv;
using norratra;
using o8J;
using pxAF;
using gxqi;
using System;


namespace eZu
{
    /// <summary>
    /// 展示密码和链接的弹框
    /// </summary>
    public class PasswordLinkWindow : O4E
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
        /// showPassword only chooses the dialog size through ShowPassword and does not set
        /// PasswordShown, which stays false.
        /// </summary>
        public PasswordLinkWindow(ITokenWithLink publishToken = null, bool showPassword = false)
        {
            PublishToken = publishToken;
            ShowPassword = showPassword;
        }

        /// <summary>
        /// Write-only: the value is not stored anywhere and only chooses which pair of sizes is
        /// applied.
        /// </summary>
        public bool ShowPassword
        {
            set
            {
                // True gives the sizes 300, 190 and false gives 150, 100. In both cases the
                // maximum keeps the same second value and raises the first value to 1000.
                if (value)
                {
                    DialogSize = new UxuM(300, 190);
                    MaxSize = new UxuM(1000, 190);
                }
                else
                {
                    DialogSize = new UxuM(150, 100);
                    MaxSize = new UxuM(1000, 100);
                }
            }
        }

        public bool CustomSetting
        {
            get => _customSetting;
            set => _customSetting = value;
        }

        /// <summary>
        /// Writes the same field as the CustomSetting setter.
        /// </summary>
        public void Uhje(bool value) => _customSetting = value;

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
        /// Chjr and Chjp read and write the same field as PublishToken.
        /// </summary>
        public u8k Chjr() => _publishToken;

        public void Chjp(u8k value) => _publishToken = value;

        public bool PasswordShown
        {
            get => _showPassword;
            set => _showPassword = value;
        }

        /// <summary>
        /// phjN and AhjS work on the field behind PasswordShown, not on the ShowPassword setter.
        /// </summary>
        public bool phjN() => _showPassword;

        public void AhjS(bool value) => _showPassword = value;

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
        /// PhjA and Jhjj read and write the same field as CopyNotification.
        /// </summary>
        public bool PhjA() => _copyNotification;

        public void Jhjj(bool value) => _copyNotification = value;

        /// <summary>
        /// Always false, and assignments are ignored, so the dialog never releases a content it
        /// does not have when it closes.
        /// </summary>
        public override bool OwnsContent
        {
            get => false;
            set { }
        }
    }
}
