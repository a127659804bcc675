using System;
using System.Windows.Forms;

using Quaratia.Platform;

using Quaratia;
using nUd5;

namespace vUmW
{
    /// <summary>
    /// Caption is forced to uppercase on every assignment, so reading Text never returns the casing
    /// that was set.
    /// </summary>
    public sealed class UppercaseButton : yUdP
    {
        /// <summary>
        /// Nothing in this class assigns this slot; it stays null until set elsewhere.
        /// </summary>
        internal static UppercaseButton instance = null;

        /// <summary>
        /// A heading label; the base sets the caption through Text, so it is stored in uppercase.
        /// </summary>
        public UppercaseButton(string text = "") : base(text)
        {
        }

        // The Text property stores the caption in uppercase.
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Convert the button text to uppercase.
                base.Text = value?.ToUpper();
            }
        }

        /// <summary>
        /// True while the shared slot is unset.
        /// </summary>
        internal static bool IsInstanceMissing()
        {
            return instance == null;
        }

        internal static UppercaseButton GetInstance()
        {
            return instance;
        }
    }
}
