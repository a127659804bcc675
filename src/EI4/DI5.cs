/*
 * Stores the settings for one run: a source object, a choice between scaling and exporting, and
 * document flags that other code reads back through the internal getters. gI8 records the source
 * and marks the settings initialized. WIJ and eI2 are mutually exclusive: each turns its own mode
 * on and the other off, so whichever was called last decides the mode.
 */
using cUB;
using ImageMagick;

namespace EI4
{
    internal class DI5
    {
        // Methods
        public DI5()
        {
            // Initialize
            Scale = 1.0f;
            ShowFootnotes = true;
        }

        // Definitions
        private BUi source;

        /// <summary>
        /// Initialized is set to true whatever is passed, so a null source still counts as
        /// initialized.
        /// </summary>
        public void gI8(BUi a)
        {
            // Initialize.
            SetInitialized(true);
            source = a;
        }

        // Options
        private bool initialized;
        internal bool nIp()
        {
            return initialized;
        }
        private void SetInitialized(bool value)
        {
            initialized = value;
        }

        private bool scalingEnabled;
        /// <summary>
        /// The stored export target is kept, so calling eI2 again re-enables export without losing
        /// the target.
        /// </summary>
        public void WIJ(double a)
        {
            Scale = a;
            SetScalingEnabled(true);
            SetExportEnabled(false);
        }
        internal bool jyr()
        {
            return scalingEnabled;
        }
        private void SetScalingEnabled(bool value)
        {
            scalingEnabled = value;
        }

        // Scaling
        private double scale = 1.0f;
        internal double Scale
        {
            get { return scale; }
            private set { scale = value; }
        }

        // Export
        private bool exportEnabled;
        /// <summary>
        /// Scale keeps its last value while export is active.
        /// </summary>
        public void eI2(BUi a)
        {
            SetExportTarget(a); SetScalingEnabled(false); SetExportEnabled(true);
        }
        internal bool AyI()
        {
            return exportEnabled;
        }
        private void SetExportEnabled(bool value)
        {
            exportEnabled = value;
        }

        private BUi exportTarget;
        internal BUi MyU()
        {
            return exportTarget;
        }
        private void SetExportTarget(BUi value)
        {
            exportTarget = value;
        }

        // Document Options
        private bool showFootnotes = true;
        public bool ShowFootnotes
        {
            get { return showFootnotes; }
            set { showFootnotes = value; }
        }

        private bool optionEnabled = false;
        public bool byL()
        {
            return optionEnabled;
        }
        public void cyF(bool a)
        {
            optionEnabled = a;
        }
    }
}
