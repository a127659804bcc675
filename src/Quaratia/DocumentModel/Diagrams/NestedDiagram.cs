/*
 * Represents a diagram that lives inside a container widget rather than standing alone. Its parent
 * is the owner widget's diagram, or a fallback diagram when there is no owner, and its position
 * queries are answered by that owner. Element lists, usages and widget ordering are handed on to
 * BaseDiagram, the first diagram up the parent chain that is not nested. Fill and fill image are
 * inherited from the parent when the diagram's own are transparent or empty. Usages that arrive
 * before a base diagram can take them are queued, and the two Flush methods pass them on later.
 */
using Quaratia;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Quaratia.DataContractTypes.Shares;
using Quaratia.DataContractTypes;
using Quaratia.DataContractTypes.ProjectManagement;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Objects.AxWidget;
using Quaratia.DocumentModel;
using System.Drawing;
using System.Web;
using Quaratia.DataContractTypes.Service;
using Quaratia.DocumentModel.GeneratedObjects;
using Quaratia.DocumentModel.Events;
using System.Drawing.Drawing2D;
using Quaratia.DataContractTypes.Exceptions;
using Quaratia.Data.MetaDataManagement;
using Quaratia.DataContractTypes.SuggestionLists;
using Quaratia.DocumentModel.Reporting;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using Quaratia.Utilities;
using System.Resources;
using Quaratia.DataContractTypes.PublishSettings;
using Quaratia.DocumentModel.MetaDataManagement;
using Quaratia.Properties;
using Quaratia.NumericsModel;

namespace Quaratia.DocumentModel.Diagrams
{
  public abstract class NestedDiagram : Quaratia.DocumentModel.Objects.Diagram, INamedObject, IPackageContent
  {
    /// <summary>
    /// Handlers raised by the Name setter, only when the name actually changes.
    /// </summary>
    private readonly global::pIyO.SimpleWeakEvent _nameChangedHandlers = new global::pIyO.SimpleWeakEvent();
    private string _name;
    /// <summary>
    /// Usages queued while no base diagram can take them; each Flush method empties its list into
    /// BaseDiagram and then sets the field to null.
    /// </summary>
    private List<UsageInfo> _pendingUsages = new List<UsageInfo>();
    private List<ResourceUsage> _pendingResourceUsages = new List<ResourceUsage>();

    public abstract string GetTitle();

    protected abstract Quaratia.DocumentModel.Objects.Diagram GetFallbackParent();

    public abstract ContainerWidget GetOwner();

    protected NestedDiagram(DocumentContext context)
      : base(context)
    {
    }

    protected NestedDiagram(DocumentContext context, Guid id)
      : base(context, id)
    {
    }

    public virtual Guid PackageId => GetPackageIdFromDocument();

    public override Guid GetOwningPackageId()
    {
      return GetPackageIdFromDocument();
    }

    public void AddNameChangedHandler(EventHandler handler)
    {
      _nameChangedHandlers.Add(handler, true);
    }

    public void RemoveNameChangedHandler(EventHandler handler)
    {
      _nameChangedHandlers.Remove(handler);
    }

