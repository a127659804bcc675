namespace urgh
{
    public static class wrgk
    {
        /// <summary>Whether the first four bytes of the two arrays are equal (chunk types).</summary>
        public static bool Nc5M(byte[] first, byte[] second)
        {
            return first[0] == second[0] && first[1] == second[1] && first[2] == second[2] && first[3] == second[3];
        }
    }
}
