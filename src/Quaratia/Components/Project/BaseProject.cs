/*
 * Keeps a per-node data object in a dictionary keyed by element reference, alongside a ProjectInfo
 * tree, for an abstract project tree. Add, Move, Remove and ChangeHeight first change the node
 * through its reference. They then raise their own weak event, and each of those raisers also
 * raises ModifiedChanged. Lookups by Guid scan the stored values and match either a raw Guid or an
 * id carried by one of three known data types. Subclasses supply naming and data-element
 * conversion, and Dispose tears down the stored data, then the base, then the tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Components.Event;
using Quaratia.Components.Interaction;
using Quaratia.DocumentModel.Interaction;

namespace Quaratia.Components.Project
{
	public abstract class BaseProject : BaseTreeContainer
	{
		/// <summary>
		/// Each event's handler list is created on the first subscription; removing and raising are
		/// skipped while it is still null.
		/// </summary>
		public event EventHandler<KeyChangedArgs> NodeKeyChanged {add { if(_NodeKeyChanged == null) _NodeKeyChanged = new global::lIy9.WeakEvent<KeyChangedArgs>(); _NodeKeyChanged.Add(value, true); } remove { if(_NodeKeyChanged != null) _NodeKeyChanged.Remove(value); }}
		global::lIy9.WeakEvent<KeyChangedArgs> _NodeKeyChanged;

		public event EventHandler<KeyChangedArgs> RemoveRef {add { if(_RemoveRef == null) _RemoveRef = new global::lIy9.WeakEvent<KeyChangedArgs>(); _RemoveRef.Add(value, true); } remove { if(_RemoveRef != null) _RemoveRef.Remove(value); }}
		global::lIy9.WeakEvent<KeyChangedArgs> _RemoveRef;

		public event EventHandler<KeyChangedArgs> HeightChanged {add { if(_HeightChanged == null) _HeightChanged = new global::lIy9.WeakEvent<KeyChangedArgs>(); _HeightChanged.Add(value, true); } remove { if(_HeightChanged != null) _HeightChanged.Remove(value); }}
		global::lIy9.WeakEvent<KeyChangedArgs> _HeightChanged;

		public event EventHandler RenamedNode {add { if(_RenamedNode == null) _RenamedNode = new global::pIyO.SimpleWeakEvent(); _RenamedNode.Add(value, true); } remove { if(_RenamedNode != null) _RenamedNode.Remove(value); }}
		global::pIyO.SimpleWeakEvent _RenamedNode;

		public event EventHandler ModifiedChanged {add { if(_ModifiedChanged == null) _ModifiedChanged = new global::pIyO.SimpleWeakEvent(); _ModifiedChanged.Add(value, true); } remove { if(_ModifiedChanged != null) _ModifiedChanged.Remove(value); }}
		global::pIyO.SimpleWeakEvent _ModifiedChanged;

		public abstract void SetNodeName(IElementReference node, string name);
		public abstract string GetNodeName(IElementReference node);
		public abstract string GetNodeDisplayName(IElementReference node);
		protected abstract ProjectDataElement ToDataElement(object data);
		protected abstract object FromDataElement(ProjectDataElement element);

		/// <summary>
		/// Raises NodeKeyChanged only if it has a subscriber, but raises ModifiedChanged in every
		/// case, so any key change also marks the project modified.
		/// </summary>
		protected void OnNodeKeyChanged(KeyChangedArgs e)
		{
			if(_NodeKeyChanged != null)
				_NodeKeyChanged.Raise(this, e);
			OnModifiedChanged();
		}

		/// <summary>
		/// Like OnNodeKeyChanged, this always ends by raising ModifiedChanged.
		/// </summary>
		protected void OnRemoveRef(KeyChangedArgs e)
		{
			if(_RemoveRef != null)
				_RemoveRef.Raise(this, e);
			OnModifiedChanged();
		}

		protected void OnHeightChanged(KeyChangedArgs e)
		{
			if(_HeightChanged != null)
				_HeightChanged.Raise(this, e);
			OnModifiedChanged();
		}

		public void OnModifiedChanged()
		    {
            if (_ModifiedChanged != null)
                _ModifiedChanged.Raise(this, EventArgs.Empty);
        }

		/// <summary>
		/// Unlike the three raisers above, this does not raise ModifiedChanged; EndRenamingNode
		/// raises that itself afterwards.
		/// </summary>
		public void OnRenamedNode(EventArgs e)
		{
			if(_RenamedNode != null)
				_RenamedNode.Raise(this, e);
		}

		/// <summary>
		/// Maps each node to its data, which may be a Guid, a ProjectComponentModel, an IxCase, an
		/// IxEvent or any value a subclass stores; Dispose sets it to null.
		/// </summary>
		Dictionary<IElementReference, object> container;
		protected BaseProject(Fragment fragment) : base(fragment) { container = new Dictionary<IElementReference, object>(); Tree = new ProjectInfo(fragment); }
		/// <summary>
		/// Leaves the tree unset, so Disposing reports true for an instance built this way.
		/// </summary>
		protected BaseProject(Fragment fragment, Guid id) : base(fragment,id) { container = new Dictionary<IElementReference, object>(); }

		/// <summary>
		/// When a subclass sets this, Remove still detaches nodes but raises neither RemoveRef nor
		/// ModifiedChanged.
		/// </summary>
		protected bool suppressRemoveRef;

		bool disposing = false;
		/// <summary>
		/// True once Dispose has begun or while no tree exists; Tree checks it before returning the
		/// tree.
		/// </summary>
		public bool Disposing { get { return disposing || project == null; } }
		private ProjectInfo project = null;
		public ProjectInfo Tree { get { if(Disposing) throw new Exception(string.Format("Accessing {0} while disposed.", this, project)); return project;} private set { project = value; } }

        bool isRenaming = false;
        public bool IsRenaming { get { return isRenaming; } private set { isRenaming = value; } }

		public override void Dispose()
		{
			// Set first so that Tree throws for the rest of the teardown.
			disposing = true;
			if(container != null)
			{
				// Disposes every stored value that implements IDisposable before the dictionary is
				// dropped.
				foreach(object data in container.Values)
				{
					IDisposable disposable = data as IDisposable;
					if(disposable != null)
						disposable.Dispose();
				}
			}
			container = null;
			base.Dispose();
			if(project != null)
				project.Dispose();
			project = null;
		}

		/// <summary>
		/// Any existing entry for the node is replaced, so each node holds at most one value.
		/// </summary>
		public virtual void SetData(IElementReference node, object dataValue)
		{
			if(container.ContainsKey(node))
			{
				container.Remove(node);
			}
			container[node] = dataValue;
		}

		/// <summary>
		/// Returns null for a node with no entry instead of throwing.
		/// </summary>
		public object GetData(IElementReference node)
		{
			return (container.TryGetValue(node, out var found128) ? found128 : default);
		}

		public IEnumerable<object> GetData(IEnumerable<IElementReference> nodes)
		{
			// Lazy: each lookup runs only when the result is enumerated, so the dictionary must
			// still exist at that point.
			return nodes.Select(GetData);
		}

		public IEnumerable<object> GetAllData()
		{
			// Covers every descendant, folders included; a node without stored data yields null.
			IElementReference[] nodes = Tree.DescendentNodes;
			return GetData(nodes);
		}
		public IElementReference FindNamedNode(object namedObject)
		{
			// Walks the tree breadth-first and returns the first node whose stored data is equal
			// to namedObject under Equals, or null if none matches.
			return Tree.BreadthFirst().FirstOrDefault(delegate(IElementReference node) { return container[node].Equals(namedObject); });
		}

		public IElementReference FindNamedNode(Guid guid)
		{
			// Scans entries in dictionary order, not tree order. It returns the first key whose
			// value is the Guid itself, an IxCase or IxEvent whose GetId matches, or a
			// ProjectComponentModel whose FolderId matches. It returns null if no entry matches.
			foreach(KeyValuePair<IElementReference, object> pair in container)
			{
				if(pair.Value is Guid && (Guid)pair.Value == guid)
					return pair.Key;
				object item = pair.Value;
				var ixCase = item as IxCase;
				if (ixCase != null)
				{
					if (ixCase.GetId() == guid)
						return pair.Key;
				}
				else
				{
					var theRefItem = item as ProjectModelRp.ProjectComponentModel;
					if (theRefItem != null)
					{
						if (theRefItem.FolderId == guid)
							return pair.Key;
					}
					else
					{
						var ixEvent = item as IxEvent;
						if (ixEvent != null)
						{
							if (ixEvent.GetId() == guid)
								return pair.Key;
						}
					}
				}
			}
			return null;
		}

		public object GetNamed(System.Guid guid)
		{
			// Uses the same matching rules as FindNamedNode(Guid) but returns the stored value
			// instead of its node.
			foreach (object item in container.Values)
			{
				if (item is Guid && (Guid)item == guid) return item;
                var refItem = item as ProjectModelRp.ProjectComponentModel;
                if (refItem != null && refItem.FolderId == guid) return item;
                var ixCase = item as IxCase;
                if (ixCase != null && ixCase.GetId() == guid) return item;
                var ixEvent = item as IxEvent;
                if (ixEvent != null && ixEvent.GetId() == guid) return item;
			}
			return null;
		}

		public void BeginRenamingNode()
		{
			IsRenaming = true;
		}

		public void EndRenamingNode()
		{
			// Clears the flag before raising RenamedNode and then ModifiedChanged, so handlers
			// already see IsRenaming as false.
			IsRenaming = false;
			OnRenamedNode(EventArgs.Empty);
			OnModifiedChanged();
		}

        public IElementReference Add(IElementReference reference, IElementReference target, int index, object data, Utility.FreezableSet<string> uniqueIdStrings, string baseIdString = null)
        {
            // With a null reference a new child is inserted into target at index; otherwise the
            // existing node is moved there.
            if (reference == null)
                reference = target.Insert(index);
            else
                target.Move(reference, index);
            SetData(reference, data);
            // A node that already has a name keeps it; otherwise a name is generated against
            // uniqueIdStrings.
            SetNodeName(reference, GetUniqueNodeName(reference, data, uniqueIdStrings, baseIdString));
            OnNodeKeyChanged(new KeyChangedArgs(reference));
            return reference;
        }

        public IEnumerable<IElementReference> Add(IEnumerable<IElementReference> references, IElementReference target, int index, IEnumerable<object> data, Utility.FreezableSet<string> uniqueIdStrings, string baseIdString = null)
        {
            List<IElementReference> newNodes = new List<IElementReference>();
            var referencesList = references.ToList();
            var dataList = data.ToList();
            // Pairs references and data by position, and index grows per item, so three items
            // added at index 2 land at 2, 3 and 4; dataList needs at least as many items as
            // references.
            for (int i = 0; i < referencesList.Count; i++)
                newNodes.Add(Add(referencesList[i], target, index++, dataList[i], uniqueIdStrings, baseIdString));
            return newNodes;
        }

        public IElementReference Add(IElementReference reference, IElementReference target, int index, object data)
        {
            // The empty name set means a generated name is always the "1" variant, such as "Item
            // 1".
            return Add(reference, target, index, data, new Utility.FreezableSet<string>());
        }

		public void Move(IElementReference node, IElementReference target, int index)
		{
			target.Move(node,index);
			// Moves without renaming the node.
			OnNodeKeyChanged(new KeyChangedArgs(node));
		}

		public void Remove(IElementReference node)
		{
			// The node's data entry stays in the dictionary after removal.
			node.Remove();
			if(!suppressRemoveRef)
				OnRemoveRef(new KeyChangedArgs(node));
		}

		public void Remove(IEnumerable<IElementReference> nodes)
		{
			foreach(IElementReference node in nodes)
				Remove(node);
		}

		public void ChangeHeight(IElementReference node, IElementReference parent, int index)
		{
			// Reparents through the node's own MoveTo, unlike Move, which goes through the target,
			// and raises HeightChanged instead of NodeKeyChanged.
			node.MoveTo(parent, index);
			OnHeightChanged(new KeyChangedArgs(node));
		}

		public static string MakeUniqueName(object baseName, Utility.FreezableSet<string> usedNames)
		{
			string name = "";
			// Tries "{baseName} 1", "{baseName} 2" and so on up to 9999 and returns the first one
			// not in usedNames; with "Item 1" and "Item 2" used it returns "Item 3". If every
			// candidate is taken it returns the last one tried. usedNames is not updated.
			for(int i = 1; i < 10000; i++)
			{
				name = StringCache.Intern(string.Format("{0} {1}", baseName, i));
				if(!usedNames.Contains(name))
					return name;
			}
			return name;
		}

		protected virtual string GetUniqueNodeName(IElementReference node, object data, Utility.FreezableSet<string> usedNames, string baseName = null)
		{
			// A non-empty existing name is kept unchanged.
			string name = GetNodeName(node);
			if(name.Length > 0)
				return name;
			if(data is Guid)
				return MakeUniqueName(baseName ?? StringCache.Intern("Item"), usedNames);
			if(data is ProjectModelRp.ProjectComponentModel)
				return MakeUniqueName(baseName ?? StringCache.Intern("Component"), usedNames);
			// Data of any other type gets the plain name "Untitled" with no number.
			return StringCache.Intern("Untitled");
		}

		public bool MustCollapse(IEnumerable<IElementReference> nodes, IElementReference target)
		{
			// Copies the nodes into an ArrayList for CanMove; since the base CanMove returns
			// false, this is false unless a subclass overrides CanMove.
			return CanMove(new ArrayList(new List<IElementReference>(nodes)),target);
		}

		public virtual bool CanMove(ArrayList nodes, IElementReference target)
		{
			return false;
		}

		public void GetTarget(IElementReference node, out IElementReference parent, out int index)
		{
			// With no node the target is the root tree; the index is the parent's child count, so
			// an add through this appends after the last child.
			if(node == null)
				parent = Tree;
			else
				parent = node;
			if(node == null)
				index = Tree.ChildCount;
			else
				index = node.ChildCount;
		}

		public static bool HasAncestor(object node, object ancestor)
		{
			// A node never counts as its own ancestor.
			if(((BaseTreeContainer)node).IsSameNode((BaseTreeContainer)ancestor))
				return false;
			var refNode = ((IElementReference)node).ParentNode;
			while(refNode != null)
			{
				// The match is tested before the folder check, so a folder that is itself the
				// ancestor is still found, but the climb never goes past the first folder.
				if(refNode.IsSameNode((BaseTreeContainer)ancestor))
					return true;
				if(refNode.IsFolder)
					return false;
				refNode = refNode.ParentNode;
			}
			return false;
		}

		public virtual Guid GetFolderId(IElementReference node)
		{
			// Subclasses that need folder ids must override this.
			throw new Exception("The method or operation is not implemented.");
		}

		public static Dictionary<Guid, IElementReference> GetIdToRefDict(object o)
		{
			Dictionary<Guid, IElementReference> container = new Dictionary<Guid, IElementReference>();

			var trueObj = o as BaseProject;
			var refNodes = trueObj.Tree.DescendentNodes;
			foreach (var refNode in refNodes)
			{
				// Folders are skipped; the data of any other node must be a ProjectComponentModel,
				// keyed by its FolderId, or else a Guid for the cast to work. A repeated id makes
				// Dictionary.Add throw.
				if (refNode.IsFolder)
					continue;

				var val = trueObj.GetData(refNode);
				var folderRef = val as ProjectModelRp.ProjectComponentModel;
				if (folderRef != null)
					container.Add(folderRef.FolderId, refNode);
				else
					container.Add((Guid)val, refNode);
			}

			return container;
		}

		public static Dictionary<IElementReference, Guid> GetRefToIdDict(object o)
		{
			Dictionary<IElementReference, Guid> container = new Dictionary<IElementReference, Guid>();

			var trueObj = o as BaseProject;
			var refNodes = trueObj.Tree.DescendentNodes;
			// Builds the inverse of GetIdToRefDict under the same rules, keyed by node instead of
			// by id.
			foreach (var refNode in refNodes)
			{
				if (refNode.IsFolder)
					continue;

				var val = trueObj.GetData(refNode);
				var folderRef = val as ProjectModelRp.ProjectComponentModel;
				if (folderRef != null)
					container.Add(refNode, folderRef.FolderId);
				else
					container.Add(refNode, (Guid)val);
			}
			return container;
		}

    }
}
