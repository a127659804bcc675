/*
 * Wraps a set-repeater-to-page action by forwarding each call to the ntp7() object with the VylF()
 * value. The page type crosses as an int through SetPageTypeFunctions, and the page value is a
 * text plus a scope.
 */
namespace RepeaterPageActionViewModels
{
   public class SetRepeaterToPageActionViewModel : YG1.kGg<Quaratia.DocumentModel.Interaction.IxSetRepeaterToPageAction>
   {
      public int GetSetPageTypeIndex() => Quaratia.DocumentModel.Interaction.SetPageTypeFunctions.ToInt(this.ntp7().GetPageType(this.VylF()));
      public void SetSetPageTypeIndex(int a) => this.ntp7().SetPageType(this.VylF(), Quaratia.DocumentModel.Interaction.SetPageTypeFunctions.ToSetPageType(a));
      public string GetPageValueText() => this.ntp7().GetPageValueText(this.VylF());
      /// <summary>
      /// The scope is read from the full page-value object, while the text comes from
      /// GetPageValueText.
      /// </summary>
      public lFX.aFp GetPageValueScope() => this.ntp7().GetPageValue(this.VylF()).Scope;
      public void SetPageValue(string a, lFX.aFp b)
      {
	 this.ntp7().SetPageValue(this.VylF(), a, b);
      }
      public void SetPageValueDefault()
      {
	 this.ntp7().ClearPageValue(this.VylF());
      }

      public SetRepeaterToPageActionViewModel()
    {VxDz.txDm.oWct5B();}
   }
}
