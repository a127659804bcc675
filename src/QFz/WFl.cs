/*
 * Groups inline elements under a non-null tag. Groups compare equal, and merge in Combine, only
 * when their tags are equal by Equals, and comparisons with textOnly set ignore the tag. WFkd
 * moves a trailing hyphen character out into the owner's inline list before the inherited
 * normalization runs.
 */
using wFW;
using System;
using System.Collections.Generic;

using zFC;
using FHt;

namespace QFz
{
	public class WFl : UF2
	{
		public static Guid mqEf = new Guid("32447CE8-EA56-42FB-97B7-D760A04094B2");
		readonly object _tag;
		public WFl(IEnumerable<InlineElement> inlines, object tag, qrr0.BrrQ options = null) :
			base(inlines, options)
		{
			// A null tag fails here with NullReferenceException, so WqEo never returns null.
			object e = tag ?? throw new NullReferenceException();
			_tag = e;
	}

	public object WqEo() => _tag;

	public override void OFYx(qrr0.BrrQ options)
	{
		base.OFYx(options);
		_ = Paragraph;
	}

	public static bool operator ==(WFl left, WFl right)
	{
		if ((object)left != null)
			return left.gqEL(right);
		return (object)right == null;
	}

	public static bool operator !=(WFl left, WFl right) => !(left == right);

	public override bool Equals(object obj) => gqEL(obj as WFl);

	public override bool Equals(InlineElement other, bool textOnly = false) => gqEL(other as WFl, textOnly);

	public bool gqEL(WFl other, bool textOnly = false)
	{
		if (!aqEx(other, textOnly))
			return false;
		if (textOnly)
			return true;
		return WqEo().Equals(other.WqEo());
	}

	public bool UqEh() => Text.Contains("­");

	public override void WFkd()
	{
		U5V.I5K last = sFkB();
		if (last.Text.EndsWith("­"))
		{
			// A group that holds only the hyphen run is swapped for that run at its own index in
			// the owner's list.
			if (Inlines.Count == 1 && last.Text == "­")
			{
				Rf4.Logger.Write(string.Format("Removing Empty Pre-existing Discretionary Hyphen located in {0}", GetOwner()));
				int index = GetOwner().Inlines.K21J(this);
				GetOwner().Inlines.RemoveAt(index);
				GetOwner().Inlines.Insert(index, last);
			}
			else
			{
				int index = GetOwner().Inlines.K21J(this);
				// Otherwise the hyphen is cut from the end of the last run and placed in a new run
				// inserted right after this group in the owner's list.
				last.Text = last.Text.Remove(last.Length - 1);
				GetOwner().Inlines.Insert(index + 1, new U5V.I5K("", sFkB())
				{
					Text = "­"
				});
			}
		}

		base.WFkd();
	}
	
	public override bool Combine(yF7.kF5 inline)
	{
		WFl other = inline as WFl;
		if (other is null)
			return false;
		if (!WqEo().Equals(other.WqEo()))
			return false;

		Inlines.AddRange(other.Inlines);
		return true;
	}

	/// <summary>
	/// Children are cloned, but the clone shares the same tag object.
	/// </summary>
	public override object Clone() => new WFl(WqE9(), WqEo());

	internal override InlineElement UFkY(bool toUpper) => new WFl(oqEm(toUpper), WqEo());
}
}
