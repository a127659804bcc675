using System.Collections.Generic;
using System.Linq;
using MelsaVanLib.Edits;

namespace gcD
{
  /// <summary>
  /// Build C's composite edit: groups child edits into one undoable change. Commit and complete
  /// run the children in insertion order, undo steps run them in reverse, and enumeration
  /// flattens nesting. The readable twin is yLB.CompositeEdit.
  /// </summary>
  public class wce
    : CommandEditBase, IEnumerable<CommandEditBase>
  {
    readonly List<CommandEditBase> childEdits;

    public wce(params CommandEditBase[] edits) : this(edits as IEnumerable<CommandEditBase>) { }

    public wce(IEnumerable<CommandEditBase> edits)
      : base(true)
    {
      childEdits = new List<CommandEditBase>();
      Add(edits);
    }

    /// <summary>The direct child edits, in insertion order.</summary>
    public IEnumerable<CommandEditBase> C0Lr() => childEdits;

    /// <summary>
    /// Every edit below this one, flattened: a nested composite yields its descendants first and
    /// then itself, so composites appear in the list along with their leaves.
    /// </summary>
    public IEnumerable<CommandEditBase> o0LX()
    {
      foreach (var childEdit in childEdits)
      {
        if (childEdit is wce edit)
        {
          foreach (var e in edit.o0LX())
            yield return e;
        }

        yield return childEdit;
      }
    }

    public void Add(CommandEditBase edit)
    {
      // Null entries are skipped, so a null in a params array or sequence adds nothing.
      if (edit == null) { return; }

      edit.parentEdit = this;
      childEdits.Add(edit);
    }

    public void Add(params CommandEditBase[] edits)
    {
      Add(edits as IEnumerable<CommandEditBase>);
    }

    public void Add(IEnumerable<CommandEditBase> edits)
    {
      foreach (var edit in edits)
        Add(edit);
    }

    public override bool vCYT() => C0Lr().All(edit => edit.vCYT());

    public override bool BeforeCommit()
    {
      foreach (var edit in C0Lr())
        edit.BeforeCommit();

      // Every child's BeforeCommit runs, but its return value is ignored; only the base result is
      // returned.
      return base.BeforeCommit();
    }

    public override void Commit()
    {
      CommitJustEdits();
      o0LU();
    }

    /// <summary>Commits this edit itself, without its children.</summary>
    public void o0LU()
    {
      base.Commit();
    }

    /// <summary>Commits the child edits only; subclasses run their own step after them.</summary>
    public virtual void CommitJustEdits()
    {
      foreach (var edit in C0Lr())
      {
        edit.Commit();
      }
    }


    public override bool BeforeRollBack()
    {
      // Children are prepared and undone in reverse order, so later edits are unwound before the
      // earlier ones they may depend on.
      for (int i = childEdits.Count - 1; i >= 0; i--)
      {
        childEdits[i].BeforeRollBack();
      }

      return base.BeforeRollBack();
    }

    public override void RollBack()
    {
      for (int i = childEdits.Count - 1; i >= 0; i--)
      {
        childEdits[i].RollBack();
      }

      base.RollBack();
    }

    /// <summary>Completes every child, then this edit.</summary>
    public override void HCYg()
    {
      foreach (var edit in C0Lr())
      {
        edit.HCYg();
      }

      base.HCYg();
    }

    public IEnumerator<CommandEditBase> GetEnumerator()
    {
      foreach (var childEdit in C0Lr())
      {
        if (childEdit is wce edit)
        {
          foreach (var edit0 in edit)
            yield return edit0;
        }

        yield return childEdit;
      }
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// The children's edited objects; a child that reports none (null) adds nothing.
    /// </summary>
    public override IEnumerable<YJv.oJ2> YCYr()
    {
      return C0Lr().SelectMany(edit => edit.YCYr() ?? Enumerable.Empty<YJv.oJ2>());
    }

    public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool toSelectIfEmpty = false)
    {
      return C0Lr().SelectMany(edit => edit.GetObjectsToSelect(toSelectIfEmpty) ?? Enumerable.Empty<YJv.oJ2>());
    }

    public override IEnumerable<gzw.qzn> EditedOuterObjects => C0Lr().SelectMany(edit => edit.EditedOuterObjects ?? Enumerable.Empty<gzw.qzn>());
  }
}
