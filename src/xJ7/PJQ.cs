using System;
using System.Collections.Generic;

namespace xJ7
{
    /// <summary>
    /// Build C's find and replace query: what to look for, where, and which extras (notes, page
    /// notes, panel states) to take in. The find panel fills it and the finder reads it. The
    /// readable twin is MelsaVan.UI.Authoring.Windows.FindReplaceWindow's SearchQuery.
    /// </summary>
    public class PJQ
    {
        private pJE.tJh diagram;
        private IEnumerable<YJv.oJ2> objects;
        private string searchText;
        private bool includeAnnotations;
        private bool includePageNotes;
        private bool includePanelStates;
        private bool matchWholeWord;
        private bool matchCase;
        private List<Guid> objectPackageIds;
        private List<Guid> packageIds;
        private List<Guid> diagramIds;
        private bool hasDiagramIds;

        /// <summary>The diagram a step search runs in.</summary>
        public pJE.tJh eTYC() => diagram;

        public void uTYb(pJE.tJh value) => diagram = value;

        /// <summary>The objects a step search starts from; null or empty starts at the top.</summary>
        public IEnumerable<YJv.oJ2> uTYV() => objects;

        public void gTY2(IEnumerable<YJv.oJ2> value) => objects = value;

        public string nTY5() => searchText;

        public void cTYe(string value) => searchText = value;

        public bool UTYA() => includeAnnotations;

        public void DTYj(bool value) => includeAnnotations = value;

        public bool rT6h() => includePageNotes;

        public void DT6M(bool value) => includePageNotes = value;

        public void rTYY(bool value) => includePanelStates = value;

        public void jT6w(bool value) => matchWholeWord = value;

        public bool sTYN() => matchCase;

        public void DTYS(bool value) => matchCase = value;

        /// <summary>The packages of the widgets to search, for a search over the project.</summary>
        public void fTYH(List<Guid> value) => objectPackageIds = value;

        /// <summary>The packages (pages and masters) a search over the project goes through.</summary>
        public IEnumerable<Guid> RTY7() => packageIds;

        public void PTYo(List<Guid> value) => packageIds = value;

        public void CTYd(List<Guid> value) => diagramIds = value;

        public void WTYp(bool value) => hasDiagramIds = value;
    }
}
