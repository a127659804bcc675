/*
 * Sorts dependency records into two groups by comparing each record's TypeName with two strings
 * from ELQe.ULf1, then returns each group's distinct ReferredPackageId values; records matching
 * neither string are dropped.
 */
namespace AOld
{
    using LVaf;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Quaratia.Platform.ObjectPersistanceContext;

    using Microsoft.FSharp.Core;

    using lLQ0;
    using tOlG;

    public static class ProjectFileExtensions
    {
        /// <summary>
        /// Both out lists are always assigned, and are empty when nothing matches.
        /// </summary>
        public static void GetLibraryAndTemplateIdsInUse(this IEnumerable<cOl3> dependencies, out List<Guid> libraryIdsInUse, out List<Guid> templateIdsInUse)
        {
            List<cOl3> libs = new List<cOl3>();
            List<cOl3> templates = new List<cOl3>();

            foreach (var x in dependencies)
            {
                // The else-if puts a record in at most one group.
                if (x.TypeName == ELQe.ULf1(17080))
                {
                    libs.Add(x);
                }
                else if (x.TypeName == ELQe.ULf1(15278))
                {
                    templates.Add(x);
                }
            }

            // Duplicates collapse, so three records sharing one package id yield one entry.
            libraryIdsInUse = libs.Select(x => x.ReferredPackageId).Distinct().ToList();
            templateIdsInUse = templates.Select(x => x.ReferredPackageId).Distinct().ToList();
        }
    }
}
