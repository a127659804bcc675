/*
 * Obtains the document fragment for one page. DoWork reuses the fragment the reader already holds
 * for PageId, or else asks the document manager to create one. OnFinished runs after DoWork
 * through AsyncWorkForm.Start. If no fragment was produced, it builds a fallback fragment, adds it
 * to the manager and the reader's page list. It then registers the fragment in the object registry
 * before raising Finished.
 */
using System;

namespace QuaratiaRP.App.AsyncWork
{
	public class AsyncWorkOwningDocumentFragment : AsyncWorkForm
	{
		readonly Guid PageId;
		readonly string PageName;
		readonly AxDocumentReader? AxReader;
		DocumentFragment? pageFragment;
		readonly ObjectRegistry registry;
		readonly DocumentManager docManager;

		public DocumentFragment? PageFragment
		{
			get => pageFragment;
			private set
			{
				if (value == pageFragment) return;
				pageFragment = value;
			}
		}

		public ObjectRegistry Registry => registry;

		public DocumentManager DocManager => docManager;

		public AsyncWorkOwningDocumentFragment(DocumentManager docManager, ObjectRegistry registry, Guid pageId, string pageName)
		{
			this.docManager = docManager;
			this.registry = registry;
			PageId = pageId;
			PageName = pageName;
		}
		protected override void DoWork()
		{
			if (AxReader != null)
			{
				GuidDictionary<DocumentFragment> dictOfPages = AxReader.GetPages();
				Guid guid = PageId;
				Guid key = default(Guid);
				// This key pair is the same one OnFinished writes the fallback fragment back
				// under.
				if (dictOfPages.ContainsKey(guid, key, false))
				{
					PageFragment = AxReader.GetPages()[PageId, default(Guid)];
					return;
				}
			}
			PageFragment = DocManager.CreatePageFragment(PageId, PageName);
		}

		protected override void OnFinished(EventArgs e)
		{
			if (PageFragment == null)
			{
				GuidDictionary<DocumentFragment>? AxPageList = AxReader?.GetPages();
				// An exact, case-sensitive match selects the library fragment type; every other
				// name gets a DocumentFragmentHost.
				if (PageName.Equals("Prototype Class Library"))
				{
					PageFragment = new LibraryDocumentFragment(DocManager.Project, AxPageList);
				}
				else
				{
					PageFragment = new DocumentFragmentHost(DocManager.Project, AxPageList);
				}
				// When the project is disposed, the fragment is not finished or added to the
				// manager, but it is still cached and registered.
				if (!DocManager.Project.IsDisposed())
				{
					PageFragment.FinishDocQuickly(PageId);
					DocManager.AddPageFragment(PageFragment, null);
				}
				if (AxReader != null)
				{
					AxReader.GetPages()[PageId, new Guid()] = PageFragment;
				}
			}

			ObjectRegistry? objectRegistry = Registry;
			if (objectRegistry != null)
				objectRegistry.Register(typeof(DocumentFragment), PageFragment);

			// Called last so that Finished handlers find the fragment already registered.
			base.OnFinished(e);
		}
	}
}
