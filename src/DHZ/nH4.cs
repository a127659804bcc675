using System;
using System.Collections.Generic;

namespace DHZ
{
    /// <summary>
    /// Static entry points for a project's output settings packages (twin of build A's
    /// PublishGeneration.CtxMenuGroupsForDocOperations and of the readable Quaratia.TestTeam, whose
    /// string ids are build C's); every output kind is told apart by its type name.
    /// </summary>
    public abstract class nH4
    {
        /// <summary>
        /// The output type names offered in the add list; the kind under 29440 is not among them.
        /// </summary>
        public static IEnumerable<string> dlK()
        {
            yield return wxDc.FxDB.bJku(29542);
            yield return wxDc.FxDB.bJku(29354);
            yield return wxDc.FxDB.bJku(29256);
            yield return wxDc.FxDB.bJku(29644);
        }

        /// <summary>
        /// The settings of the client's project for this package. Returns null only when the
        /// package id is not in the project's package list; a missing file or package list throws,
        /// and so does a stored package that cannot be built from its type name.
        /// </summary>
        public static Icq.SpecSettings Ilg(object client, Guid packageId)
        {
            qoX.Dop file = ((Ppf.opO)client).PCAU();
            if (file == null)
                throw new Exception(string.Format(wxDc.FxDB.bJku(28930), packageId));

            VJc.ProjectDocument packages = file.Q09P();
            if (packages == null)
                throw new Exception(string.Format(wxDc.FxDB.bJku(29006), file.FileName, packageId));

            vzf.wzO packageInfo = packages.Wm04(packageId);
            if (packageInfo == null)
                return null;

            // The settings stored in the file for this package come first; new ones are built only
            // when none are stored.
            Icq.SpecSettings configuration = (Icq.SpecSettings)file.a0d8(packageInfo.PackageId, packageInfo.gmh8());
            if (configuration == null)
            {
                configuration = Plk(packageInfo.gmh8(), packages);
                if (configuration == null)
                    throw new Exception(wxDc.FxDB.bJku(29106) + packageInfo.gmh8() + wxDc.FxDB.bJku(29210));

                // New settings are tied to the requested package id before they are returned.
                configuration.hmMk(packageId);
            }
            return configuration;
        }

        /// <summary>
        /// New settings of the given type name over the package list; an unknown name gives null.
        /// The other builds also build the kind under 29440 here; its build C class is not known yet.
        /// </summary>
        public static Icq.SpecSettings Plk(object typeName, object packages)
        {
            string type = (string)typeName;
            if (type == wxDc.FxDB.bJku(29256))
                return new jcQ.vcA((wxsG.ixs8)packages);
            if (type == wxDc.FxDB.bJku(29354))
                return new qca.fcu((wxsG.ixs8)packages);
            if (type == wxDc.FxDB.bJku(29542))
                return new icZ.dc4((wxsG.ixs8)packages);
            if (type == wxDc.FxDB.bJku(29644))
                return new PrintSettingsModel.PrintSettings((wxsG.ixs8)packages);
            return null;
        }
    }
}
