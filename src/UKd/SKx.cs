namespace UKd
{
    public class SKx
    {
        public class dWw
        {
        }

        public class PWn
        {
        }
    }
}
