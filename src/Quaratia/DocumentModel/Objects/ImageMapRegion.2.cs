namespace Quaratia.DocumentModel.Objects
{
   /// <summary>
   /// The members of the image map region that wait on what the tree lacks: the base's
   /// HasDefaultFormattableText and ToRP, the export options (Reporter.ReportLevel) and
   /// IMAGEMAP_INTERACTIONS.
   /// </summary>
   public partial class ImageMapRegion
   {
      public override bool HasDefaultFormattableText()
      {
         return true;
      }

      /// <summary>
      /// When image maps are masked, the map interactions are emitted first and the base export
      /// always follows.
      /// </summary>
      public override void ToRP(Reporter.ReportLevel options)
      {
         if (options.MaskImageMaps)
         {
            this.ToRP(options.GetRPX(), IMAGEMAP_INTERACTIONS);
         }

         base.ToRP(options);
      }
   }
}
