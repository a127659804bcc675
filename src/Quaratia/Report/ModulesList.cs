/*
 * A collection of report modules that can be looked up by position or by name, and that takes
 * items only through Add and AddRange.
 */
using System;
using Quaratia.Report;
using System.Collections;

namespace Quaratia.Report
{
    public class ModulesList : CollectionBase
    {
        public ModulesList()
        {
        }

        /// <summary>
        /// Linear search that returns the first module whose Name equals the key, or null when none
        /// matches.
        /// </summary>
        public ReportModule this[string name]
        {
            get
            {
                foreach (ReportModule reportBase in this.List)
                {
                    if (reportBase.Name.Equals(name))
                        return reportBase;
                }
                return null;
            }
        }

        public ReportModule this[int index]
        {
            get
            {
                return (ReportModule)this.InnerList[index];
            }
        }

        public void Add(ReportModule reportBase)
        {
            this.InnerList.Add(reportBase);
        }

        /// <summary>
        /// Each item is cast to ReportModule, so the whole list must hold report modules.
        /// </summary>
        public void AddRange(IList modules)
        {
            foreach(var module in modules)
            {
                Add((ReportModule)module);
            }
        }
    }
}
