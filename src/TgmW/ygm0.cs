using System;
using System.Collections;
using System.Collections.Generic;

namespace TgmW
{
    /// <summary>
    /// Build A's import wizard state: the source and target documents, the choices the step pages
    /// make and the package matches they review (build B holds it as ihC.rhO, build C as bC0.jCt,
    /// the readable twin is MelsaVan.ImportTransaction).
    /// </summary>
    public class ygm0
    {
        private Jymw.IymE importDocument;
        private Jymw.IymE targetDocument;
        private Quaratia.Client.Import.ImportSteps nextStep;
        private List<Guid> selectedPackageIds;
        private List<Guid> selectedPageIds;
        private List<Guid> selectedMasterIds;
        private List<Guid> copiedPackageIds;
        private List<Guid> copiedItemIds;
        private bool pageFragmentFieldsOption;
        private bool objectFieldsOption;
        private bool mastersOption;
        private bool notesOption;
        private List<SOPd.IOPt> objectFields;
        private List<SOPd.IOPt> objectFieldViews;
        private List<SOPd.IOPt> pageFragmentFields;
        private List<SOPd.IOPt> defaultStyles;
        private List<SOPd.IOPt> customStyles;
        private List<SOPd.IOPt> defaultPageStyles;
        private List<SOPd.IOPt> customPageStyles;
        private List<SOPd.IOPt> variables;
        private readonly Dictionary<Guid, LgQs.ygQF> packageMatches = new Dictionary<Guid, LgQs.ygQF>();
        private readonly Dictionary<Guid, LgQs.ygQF> childPackageMatches = new Dictionary<Guid, LgQs.ygQF>();

        public ygm0()
        {
            dLvA.DLvO.MTTr();
            selectedPackageIds = new List<Guid>();
            selectedPageIds = new List<Guid>();
            selectedMasterIds = new List<Guid>();
            copiedPackageIds = new List<Guid>();
            copiedItemIds = new List<Guid>();
        }

        public rVnT.aVnH Client { private get; set; }

        #region Documents

        public Jymw.IymE mghC()
        {
            return importDocument;
        }

        /// <summary>
        /// Builds the choosable lists from the source document with every entry unselected, so
        /// earlier choices are lost. Each default style list holds a single entry.
        /// </summary>
        public void jghR(Jymw.IymE a)
        {
            importDocument = a;
            dIDy.DesignDocument document = importDocument.gyor();
            FAsQ.FAso objectFieldSet = document.DiagramObjectAnnotationFieldSet;
            objectFields = ToItems(objectFieldSet.kAsP().hA9p());
            objectFieldViews = ToItems(objectFieldSet.LAsR());
            pageFragmentFields = ToItems(document.PageFragmentAnnotationFieldSet.kAsP().hA9p());
            defaultStyles = new List<SOPd.IOPt> { new SOPd.IOPt(null, document.StyleSheet.DefaultStyle, false) };
            customStyles = ToItems(document.StyleSheet.WAAM);
            defaultPageStyles = new List<SOPd.IOPt> { new SOPd.IOPt(null, document.PageStyleSheet.DefaultStyle, false) };
            customPageStyles = ToItems(document.PageStyleSheet.WAAM);
            variables = ToItems(document.GlobalVariableSet.COWX());
        }

        public Jymw.IymE wghP()
        {
            return targetDocument;
        }

        public void Ngh5(Jymw.IymE a)
        {
            targetDocument = a;
        }

        #endregion

        /// <summary>
        /// Each step page records here the step that follows it.
        /// </summary>
        public void wgox(Quaratia.Client.Import.ImportSteps a)
        {
            nextStep = a;
        }

        #region Selections

        public IEnumerable<Guid> tgoO()
        {
            return selectedPageIds;
        }

        /// <summary>
        /// The package selection is the union of pages and masters; an id in both lists makes
        /// Hashtable.Add in CreateSelectedPackageSet throw.
        /// </summary>
        public void QgoL(IEnumerable<Guid> a)
        {
            selectedPageIds = new List<Guid>(a);
            List<Guid> packageIds = new List<Guid>(selectedPageIds);
            packageIds.AddRange(selectedMasterIds);
            SetSelectedPackageIds(packageIds);
        }

        public IEnumerable<Guid> agoq()
        {
            return selectedMasterIds;
        }

        public void agoA(IEnumerable<Guid> a)
        {
            selectedMasterIds = new List<Guid>(a);
            List<Guid> packageIds = new List<Guid>(selectedPageIds);
            packageIds.AddRange(selectedMasterIds);
            SetSelectedPackageIds(packageIds);
        }

        public IEnumerable<Guid> pgos()
        {
            return copiedPackageIds;
        }

        public void Ggo9(IEnumerable<Guid> a)
        {
            copiedPackageIds = new List<Guid>(a);
        }

        public IEnumerable<Guid> fghW()
        {
            return copiedItemIds;
        }

