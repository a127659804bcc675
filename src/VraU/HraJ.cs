namespace VraU
{
    /// <summary>The size of build B in whole pixels (width, height).</summary>
    public struct HraJ
    {
        public int pEFI;

        public int REFE;

        public HraJ(int width, int height)
        {
            pEFI = width;
            REFE = height;
        }
    }
}
