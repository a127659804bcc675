/*
 * Mutable holder for a workspace's generated URL, id, name and a nullable user-only flag, with no
 * checks or behavior beyond storing values.
 */
namespace WjH
{
   public class WorkspaceInformation
   {
      private string autoGenUrl;

      private string workspaceId;

      private string workspaceName;

      /// <summary>
      /// Nullable, so an unset value (null) stays distinct from an explicit false.
      /// </summary>
      private bool? isUserOnly;

      public string AutoGenUrl
      {
         get
         {
            return this.autoGenUrl;
         }
         set
         {
            this.autoGenUrl = value;
         }
      }

      /// <summary>
      /// The id is reached through paired GetWorkspaceId and SetWorkspaceId methods rather than a
      /// property.
      /// </summary>
      public string GetWorkspaceId()
      {
         return this.workspaceId;
      }

      public void SetWorkspaceId(string value)
      {
         this.workspaceId = value;
      }

      public string WorkspaceName
      {
         get
         {
            return this.workspaceName;
         }
         set
         {
            this.workspaceName = value;
         }
      }

      public bool? IsUserOnly
      {
         get
         {
            return this.isUserOnly;
         }
         set
         {
            this.isUserOnly = value;
         }
      }

      public WorkspaceInformation()
      {
      }
   }
}
