using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Quaratia.Platform.Configuration;

namespace hdw
{
    /// <summary>
    /// The package bookkeeping of the open project (the readable twin is
    /// Quaratia.RP.Desktop.Application: OpenPackageProject, ReleasePackageProjects, SelectObject),
    /// the window title, and the members the panels call on the client.
    /// </summary>
    public abstract partial class Xdn : Ppf.opO
    {
        /// <summary>
        /// Loads the package of a sitemap entry: from the package cache when it is there, else from
        /// the project, registering it in the cache while it loads.
        /// </summary>
        private gzw.qzn UR3(vzf.wzO folder, gzw.qzn parent)
        {
            gzw.qzn package = iaD.Dmt9(folder.PackageId, default(Guid), true);
            if (package == null)
            {
                gzw.qzn[] loaded = new gzw.qzn[1];
                // The array is filled before the scope ends, so the cache receives the loaded
                // package when the scope is disposed.
                using (iaD.bmt8(folder.PackageId, Guid.Empty, loaded))
                {
                    loaded[0] = PCAU().i0do(folder.PackageId, true, iaD, Guid.Empty, parent);
                    package = loaded[0];
                }
                if (package == null)
                {
                    return null;
                }
            }
            return package;
        }

        /// <summary>
        /// Selects the object with the id on the current page and scrolls it into view; an empty
        /// id, a current item that is not a page, or an id not on the page does nothing.
        /// </summary>
        public void IRx(Guid objectId)
        {
            if (objectId == Guid.Empty)
            {
                return;
            }
            yFn.SFf page = cCAx() as yFn.SFf;
            if (page == null)
            {
                return;
            }
            foreach (YJv.oJ2 item in page.Diagram.T0wv<YJv.oJ2>(true, true, true))
            {
                if (item.EmsJ() == objectId)
                {
                    Editor.SelectOnlyObject(item, true, true);
                    return;
                }
            }
        }

        /// <summary>
        /// The current page or its package info changed, so the outer object is synchronised again.
        /// </summary>
        private void qOo(object sender, EventArgs e)
        {
            DCA6().SyncOuterObject.Info.Value = true;
        }

        /// <summary>
        /// Writes the packages back into the project file and drops them from the packages waiting
        /// for release.
        /// </summary>
        private void lRP(IEnumerable<gzw.qzn> packages)
        {
            foreach (gzw.qzn package in Wgh.zgc.ITqD<gzw.qzn>(packages))
            {
                yFn.SFf page = package as yFn.SFf;
                PCAU().ImportPackage(package, page != null ? page.e0x5() : null);
                ha7.Remove(package);
            }
        }

        /// <summary>
        /// Writes back every package still waiting for release, one owner group at a time. The keys
        /// are copied first, because lRP removes them.
        /// </summary>
        public void dCAb()
        {
            foreach (DrW.grK<gzw.qzn, gzw.qzn> group in Wgh.zgc.ITqD<DrW.grK<gzw.qzn, gzw.qzn>>(Wgh.zgc.STqm<gzw.qzn, gzw.qzn>(new List<gzw.qzn>(ha7.Keys), new YgM.igb<gzw.qzn, gzw.qzn>(cc.cmi.cne))))
            {
                lRP(group.Group);
            }
        }

        /// <summary>
        /// Releases the packages edited under the outgoing page (readable: ReleasePackageProjects).
        /// Groups owned by a sub-package are written back at once; the others are marked with the
        /// current thread in ha7 and written back on the UI thread, which skips any package already
        /// written back meanwhile.
        /// </summary>
        private void tRa()
        {
            wRi();
            foreach (DrW.grK<gzw.qzn, gzw.qzn> group in Wgh.zgc.ITqD<DrW.grK<gzw.qzn, gzw.qzn>>(Wgh.zgc.STqm<gzw.qzn, gzw.qzn>(Wgh.zgc.ITqD<gzw.qzn>(Wgh.zgc.bTuF<gzw.qzn>(TiK, LxR)), new YgM.igb<gzw.qzn, gzw.qzn>(cc.cmi.cni))))
            {
                if (group.Key.IsSubPackage)
                {
                    lRP(group.Group);
                    continue;
                }
                foreach (gzw.qzn package in group.Group)
                {
                    string marks;
                    ha7.TryGetValue(package, out marks);
                    ha7[package] = marks + Thread.CurrentThread.ManagedThreadId;
                }
                cd release = new cd();
                release.toSave = group.Group;
                release.cnn = this;
                AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(release.cno), true);
            }
            TiK.Clear();
        }

