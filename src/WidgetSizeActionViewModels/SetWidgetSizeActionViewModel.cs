/*
 * A view model for an action that sets a widget's size, forwarding every member to ntp7() with
 * VylF(). Width and height are each written as text together with a scope. The properties have no
 * backing fields, so every get reads the action again.
 */
namespace WidgetSizeActionViewModels
{
   public class SetWidgetSizeActionViewModel : YG1.kGg<Quaratia.DocumentModel.Interaction.IxSetWidgetSizeAction>
   {
      public string GetWidthValue() => this.ntp7().GetWidthValue(this.VylF());
      public lFX.aFp GetWidthScope() => this.ntp7().GetWidthScope(this.VylF());
      public string GetHeightValue() => this.ntp7().GetHeightValue(this.VylF());
      public lFX.aFp GetHeightScope() => this.ntp7().GetHeightScope(this.VylF());
      public void SetWidth(string a, lFX.aFp b)
      {
	 this.ntp7().SetWidth(this.VylF(), a, b);
      }
      public void SetHeight(string a, lFX.aFp b)
      {
	 this.ntp7().SetHeight(this.VylF(), a, b);
      }
      /// <summary>
      /// The anchor string passes through without any check in this class.
      /// </summary>
      public string Anchor
      {
	 get => this.ntp7().GetAnchor(this.VylF());
	 set => this.ntp7().SetAnchor(this.VylF(), value);
      }
      public Quaratia.DocumentModel.Expressions.AnimationEasing Easing
      {
	 get => this.ntp7().GetEasing(this.VylF());
	 set => this.ntp7().SetEasing(this.VylF(), value);
      }
      public double Duration
      {
	 get => this.ntp7().GetDuration(this.VylF());
	 set => this.ntp7().SetDuration(this.VylF(), value);
      }

      public SetWidgetSizeActionViewModel()
    {VxDz.txDm.oWct5B();}
   }
}
