/*
 * Wraps a loaded document file and its packages in a tree of node objects. Document.Load opens a
 * file by path, while Wrap adopts an existing file object and marks it as not owned. Document then
 * resolves package ids into tree nodes, or into PagePackage and MasterPackage objects that share
 * DiagramPackage. DiagramPackage builds its diagram and annotation wrappers on first use and
 * caches them. DocumentNode.Dispose releases the underlying item only when OwnsUnderlying allows
 * it. The file also maps image formats and defines the state and layer diagram wrappers.
 */
using LVaf;
using System;
using System.Collections.Generic;
using eVaz;
using Uy2;
using u8;
using iUc;
using qyUr;
using Wa;
using cOf5;
using oyUQ;
using By0;
using lyUF;
using COnD;
using H17;
using cOam;
using Jymw;
using EOV;
using fUx;
using uOlo;
using kOSb;
using C1Z;
using dIDy;
using SyMy;
using uyMC;
using Quaratia.IO;
using Quaratia.Platform;
using Quaratia.DocumentAPI;
using DocumentModel.Documents;
using DocumentModel.Nodes;
using DocumentModel.Packages;
using DocumentModel.Pages;
using DocumentModel.Masters;

namespace DocumentModel.Packages
{
	/// <summary>
	/// Shared base of PagePackage and MasterPackage. It stores the owning Document so that tree
	/// lookups and saving can go through the document's file.
	/// </summary>
	public abstract class DiagramPackage : Nodes.DocumentNode
	{
		private c4 diagram;

		private iyJ annotation;

		private readonly dye details;

		internal DiagramPackage(gyUo package, Document document)
			: base(package, document)
		{
			// When package.wyOB() is false, details stays null, and HasDetails then returns false.
			if (package.wyOB())
			{
				details = new dye(package.QL6A());
			}
		}

		public c4 Diagram
		{
			// Builds the c4 on the first read and calls mrO(this) on it before caching it. Every
			// later read returns that same cached instance.
			get
			{
				c4 result;
				if (diagram == null)
				{
					c4 created = new c4(f1D<gyUo>().Diagram);
					created.mrO(this);
					result = (diagram = created);
				}
				else
				{
					result = diagram;
				}

				return result;
			}
		}

		public KUN GetTreeNode()
		{
			return GetDocument().FindTreeNode(new p1z(f1D<gyUo>().PackageId));
		}

		/// <summary>
		/// Creates the annotation wrapper on the first call with two null arguments, then returns
		/// the cached instance on every later call.
		/// </summary>
		public iyJ GetAnnotation()
		{
			iyJ result;
			if (annotation == null)
			{
				iyJ created = new iyJ(f1D<gyUo>().Annotation, null, null);
				result = (annotation = created);
			}
			else
			{
				result = annotation;
			}

			return result;
		}

		public bool HasDetails()
		{
			return GetDetails() != null;
		}

		public dye GetDetails()
		{
			return details;
		}

		public IEnumerable<Ul> GetAdaptiveViews()
		{
			return mVap.Select(QyUL.WyUi(f1D<gyUo>()), (COnD.eOn7 v) => new Ul(v));
		}

		/// <summary>
		/// Takes the ids from GetAdaptiveViews, so the ids follow the same order as the views.
		/// </summary>
		public IEnumerable<Guid> GetAdaptiveViewIds()
		{
			return mVap.Select(GetAdaptiveViews(), (Ul view) => view.Id);
		}

		public bool ContainsAdaptiveView(Ul view)
		{
			return f1D<gyUo>().cyU4(view.f1D<eOn7>());
		}

		public Ul GetDefaultAdaptiveView()
		{
			return new Ul(f1D<gyUo>().AdaptiveViewSet.DefaultAdaptiveView);
		}

		public void SwitchAdaptiveView(Ul view)
		{
			f1D<gyUo>().Update(oOfP.Normal(view.f1D<eOn7>(), primaryViewSet: true, reload: false, moveShapes: false, homeButton: true));
		}

		/// <summary>
		/// Hands every item from UL6n(all: true) to the document file's gymp, one at a time, with a
		/// null second argument.
		/// </summary>
		public void Save()
		{
			gyUo package = (gyUo)k1R();
			foreach (GOad item in package.UL6n(all: true))
			{
				GetDocument().DocumentFile.gymp(item, null);
			}
		}
	}
}
namespace DocumentModel.Documents
{
	public partial class Document : Nodes.DocumentNode
	{
		internal readonly IymE DocumentFile;

		private WOc sitemap;

		private WOc masterTree;

		private bool ownsFile;

		/// <summary>
		/// The filename is cast to string, so a non-string argument throws InvalidCastException. If
		/// the load fails, the error text from Load becomes the message of the thrown Exception.
		/// </summary>
		public static Document Load(object filename)
		{
			IymE file = new IymE();
			file.nyoM(value: false);
			if (!file.Load((string)filename, out var error, firstPage: true, AccessMode.ReadWrite))
			{
				throw new Exception(error);
			}
			return new Document(file);
		}

		/// <summary>
		/// Clears ownsFile so that OwnsUnderlying returns false and Dispose does not release a file
		/// the caller still holds.
		/// </summary>
		public static Document Wrap(object docFile)
		{
			return new Document((IymE)docFile)
			{
				ownsFile = false
			};
		}

		/// <summary>
		/// Both arguments are cast, so an argument of the wrong type throws InvalidCastException
		/// before anything is written.
		/// </summary>
		public static void Save(object rpDocument, object filename)
		{
			((Document)rpDocument).DocumentFile.cym4((string)filename, false);
		}

		protected override bool OwnsUnderlying()
		{
			return ownsFile;
		}

