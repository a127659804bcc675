namespace E0O
{
    /// <summary>
    /// A native control kind that the desktop platform services do not provide (tClf&lt;B00&gt;
    /// reports it as not implemented).
    /// </summary>
    public interface B00 : VOA.JOH
    {
    }
}
