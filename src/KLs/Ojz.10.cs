namespace KLs
{
    public partial class Ojz : G0o.j0F<E0c.G0B>
    {
        // The client is kept in its own half: hdw.Xdn is not in the build yet.
        private hdw.Xdn Ph7v;

        public hdw.Xdn Client
        {
            get
            {
                return Ph7v;
            }
            set
            {
                Ph7v = value;
            }
        }
    }
}
