namespace CyeG
{
    public class Rye3
    {
        private System.Guid packageId;

        public System.Guid PackageId
        {
            get
            {
                return packageId;
            }
            set
            {
                packageId = value;
            }
        }

        public Rye3()
        {
            dLvA.DLvO.MTTr();
        }
    }
}
