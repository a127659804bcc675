/*
 * VNRt is an editor of the wNRh.VNRm kind: NLaq runs the base step and then calls wKr(false) on
 * uNa6(), and QLaj accepts only diagram-backed kc87 objects that pass two yIp0 checks.
 */
namespace uNRd
{
    public class VNRt : wNRh.VNRm
    {
        internal static VNRt tF0C;
        protected override void
NLaq()
        {
            base.NLaq();
            this.uNa6().wKr(false);
            return;
        }


        /// <summary>
        /// Returns false unless the base check passes, Sus() is a kc87 with a non-null
        /// DiagramObject, and yIp0 is false for both looked-up keys.
        /// </summary>
        protected override bool QLaj()
        {
            if (!base.QLaj())
                return false;

            var obj = this.uNa6().Sus() as Jc8D.kc87;
            if (obj == null)
                return false;
            if (obj.DiagramObject == null)
                return false;
            if (qIpQ.WidgetTreeExtensions.yIp0(obj.DiagramObject, lLQ0.ELQe.ULf1(16832)))
                return false;
            return !qIpQ.WidgetTreeExtensions.yIp0(obj.DiagramObject, lLQ0.ELQe.ULf1(17240));
        }
        internal static bool nF0R()
        {
            return tF0C == null;
        }
        internal static VNRt JF06()
        {
            return tF0C;
        }
    }
}
