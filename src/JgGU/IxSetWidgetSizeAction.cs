/*
 * Exposes a resize action's width, height, anchor, easing and duration as properties. Each
 * accessor forwards to a method on the object from Ggca(), passing OcJ9() as the first argument.
 */
using Quaratia.DocumentModel.Expressions;

namespace JgGU
{
    public class IxSetWidgetSizeAction : Rgcl.lgcu<Quaratia.DocumentModel.Interaction.IxSetWidgetSizeAction>
    {
        public string Width { get { return Ggca().D1qj(OcJ9()); } }
        public lyIT.IyIH WidthScope { get { return Ggca().o1qb(OcJ9()); } }
        public string Height { get { return Ggca().b1qB(OcJ9()); } }
        public lyIT.IyIH HeightScope { get { return Ggca().Y1qY(OcJ9()); } }
        /// <summary>
        /// A width and its scope are always written together in one call, so neither has its own
        /// setter.
        /// </summary>
        public void SetWidth(string width, lyIT.IyIH widthScope) { Ggca().k1qw(OcJ9(), width, widthScope); }
        public void SetHeight(string height, lyIT.IyIH heightScope) { Ggca().a1qt(OcJ9(), height, heightScope); }
        public string Anchor { get { return Ggca().O1q3(OcJ9()); } set { Ggca().Y1qd(OcJ9(), value); } }
        public AnimationEasing Easing { get { return Ggca().t1qG(OcJ9()); } set { Ggca().s1qm(OcJ9(), value); } }
        public double Duration { get { return Ggca().F1qE(OcJ9()); } set { Ggca().k1qh(OcJ9(), value); } }
    }
}
