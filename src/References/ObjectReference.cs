/*
 * Abstract keyed reference to a content item, typed by ObjectReferenceType. Its key is the id
 * given at construction and never changes, while the target id and the target object can be
 * rebound through internal ChangeTargetId and AssignTarget. ToPackageKey turns the reference into
 * a package key, and both ConvertTo and op_Explicit reuse it.
 */
using System;
using System.Runtime.CompilerServices;
using Quaratia.Platform.ObjectPersistanceContext;
using Content;
using KeyedModel;
using Quaratia.Localization;
using Owners;
using Packages;
using Packaging;

namespace References
{
  public abstract class ObjectReference : KeyedObject
  {
    protected ObjectReference(Guid id, ObjectReferenceType type)
    {
      // The target id starts equal to the key id, and no target object is set until AssignTarget
      // is called.
      this.SetTargetId(id);
      this.id = id;
      this.type = type;
    }

    [SpecialName]
    public Guid GetTargetId()
    {
      return this.targetId;
    }

    [SpecialName]
    public virtual bool IsTargetEmpty()
    {
      return this.GetTargetId() == Guid.Empty;
    }

    public ObjectReferenceType Type
    {
      get
      {
        return this.type;
      }
    }

    [SpecialName]
    public override IComparable GetKey()
    {
      return this.id;
    }

    [SpecialName]
    public virtual ContentItem GetTarget()
    {
      return this.target;
    }

    internal void ChangeTargetId(Guid newID)
    {
      this.SetTargetId(newID);
    }

    internal void AssignTarget(ContentItem target)
    {
      this.SetTarget(target);
      // A null target resets the target id to Guid.Empty, so IsTargetEmpty then returns true.
      this.SetTargetId((target == null) ? Guid.Empty : target.GetId());
    }

    [SpecialName]
    private void SetTarget(ContentItem value)
    {
      this.target = value;
    }

    [SpecialName]
    private void SetTargetId(Guid value)
    {
      this.targetId = value;
    }

    public override T ConvertTo<T>()
    {
      if (typeof(T) != typeof(PackageKey))
      {
        return base.ConvertTo<T>();
      }
      return (T)(object)this.ToPackageKey();
    }

    [SpecialName]
    public static PackageKey op_Explicit(object o)
    {
      // The cast throws InvalidCastException when o is not an ObjectReference.
      return ((ObjectReference)o).ToPackageKey();
    }

    public PackageKey ToPackageKey()
    {
      // A reference that is itself a PackageOwner is used before its target; if neither yields a
      // package, the key falls back to Guid.Empty.
      PackageOwner owner = this as PackageOwner;
      if (owner != null)
      {
        return new PackageKey(owner.GetPackageId(), owner.GetTypeName());
      }
      PackagedItem item = this.GetTarget() as PackagedItem;
      if (item != null)
      {
        return new PackageKey(item.PackageId, item.TypeName);
      }
      return new PackageKey(Guid.Empty, "");
    }

    public override string ToString()
    {
      return string.Format(StringTable.Get(259996), this.Type, this.GetTarget());
    }

    private readonly Guid id;

    private readonly ObjectReferenceType type;

    private ContentItem target;

    private Guid targetId;
  }
}
