/*
 * Presents a set-widget-size action's width and height, each with a value string and a scope,
 * along with its anchor, easing and duration. Every member forwards to njNu() with aOsL() as the
 * first argument, and no state is held here.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;

namespace WidgetSizeActions
{
    public class SetWidgetSizeActionModel : kAu.dAH<Quaratia.DocumentModel.Interaction.IxSetWidgetSizeAction>
    {
        public string GetWidthValue() => njNu().GetWidthValue(aOsL());

        public Q98.Q9a GetWidthScope() => njNu().GetWidthScope(aOsL());

        public string GetHeightValue() => njNu().GetHeightValue(aOsL());

        public Q98.Q9a GetHeightScope() => njNu().GetHeightScope(aOsL());


		public void SetWidth(string value, Q98.Q9a scope)
		{
			njNu().SetWidth(aOsL(), value, scope);
		}


		public void SetHeight(string value, Q98.Q9a scope)
		{
			njNu().SetHeight(aOsL(), value, scope);
		}

        /// <summary>
        /// The anchor is a plain string, passed through unchanged in both directions.
        /// </summary>
        public string Anchor
		{
			get {
				var a = njNu().GetAnchor(aOsL());
				return a;
			}
			set {
				njNu().SetAnchor(aOsL(), value);
			}
		}

        /// <summary>
        /// Easing is exposed as the AnimationEasing enum itself, so callers need no int cast.
        /// </summary>
        public Quaratia.DocumentModel.Expressions.AnimationEasing Easing
        {
            get => njNu().GetEasing(aOsL());
            set => njNu().SetEasing(aOsL(), value);
        }
      

        public double Duration
		{
			get {
				var a = njNu().GetDuration(aOsL());
				return a;
			}
			set {
				njNu().SetDuration(aOsL(), value);
			}
		}

        public SetWidgetSizeActionModel()
	    {
		    Lraj.eraw.uYtZJ6();
	    }
}
}
