/*
 * Handles diagram commands in the editor: generating output from settings, exporting the current
 * diagram or a set of pages as image files, counting the selection, hiding commands, and filling a
 * combo box with the diagram's objects. Both export handlers commit the outer object through
 * Client, render through the diagram's i0wq call using the editor's current background, owner and
 * footnote options, and pass the image to SaveImage, which picks the format from the path. The
 * batch export shares one list with GetUniqueFileName so that pages with equal names get distinct
 * file names within a run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AXa;
using Quaratia.GarbageCollection;
using Quaratia.Platform;
using DxT6;
using Ipz;
using global::MelsaVan.Models.Grid;
using gXH;
using uXQ;
namespace iHx
{
    public partial class QHs : GridTrackSizeList, EXu, apm, XXd, rxTZ, IMasterCacheEntry
    {
        /// <summary>
        /// Commits the current object and generates the output for the current scope
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGenerate(object sender, EventArgs e)
        {
            Client.CommitOuterObject(true);
            Guid guid = Client.rCA5().RibbonWidgetLibraryFolderId;
            // Generate runs only when rl3 returns true and supplies the settings through result;
            // otherwise the handler does nothing after the commit.
            if (DHZ.nH4.rl3(Client, guid, out Icq.SpecSettings result, false, null))
            {
                DHZ.nH4.Generate(Client.PCAU(), result, Client);
            }
        }

        /// <summary>
        /// Tests the path with three IVT.HVG predicates in order, and the first match decides the
        /// format: Jpg, then Gif, then Png. A path that none of them accepts is written as Bmp.
        /// </summary>
        private static void SaveImage(string path, ox7b.IImage image)
        {
            if (IVT.HVG.KTx9(path))
            {
                lvt.gvv.MvC5(image, path, AxImageFormat.Jpg);
                return;
            }
            if (IVT.HVG.VTxd(path))
            {
                lvt.gvv.MvC5(image, path, AxImageFormat.Gif);
                return;
            }
            if (IVT.HVG.rTx8(path))
            {
                lvt.gvv.MvC5(image, path, AxImageFormat.Png);
                return;
            }
            lvt.gvv.MvC5(image, path, AxImageFormat.Bmp);
        }

        /// <summary>
        /// Exports the current diagram as an image into a file chosen by the user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExportImage(object sender, EventArgs e)
        {
            pJE.tJh diagram = Editor.Diagram;
            // Without a diagram the handler shows a message and returns before committing anything
            // or opening the dialog.
            if (pxsC.gxsT.op_Equality(diagram, null))
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(18516)));
                return;
            }
            Client.CommitOuterObject(true);
            // The default name starts as a fixed string. It is replaced by the page name for a
            // yFn.SFf that is not a sub package, or by NCYJ of an OYs.oFz, and is then passed
            // through ToFileName.
            string defaultFilename = wxDc.FxDB.bJku(18596);
            if (Client.cCAx() is yFn.SFf page1 && !page1.IsSubPackage)
            {
                defaultFilename = page1.Name;
            }
            else if (Client.cCAx() is OYs.oFz diagram1)
            {
                defaultFilename = diagram1.NCYJ();
            }
            defaultFilename = global::HtmlExport.HtmlTextFormatter.ToFileName(defaultFilename);
            string fileName = "";
            JxCi.txCy ext = new();
            ext.aWXn(ets.AppSettings.dvVe());
            ext.FileName = defaultFilename;
            // The eight strings form four pairs, each made of a DT1g-wrapped entry followed by a
            // raw entry.
            ext.xWXF(new string[8]
            {
                hVv.VV2.DT1g(wxDc.FxDB.bJku(18616)),
                wxDc.FxDB.bJku(18626),
                hVv.VV2.DT1g(wxDc.FxDB.bJku(18640)),
                wxDc.FxDB.bJku(18650),
                hVv.VV2.DT1g(wxDc.FxDB.bJku(18664)),
                wxDc.FxDB.bJku(18674),
                hVv.VV2.DT1g(wxDc.FxDB.bJku(18688)),
                wxDc.FxDB.bJku(18704)
            });
            // fileName stays empty unless the dialog returns OK, and the length check below then
            // skips the export.
            if (ext.gWXf() == AxDialogResult.OK)
            {
                fileName = ext.FileName;
            }
            // The dialog's chosen filter (file type) is stored even when the user cancels, so the
            // next dialog starts on the same type.
            ets.AppSettings.YvVc(ext.CWXS());
            if (fileName.Length > 0)
            {
                // The scope returned by z0wM(1d) stays open while the image is rendered and saved,
                // and is disposed afterwards.
                using (diagram.z0wM(1d))
                {
                    using (ox7b.IImage image = diagram.i0wq(
                        Editor.ShowBackgroundStyles,
                        Editor.IsOwnerEnabled(),
                        Editor.GetShowFootnotes(),
                        false
                    ))
                    {
                        // The image is disposed by the using block once SaveImage returns.
                        SaveImage(fileName, image);
                    }
                }
            }
        }

        /// <summary>
        /// Exports an image of each diagram into a folder chosen by the user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExportAllImages(object sender, EventArgs e)
        {
            Client.CommitOuterObject(true);
            RP10.Core.ImageExportEditor folderDialog = new(true);
            // Cancelling the folder dialog ends the handler before any folder is checked or any
            // setting is stored.
            if (folderDialog.Khp2() != AxDialogResult.OK)
            {
                return;
            }
            // A missing folder is created only after the user answers yes. Declining, or any
            // exception from CreateDirectory, ends the export before any image is written.
            if (!Directory.Exists(folderDialog.PMgi()))
            {
                if (!AppRuntime.AppHost.AskYesQuestion(hVv.VV2.DT1g(wxDc.FxDB.bJku(18718)), AppRuntime.AppHost.DefaultCaption))
                {
                    return;
                }
                try
                {
                    Directory.CreateDirectory(folderDialog.PMgi());
                }
                catch
                {
                    AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(18856)), null);
                    return;
                }
            }
            // The folder is stored as LastExportFolder only after it is known to exist or has been
            // created.
            ets.AppSettings.LastExportFolder = folderDialog.PMgi();
            // Holds the names handed out during this run only. GetUniqueFileName checks names
            // against this list, not against files already in the folder.
            List<string> checkIfExistsList = new();
            foreach (oBS.QBM item in new SBe.qBK(Client.PCAU(), auxiliaryView.AllPageFolderIds))
            {
                // Each item runs inside its own pClX(GCLevel.Normal) scope, which is disposed at
                // the end of the iteration, including when the item is skipped.
                using (Disposables.DisposableAction gcScope = AppRuntime.AppHost.Services.pClX(GCLevel.Normal))
                {
                    // Items whose D0Hr result is null are skipped. The double negation keeps only
                    // non-null results.
                    if (!gzw.qzn.op_Inequality(item.D0Hr(), null))
                    {
                        continue;
                    }
                    // A non-null D0Hr result of any other type than dFt.oFv throws
                    // InvalidCastException here.
                    dFt.oFv oFv = (dFt.oFv)item.D0Hr();
                    Quaratia.DocumentModel.Objects.RepeaterFunctions.AllowEveryCache(oFv.Diagram, true);
                    oFv.s0xj(true, false, false, true);
                    // The page name is shortened through First with 50 and made file-safe with
                    // ToFileName before it is made unique. It is then joined to the chosen folder
                    // using the dialog's Extension.
                    string path = Path.Combine(
                        folderDialog.PMgi(),
                        GetUniqueFileName(global::HtmlExport.HtmlTextFormatter.ToFileName(global::MelsaVan.StringExtensions.First(oFv.Name, 50)), folderDialog.Extension, checkIfExistsList, 0)
                    );
                    using (ox7b.IImage image = oFv.Diagram.i0wq(
                        Editor.ShowBackgroundStyles,
                        Editor.IsOwnerEnabled(),
                        Editor.GetShowFootnotes(),
                        false
                    ))
                    {
                        SaveImage(path, image);
                    }
                }
            }
            // Any exception from dClV is swallowed, so the images already written stay in place
            // and the handler ends quietly.
            try
            {
                AppRuntime.AppHost.Services.dClV(folderDialog.PMgi());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// With count 0 the name is filename, a fixed separator and the extension. From count 1 on,
        /// a format string combines filename, count and extension. The method recurses with count +
        /// 1 until a name is not yet in the list, then records that name. For example, the first
        /// page named A takes the count-0 form, and a second page named A finds that form taken and
        /// takes the count-1 form.
        /// </summary>
        private static string GetUniqueFileName(string filename, string fileExt, List<string> existing_files, int count)
        {
            string prefix = ((count <= 0)
                ? string.Concat(filename, wxDc.FxDB.bJku(1512), fileExt)
                : string.Format(wxDc.FxDB.bJku(19008), filename, count, fileExt));
            if (!existing_files.Contains(prefix))
            {
                existing_files.Add(prefix);
                return prefix;
            }
            return GetUniqueFileName(filename, fileExt, existing_files, count + 1);
        }


        /// <summary>
        /// Returns the size of the whole selection. objCount receives only the selected items for
        /// which gA9a yields a non-null result.
        /// </summary>
        private int CountSelection(out int objCount)
        {
            hF7.SameContainerObjectList selection = Editor.Selection;
            objCount = Wgh.zgc.Count(selection, (YJv.oJ2 x) =>
            {
                return !pxsC.gxsT.op_Equality(fA98.Nc72.gA9a(x, out pxsC.gxsT _), null);
            });
            return Editor.Selection.Count;
        }

        /// <summary>
        /// Set all menu items to invisible
        /// </summary>
        private void HideAllCommands()
        {
            // Three of the opening calls pass false, while E3r receives true.
            l3U(false);
            e3Y(false);
            H36(false);
            E3r(true);
            Editor.GMSa();
            Client.DCA6().FWN3().eWdI(false);
            Client.DCA6().VectorEditMode.eWdI(false);
            Client.DCA6().mWNI().eWdI(false);
            Client.DCA6().vWNC().eWdI(false);
            Client.DCA6().BringToFront.eWdI(false);
            Client.DCA6().SendToBack.eWdI(false);
            Client.DCA6().BringForward.eWdI(false);
            Client.DCA6().SendBackward.eWdI(false);
            Client.DCA6().Group.eWdI(false);
            Client.DCA6().Ungroup.eWdI(false);
            Client.DCA6().AlignWidgetsOption.eWdI(false);
            Client.DCA6().AlignWidgetsLeft.eWdI(false);
            Client.DCA6().AlignWidgetsCenter.eWdI(false);
            Client.DCA6().AlignWidgetsRight.eWdI(false);
            Client.DCA6().AlignWidgetsTop.eWdI(false);
            Client.DCA6().AlignWidgetsVertMiddle.eWdI(false);
            Client.DCA6().AlignWidgetsBottom.eWdI(false);
            Client.DCA6().DistributeWidgetsOption.eWdI(false);
            Client.DCA6().DistributeWidgetsHorizontally.eWdI(false);
            Client.DCA6().DistributeWidgetsVertically.eWdI(false);
            // Each keyed command is looked up through JCQv().YW7K and hidden in the same way as
            // the Client.DCA6() commands.
            JCQv().YW7K(wxDc.FxDB.bJku(15586)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15556)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(16004)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(16026)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(16062)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(16090)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15620)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15648)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15248)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15294)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15424)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15464)).eWdI(false);
            Client.DCA6().LimboObjects.eWdI(false);
            Client.DCA6().Hidden.eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15350)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15720)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15756)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15784)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15812)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15850)).eWdI(false);
            JCQv().YW7K(wxDc.FxDB.bJku(15894)).eWdI(false);
            Client.DCA6().LockObjects.eWdI(false);
            Client.DCA6().UnlockObjects.eWdI(false);
            Client.DCA6().InsertLink.eWdI(false);
        }

        /// <summary>
        /// Fill the command list combo box with the objects of the current diagram and select the current selection
        /// </summary>
        private void RefreshCommandListCombo()
        {
            ValueListControls.ValueListControl info = (ValueListControls.ValueListControl)JCQv().YW7K(wxDc.FxDB.bJku(16138)).Info;
            // Only the objects of Editor.jMp5() that pass t3m are listed, in the order the query
            // returns them.
            IEnumerable<YJv.oJ2> list2 = Wgh.zgc.bTuF<YJv.oJ2>(
                LJz.DiagramObjectExtensions.Objects(Editor.jMp5(), null),
                new YgM.igb<YJv.oJ2, bool>(t3m)
            );
            List<KeyValuePair<object, string>> list = new();
            List<Quaratia.DocumentModel.Objects.Layer> list3 = new();

            foreach (YJv.oJ2 item in list2)
            {
                // list3 tracks Layer items. When it is not empty and the item's X0TH differs from
                // its last entry, dTqr is applied to it before the item is listed.
                if (Wgh.zgc.PTqx<Quaratia.DocumentModel.Objects.Layer>(list3)
                    && pxsC.gxsT.op_Inequality(item.X0TH(), Wgh.zgc.Last<Quaratia.DocumentModel.Objects.Layer>(list3)))
                {
                    Wgh.zgc.dTqr<Quaratia.DocumentModel.Objects.Layer>(list3);
                }
                // Each display name is indented by four spaces per entry in list3. For example,
                // two entries give eight leading spaces. The key is EmsJ, which is the same value
                // used for the selection below.
                list.Add(new KeyValuePair<object, string>(
                    item.EmsJ(),
                    new string(' ', list3.Count * 4) + item.DisplayName
                ));
                // A Layer is added to list3 after its own entry, so only the items after it
                // receive the extra indent.
                if (item is Quaratia.DocumentModel.Objects.Layer value)
                {
                    Wgh.zgc.bTq6<Quaratia.DocumentModel.Objects.Layer>(list3, value);
                }
            }
            info.ValueItems = list;
            // The selected items are mapped through the same EmsJ key, so they match entries in
            // ValueItems.
            info.DataItems = (Wgh.zgc.vTqL<object>(
                Wgh.zgc.Select<YJv.oJ2, object>(Editor.Selection, (YJv.oJ2 x) => x.EmsJ())
            ));
        }

        /// <summary>
        /// True only when both attachedState and auxiliaryView.bm09() are non-null.
        /// </summary>
        public bool U3c()
        {
            // Returns false at once when attachedState is null, before the second check runs.
            if (!pxsC.gxsT.op_Inequality(attachedState, null))
            {
                return false;
            }
            return pxsC.gxsT.op_Inequality(auxiliaryView.bm09(), null);
        }
    }
}
