/*
 * Records an undoable change to an inline frame's default link target, border visibility and
 * scroll bars. The constructor snapshots the frame's current three values before storing the new
 * ones, so it must be built before the frame is altered. Commit writes the new values and RollBack
 * restores the snapshot, each then calling the base implementation, while GetObjectsToSelect names
 * the frame to select afterwards.
 */
using System.Collections.Generic;
using MelsaVanLib.Edits;

namespace Quaratia.DocumentModel.Objects
{
   public class InlineFrameEdit : CommandEditBase
   {
      public InlineFrame EditedObject { get { return mEdited; } }

      private readonly Quaratia.DocumentModel.Interaction.IxTarget mOriginalLinkTarget;
      private readonly Quaratia.DocumentModel.Interaction.IxTarget mNewLinkTarget;
      private readonly FrameScrollBars mNewScrollbars;
      private readonly FrameScrollBars mOriginalScrollbars;
      private readonly bool mNewShowBorder;
      private readonly bool mOriginalShowBorder;
      private readonly InlineFrame mEdited;

      public InlineFrameEdit(InlineFrame widget, Quaratia.DocumentModel.Interaction.IxTarget newLinkTarget, bool newShowBorder, FrameScrollBars newScrollbars)
         : base(true)
      {
         mEdited = widget;

         // The originals are captured here rather than at Commit, so RollBack returns the frame to
         // its state when the edit was created, discarding any change made in between.
         mOriginalLinkTarget = widget.DefaultTarget;
         mOriginalShowBorder = widget.ShowBorder;
         mOriginalScrollbars = widget.Scrollbars;

         mNewLinkTarget = newLinkTarget;
         mNewShowBorder = newShowBorder;
         mNewScrollbars = newScrollbars;
      }

      public override void Commit()
      {
         EditedObject.DefaultTarget = mNewLinkTarget;
         EditedObject.ShowBorder = mNewShowBorder;
         EditedObject.Scrollbars = mNewScrollbars;

         // The three properties are set before the base Commit runs, so base logic sees the new
         // values.
         base.Commit();
      }

      public override void RollBack()
      {
         EditedObject.DefaultTarget = mOriginalLinkTarget;
         EditedObject.ShowBorder = mOriginalShowBorder;
         EditedObject.Scrollbars = mOriginalScrollbars;

         base.RollBack();
      }

      /// <summary>
      /// Yields nothing when the edit is not the current state and otherwise only the edited frame; the flag
      /// is ignored.
      /// </summary>
      public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool toSelectIfEmpty = false)
      {
         if (IsNotCurrentState)
         {
            yield break;
         }
         yield return EditedObject;
      }
   }

}
