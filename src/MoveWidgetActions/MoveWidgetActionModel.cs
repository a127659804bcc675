/*
 * Presents a move-widget action's settings as getters and setters: X and Y values with their
 * literals and scopes, move type, easing, duration, trajectory and boundary condition. Every
 * member forwards to njNu() and passes aOsL() as the first argument, so no state is kept in this
 * class. Enum settings cross this boundary as plain ints.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;

namespace MoveWidgetActions
{
    public class MoveWidgetActionModel : kAu.dAH<Quaratia.DocumentModel.Interaction.IxMoveWidgetAction>
    {
        public string XValue => njNu().GetXText(aOsL());

        public string YValue => njNu().GetYText(aOsL());

        public Quaratia.DocumentModel.Expressions.StringLiteral GetXLiteral() => njNu().GetXLiteral(aOsL());

        public Quaratia.DocumentModel.Expressions.StringLiteral GetYLiteral() => njNu().GetYLiteral(aOsL());

        public Q98.Q9a GetXScope() => njNu().GetXScope(aOsL());

        public Q98.Q9a GetYScope() => njNu().GetYScope(aOsL());

        /// <summary>
        /// Goes through GetMoveType and converts the enum with IxConstants.ToDisplayString, so this
        /// text matches what SetMoveTypeText parses back.
        /// </summary>
        public string GetMoveTypeText() => Quaratia.DocumentModel.Expressions.IxConstants.ToDisplayString(GetMoveType());

        public Quaratia.DocumentModel.Expressions.MoveBehavior GetMoveType() => njNu().GetMoveType(aOsL());

        /// <summary>
        /// The easing enum is exposed as its int value. SetEasing casts an int back to
        /// AnimationEasing without checking its range.
        /// </summary>
        public int GetEasing() => (int)njNu().GetEasing(aOsL());

        public string GetDurationText()
        {
            // double.ToString() uses the current culture, so 0.5 may come back as "0.5" or "0,5".
            double duration = njNu().GetDuration(aOsL());
            return duration.ToString();
        }

        public int Trajectory => (int)njNu().GetTrajectory(aOsL());

        public Quaratia.DocumentModel.Expressions.Expr BoundaryCondition
        {
            get => njNu().GetBoundaryCondition(aOsL());
            set => njNu().SetBoundaryCondition(aOsL(), value);
        }

		public void SetXValue(string value, Q98.Q9a scope)
		{
            njNu().SetXValue(aOsL(), value, scope);
		}

		public void SetYValue(string value, Q98.Q9a scope)
		{
			njNu().SetYValue(aOsL(), value, scope);
		}

		public void SetMoveTypeText(string text)
		{
			// Parses the display text into a MoveBehavior, then stores it through SetMoveType like
			// any enum-based write.
			SetMoveType(Quaratia.DocumentModel.Expressions.IxConstants.DisplayStringToMoveBehavior(text));
		}

        public void SetMoveType(Quaratia.DocumentModel.Expressions.MoveBehavior moveType)
        {
		    njNu().SetMoveType(aOsL(), moveType);
        }

		public void SetEasing(int easing)
		{
			// Any int is cast to AnimationEasing unchecked, so a value outside the enum is passed
			// on as it is.
			njNu().SetEasing(aOsL(), (Quaratia.DocumentModel.Expressions.AnimationEasing)easing);
		}

        public void SetDuration(double duration)
        {
		    njNu().SetDuration(aOsL(), duration);
        }

		public void SetTrajectory(int trajectory)
		{
			njNu().SetTrajectory(aOsL(), (Quaratia.DocumentModel.Expressions.MoveTrajectory)trajectory);
		}

        public MoveWidgetActionModel()
        {
	        Lraj.eraw.uYtZJ6();
        }
    }
}
