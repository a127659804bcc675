/*
 * Sets up the dialog's content: a grid holding a caption label above a non-editable server
 * dropdown, whose selection handler is wired before the list is filled. When the dialog closes
 * with OK, the selected account from sNmj is checked first by ClientSettings.WAR and then by the
 * validator. If either check fails, the closing event gets d158(true); only a validator failure
 * also shows a message.
 */
namespace BNmL
{
   public  partial  class yNmq : CNUY.lNUB
   {
      private Quaratia.Components.ComboBox  serverList;
      private readonly JOtS.NOtZ  serverValidator;
      /// <summary>
      /// Position of the "Manage" entry in the dropdown, compared against on each selection change.
      /// </summary>
      private int  manageItemIndex;
      /// <summary>
      /// Last selected position that was not "Manage", restored when the manage dialog is not
      /// confirmed.
      /// </summary>
      private int  lastServerIndex;

      private void  OnDialogClosing(object  sender, O155.J15P  e)
      {
         string message;
         if ((TNUd().GetDialogResult() == Quaratia.Platform.AxDialogResult.OK))
         {
            if (! Quaratia.Client.ClientSettings.WAR(sNmj(), true))
            {
               e.d158(true);
               return;
            }
            if (serverValidator.VOt2(sNmj(), out message))
            {
               return;
            }
            // A blank validator message is replaced by a resource text so the user never sees an
            // empty alert.
            if (EVXj.StringExtensions.IsNullOrEmpty(message) || EVXj.StringExtensions.IsWhiteSpace(message))
            {
               message = lLQ0.ELQe.ULf1(158532);
            }
            B12G.C123.X12Z(message, null);
            e.d158(true);
         }
      }
      
      private void  BuildContent(int  selectedIndex)
      {
         WUWq.GridDefinition  grid;
         nUd5.yUdP  label;
         Quaratia.Components.ComboBox  list;
         grid = new WUWq.GridDefinition();
         // One column and two rows: the label goes in the first row and the dropdown in the
         // second.
         grid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
         grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
         grid.KO99(new BAW8.BoundingBox(10d, 0d, 10d, 5d));
         grid.pUWp(5d);
         label = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
         label.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(158726));
         list = new Quaratia.Components.ComboBox();
         list.IsEditable = false;
         list.DOr8(Quaratia.Platform.ControlSize.RegularTall);
         list.TextBottomMargin = 0d;
         list.AutoSizeDropDownWidth = true;
         list.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
         // The field must be set before LoadServers, which fills and selects through serverList.
         serverList = list;
         serverList.nON7(new System.EventHandler<B148.r144>(OnServerListSelectionChanged));
         LoadServers(selectedIndex);
         grid.WOFX(new XOFN.YOFg[] { label, serverList });
         Content = grid;
      }
   }
}
