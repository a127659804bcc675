using System;

namespace RepeaterDataSetActionViewModels
{
   /// <summary>
   /// View model for the action that points a repeater at a data set; it keeps its own action
   /// reference and refreshes the info text on each change.
   /// </summary>
   public class SetRepeaterToDataSetActionViewModel : oeu.Ceq
   {
      private Quaratia.DocumentModel.Interaction.IxSetRepeaterToDataSetAction action;


      public Quaratia.DocumentModel.Interaction.IxSetRepeaterToDataSetAction GetAction()
      {
	 return this.action;
      }

      public void SetAction(Quaratia.DocumentModel.Interaction.IxSetRepeaterToDataSetAction a)
      {
	 this.action = a;
	 // The change handler is hooked only when the diagram object is a repeater, so for other
	 // objects the info text refreshes only through SetAction and OnButtonStateChanged.
	 if(this.DiagramObject is Quaratia.DocumentModel.Objects.Repeater)
	    this.GetAction().ActionChanged += new EventHandler(this.OnActionChanged);

	 this.UpdateInfoText();
      }


      private void OnActionChanged(object a, EventArgs b)
      {
	 this.UpdateInfoText();
      }


      private void UpdateInfoText()
      {
	 this.Ryl4(this.qylq(), this.GetAction().GetSetRepeaterToDataSetText(this.VylF()));
      }

      protected override void OnButtonStateChanged()
      {
	 // Adds or removes this repeater's path depending on IsSelected, then refreshes the text before the
	 // base call so the base sees the updated state.
	 if(this.IsSelected())
	 {
	    this.GetAction().AddRepeaterPath(this.VylF());
	 }
	 else
	 {
	    this.GetAction().RemoveRepeaterPath(this.VylF());
	 }

	 this.UpdateInfoText();

	 base.OnButtonStateChanged();
      }

      public SetRepeaterToDataSetActionViewModel()
    {VxDz.txDm.oWct5B();}

      public bool GetSetToSelf() => this.GetAction().GetSetToRepeaterSelf(this.VylF());
      public CF6.oFZ GetOtherLocalDataSet() => this.GetAction().GetLocalDataSet(this.VylF());
      public void SetOtherLocalDataSet(CF6.oFZ a) => this.GetAction().SetSetRepeaterLocalDataSet(this.VylF(), a);
   }
}
