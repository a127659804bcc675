/*
 * Turns package entries of a project document into configurations, runs the add-package flow for
 * each package type, and publishes or generates packages. Type name strings from Constants choose
 * every branch: CreatePackage maps them to configuration classes, TryAddPackage to dialogs or
 * editors, and Generate to generators. LoadPackage resolves a project to its document before
 * LoadPackageFromDocument looks up the stored configuration. Publish either hands off to
 * RemotePublisher or calls Generate locally, and team-model projects get session comments and
 * notices set along the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using Quaratia.Platform;
using Quaratia.Util.Infrastructure;
using Quaratia.International;
using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.Resgen
{
    /// <summary>
    /// Holds only static members; being abstract, it cannot be instantiated.
    /// </summary>
    public abstract class AutoResGen
    {
        /// <summary>
        /// Yields four type names in a fixed order, again on each enumeration; UserWidget, which
        /// CreatePackage and TryAddPackage both handle, is not among them.
        /// </summary>
        public static IEnumerable<string> PackageTypeNames
        {
            get
            {
                yield return Constants.UserLibrary;
                yield return Constants.OldMaster;
                yield return Constants.MenuLibrary;
                yield return Constants.CSSElementLibrary;
            }
        }

        public static PackageConfiguration LoadPackage(object project, Guid id)
        {
            // Casts project to AxProject, so any other type throws InvalidCastException; a null
            // document from GetDocument reaches the null check in LoadPackageFromDocument.
            return LoadPackageFromDocument(((AxProject) project).GetDocument(), id);
        }

        /// <summary>
        /// Failure modes differ by step: a missing document or package collection throws, an id not
        /// in the collection returns null, and an unsupported type name throws. Stored package data
        /// wins over a fresh configuration.
        /// </summary>
        public static PackageConfiguration LoadPackageFromDocument(object document, Guid id)
        {
            if (document == null)
            {
                throw new Exception($"package[{id}]不存在");
            }

            var collection = ((RpDocument) document).GetPackageCollection();
            if (collection == null)
            {
                throw new Exception($"{((RpDocument) document).FileName} 中 package[{id}]不存在");
            }

            // An unknown package id is not an error here; callers get null and must check for it.
            var package = collection.FindPackage(id);
            if (package == null)
            {
                return null;
            }

            // Tries the saved configuration first; when found it is returned as loaded, without
            // the Id assignment below.
            var configuration = (PackageConfiguration) ((RpDocument) document).LoadPackageData(package.PackageId, package.GetTypeName());
            if (configuration != null)
            {
                return configuration;
            }

            // With no stored data, a default configuration of the package's type is built against
            // the same collection.
            configuration = CreatePackage(package.GetTypeName(), collection);
            if (configuration == null)
            {
                throw new Exception("package类型[" + package.GetTypeName() + "]不支持");
            }

            // Only a newly created configuration is stamped with the requested id.
            configuration.Id = id;
            return configuration;
        }

        /// <summary>
        /// Compares the name by string equality against five constants; the cast throws when
        /// typeName is not a string, and any other name, including null, yields null, which
        /// LoadPackageFromDocument turns into an exception.
        /// </summary>
        public static PackageConfiguration CreatePackage(object typeName, object collection)
        {
            if ((string) typeName == Constants.MenuLibrary)
            {
                return new MenuLibraryConfiguration((IPackageCollection) collection);
            }

            if ((string) typeName == Constants.OldMaster)
            {
                return new MasterConfiguration((IPackageCollection) collection);
            }

            if ((string) typeName == Constants.UserWidget)
            {
                return new UserWidgetConfiguration((IPackageCollection) collection);
            }

            if ((string) typeName == Constants.UserLibrary)
            {
                return new LibraryConfiguration((IPackageCollection) collection);
            }

            if ((string) typeName == Constants.CSSElementLibrary)
            {
                return new CssElementConfiguration((IPackageCollection) collection);
            }

            return null;
        }

        /// <summary>
        /// Runs the type-specific add flow and returns true only when it completes: UserLibrary and
        /// CSSElementLibrary need an OK dialog result and the configured package present in the
        /// document; MenuLibrary also needs valid, existing or newly created folders. UserWidget,
        /// OldMaster and unknown types return false. resource is assigned on every path, null where
        /// no dialog runs.
        /// </summary>
        public static bool TryAddPackage(
            object project,
            Guid id,
            out PackageConfiguration resource,
            bool option = false,
            WorkerProgress progress = null)
        {
            // The type comes from the project's library collection, while the later presence
            // checks use the document's package collection.
            string typeName = ((AxProject) project).GetLibraryCollection().FindPackage(id).GetTypeName();
            var flag = false;
            var axTeam = ((AxProject) project).GetDocument().Team;
            var axTeamCore = axTeam.GetSession();

            // Team-model projects are checked out before any branch changes the document.
            if (axTeam.IsTeamModel)
            {
                axTeamCore.CheckOut();
            }

            if (typeName == Constants.UserWidget)
            {
                // User widgets are not added here; the user only gets an informational message.
                AppShell.InfoMsgBox(Localizer.Get("resgen.auto_resource_generator.ditado5"));
                resource = null;
            }
            else if (typeName == Constants.UserLibrary)
            {
                ((AxProject) project).CommitOuterObject(true);
                // Defaults for non-team projects; team projects seed the dialog with the session's
                // current revision comment and version-ignored flag.
                var revisionComment = "";
                var isVersionIgnored = false;
                if (axTeam.IsTeamModel)
                {
                    revisionComment = axTeamCore.RevisionComment;
                    isVersionIgnored = axTeamCore.IsVersionIgnored;
                }

                var addLibDialog = new LibraryDialog((AxProject) project, id, isVersionIgnored, revisionComment);
                var dr = addLibDialog.DialogResult();
                var config = (LibraryConfiguration) addLibDialog.Configuration;
                // resource holds the dialog's configuration even when the dialog was cancelled.
                resource = config;
                if (dr == AxDialogResult.OK)
                {
                    // An OK result still fails if the package the dialog configured is not in the
                    // document's collection.
                    if (((AxProject) project).GetDocument().GetPackageCollection().FindPackage(config.PackageId) ==
                        null)
                    {
                        return false;
                    }

                    flag = true;
                }

                // Reached after OK with the package found, or after any non-OK result; copies the
                // dialog's comment and ignorable flag back to the session and re-enables notices.
                if (axTeam.IsTeamModel)
                {
                    axTeamCore.RevisionComment = config.GetVersionComment();
                    axTeamCore.IsVersionIgnored = config.GetIsVersionIgnorable();
                    axTeam.SetNoticesEnabled(true);
                }
            }
            else if (typeName == Constants.OldMaster)
            {
                resource = null;
                // Masters are created through the editor; the result stays false and resource
                // stays null.
                MasterEditor.CreateWithPage(project, true);
            }
            else if (typeName == Constants.MenuLibrary)
            {
                // Menu libraries need AppShell's JavaCheck to pass before any dialog opens.
                if (!AppShell.Instance().JavaCheck())
                {
                    resource = null;
                    AppShell.InfoMsgBox(Localizer.Get("resgen.auto_resource_generator.ditado6"));
                    return false;
                }

                ((AxProject) project).CommitOuterObject(true);
                var addMenuDialog = new MenuLibraryDialog((AxProject) project, id);
                var dr = addMenuDialog.DialogResult();
                var config = (MenuLibraryConfiguration) addMenuDialog.Configuration;
                resource = config;
                // Unlike the library branch, a cancelled dialog returns here before any other
                // step.
                if (dr != AxDialogResult.OK)
                {
                    return false;
                }

                if (((AxProject) project).GetDocument().GetPackageCollection().FindPackage(config.PackageId) ==
                    null)
                {
                    return false;
                }

                // Normalises both slash kinds to the platform separator: every '/' becomes '\'
                // first, then every '\' becomes the separator. On a '/' system, "lib\menu/out.js"
                // becomes "lib/menu/out.js"; the last separator is at index 8, so the folder is
                // "lib/menu/".
                var separatorChar = Path.DirectorySeparatorChar;
                var fileName = config.GetFolderPath();
                fileName = fileName.Replace('/', '\\');
                fileName = fileName.Replace('\\', separatorChar);

                var length = fileName.LastIndexOf(separatorChar);
                var folderPath = "";
                // Folder checks run only when the relative-path flag is set. folderPath stays
                // empty when there is no separator (index -1) or the only one is at index 0, as in
                // "/out.js", and both cases fail with the invalid-path message.
                if (config.GetUseRelativeFolderPath())
                {
                    switch (length)
                    {
                        case > 0:
                            folderPath = fileName.Substring(0, length + 1);
                            break;
                    }

                    if (folderPath.Length <= 0)
                    {
                        AppShell.ErrorMsgBox(Localizer.Get("resgen.element_library_dialog.save_path_invalid"), null);
                        return false;
                    }

                    // A missing folder is created only if the user confirms; declining, or any
                    // exception from CreateDirectory, returns false.
                    if (!Directory.Exists(folderPath))
                    {
                        if (AppShell.OkMsgBox(Localizer.Format(
                            "resgen.element_library_dialog.save_path_does_not_exist", folderPath), AppShell.OkCancel))
                        {
                            try
                            {
                                Directory.CreateDirectory(folderPath);
                            }
                            catch
                            {
                                AppShell.ErrorMsgBox(
                                    Localizer.Format("resgen.element_library_dialog.save_path_create_failed",
                                        folderPath), null);
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // Same normalisation and checks for the image folder, under its own relative-path
                // flag and invalid-path message; folderPath is reset so the first folder cannot
                // carry into this check.
                var imagePath = config.GetImageFolderPath();
                imagePath = imagePath.Replace('/', '\\');
                imagePath = imagePath.Replace('\\', separatorChar);
                length = imagePath.LastIndexOf(separatorChar);
                folderPath = "";
                if (config.GetUseRelativeImageFolderPath())
                {
                    switch (length)
                    {
                        case > 0:
                            folderPath = imagePath.Substring(0, length + 1);
                            break;
                    }

                    if (folderPath.Length <= 0)
                    {
                        AppShell.ErrorMsgBox(Localizer.Get("resgen.element_library_dialog.status_path_invalidrg"), null);
                        return false;
                    }

                    if (!Directory.Exists(folderPath))
                    {
                        if (AppShell.OkMsgBox(Localizer.Format(
                            "resgen.element_library_dialog.save_path_does_not_exist", folderPath), AppShell.OkCancel))
                        {
                            try
                            {
                                Directory.CreateDirectory(folderPath);
                            }
                            catch
                            {
                                AppShell.ErrorMsgBox(
                                    Localizer.Format("resgen.element_library_dialog.save_path_create_failed",
                                        folderPath), null);
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // Reached only after both folder checks passed or were skipped.
                flag = true;
            }
            else if (typeName == Constants.CSSElementLibrary)
            {
                // Progress is reported only when a progress object was passed and the Print
                // setting is enabled.
                if (progress != null && AppServices.GetSettings().Print.IsEnabled())
                {
                    progress.UpdateProgress();
                    progress.SetProperty("resgen.auto_resource_generator.ditado7", false);
                }

                var addCSSElementDialog = new CssElementDialog((AxProject) project, false);
                var dr = addCSSElementDialog.DialogResult();
                var config = addCSSElementDialog.Configuration;
                // As in the library branch, resource is the dialog's configuration whatever the
                // result.
                resource = config;
                if (dr == AxDialogResult.OK)
                {
                    if (((AxProject) project).GetDocument().GetPackageCollection().FindPackage(config.PackageId) ==
                        null)
                    {
                        return false;
                    }

                    flag = true;
                }

                // Notices are re-enabled after the dialog whatever its result, except when the
                // configured package was missing; no revision comment is copied back here.
                if (axTeam.IsTeamModel)
                {
                    axTeam.SetNoticesEnabled(true);
                }
            }
            else
            {
                // Unknown type: nothing runs and false is returned.
                resource = null;
            }

            return flag;
        }

        /// <summary>
        /// Team sessions take the package's publish comment and version-ignored flag first. A
        /// non-Local publish type goes to RemotePublisher and returns, so Generate and
        /// PublishHistory.Refresh run only for local publishing.
        /// </summary>
        public static void Publish(object settings, object project)
        {
            var axTeam = ((AxProject) project).GetDocument().Team;
            if (axTeam.IsTeamModel)
            {
                axTeam.GetSession().SetPublishComment(((PublishSettings) settings).GetPackage().GetPublishComment());
                axTeam.GetSession().SetPublishVersionIgnored(((PublishSettings) settings).GetPackage().GetPublishVersionIgnored());
                axTeam.SetNoticesEnabled(true);
            }

            if (((PublishSettings) settings).GetPublishType() != Quaratia.Platform.WindowlessControls.PublishType.Local)
            {
                RemotePublisher.Publish(project, settings);
                return;
            }

            Generate(((AxProject) project).GetDocument(), ((PublishSettings) settings).GetPackage(), project);
            // The history refreshes after Generate returns, including after any error dialog it
            // showed.
            PublishHistory.Refresh();
        }

        /// <summary>
        /// Chooses a generator by the package's TypeName. UserLibrary and OldMaster each get an
        /// ErrorList copied to their generator and tracked, and only the library list records the
        /// client project. MenuLibrary generates directly with no ErrorList, and other types do
        /// nothing.
        /// </summary>
        public static void Generate(object file, object gc, object client)
        {
            ErrorList errorList = null;
            var resType = ((CResource) gc).TypeName;
            if (resType == Constants.UserLibrary)
            {
                var gufMaker = new LibraryGenerator((PackageConfiguration) gc, (RpDocument) file);
                errorList = new ErrorList(null, false);
                errorList.CopyTo(gufMaker);
                errorList.UseAutoMsgBox = true;
                errorList.Client = (AxProject) client;
                AppServices.GetErrorTracker().Track(errorList);
            }
            else if (resType == Constants.OldMaster)
            {
                var masterMaker = new MasterGenerator((MasterConfiguration) gc, (RpDocument) file);
                errorList = new ErrorList(null, false);
                errorList.CopyTo(masterMaker);
                errorList.UseAutoMsgBox = true;
                AppServices.GetErrorTracker().Track(errorList);
            }
            else if (resType == Constants.MenuLibrary)
            {
                new MenuLibraryGenerator().Generate((PackageConfiguration) gc, (RpDocument) file);
            }

            // Only the two error-list branches can show this dialog, and only when the list holds
            // an Error.
            if (errorList != null && errorList.Error != null)
            {
                var message = Localizer.Get("resgen.auto_resource_generator.ditado2");
                new ErrorDialog(Localizer.Get("resgen.auto_resource_generator.ditado4"), message, errorList.Error)
                    .DialogResult();
            }
        }
    }
}
