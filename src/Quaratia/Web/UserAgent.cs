/*
 * Builds a static browser version string from the product version, once per type load.
 */
namespace Quaratia.Web
{
    public abstract class UserAgent
    {

        public static string QuaratiaBrowserVersion;

        static UserAgent()
        {
            HoldConstructors.Hold();
            QuaratiaBrowserVersion = "RP " + VersionInfo.Instance;
        }
    }

}