    public override string Name
    {
      // A name that was never set reads as an empty string.
      get { return _name ?? ""; }
      set
      {
        // String equality compares values, so assigning the same text returns early and no handler
        // is raised.
        if (_name == value)
        {
          return;
        }
        _name = value;
        _nameChangedHandlers.Raise(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Yields the nearest diagram first: the parent, then whatever the parent's own GetAncestors
    /// yields. A diagram with no parent yields nothing.
    /// </summary>
    public override IEnumerable<Quaratia.DocumentModel.Objects.Diagram> GetAncestors()
    {
      var parent = GetParentDiagram();
      if (parent != null)
      {
        yield return parent;

        foreach (var ancestor in parent.GetAncestors())
        {
          yield return ancestor;
        }
      }
    }

    /// <summary>
    /// The owner widget's diagram takes precedence; GetFallbackParent is used only when GetOwner
    /// returns null.
    /// </summary>
    public Quaratia.DocumentModel.Objects.Diagram GetParentDiagram()
    {
      if (GetOwner() != null)
      {
        return GetOwner().GetDiagram();
      }

      return GetFallbackParent();
    }

    /// <summary>
    /// This and the following location queries call GetOwner() without a null check, so they need
    /// an owner to be present.
    /// </summary>
    public override Coordinates GetLocationOnPage()
    {
      return GetOwner().GetLocationOnPage();
    }

    public Coordinates GetLocationInDiagram()
    {
      return GetOwner().LocationInDiagram;
    }

    public virtual Coordinates GetLocationInParent()
    {
      return GetOwner().GetLocationInParent();
    }

    public virtual Coordinates GetLocationRelativeTo(Quaratia.DocumentModel.Objects.Diagram relativeTo = null)
    {
      return GetOwner().GetLocationRelativeTo(relativeTo);
    }

    public override AuthoredColor GetComputedFill()
    {
      var fill = Fill;
      // The body always returns, so the loop runs at most once. A transparent fill takes the
      // parent's computed fill, which may recurse further up; with no parent the result is
      // no-color.
      while (fill.IsTransparent)
      {
        var parent = GetParentDiagram();
        if (parent == null)
          return ColorHelper.CreateNoColor();
        return parent.GetComputedFill();
      }

      return fill;
    }

    public override HandoffImage GetComputedFillImage()
    {
      var mergedImage = GetMergedFillImage();

      // Both a missing image and an empty one defer to the parent; at the top of the chain the
      // result is null.
      if (mergedImage == null || mergedImage.Image.IsEmpty())
      {
        var parent = GetParentDiagram();
        if (parent == null)
        {
          return null;
        }
        return parent.GetComputedFillImage();
      }

      return mergedImage;
    }

    public override Quaratia.DocumentModel.Objects.Diagram BaseDiagram
    {
      get
      {
        // Recurses until it reaches a parent that is not nested. Example: C nested in B, which is
        // nested in page A, gives C.BaseDiagram = B.BaseDiagram = A. With no parent at all the
        // result is null.
        var parent = GetParentDiagram() as NestedDiagram;
        if (parent != null)
        {
          return parent.BaseDiagram;
        }
        else
        {
          return GetParentDiagram();
        }
      }
    }

    public override IEnumerable<UsageInfo> GetBaseDiagramUsages()
    {
      // Gives an empty list when there is no base diagram.
      return BaseDiagram?.GetBaseDiagramUsages() ?? new List<UsageInfo>();
    }

    /// <summary>
    /// These delegating members dereference BaseDiagram directly, so they need it to be non-null.
    /// </summary>
    public override ElementListHolder GetElementListHolder()
    {
      return BaseDiagram.GetElementListHolder();
    }

    public override void SetElementListHolder(ElementListHolder holder)
    {
      BaseDiagram.SetElementListHolder(holder);
    }

    public override void InsertOldStatesFromElementList(ElementListHolder holder, bool keepIds = true)
    {
    }

    public override void AddUsage(IEnumerable<UsageInfo> usages)
    {
      // Usages are also queued when the base diagram's element list holder reports Disabled, not
      // only when there is no base diagram.
      if (BaseDiagram == null || BaseDiagram.GetElementListHolder().Disabled())
      {
        _pendingUsages.AddRange(usages);
      }
      else
      {
        BaseDiagram.AddUsage(usages);
      }
    }

    public override void AddUsage(ResourceUsage usage)
    {
      // Unlike the other overload, only a missing base diagram causes queuing here; a disabled
      // holder does not.
      if (BaseDiagram == null)
      {
        _pendingResourceUsages.Add(usage);
        return;
      }

      BaseDiagram.AddUsage(usage);
    }

    public override void RemoveUsages(IEnumerable<UsageInfo> usages)
    {
      BaseDiagram.RemoveUsages(usages);
    }

    public override int IndexOfWidget(ContainerWidget widget)
    {
      return BaseDiagram.IndexOfWidget(widget);
    }

    public override void ReorderWidgets(List<int> oldIndices, List<int> newIndices)
    {
      BaseDiagram.ReorderWidgets(oldIndices, newIndices);
    }

    protected override void OnAttached()
    {
    }

    protected override void OnDetached()
    {
    }

    public void FlushPendingUsages()
    {
      // A null list means the usages were already flushed, so repeated calls do nothing.
      // BaseDiagram must exist by the time this is called.
      if (_pendingUsages == null)
        return;

      BaseDiagram.AddUsage(_pendingUsages);
      _pendingUsages = null;
    }

    public void FlushPendingResourceUsages()
    {
      if (_pendingResourceUsages != null)
      {
        foreach (var usage in _pendingResourceUsages)
        {
          BaseDiagram.AddUsage(usage);
        }
        _pendingResourceUsages = null;
      }

      // The dynamic panels found by this traversal refresh their states on every call, even when
      // there was nothing left to flush.
      foreach (var panel in ObjectTraversal.GetObjects(DiagramObjects, false, true, false, true, false, false, null).OfType<DynamicPanel>())
        panel.UpdateStates();
    }
  }
}
