namespace gxqi
{
    public struct Qxqy
    {
    }
}
