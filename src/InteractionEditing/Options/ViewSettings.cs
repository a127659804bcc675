/*
 * Holds view options: an optional target, a size mode that is either a numeric scale or a
 * reference object, and two booleans. The public setters keep the scale and reference modes
 * exclusive, and the internal properties let other code read which mode is active.
 */
namespace InteractionEditing.Options
{
    internal class ViewSettings
    {
        private Jdq.fd7 target;

        private bool hasTarget;

        private bool usesScale;

        /// <summary>
        /// Starts at 1.0 and can be read even while UsesScale is false.
        /// </summary>
        private double scale = 1.0;

        private bool usesReference;

        private Jdq.fd7 reference;

        /// <summary>
        /// Footnotes are shown unless this is set to false.
        /// </summary>
        private bool showFootnotes = true;

        private bool optionFlag;

        public void SetTarget(Jdq.fd7 a)
        {
            // HasTarget has no reset, so once a target is set it stays true, even when a is null.
            this.HasTarget = true;
            this.target = a;
        }

        internal bool HasTarget
        {
            get
            {
                return this.hasTarget;
            }
            private set
            {
                this.hasTarget = value;
            }
        }

        public void SetScale(double a)
        {
            // Switches to scale mode. Reference keeps its earlier value, but UsesReference becomes
            // false, so readers must check the flags rather than the values.
            this.Scale = a;
            this.UsesScale = true;
            this.UsesReference = false;
        }

        internal bool UsesScale
        {
            get
            {
                return this.usesScale;
            }
            private set
            {
                this.usesScale = value;
            }
        }

        internal double Scale
        {
            get
            {
                return this.scale;
            }
            private set
            {
                this.scale = value;
            }
        }

        public void SetScaleReference(Jdq.fd7 a)
        {
            // Mirrors SetScale: Scale keeps its last value, but UsesScale is cleared. Until either
            // setter runs, both mode flags are false.
            this.Reference = a;
            this.UsesReference = true;
            this.UsesScale = false;
        }

        internal bool UsesReference
        {
            get
            {
                return this.usesReference;
            }
            private set
            {
                this.usesReference = value;
            }
        }

        internal Jdq.fd7 Reference
        {
            get
            {
                return this.reference;
            }
            private set
            {
                this.reference = value;
            }
        }

        public bool ShowFootnotes
        {
            get
            {
                return this.showFootnotes;
            }
            set
            {
                this.showFootnotes = value;
            }
        }

        public bool OptionFlag
        {
            get
            {
                return this.optionFlag;
            }
            set
            {
                this.optionFlag = value;
            }
        }
    }
}
