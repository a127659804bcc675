namespace srMT
{
    /// <summary>
    /// A variable as a variable table (OR9's GetVarByName) hands it out (build B; build C's
    /// VxbZ.vxb4, build A's UqpC.AqpD). Callers only hold it, pass it on and implement it.
    /// </summary>
    public interface irMv
    {
    }
}
