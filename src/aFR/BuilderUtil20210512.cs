/*
 * Declares inline text elements and helpers around them. The extension methods test whether an
 * object, cast to P5x.t5b, is empty, and whether the runs of an iF9 differ in Size. ITextBlock
 * exposes read-only layout properties of a text block. InlineElement is the abstract base that
 * keeps an owner, a text value and a read-only flag. Paragraph reads through the owner given to
 * SetOwner, and once pFkv has run, assigning Text throws.
 */
using aFI;
using Quaratia.Platform;
using FHt;
using fraD;
using kHp;
using qrr0;
using U5V;
using wFW;
using zalrevo;
using yF7;
using System;
using System.Collections.Generic;
using System.Text;

#nullable disable
namespace aFR
{
  public static class InlineExtensions
  {
    public static bool IsBlank(this object value)
    {
      // A null reference counts as blank, so IsEmpty is only called on a non-null value.
      bool flag = (P5x.t5b) value == null;
      return !flag ? ((P5x.t5b) value).IsEmpty() : true;
    }

    public static bool IsNotBlank(this object value)
    {
      return !value.IsBlank();
    }

    public static bool HasMixedSizes(this object value)
    {
      double size = ((iF9) value).SFk9().Size;
      // The Size from SFk9() is the reference value, and the predicate given to jHD.b2eI is true
      // for each run, from those jHD.b2ev yields for OFkl() and 1, whose Size differs from it.
      return jHD.b2eI<I5K>(jHD.b2ev<I5K>(((iF9) value).OFkl(), 1), new VHP<I5K, bool>(run => !(run.Size == size)));
    }
  }
}

namespace YFc
{
  public interface ITextBlock : kF5
  {
    Quaratia.Platform.AxStringAlignment HorizontalAlignment
    {
      get;
    }

    double LineSpacing
    {
      get;
    }

    QFF.yF1 SFk9();

    string Text
    {
      get;
    }

    TextIndent ListInfo
    {
      get;
    }

    AxWordWrapping Wrapping
    {
      get;
    }

    AxStringTrimming Trimming
    {
      get;
    }
  }
}

namespace zFC
{
  public abstract class InlineElement : iF9, kF5, ICloneable
  {
    private UF2 owner;

    private string text;

    /// <summary>
    /// Only pFkv sets this, and only to true, so nothing in this class makes a frozen element
    /// writable again.
    /// </summary>
    private bool isReadOnly;

    public abstract void OFYx(BrrQ context);

    public abstract bool Equals(InlineElement other, bool exact = false);

    public abstract System.Collections.Generic.IEnumerable<I5K> OFkl();

    public abstract System.Collections.Generic.List<InlineElement> Inlines
    {
      get;
      protected set;
    }

    public abstract I5K SFk9();

    public abstract I5K sFkB();

    public abstract int Length
    {
      get;
    }

    public abstract bool IsEmpty();

    public abstract void MFkK(int index);

    public abstract void AFk3(int index);

    public abstract object Clone();

    internal abstract InlineElement UFkY(bool flag);

    public abstract bool Combine(kF5 inline);

    public abstract void HFkr(StringBuilder builder);

    public UF2 GetOwner()
    {
      return this.owner;
    }

    internal void SetOwner(UF2 value)
    {
      this.owner = value;
    }

    protected bool IsReadOnly()
    {
      return this.isReadOnly;
    }

    private void SetReadOnly(bool value)
    {
      this.isReadOnly = value;
    }

    /// <summary>
    /// These explicit kF5 members forward to the public abstract ones, so kF5 callers see the same
    /// children and runs.
    /// </summary>
    System.Collections.Generic.IEnumerable<kF5> kF5.Inlines
    {
      get
      {
        return this.Inlines;
      }
    }

    System.Collections.Generic.IEnumerable<QFF.yF1> kF5.OFkl()
    {
      return this.OFkl();
    }

    public virtual void pFkv()
    {
      this.SetReadOnly(true);
    }

    public virtual H5N.B5e Paragraph
    {
      get
      {
        // SetOwner must have been called first, because with no owner this dereferences null and
        // throws NullReferenceException.
        return this.GetOwner().Paragraph;
      }
    }

    public virtual string Text
    {
      get
      {
        return this.text;
      }
      set
      {
        if (this.IsReadOnly())
        {
          throw new Exception(xraI.qESJ(366020));
        }
        this.text = value;
      }
    }

    protected InlineElement()
    {
      Lraj.eraw.uYtZJ6();
    }
  }
}