		public IEnumerable<string> GetObjectAnnotationFieldNames()
		{
			return mVap.Select(f1D<DesignDocument>().DiagramObjectAnnotationFieldSet.kAsP().hA9p(), (aAHd.DAHt name) => name.Name);
		}

		public IEnumerable<string> GetPageAnnotationFieldNames()
		{
			return mVap.Select(f1D<DesignDocument>().PageFragmentAnnotationFieldSet.kAsP().hA9p(), (aAHd.DAHt name) => name.Name);
		}

		public WOc Sitemap
		{
			get
			{
				WOc result;
				if (sitemap == null)
				{
					WOc created = new WOc(DocumentFile.gyor().Sitemap);
					result = (sitemap = created);
				}
				else
				{
					result = sitemap;
				}

				return result;
			}
		}

		public WOc GetMasterTree()
		{
			WOc result;
			if (masterTree == null)
			{
				WOc created = new WOc(DocumentFile.gyor().GetPackageTree());
				result = (masterTree = created);
			}
			else
			{
				result = masterTree;
			}

			return result;
		}

		/// <summary>
		/// Returns null when the id is not found. A MasterBlobLink node gets the A1X wrapper, and
		/// any other node gets a plain KUN.
		/// </summary>
		public KUN FindTreeNode(p1z id)
		{
			mOlh node = DocumentFile.gyor().gODS(id.Value);
			if (node == null)
			{
				return null;
			}
			if (node is MasterBlobLink)
			{
				return new A1X((MasterBlobLink)node);
			}
			return new KUN(node);
		}

		public Nodes.DocumentNode OpenPackage(p1z id)
		{
			// Tries to load the id as a page first. If that fails, it runs the same Lyhs lookup
			// again and tries a master. If neither cast matches, it returns null.
			qyUr.IyUx page = DocumentFile.Lyhs(id.Value, value: false, null, default(Guid), null) as qyUr.IyUx;
			if (page != null)
			{
				return new PagePackage(page, this);
			}
			MasterEvents.MasterRootObject master = DocumentFile.Lyhs(id.Value, value: false, null, default(Guid), null) as MasterEvents.MasterRootObject;
			if (master != null)
			{
				return new MasterPackage(master, this);
			}
			return null;
		}

		/// <summary>
		/// Returns only the keys of the dictionary that GetPagesByName builds for the id.
		/// </summary>
		public IEnumerable<string> GetPrimaryKeys(p1z id)
		{
			return DocumentFile.gyor().GetPagesByName(id.Value).Keys;
		}

		public IEnumerable<string> GetSecondaryKeys(p1z id)
		{
			return DocumentFile.gyor().GetPackageTreeItemsByName(id.Value).Keys;
		}
	}
}
namespace DocumentModel.Imaging
{
	internal static class ImageFormatExtensions
	{
		public static AxImageFormat ToAxImageFormat(this RPImageFormat format)
		{
			switch (format)
			{
				case RPImageFormat.Bmp:
					return AxImageFormat.Bmp;
				case RPImageFormat.Gif:
					return AxImageFormat.Gif;
				case RPImageFormat.Jpg:
					return AxImageFormat.Jpg;
				case RPImageFormat.Png:
					return AxImageFormat.Png;
				default:
					// Only the four listed formats map across; any other value throws here.
					throw new ArgumentOutOfRangeException(lLQ0.ELQe.ULf1(1518));
			}
		}
	}
}
namespace DocumentModel.Masters
{
	public class MasterPackage : DiagramPackage
	{
		internal MasterPackage(MasterEvents.MasterRootObject master, Document document)
			: base(master, document)
		{
		}
	}
}
namespace DocumentModel.Nodes
{
	/// <summary>
	/// Base of the wrappers here that belong to a Document, which is kept for later lookups.
	/// </summary>
	public abstract class DocumentNode : i1k, IDisposable
	{
		private readonly Document document;

		internal DocumentNode(GOad item, Document document)
			: base(item)
		{
			this.document = document;
		}

		internal Document GetDocument()
		{
			return document;
		}

		public p1z GetPackageId()
		{
			return new p1z(f1D<GOad>().PackageId);
		}

		public string GetName()
		{
			return f1D<GOad>().Name;
		}

		protected virtual bool OwnsUnderlying()
		{
			return true;
		}

		/// <summary>
		/// Does nothing when the item is null or not owned. For a gyUo, jyUv runs before the item
		/// itself is disposed.
		/// </summary>
		public virtual void Dispose()
		{
			GC.SuppressFinalize(this);
			GOad item = f1D<GOad>();
			if (item != null && OwnsUnderlying())
			{
				oyUQ.gyUo package = item as oyUQ.gyUo;
				if (package != null)
				{
					package.jyUv();
				}
				item.Dispose();
			}
		}
	}
}
namespace DocumentModel.Pages
{
	public class PagePackage : DiagramPackage
	{
		internal PagePackage(IyUx page, Document document)
			: base(page, document)
		{
		}
	}
}
namespace DocumentModel.States
{
	/// <summary>
	/// Adds a GetName that reads Name from the wrapped ByMI.
	/// </summary>
	public class StateDiagram : c4
	{
		internal StateDiagram(ByMI state)
			: base(state)
		{
		}

		public string GetName()
		{
			return f1D<ByMI>().Name;
		}
	}
}
namespace DocumentModel.Layers
{
	/// <summary>
	/// Adds a GetName that reads Name from the wrapped ayMD.
	/// </summary>
	public class LayerDiagram : c4
	{
		internal LayerDiagram(ayMD layer)
			: base(layer)
		{
		}

		public string GetName()
		{
			return f1D<ayMD>().Name;
		}
	}
}
