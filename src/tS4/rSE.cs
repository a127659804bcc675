/*
 * An LSn subtype that adds only a static instance field, with HasNoInstance reporting whether it
 * is null and GetInstance returning it.
 */
using System.Diagnostics.CodeAnalysis;
using qSS;
namespace tS4
{
    public class rSE : qSS . LSn
    {
        internal static rSE instance;
        internal static bool HasNoInstance()
        {
            return instance == null;
        }
        internal static rSE GetInstance()
        {
            return instance;
        }
    }
}
