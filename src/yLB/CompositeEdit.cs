/*
 * Groups child edits into one edit that validates, commits, rolls back and completes them
 * together. Each added edit gets this composite as its Parent. Commit and its preparation run the
 * children in insertion order before the base step, while rollback walks the children through
 * AsReversed before the base step. AllEdits and the enumerator flatten nested composites, and the
 * queries for edited objects concatenate the children's results.
 */
using System.Collections.Generic;
using System.Linq;
using CL3;
using FHt;
using FRF;
using SzW;

namespace yLB
{
  public class CompositeEdit
    : Edit, IEnumerable<Edit>
  {
    /// <summary>
    /// Holds only direct children, in insertion order. Nested composites stay here as single
    /// entries.
    /// </summary>
    readonly List<Edit> childEdits;

    public CompositeEdit(params Edit[] edits) : this(edits as IEnumerable<Edit>) { }

    public CompositeEdit(IEnumerable<Edit> edits)
      : base(true)
    {
      childEdits = new List<Edit>();
      Add(edits);
    }

    public IEnumerable<Edit> Edits => childEdits;

    public IEnumerable<Edit> AllEdits
    {
      get
      {
        foreach (var childEdit in childEdits)
        {
          // A nested composite's descendants come before the composite itself, so children [A, C]
          // with C holding B yield A, B, C.
          if (childEdit is CompositeEdit edit)
          {
            foreach (var e in edit.AllEdits)
              yield return e;
          }

          yield return childEdit;
        }
      }
    }

    public void Add(Edit edit)
    {
      // Null is skipped without error, so Add(null, x) adds only x.
      if (edit == null) { return; }

      edit.Parent = this;
      childEdits.Add(edit);
    }

    public void Add(params Edit[] edits)
    {
      Add(edits as IEnumerable<Edit>);
    }

    public void Add(IEnumerable<Edit> edits)
    {
      foreach (var edit in edits)
        Add(edit);
    }

    /// <summary>
    /// An empty composite is valid, since All over no items is true.
    /// </summary>
    public override bool IsValid => Edits.All(edit => edit.IsValid);

    public override bool BeforeCommit()
    {
      // Each child's result is ignored, and only the base result is returned.
      foreach (var edit in Edits)
        edit.BeforeCommit();

      return base.BeforeCommit();
    }

    public override void Commit()
    {
      // Children commit before the base step. CommitJustEdits is virtual, so a subclass can
      // replace the child step and still call CommitBase.
      CommitJustEdits();
      CommitBase();
    }

    public virtual void CommitJustEdits()
    {
      foreach (var x0 in Edits)
      {
        x0.Commit();
      }
    }

    public void CommitBase() => base.Commit();

    public override bool BeforeRollBack()
    {
      foreach (var x0 in Edits.AsReversed())
      {
        x0.BeforeRollBack();
      }

      return base.BeforeRollBack();
    }

    public override void RollBack()
    {
      RollBackJustEdits();
      RollBackBase();
    }

    public void RollBackJustEdits()
    {
      foreach (var x0 in Edits.AsReversed())
      {
        x0.RollBack();
      }
    }

    public void RollBackBase() => base.RollBack();

    public override void Complete()
    {
      foreach (var edit in Edits)
      {
        edit.Complete();
      }

      base.Complete();
    }

    public IEnumerator<Edit> GetEnumerator()
    {
      foreach (var childEdit in Edits)
      {
        if (childEdit is CompositeEdit edit)
        {
          foreach (var edit0 in edit)
            yield return edit0;
        }

        yield return childEdit;
      }
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    public override IEnumerable<SelectableObject> GetEditedObjects()
    {
      // Results are joined child by child, and duplicates across children are kept.
      return Edits.SelectMany(edit => edit.GetEditedObjects());
    }

    public override IEnumerable<SelectableObject> GetObjectsToSelect(bool forRollback = false)
    {
      return Edits.SelectMany(edit => edit.GetObjectsToSelect(forRollback));
    }

    public override IEnumerable<OuterObject> EditedOuterObjects => Edits.SelectMany(edit => edit.EditedOuterObjects);
  }
}