        public bool MghT()
        {
            return pageFragmentFieldsOption;
        }

        public bool TgoE()
        {
            return objectFieldsOption;
        }

        public void sgow(bool a)
        {
            objectFieldsOption = a;
        }

        public bool eghS()
        {
            return mastersOption;
        }

        public bool Tghl()
        {
            return notesOption;
        }

        #endregion

        #region Items

        public List<SOPd.IOPt> fghO()
        {
            return objectFields;
        }

        public List<SOPd.IOPt> Ighq()
        {
            return objectFieldViews;
        }

        public List<SOPd.IOPt> eghi()
        {
            return defaultStyles;
        }

        public List<SOPd.IOPt> bgh3()
        {
            return customStyles;
        }

        public List<SOPd.IOPt> GghQ()
        {
            return variables;
        }

        public IEnumerable<string> egoT()
        {
            return SelectedItems<string>(variables);
        }

        public IEnumerable<string> Hgob()
        {
            return SelectedNames(objectFields);
        }

        public IEnumerable<string> LgoB()
        {
            return SelectedNames(pageFragmentFields);
        }

        public IEnumerable<UO8i.zO8b> bgod()
        {
            return SelectedItems<UO8i.zO8b>(defaultStyles);
        }

        public IEnumerable<UO8i.zO8b> CustomStyles
        {
            get { return SelectedItems<UO8i.zO8b>(customStyles); }
        }

        public IEnumerable<OOzw.gOzE> fgoo()
        {
            return SelectedItems<OOzw.gOzE>(defaultPageStyles);
        }

        public IEnumerable<OOzw.gOzE> egof()
        {
            return SelectedItems<OOzw.gOzE>(customPageStyles);
        }

        private static List<SOPd.IOPt> ToItems<T>(IEnumerable<T> values)
        {
            List<SOPd.IOPt> items = new List<SOPd.IOPt>();
            foreach (T value in values)
            {
                items.Add(new SOPd.IOPt(null, value, false));
            }
            return items;
        }

        private static IEnumerable<T> SelectedItems<T>(List<SOPd.IOPt> items)
        {
            foreach (SOPd.IOPt item in items)
            {
                if (item.Selected)
                {
                    yield return (T)item.nOPh();
                }
            }
        }

        private static IEnumerable<string> SelectedNames(List<SOPd.IOPt> items)
        {
            foreach (SOPd.IOPt item in items)
            {
                if (item.Selected)
                {
                    yield return item.HOPn();
                }
            }
        }

        #endregion

        #region Package matches

        /// <summary>
        /// A key present in both maps takes the child match, because the child loop runs second.
        /// </summary>
        public IDictionary<Guid, LgQs.ygQF> Bgmk()
        {
            Dictionary<Guid, LgQs.ygQF> matches = new Dictionary<Guid, LgQs.ygQF>(packageMatches.Count + childPackageMatches.Count);
            foreach (KeyValuePair<Guid, LgQs.ygQF> match in packageMatches)
            {
                matches[match.Key] = match.Value;
            }
            foreach (KeyValuePair<Guid, LgQs.ygQF> match in childPackageMatches)
            {
                matches[match.Key] = match.Value;
            }
            return matches;
        }

        /// <summary>
        /// True only for directly selected packages, not for children found by recursion.
        /// </summary>
        public bool TgmD(LgQs.ygQF a)
        {
            return packageMatches.ContainsKey(a.cgQ9().PackageId);
        }

        /// <summary>
        /// Keeps the matches of ids that stay selected, so the actions already chosen for them
        /// survive. New ids get fresh matches and deselected ids are dropped.
        /// </summary>
        private void SetSelectedPackageIds(IEnumerable<Guid> packageIds)
        {
            selectedPackageIds = new List<Guid>(packageIds);
            UpdatePackageMatches();
            UpdateChildPackageMatches();
        }

        private Hashtable CreateSelectedPackageSet()
        {
            Hashtable selected = new Hashtable();
            foreach (Guid id in selectedPackageIds)
            {
                selected.Add(id, new object());
            }
            return selected;
        }

        /// <summary>
        /// Selected packages are matched against the target's pages and masters.
        /// </summary>
        private void UpdatePackageMatches()
        {
            Hashtable packagesByName = GetPackagesByUniqueName(targetDocument, lLQ0.ELQe.ULf1(12554), lLQ0.ELQe.ULf1(2338));
            foreach (Guid packageId in selectedPackageIds)
            {
                if (!packageMatches.ContainsKey(packageId))
                {
                    packageMatches.Add(packageId, CreateMatch(packageId, packagesByName));
                }
            }
            Hashtable selected = CreateSelectedPackageSet();
            // Iterates over a copy because entries are removed from packageMatches inside the loop.
            foreach (KeyValuePair<Guid, LgQs.ygQF> match in new Dictionary<Guid, LgQs.ygQF>(packageMatches))
            {
                if (!selected.ContainsKey(match.Key))
                {
                    packageMatches.Remove(match.Key);
                }
            }
        }

