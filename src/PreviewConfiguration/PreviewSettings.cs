namespace PreviewConfiguration
{
    /// <summary>
    /// The settings the preview server host (PreviewHosting.PreviewServerHost) is created with and
    /// registers as a service for the hosted application. The host itself reads none of them.
    /// </summary>
    public class PreviewSettings
    {
    }
}
