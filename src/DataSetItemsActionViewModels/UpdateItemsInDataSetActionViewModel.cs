/*
 * A thin view model over an update-items-in-data-set action. Each getter and setter forwards to
 * the object returned by ntp7(), passing the VylF() value as the first argument, so the class
 * keeps no state of its own. The selection mode is a single ItemSelectionType: the four
 * IsSelection… checks read it and the four Select… methods write it. Row indices, rule text and
 * scope, columns and cell values each go through their own model call.
 */
using System;
using System.Collections.Generic;

namespace DataSetItemsActionViewModels
{
   public class UpdateItemsInDataSetActionViewModel : YG1.kGg<Quaratia.DocumentModel.Interaction.IxUpdateItemsInDataSetAction>
   {
      public void AssignRepeater()
      {
	 // The as cast yields null for any diagram object that is not a Repeater, and then the method
	 // does nothing.
	 Quaratia.DocumentModel.Objects.Repeater repeater = this.DiagramObject as Quaratia.DocumentModel.Objects.Repeater;
	 if(repeater != null)
	 {
	    // The model's AddColumn(path, Repeater) is the repeater sync (info k1LF).
	    this.ntp7().AddColumn(this.VylF(), repeater);
	 }
      }
      /// <summary>
      /// Each check queries the model again rather than caching, so it always reflects the latest
      /// SetSelectionType call.
      /// </summary>
      public bool IsSelectionThis() => this.ntp7().GetSelectionType(this.VylF()) == Quaratia.DocumentModel.Interaction.ItemSelectionType.This;
      public bool IsSelectionRule() => this.ntp7().GetSelectionType(this.VylF()) == Quaratia.DocumentModel.Interaction.ItemSelectionType.Rule;
      public bool IsSelectionMarked() => this.ntp7().GetSelectionType(this.VylF()) == Quaratia.DocumentModel.Interaction.ItemSelectionType.Marked;
      public bool IsSelectionRowIndex() => this.ntp7().GetSelectionType(this.VylF()) == Quaratia.DocumentModel.Interaction.ItemSelectionType.RowIndex;
      public string GetRowIndices() => this.ntp7().GetRowIndices(this.VylF());
      public string GetRuleText() => this.ntp7().GetRuleText(this.VylF());
      public lFX.aFp GetRuleScope() => this.ntp7().GetRuleScope(this.VylF());
      public IEnumerable<string> GetUnaddedColumns() => this.ntp7().GetUnaddedColumns(this.VylF());
      /// <summary>
      /// These Guids are the values AddColumn expects, while DeleteColumn takes a positional index
      /// instead.
      /// </summary>
      public List<Guid> GetUnaddedColumnIds() => this.ntp7().GetUnaddedColumnIds(this.VylF());
      public UJo.BJY GetDataSet() => this.ntp7().GetDataSet(this.VylF());

      public void SelectThis() => this.ntp7().SetSelectionType(this.VylF(), Quaratia.DocumentModel.Interaction.ItemSelectionType.This);
      public void SelectByRule() => this.ntp7().SetSelectionType(this.VylF(), Quaratia.DocumentModel.Interaction.ItemSelectionType.Rule);
      public void SelectMarked() => this.ntp7().SetSelectionType(this.VylF(), Quaratia.DocumentModel.Interaction.ItemSelectionType.Marked);
      public void SelectByRowIndex() => this.ntp7().SetSelectionType(this.VylF(), Quaratia.DocumentModel.Interaction.ItemSelectionType.RowIndex);
      public void SetRowIndices(string a) => this.ntp7().SetRowIndices(this.VylF(), a);
      public void SetRule(string a, lFX.aFp b) => this.ntp7().SetRule(this.VylF(), a, b);
      // The model's UnaddColumn(path, Guid) adds the column's row (info O1Ls).
      public void AddColumn(Guid a) => this.ntp7().UnaddColumn(this.VylF(), a);
      public void DeleteColumn(int index) => this.ntp7().DeleteColumn(this.VylF(), index);
      /// <summary>
      /// The two ints and the new value c reach UpdateValue in the same order they are received.
      /// </summary>
      public void EditCell(int a, int b, NJk.BJN c) => this.ntp7().UpdateValue(this.VylF(), a, b, c);


      public UpdateItemsInDataSetActionViewModel()
    {VxDz.txDm.oWct5B();}

   }
}
