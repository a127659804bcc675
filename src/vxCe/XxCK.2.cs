namespace vxCe
{
    public partial class XxCK
    {
        /// <summary>
        /// Shows the folder dialog through the platform services, which write the chosen folder
        /// back (as the save and open dialogs JxCi.txCy and DxCS.ixCM do).
        /// </summary>
        public Quaratia.Platform.AxDialogResult gWXf()
        {
            return AppRuntime.AppHost.Services.VCtd(this);
        }
    }
}
