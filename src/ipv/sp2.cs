namespace ipv
{
    /// <summary>
    /// The page behind a property-pane client's current object. Build A holds the same class as
    /// FVnq.bVnM, build B as SoF.ClientModelExtensions.
    /// </summary>
    public static class sp2
    {
        /// <summary>
        /// The current object itself when it is a page, else the page that owns it; null when the
        /// client has no current object.
        /// </summary>
        public static yFn.SFf fTTA(Ppf.opO client)
        {
            return (yFn.SFf)RFO.SF0.c0xQ(client.cCAx());
        }

        /// <summary>The page of the client's current object, as the object itself reports it (qCEh).</summary>
        public static yFn.SFf uTTj(hdw.Xdn client)
        {
            return RFO.SF0.X0xG(client.cCAx());
        }
    }
}
