namespace LaU
{
    /// <summary>
    /// An integer setting: its description, default value and save type, as baK.baS hands them on
    /// (baS adds the key). No caller in the tree reads them back yet, so only the constructor is
    /// written.
    /// </summary>
    public class BaX
    {
        private readonly string description;
        private readonly int defaultValue;
        private readonly int saveType;

        public BaX(string description, int defaultValue, int saveType)
        {
            this.description = description;
            this.defaultValue = defaultValue;
            this.saveType = saveType;
        }
    }
}
