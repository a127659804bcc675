namespace TO7
{
    /// <summary>
    /// A native control kind that the desktop platform services do not provide (tClf&lt;zOQ&gt;
    /// reports it as not implemented).
    /// </summary>
    public interface zOQ : VOA.JOH
    {
    }
}
