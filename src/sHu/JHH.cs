namespace sHu
{
    /// <summary>
    /// An action on one argument (build B).
    /// </summary>
    public delegate void JHH<in T>(T arg);
}
