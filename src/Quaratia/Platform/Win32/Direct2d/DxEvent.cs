namespace Quaratia.Platform.Win32.Direct2d
{
    /// <summary>
    /// Steps of the Direct2D drawing path that the performance log times: a whole control
    /// render, its background, the composite of one paint node, a pushed layer and the load of a
    /// WIC image. The log writes the number of the event, so the order is kept.
    /// </summary>
    public enum DxEvent
    {
        DrawingControlRender,
        DrawingControlBackground,
        PaintNodeComposite,
        PushLayer,
        LoadWicImage
    }
}
