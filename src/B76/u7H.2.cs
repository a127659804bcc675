namespace B76
{
    public static partial class u7H
    {
        /// <summary>
        /// The style new connectors start from.
        /// </summary>
        public static Err8.rrra ConnectorStyle { get; set; }
    }
}
