/*
 * Declares an empty generic subclass of WCq for MWO-derived items that adds no members.
 */
using MC3;
using P57;
using Q7D;
using sWC;
using XrKJ;

namespace zWw
{
    public class KW2<gWW> : WCq<gWW> where gWW : MWO
    {
    }

}
