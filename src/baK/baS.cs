/*
 * Wraps BaX with a key string that is stored at construction and returned unchanged by JtFq.
 */
namespace baK
{
    using System.Drawing.Text;
    using System.Security.Cryptography;

    using Microsoft.Win32;

    using LaU;

    public class baS : BaX
    {
        private readonly string propertyKey;
        #region Constructors

        public baS(string key, string description, int defaultValue, int saveType)
            : base(description, defaultValue, saveType) => propertyKey = key;
        #endregion

        public string JtFq() => propertyKey;
    }
}
