/*
 * Reports whether a tag is one of three fixed names, matched exactly; non-string or null tags give
 * false.
 */
namespace Quaratia.Html
{
    public abstract class HtmlHelper
    {
        public static bool IsWrappingElement(object tag)
        {
            switch (tag)
            {
                case "example":
                case "rprootstyle":
                case "rpannotation":
                    return true;
            }
            return false;
        }
    }
}
