using System;
using Jr9;
using Quaratia.Platform;
using VxDz;

namespace qBP
{
    /// <summary>
    /// Team project settings of build C, stored in the package: the project name, the workspace
    /// name, the shortcut file type, publish options and the ids of the packages marked as locked
    /// elsewhere. Build A's twin is <c>FynD.Hyn7</c>.
    /// TypeName (gxsT's abstract type name) and the publish text's starting value are hidden
    /// strings whose build-C ids are not known, so they are left out and this class does not
    /// compile until TypeName is added.
    /// </summary>
    public partial class SBl : pxsC.gxsT
    {
        private readonly brh<Guid> ids;

        private string projectName;

        private string workspaceName;

        private string publishText;

        private bool publishFlag;

        private ShortcutFileType fileType;

        public SBl(gzw.qzn owner)
            : base(owner)
        {
            txDm.oWct5B();
            ids = new brh<Guid>();
        }

        public string H0VK()
        {
            return projectName;
        }

        public void t0VQ(string value)
        {
            projectName = value;
        }

        public string WorkspaceName
        {
            get
            {
                return workspaceName;
            }
            set
            {
                workspaceName = value;
            }
        }

        public string d0Vl()
        {
            return publishText;
        }

        public bool G0Vb()
        {
            return publishFlag;
        }

        // Written by DHZ.nH4.ql1 from the publish settings' local copy folder and flag (build A's
        // twin sets its text and flag the same way).
        public void SetPublishText(string value)
        {
            publishText = value;
        }

        public void SetPublishFlag(bool value)
        {
            publishFlag = value;
        }

        public ShortcutFileType p0VV()
        {
            return fileType;
        }

        public void v0V2(ShortcutFileType value)
        {
            fileType = value;
        }

        // The export target and its option that the export dialog starts from in a team project
        // (DHZ.nH4.rl3; build A's twin keeps them as a second text and flag).
        private string exportTarget;

        private bool exportOption;

        public string GetInvokeScriptletScriptlet()
        {
            return exportTarget;
        }

        public void SetInvokeScriptletScriptlet(string value)
        {
            exportTarget = value;
        }

        public bool GetInvokeScriptletBlocking()
        {
            return exportOption;
        }

        public void SetInvokeScriptletBlocking(bool value)
        {
            exportOption = value;
        }

        public bool r0Vk(Guid id)
        {
            return ids.Contains(id);
        }

        public void l0V3(Guid id)
        {
            ids.Add(id);
        }

        public void q0V1(Guid id)
        {
            ids.Remove(id);
        }
    }
}
