namespace iw1
{
    /// <summary>
    /// Details of one team workspace as the share service returns them. Build B holds it as
    /// WjH.WorkspaceInformation.
    /// </summary>
    public class bw5
    {
        private string autoGenUrl;

        private string workspaceId;

        private string workspaceName;

        /// <summary>
        /// Nullable so that "not reported" stays distinct from false.
        /// </summary>
        private bool? isUserOnly;

        public string AutoGenUrl
        {
            get { return autoGenUrl; }
            set { autoGenUrl = value; }
        }

        public void Nsnk(string a)
        {
            workspaceId = a;
        }

        public string WorkspaceName
        {
            get { return workspaceName; }
            set { workspaceName = value; }
        }

        public bool? IsUserOnly
        {
            get { return isUserOnly; }
            set { isUserOnly = value; }
        }
    }
}
