namespace XrKJ
{
    /// <summary>
    /// A hue, saturation and lightness triple, as the colour conversions read it.
    /// </summary>
    public struct beg<T1, T2, T3>
    {
        public readonly T1 H;
        public readonly T2 S;
        public readonly T3 L;

        public beg(T1 h, T2 s, T3 l)
        {
            H = h;
            S = s;
            L = l;
        }
    }
}
