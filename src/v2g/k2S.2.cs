namespace v2g
{
    /// <summary>
    /// The generic control factory (Crv2.UrvC.lF7e) hosts the text editing control in a
    /// windowless overlay, so it is an R2e.t2r control as well.
    /// </summary>
    public partial interface k2S : R2e.t2r
    {
    }
}
