namespace qBP
{
    // The half of SBl that needs doj.UoC (out of the build for now).
    public partial class SBl
    {
        private doj.UoC documentSettings;

        public doj.UoC DocumentSettings
        {
            get
            {
                return documentSettings;
            }
            set
            {
                // Stores a copy made for this object rather than the caller's instance, so later
                // edits to the passed settings do not leak in; a null value throws.
                documentSettings = (doj.UoC)value.Copy(Vmsi());
            }
        }
    }
}
