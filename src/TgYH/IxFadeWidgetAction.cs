/*
 * Exposes a fade action's settings as properties. These cover show and hide durations, easings,
 * fade type, animate-in settings, the widget list and an optional package. Each accessor reads or
 * writes through a method on the object from Ggca(), passing OcJ9() first. Easing-type values
 * appear to callers as int and are cast to and from the library's enums.
 */
namespace TgYH
{
    public class IxFadeWidgetAction : Rgcl.lgcu<Quaratia.DocumentModel.Interaction.IxFadeWidgetAction>
    {
        public double Duration { get { return Ggca().k1yO(OcJ9()); } set { Ggca().U1y3(OcJ9(), value); } }
        /// <summary>
        /// The cast from int to FadeEasingType does no range check, so an integer outside the
        /// enum's named values reaches the setter unchanged.
        /// </summary>
        public int Easing { get { return (int)Ggca().w1yA(OcJ9()); } set { Ggca().x1yG(OcJ9(), (Quaratia.DocumentModel.Expressions.FadeEasingType)value); } }
        public int AnimationEasingShow { get { return (int)Ggca().j1yM(OcJ9()); } set { Ggca().Y1yE(OcJ9(), (Quaratia.DocumentModel.Expressions.AnimationEasing)value); } }
        public double DurationHide { get { return Ggca().Y1yq(OcJ9()); } set { Ggca().L1yw(OcJ9(), value); } }
        public int EasingHide { get { return (int)Ggca().z1yL(OcJ9()); } set { Ggca().v1yt(OcJ9(), (Quaratia.DocumentModel.Expressions.FadeEasingType)value); } }
        public int AnimationEasingHide { get { return (int)Ggca().V1yF(OcJ9()); } set { Ggca().e1yd(OcJ9(), (Quaratia.DocumentModel.Expressions.AnimationEasing)value); } }
        public bool BringToFront { get { return Ggca().n1ys(OcJ9()); } set { Ggca().a1ym(OcJ9(), value); } }
        public Quaratia.DocumentModel.Interaction.FadeActionType FadeType { get { return Ggca().A1y9(OcJ9()); } set { Ggca().D1yh(OcJ9(), value); } }
        public Quaratia.DocumentModel.Interaction.ShowType AnimateIn { get { return Ggca().c1yH(OcJ9()); } set { Ggca().P1yo(OcJ9(), value); } }
        /// <summary>
        /// Setting the widgets also stores the same value in the static FadeWidgetInfo.s11N, which
        /// every instance shares, so the most recent assignment from any instance wins.
        /// </summary>
        public KABK.fABu Widgets { get { return Ggca().K1yT(OcJ9()); } set { Ggca().i1yQ(OcJ9(), value); Quaratia.DocumentModel.Interaction.FadeWidgetInfo.s11N = value; } }
        public int AnimateInEasing { get { return (int)Ggca().A1yj(OcJ9()); } set { Ggca().d1yf(OcJ9(), (Quaratia.DocumentModel.Expressions.AnimationEasing)value); } }
        public double AnimateInDuration { get { return Ggca().I1yb(OcJ9()); } set { Ggca().A1yv(OcJ9(), value); } }
        public Quaratia.DocumentModel.Interaction.CompressDistance CompressDistance { get { return Ggca().E1yi(OcJ9()); } set { Ggca().t1yn(OcJ9(), value); } }
        /// <summary>
        /// The resource and tag are written in one call; read them back separately through
        /// OptionalPackage_Name and OptionalPackage_Tag.
        /// </summary>
        public void OptionalPackage_Set(string resource, lyIT.IyIH tag) { Ggca().X1ye(OcJ9(), resource, tag); }
        public lyIT.IyIH OptionalPackage_Tag { get { return Ggca().J1yB(OcJ9()); } }
        public string OptionalPackage_Name { get { return Ggca().o1yY(OcJ9()); } }
        /// <summary>
        /// Uses double.ToString() under the current culture, so a duration of 1.5 may render as
        /// "1,5" in some cultures.
        /// </summary>
        public string zDurProperty { get { return Duration.ToString(); } }
        public string zDurHideProperty { get { return DurationHide.ToString(); } }
        public bool zIsCompatible { get { return Ggca().B1y0(OcJ9()); } }
    }
}
