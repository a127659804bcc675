/*
 * Exposes a document's tree as a hierarchy of Package wrappers. The container builds the top level
 * from the tree's children. Each Package builds its own children on demand and passes the same
 * container down, so every level can reach the document. A node's kind and value come from the
 * object the document maps to that node.
 */
using Quaratia;
using Quaratia.Document;
using System;
using System.Collections.Generic;

namespace MelsaVan.Framework.Actions {
	public class GlobalActionsContainer : RPObjectWrapper {
		private List<Package> m_packages;

		internal GlobalActionsContainer(RPDocument document) : base(document) {
		}

		/// <summary>
		/// Built once on first read and cached, so nodes added to the tree afterwards are not
		/// picked up.
		/// </summary>
		public IEnumerable<Package> Packages {
			get {
				if (m_packages == null) {
					m_packages = new List<Package>();
					foreach (RPTreeNode node in Unwrap<RPDocument>().Tree.Children) {
						m_packages.Add(new Package(node, this));
					}
				}
				return m_packages;
			}
		}
	}
	public class Package : RPObjectWrapper {
		private readonly GlobalActionsContainer m_parent;
		private List<Package> m_packages;

		internal Package(RPTreeNode node, GlobalActionsContainer parent) : base(node) {
			m_parent = parent;
		}

		public IEnumerable<Package> ChildPackages {
			get {
				if (m_packages == null) {
					m_packages = new List<Package>();
					foreach (var childNode in Unwrap<RPTreeNode>().Children) {
						m_packages.Add(new Package(childNode, m_parent));
					}
				}
				return m_packages;
			}
		}
		/// <summary>
		/// Maps an element definition to Folder and a Guid to PackageHandle; any other object,
		/// including null, gives -1 cast to the enum.
		/// </summary>
		public RPTreeMapNodeType Type {
			get {
				var obj = GetUnderlyingObject();
				if (obj is RPElementDefinition) {
					return RPTreeMapNodeType.Folder;
				} else if (obj is Guid) {
					return RPTreeMapNodeType.PackageHandle;
				}
				return (RPTreeMapNodeType)(-1);
			}
		}
		/// <summary>
		/// A Guid becomes a reference object and an element definition becomes its name; anything
		/// else is returned unchanged.
		/// </summary>
		public object Value {
			get {
				var obj = GetUnderlyingObject();
				if (obj is Guid) {
					Guid packageId = (Guid)obj;
					return new ReferenceActionObjectInformation(packageId);
				}
				var element = obj as RPElementDefinition;
				if (element != null) {
					return element.Name;
				}
				return obj;
			}
		}
		private object GetUnderlyingObject() {
			RPTreeNode node = Unwrap<RPTreeNode>();
			return m_parent.Unwrap<RPDocument>().GetNodeObject(node);
		}
	}
}
