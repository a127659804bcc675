/*
 * A thin view model over a move-widget action for an editor. Each member forwards to the object
 * from ntp7(), with the VylF() value as the first argument. It covers the X and Y values, move
 * behavior, easing, duration, trajectory and boundary condition. Enums reach the UI as ints for
 * easing and trajectory, converted by casts, or as display strings for move behavior, converted
 * through IxConstants.
 */
using System;

namespace MoveWidgetActionViewModels
{
   public class MoveWidgetActionViewModel : YG1.kGg<Quaratia.DocumentModel.Interaction.IxMoveWidgetAction>
   {
      public string XValue => this.ntp7().XValueText(this.VylF());
      public string YValue => this.ntp7().YValueText(this.VylF());
      public Quaratia.DocumentModel.Expressions.StringLiteral GetXLiteral() => this.ntp7().XValue(this.VylF());
      public Quaratia.DocumentModel.Expressions.StringLiteral GetYLiteral() => this.ntp7().YValue(this.VylF());
      public lFX.aFp GetXScope() => this.ntp7().GetXValueScope(this.VylF());
      public lFX.aFp GetYScope() => this.ntp7().GetYValueScope(this.VylF());
      /// <summary>
      /// This pairs with SetMoveTypeText, which parses the same display strings back through
      /// DisplayStringToMoveBehavior.
      /// </summary>
      public string GetMoveTypeText() => Quaratia.DocumentModel.Expressions.IxConstants.ToDisplayString(this.GetMoveType());
      public Quaratia.DocumentModel.Expressions.MoveBehavior GetMoveType() => this.ntp7().GetMoveType(this.VylF());
      /// <summary>
      /// The cast gives the enum's underlying value, so a member with value 2 becomes index 2;
      /// SetEasingIndex casts back, so any list order must match those values.
      /// </summary>
      public int GetEasingIndex() => (int)this.ntp7().GetAnimationEasing(this.VylF());
      public string GetDurationText()
      {
	 Double a = this.ntp7().GetDuration(this.VylF());
	 // Double.ToString() formats with the current culture, so the decimal separator depends on the
	 // locale.
	 return a.ToString();
      }
      public int Trajectory => (int)this.ntp7().GetMoveTrajectory(this.VylF());
      public Quaratia.DocumentModel.Expressions.Expr BoundaryCondition
      {
	 get => this.ntp7().GetBoundaryCondition(this.VylF());
	 set => this.ntp7().SetBoundaryCondition(this.VylF(), value);
      }
      public void SetXValue(string a, lFX.aFp b)
      {
	 this.ntp7().SetXValue(this.VylF(), a, b);
      }
      public void SetYValue(string a, lFX.aFp b)
      {
	 this.ntp7().SetYValue(this.VylF(), a, b);
      }
      public void SetMoveTypeText(string a) => this.SetMoveType(Quaratia.DocumentModel.Expressions.IxConstants.DisplayStringToMoveBehavior(a));

      public void SetMoveType(Quaratia.DocumentModel.Expressions.MoveBehavior a)
      {
	 this.ntp7().SetMoveType(this.VylF(), a);
      }
      public void SetEasingIndex(int a)
      {
	 // The int cast is unchecked, so an out-of-range index passes through as an undefined
	 // AnimationEasing value.
	 this.ntp7().SetAnimationEasing(this.VylF(), (Quaratia.DocumentModel.Expressions.AnimationEasing)a);
      }
      public void SetDuration(double a)
      {
	 this.ntp7().SetDuration(this.VylF(), a);
      }
      public void SetTrajectory(int a) => this.ntp7().SetMoveTrajectory(this.VylF(), (Quaratia.DocumentModel.Expressions.MoveTrajectory)a);


      public MoveWidgetActionViewModel()
    {VxDz.txDm.oWct5B();}
   }
}
