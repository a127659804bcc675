namespace NNx
{
    /// <summary>
    /// Reads the parts of a build C URI (C30.I3t) in the asked format, as System.Uri gives them.
    /// </summary>
    public class ONs
    {
        public string XCFK(C30.I3t uri, Quaratia.Core.UriComponents components, Quaratia.Core.UriFormat format)
        {
            // Quaratia.Core's component and format values are System.Uri's.
            return new System.Uri(uri.AbsoluteUri).GetComponents((System.UriComponents)components, (System.UriFormat)format);
        }
    }
}