        /// <summary>
        /// Shows the document's name, the product and its edition in the main window's title, with
        /// the read-only mark for a read-only file. A document without a file name keeps the title.
        /// </summary>
        private void WRZ()
        {
            if (PCAU() == null || PCAU().Q09P() == null || string.IsNullOrEmpty(PCAU().FileName))
            {
                return;
            }
            string name = PCAU().f09C();
            PCAU().Q09P().Name = name;
            FileInfo file = new FileInfo(PCAU().FileName);
            string displayName = file.Exists && AppRuntime.AppHost.Services.WClB(file) ? name + hVv.VV2.DT1g("ReadOnlySuffix") : name;
            string title = hVv.VV2.IT1i("WindowTitleFormat", new object[] { displayName, Configurations.AppendVersion(true, true), Configurations.GetEditionVersionString() });
            ((System.Windows.Forms.Control)RCAD()).Text = title;
        }

        /// <summary>
        /// The licence changed: the title shows the edition again.
        /// </summary>
        private void QO6(object sender, EventArgs e)
        {
            WRZ();
        }

        /// <summary>
        /// The active edition changed: the title shows it.
        /// </summary>
        private void xOY(object sender, EventArgs e)
        {
            WRZ();
        }

        /// <summary>
        /// The main editor pane.
        /// </summary>
        private iHx.QHs BxP()
        {
            return Ixc();
        }

        /// <summary>
        /// Saves the open document under the new path chosen for it; a failure message is shown.
        /// </summary>
        private void OCvt(string path, string newPath)
        {
            string message;
            if (!PCAU().SaveAs(newPath, out message) && !string.IsNullOrEmpty(message))
            {
                AppRuntime.AppHost.ShowWarningMessage(message, null);
            }
        }

        /// <summary>
        /// Makes the object the selected one (lCAh) and tells the subscribers of gCvO, also when the
        /// object is selected already (A's twin MsA.SLeI has no such check; its callers do).
        /// </summary>
        public void RCAO(pxsC.gxsT item)
        {
            uxX(item);
            RaiseMoved(EventArgs.Empty);
        }

        /// <summary>
        /// Activates a pane of the window as this client's current entry.
        /// </summary>
        public void FCAk(uXQ.IMasterCacheEntry pane)
        {
            XCAQ(pane);
        }

        /// <summary>
        /// Whether the history change now open clears the previous edit.
        /// </summary>
        public bool qxz()
        {
            return ClearPreviousEdit;
        }

        /// <summary>
        /// Raised when a page change starts, before the outgoing page is released (DCAH): the list
        /// YCvy adds to (WindowActivated).
        /// </summary>
        public void saG(EventHandler handler)
        {
            activatedHandlers.Add(handler, true);
        }

        public void EaE(EventHandler handler)
        {
            activatedHandlers.Remove(handler);
        }

        /// <summary>
        /// The file name a new untitled document gets (qx5), for the components that hold the
        /// client by its class.
        /// </summary>
        public string RCAc()
        {
            return qx5();
        }

        /// <summary>
        /// Shows the repeater data view at the bounds (build A: fLv4).
        /// </summary>
        public void bCvn(IKm.vKw content, gxqi.Qxqy bounds)
        {
            ShowCallout(content, bounds);
        }
    }
}