        /// <summary>
        /// Only masters are gathered as children, and they are matched only against the target's
        /// masters.
        /// </summary>
        private void UpdateChildPackageMatches()
        {
            Dictionary<Guid, uOlo.mOlh> childPackages = new Dictionary<Guid, uOlo.mOlh>();
            CollectChildPackages(importDocument, selectedPackageIds, childPackages, lLQ0.ELQe.ULf1(2338));
            Hashtable packagesByName = GetPackagesByUniqueName(targetDocument, lLQ0.ELQe.ULf1(2338));
            foreach (KeyValuePair<Guid, uOlo.mOlh> child in childPackages)
            {
                if (!childPackageMatches.ContainsKey(child.Key))
                {
                    childPackageMatches.Add(child.Key, CreateMatch(child.Key, packagesByName));
                }
            }
            foreach (KeyValuePair<Guid, LgQs.ygQF> match in new Dictionary<Guid, LgQs.ygQF>(childPackageMatches))
            {
                if (!childPackages.ContainsKey(match.Key))
                {
                    childPackageMatches.Remove(match.Key);
                }
            }
        }

        private void CollectChildPackages(Jymw.IymE document, ICollection packageIds, Dictionary<Guid, uOlo.mOlh> result, params string[] typeNameFilters)
        {
            Hashtable visited = new Hashtable();
            foreach (Guid packageId in packageIds)
            {
                AddChildPackages(document, packageId, result, visited, typeNameFilters);
            }
        }

        /// <summary>
        /// Children that fail the type filter are not descended into, so their own children are
        /// never collected.
        /// </summary>
        private void AddChildPackages(Jymw.IymE document, Guid packageId, Dictionary<Guid, uOlo.mOlh> result, Hashtable visited, params string[] typeNameFilters)
        {
            if (visited.ContainsKey(packageId))
            {
                return;
            }
            visited.Add(packageId, new object());
            foreach (Guid childId in document.gyor().gODS(packageId).hOlv(true, false))
            {
                uOlo.mOlh child = document.gyor().gODS(childId);
                if (Array.IndexOf<string>(typeNameFilters, child.fOl5()) >= 0)
                {
                    result[childId] = child;
                    AddChildPackages(document, childId, result, visited, typeNameFilters);
                }
            }
        }

        /// <summary>
        /// A name match wins over an id match. If the source name is a unique target name but the
        /// type differs, the id is not tried and the action falls back to Add.
        /// </summary>
        private LgQs.ygQF CreateMatch(Guid packageId, Hashtable packagesByName)
        {
            LgQs.ygQF match = new LgQs.ygQF();
            match.zgQH(importDocument.gyor().gODS(packageId));
            if (packagesByName.ContainsKey(match.cgQ9().SOlJ()))
            {
                uOlo.mOlh byName = (uOlo.mOlh)packagesByName[match.cgQ9().SOlJ()];
                if (byName != null && byName.fOl5() == match.cgQ9().fOl5())
                {
                    match.JgQb(byName);
                    match.KgQG(Quaratia.Client.Import.MatchType.ByUniqueName);
                    match.Action = Quaratia.Client.Import.ImportPackageAction.Overwrite;
                }
            }
            else
            {
                uOlo.mOlh byId = targetDocument.gyor().gODS(packageId);
                if (byId != null && byId.fOl5() == match.cgQ9().fOl5())
                {
                    match.JgQb(byId);
                    match.KgQG(Quaratia.Client.Import.MatchType.ByPackageId);
                    match.Action = Quaratia.Client.Import.ImportPackageAction.Overwrite;
                }
            }
            if (match.Action != Quaratia.Client.Import.ImportPackageAction.Overwrite)
            {
                match.Action = Quaratia.Client.Import.ImportPackageAction.Add;
            }
            return match;
        }

        /// <summary>
        /// Returns only names held by exactly one package of the given types; a name seen a second
        /// time is removed and remembered, so a third copy cannot add it back.
        /// </summary>
        private Hashtable GetPackagesByUniqueName(Jymw.IymE document, params object[] typeNames)
        {
            Hashtable duplicateNames = new Hashtable();
            Hashtable packagesByName = new Hashtable();
            foreach (uOlo.mOlh package in document.gyor().zODK())
            {
                if (Array.IndexOf<object>(typeNames, package.fOl5()) < 0)
                {
                    continue;
                }
                if (packagesByName.ContainsKey(package.SOlJ()))
                {
                    packagesByName.Remove(package.SOlJ());
                    duplicateNames.Add(package.SOlJ(), new object());
                }
                else if (!duplicateNames.ContainsKey(package.SOlJ()))
                {
                    packagesByName.Add(package.SOlJ(), package);
                }
            }
            return packagesByName;
        }

        #endregion
    }
}
