/*
 * Writes a sitemap document in steps, first the pages and then the masters, and keeps progress
 * counters that callers read through GetPercentage and GetStatus. Start must run first, with
 * Options and GeneratedInstance already set. It counts the items, writes any headings and the
 * sitemap list straight away, and leaves the page and master enumerators ready. Each Continue call
 * then writes one page or master and raises ProgressChanged. Generate calls Continue in a loop
 * until Finished is set or Stopped is raised. Either way, the nodes gathered so far are handed to
 * Specification.AddNodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.GarbageCollection;
using Quaratia.Localization;

namespace GeneratorLib
{
    /// <summary>
    /// Represents the Sitemap generator.
    /// </summary>
    public partial class SitemapGenerator : Generator
    {
        private bool hasBeenStopped;
        private DirectoryInfo waitingDirectory;
        private readonly FColor fColorSitemapHeader = FColor.Create();
        private readonly FColor fColorDefault = FColor.Black;
        /// <summary>
        /// The total and processed counts below drive GetPercentage and GetStatus; Start resets
        /// both, and the sitemap and master lists count as items alongside the pages.
        /// </summary>
        private int _sequence;
        /// <summary>
        /// Total page numbers.
        /// </summary>
        private int _totalCount;
        /// <summary>
        /// Processed page numbers.
        /// </summary>
        private int _processedCount;

        private List<Node> _rootSitemapNodes = new List<Node>(0);

        private List<Node> _processedSitemapNodes = new List<Node>(0);

        private readonly List<Node> SitemapNodesCollection = new List<Node>(0);

        private IEnumerator<ItemReference> pagesEnumerator;
        private IEnumerator<ItemReference> mastersEnumerator;

        private IEnumerable<ItemReference> masterItems;

        /// <summary>
        /// Makes sure the masters header is written once, whichever branch of Continue reaches the
        /// masters first.
        /// </summary>
        private bool mastersStarted;

        private Node currentNode = new Node();

        private int nextPageId = 1;

        private readonly IdDispatcher<ItemReference> NodeProducer = new IdDispatcher<ItemReference>();

        private string pageName;

        private GeneratorDelegate p_specification;

        private readonly EventHandlers GeneratorDelegatesOnChanged = new EventHandlers();

        private bool isFinished;

        private Sitemap.ISitemapOption options;

        private Document generatedInstance;

        private AssetCollection dependentAssets = new AssetCollection();

        private PageRenderer renderer;

        /// <summary>
        /// Gets or sets a value indicating whether the generation has been stopped.
        /// </summary>
        /// <value><c>true</c> if stopped; otherwise, <c>false</c>.</value>
        public bool Stopped
        {
            get { return hasBeenStopped; }
            set { hasBeenStopped = value; }
        }

        public SitemapGenerator()
        {
            // Directory.CreateDirectory returns the existing directory when it is already there,
            // so building a second generator does not fail on this step.
            waitingDirectory = Directory.CreateDirectory(Utils.GetHtmlFilePath() + EncodedStrings.Get(275940));
        }

        /// <summary>
        /// Gets the name of the page.
        /// </summary>
        /// <value>The name of the page.</value>
        public string PageName
        {
            get { return pageName; }
            private set
            {
                this.pageName = value;
            }
        }

        /// <summary>
        /// Gets or sets the specification.
        /// </summary>
        /// <value>The specification.</value>
        public GeneratorDelegate Specification
        {
            get { return p_specification; }
            set
            {
                this.p_specification = value;
            }
        }

        public event EventHandler ProgressChanged
        {
            add
            {
                GeneratorDelegatesOnChanged.Add(value, true);
            }
            remove
            {
                GeneratorDelegatesOnChanged.Remove(value);
            }
        }

        /// <summary>
        /// Gets the percentage.
        /// </summary>
        /// <returns>The percentage.</returns>
        public double GetPercentage
        {
            get {
                // The int count is multiplied by 100.0 first, so the division is done in floating
                // point; for example, 3 processed of 12 gives 25.
                double p = 100.0 * _processedCount / _totalCount;
                // A total of zero with nothing processed gives 0/0, which is NaN and is reported
                // as 0.
                if (double.IsNaN(p))
                {
                    return 0;
                }
                if (double.IsNegativeInfinity(p))
                {
                    return 0;
                }
                // Items processed while the total is still zero give a positive infinity, which is
                // capped to 100.
                if (double.IsPositiveInfinity(p))
                {
                    return 100;
                }
                return p; 
            }
        }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <returns>The status.</returns>
        public string GetStatus
        {
            get
            {
                // The first two cases give fixed texts for "nothing done" and "all done"; any
                // other state builds a message from the current PageName and both counters.
                if (_processedCount == 0)
                    return Localizer.Translate(EncodedStrings.Get(77376));
                if (_processedCount == _totalCount)
                    return Localizer.Translate(EncodedStrings.Get(275958));
                return Localizer.Translate(EncodedStrings.Get(276032)) + PageName + Localizer.Translate(EncodedStrings.Get(276058)) + _processedCount + Localizer.Translate(EncodedStrings.Get(276070)) + _totalCount + Localizer.Translate(EncodedStrings.Get(21124));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the generation has finished.
        /// </summary>
        /// <value><c>true</c> if finished; otherwise, <c>false</c>.</value>
        public bool Finished
        {
            get { return isFinished; }
            private set { isFinished = value; }
        }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value> An interface of sitemap option .</value>
        public Sitemap.ISitemapOption Options
        {
            get { return options; }
            set
            {
                options = value;
            }
        }

        /// <summary>
        /// Gets or sets the generated instance in the latest generation.
        /// </summary>
        /// <value>The generated instance.</value>
        public Document GeneratedInstance { get => generatedInstance; set => generatedInstance = value; }

        /// <summary>
        /// Gets or sets the dependent assets, not in the spec.
        /// </summary>
        /// <value>The dependent assets .</value>
        public AssetCollection DependentAssets { get => dependentAssets; set => dependentAssets = value; }

        private Node CurrentNode
        {
            get { return currentNode; }
            set
            {
                // Setting a new node first stores the one it replaces, so no earlier node is lost;
                // the node that is current at the end is added separately by Continue.
                SitemapNodesCollection.Add(currentNode);
                currentNode = value;
            }
        }

        /// <summary>
        /// Start generating Sitemap.
        /// </summary>
        /// <returns>True if succeed ; otherwise false.</returns>
        public bool Start()
        {
            // A new Specification is made for each run, so nodes from an earlier run are not
            // carried into this one.
            Specification = new GeneratorDelegate();

            _totalCount = 0;
            _processedCount = 0;

            Finished = false;

            // Pages are prepared before masters because Continue drains the page enumerator before
            // it turns to the master enumerator.
            if (Options.GeneratePages())
            {
                PreparePages();
                GeneratorDelegatesOnChanged.Raise(this, EventArgs.Empty);
            }

            if (Options.GenerateMasters())
            {
                PrepareMasters();
                GeneratorDelegatesOnChanged.Raise(this, EventArgs.Empty);
            }
            return true;
        }
           
        public bool Generate()
        {
            while (!Finished)
            {
                // A stop is checked only between Continue calls, so the page or master already
                // being written is completed first.
                if (Stopped)
                {
                    Finished = true;
                    GeneratorDelegatesOnChanged.Raise(this, EventArgs.Empty);
                    // Nodes gathered before the stop are still passed to the specification, but
                    // CurrentNode is not added here as it is in the normal finish path.
                    Specification.AddNodes(SitemapNodesCollection);
                    return false;
                }
                Continue();
            }
            return true;
        }

        public void Continue()
        {
            if (pagesEnumerator != null)
            {
                // The index is 1 when a pages heading is shown and 0 otherwise.
                int pageIndex = 0;
                if (Options.ShowPagesHeading())
                {
                    pageIndex++;
                }

                using (GCManager.Instance().Enter(GCLevel.Normal))
                {
                    // PreparePages has already advanced this enumerator once, so Current is valid
                    // on the first call.
                    WritePage(pagesEnumerator.Current, pageIndex);
                }

                _processedCount++;
                PageName = GeneratedInstance.Resolve(pagesEnumerator.Current).GetName();
                GeneratorDelegatesOnChanged.Raise(this, EventArgs.Empty);

                // When more pages remain, the next call writes them; otherwise the masters section
                // is opened here.
                if (pagesEnumerator.MoveNext())
                {
                    return;
                }

                if (Options.GenerateMasters() && !mastersStarted && mastersEnumerator != null)
                {
                    // The separator is written only here, so it appears only when masters follow
                    // pages.
                    WriteSection(SectionFactory.Separator());
                    WriteMastersHeader();
                    mastersStarted = true;
                }
                // Clearing the enumerator sends later calls to the masters branch.
                pagesEnumerator = null;
                return;
            }

            // Unlike the page enumerator, the master enumerator is advanced right before each use.
            // With no masters, both enumerators are null and the call falls through to the finish.
            if (mastersEnumerator != null && mastersEnumerator.MoveNext())
            {
                int masterIndex = 0;
                if (Options.ShowMastersHeading())
                {
                    masterIndex++;
                }

                // This path runs when no pages were written: the masters header is then written
                // without a separator.
                if (!mastersStarted && Options.GenerateMasters())
                {
                    WriteMastersHeader();
                    mastersStarted = true;
                }

                using (GCManager.Instance().Enter(GCLevel.Normal))
                {
                    WritePage(mastersEnumerator.Current, masterIndex);
                }

                _processedCount++;
                PageName = GeneratedInstance.Resolve(mastersEnumerator.Current).GetName();
                GeneratorDelegatesOnChanged.Raise(this, EventArgs.Empty);
                return;
            }

            // Guards against a second finish, which would add the nodes to the specification
            // again.
            if (Finished)
            {
                return;
            }

            Finished = true;
            // The node still held in CurrentNode was never pushed by the setter, so it is added
            // here before the collection is handed over.
            SitemapNodesCollection.Add(CurrentNode);
            Specification.AddNodes(SitemapNodesCollection);
            GeneratorDelegatesOnChanged.Raise(this, EventArgs.Empty);
        }

        private void PreparePages()
        {
            IEnumerable<ItemReference> pages = GetPages(GeneratedInstance);
            // The pages are counted before any are written, so the total is known from the start.
            int count = CollectionUtils.Count(pages);
            _totalCount += count;

            // With no pages and no sitemap list, nothing is written, not even the heading.
            if (count <= 0 && !Options.IncludeSitemapList())
            {
                return;
            }

            int sectionIndex = 0;
            if (Options.ShowPagesHeading())
            {
                // The heading takes section index 0, so the sitemap list that follows gets index
                // 1.
                WriteSection(SectionFactory.Heading(Options.PagesHeading(), sectionIndex));
                sectionIndex++;
            }

            if (count > 0)
            {
                pagesEnumerator = pages.GetEnumerator();
                // The enumerator is moved to the first page here because Continue reads Current
                // before it calls MoveNext.
                pagesEnumerator.MoveNext();
            }
            else
            {
                pagesEnumerator = null;
            }

            if (!Options.IncludeSitemapList())
            {
                return;
            }

            // The sitemap list is written at once rather than in Continue, so it is added to both
            // counters together and counts as a finished item.
            WriteSitemap(GeneratedInstance, sectionIndex);
            _processedCount++;
            _totalCount++;
            PageName = Localizer.Translate(EncodedStrings.Get(276082));
        }

        private void PrepareMasters()
        {
            IEnumerable<ItemReference> masters = GetMasters(GeneratedInstance);
            // When there are no masters the enumerator stays null, so Continue skips the masters
            // branch.
            int count = CollectionUtils.Count(masters);
            _totalCount += count;

            if (count <= 0)
            {
                return;
            }

            mastersEnumerator = masters.GetEnumerator();
            // The sequence is kept so that WriteMastersHeader can write the master list later.
            masterItems = masters;

            if (Options.IncludeMastersList())
            {
                // The master list counts toward the total here, but it is counted as processed
                // only when WriteMastersHeader writes it.
                _totalCount++;
            }
        }

        private void WriteMastersHeader()
        {
            int sectionIndex = 0;
            if (Options.ShowMastersHeading())
            {
                // As with pages, the heading takes index 0 and the master list takes the next
                // index.
                WriteSection(SectionFactory.Heading(Options.MastersHeading(), sectionIndex));
                sectionIndex++;
            }

            if (!Options.IncludeMastersList())
            {
                return;
            }

            WriteMasterList(GeneratedInstance, masterItems, sectionIndex);
            // This matches the increment of the total made in PrepareMasters.
            _processedCount++;
            PageName = Localizer.Translate(EncodedStrings.Get(276112));
        }

        protected virtual void WriteSitemap(Document document, int sectionIndex)
        {
            if (Options.ShowSitemapHeading())
            {
                // The heading uses the index that is passed in, while the list itself is written
                // as a plain section after it.
                WriteSection(SectionFactory.Heading(Options.SitemapHeading(), sectionIndex));
            }

            SitemapList sitemapList = new SitemapList();
            FillSitemapList(document.Sitemap, sitemapList);
            WriteSection(sitemapList);
        }

        private void FillSitemapList(SitemapTree sitemap, SitemapList sitemapList)
        {
            bool isFirst = true;
            foreach (SitemapTreeNode sitemapNode in sitemap.GetRootNodes())
            {
                // Every root node starts at depth 0, and only the first one is flagged as first.
                AddSitemapNode(sitemapNode, 0, sitemapList, isFirst);
                isFirst = false;
            }
        }
    }
}
