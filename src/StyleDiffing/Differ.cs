/*
 * Builds comparable style signatures for document objects, so that objects with matching styling
 * can be found by equality. Create picks a subclass by the object's runtime type. The base
 * constructor reads that subclass's property list from the object and a fixed set of override
 * properties from the style stack, and stores both value lists. Equality checks the subclass's own
 * fields first and then both value lists in the base, while hash codes start from the first stored
 * property value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;


namespace StyleDiffing
{
public abstract class StyleSignature
{
	private readonly List<object> propertyValues;
	private readonly List<object> overrideValues;
	/// <summary>
	/// May be null, in which case ValueOf never substitutes an image.
	/// </summary>
	private readonly MasterOverrides masterOverrides;
	/// <summary>
	/// Read from the style stack rather than the object, for every subclass.
	/// </summary>
	static readonly List<Quaratia.Constants.PName> OverrideProperties;

	/// <summary>
	/// Called from the base constructor before any subclass constructor body runs, so it must not
	/// depend on instance fields; each subclass shown returns a static list.
	/// </summary>
	protected abstract IEnumerable<Quaratia.Constants.PName> ComparedProperties();

	protected StyleSignature(gAg0.QAge a, Quaratia.Styling.StyleStack<OOzw.gOzE> b, MasterOverrides c)
	{
		// Assigned before the property values are read, because ValueOf, called through Select,
		// consults it.
		masterOverrides=c;
		propertyValues = eVaz.mVap.lVD1(eVaz.mVap.Select(a.GetProps(ComparedProperties()), ValueOf));
		// A null style stack gives an empty list rather than null, so Equals can still use it.
		// These values come from QFgN directly and skip the image substitution in ValueOf.
		overrideValues = b is null
			? new List<object>()
			: eVaz.mVap.lVD1(eVaz.mVap.Select<tA1v.lA1f, object>(b.GetProps(OverrideProperties), p => p.QFgN()));
	}

	/// <summary>
	/// For IMAGE, when the master overrides hold an image, that image replaces the object's own
	/// value, so objects whose own images differ still match under the same override. Any other
	/// property, or a null masterOverrides, returns QFgN.
	/// </summary>
	public virtual object ValueOf(tA1v.lA1f a)
	{
		if (a.Name == Quaratia.Constants.PName.IMAGE && masterOverrides?.HasImage == true)
		{
			return masterOverrides.Image;
		}
		return a.QFgN();
	}


	static StyleSignature()
	{
		OverrideProperties = new List<Quaratia.Constants.PName>{ Quaratia.Constants.PName.SKETCH_FACTOR, Quaratia.Constants.PName.COLOR_STYLE, Quaratia.Constants.PName.BORDER_WIDTH };
	}

	/// <summary>
	/// A placeholder vector shape or any unhandled type gives null. Because c is cast to
	/// MasterOverrides, a non-null value of another type throws. Text signatures do not receive it.
	/// </summary>
	public static StyleSignature Create(object a, Quaratia.Styling.StyleStack<OOzw.gOzE> b, object c)
	{
		switch (a)
		{
		case VectorShape vectorShape:
			return vectorShape.Shape!=Quaratia.Platform.Shape.Placeholder
				? new StyleDiffing.Shapes.ShapeSignature(vectorShape,b,(MasterOverrides)c)
				: null;
		case ImageBox imageBox:
			return new StyleDiffing.Images.ImageSignature(imageBox,b,(MasterOverrides)c);
		case PlainTextObject plainTextObject:
			return new StyleDiffing.Text.TextSignature(plainTextObject,b);
		default:
			return null;
		}
	}

	/// <summary>
	/// These are named methods, not operators. They return true when both arguments are null and
	/// false when only a is null. Otherwise both arguments are cast, so a non-signature argument
	/// throws.
	/// </summary>
	public static bool op_Equality(object a,object b)
	{
		return (a == null) ? b == null : ((StyleSignature)a).Equals((StyleSignature)b);
	}

	public static bool op_Inequality(object a,object b)
	{
		return !op_Equality(a,b);
	}

	/// <summary>
	/// Dispatches to the most derived Equals(StyleSignature) override.
	/// </summary>
	public override bool Equals(object a)
	{
		return Equals(a as StyleSignature);
	}

	protected virtual bool Equals(StyleSignature a)
	{
		// Subclass overrides call this after their own field checks have passed.
		return eVaz.mVap.QVDI(propertyValues,a.propertyValues,true) && eVaz.mVap.QVDI(overrideValues,a.overrideValues,true);
	}

	public override int GetHashCode()
	{
		// Uses only the first property value, so objects that differ elsewhere can share a hash
		// and rely on Equals.
		return eVaz.mVap.First<object>(propertyValues).GetHashCode();
	}

	public override string ToString()
	{
		return $"{base.GetType().Name}:{eVaz.mVap.First<object>(propertyValues)}";
	}
}
}

namespace StyleDiffing.Shapes
{
public partial class ShapeSignature : StyleDiffing.StyleSignature
{
	readonly Quaratia.Platform.Shape shape;
	readonly List<List<zAia.PathAdjuster>> paths;
	readonly Quaratia.Platform.ArrowStyle startArrow;
	readonly Quaratia.Platform.ArrowStyle endArrow;
	readonly bool isAlternate;
	static readonly zVPW.PVPe<Quaratia.Constants.PName> ShapeProperties;

	/// <summary>
	/// An alternate signature never equals a normal one built from the same shape, because Equals
	/// compares the flag.
	/// </summary>
	internal ShapeSignature(VectorShape a,Quaratia.Styling.StyleStack<OOzw.gOzE> b,MasterOverrides c,bool d)
		: this(a,b,c)
	{
		isAlternate = d;
	}

	internal static ShapeSignature CreateAlternate(object a,Quaratia.Styling.StyleStack<OOzw.gOzE> b,object c)
	{
		return new ShapeSignature((VectorShape)a,b,(MasterOverrides)c,true);
	}

	protected override IEnumerable<Quaratia.Constants.PName> ComparedProperties()
	{
		return ShapeProperties;
	}

	/// <summary>
	/// The cheap field checks run before the path comparison and the base list comparison.
	/// </summary>
	protected override bool Equals(StyleDiffing.StyleSignature a)
	{
		if (a is not ShapeSignature other
		    || isAlternate!=other.isAlternate
		    || endArrow != other.endArrow
		    || shape != other.shape
		    || startArrow != other.startArrow
		    || !VectorShape.UypA(paths,other.paths))
		{
			return false;
		}
		return base.Equals(a);
	}

	static ShapeSignature()
	{
		ShapeProperties = new zVPW.PVPe<Quaratia.Constants.PName>(new []
		{
			Quaratia.Constants.PName.SIZE,
			Quaratia.Constants.PName.FILL,
			Quaratia.Constants.PName.BORDER_FILL,
			Quaratia.Constants.PName.BORDER_WIDTH,
			Quaratia.Constants.PName.LINE_PATTERN,
			Quaratia.Constants.PName.CORNER_RADIUS,
			Quaratia.Constants.PName.OUTER_SHADOW,
			Quaratia.Constants.PName.INNER_SHADOW,
			Quaratia.Constants.PName.IMAGE,
			Quaratia.Constants.PName.IMAGE_ALIGNMENT,
			Quaratia.Constants.PName.IMAGE_REPEAT,
			Quaratia.Constants.PName.IMAGE_FILTER
		});
	}
}
}

namespace StyleDiffing.Images
{
public partial class ImageSignature : StyleDiffing.StyleSignature
{
	static readonly zVPW.PVPe<Quaratia.Constants.PName> ImageProperties;

	protected override IEnumerable<Quaratia.Constants.PName> ComparedProperties()
	{
		return ImageProperties;
	}

	protected override bool Equals(StyleDiffing.StyleSignature a)
	{
		// Requires the other to be an image signature, so an image and a shape with the same
		// values stay unequal.
		return a is ImageSignature && base.Equals(a);
	}

	public override int GetHashCode()
	{
		// The constant separates image hashes from those of other signatures that have the same
		// first value.
		return base.GetHashCode() ^ 98317;
	}

	static ImageSignature()
	{
		ImageProperties = new zVPW.PVPe<Quaratia.Constants.PName>(new []
		{
			Quaratia.Constants.PName.SIZE,
			Quaratia.Constants.PName.BORDER_FILL,
			Quaratia.Constants.PName.BORDER_WIDTH,
			Quaratia.Constants.PName.LINE_PATTERN,
			Quaratia.Constants.PName.CORNER_VISIBILITY,
			Quaratia.Constants.PName.BORDER_VISIBILITY,
			Quaratia.Constants.PName.CORNER_RADIUS,
			Quaratia.Constants.PName.OUTER_SHADOW,
			Quaratia.Constants.PName.INNER_SHADOW,
			Quaratia.Constants.PName.IMAGE_FILTER,
			Quaratia.Constants.PName.IMAGE
		});
	}
}
}

namespace StyleDiffing.Text
{
public partial class TextSignature : StyleDiffing.StyleSignature
{
	readonly string text;
	readonly bool textFlag;
	static readonly zVPW.PVPe<Quaratia.Constants.PName> TextProperties;

	protected override IEnumerable<Quaratia.Constants.PName> ComparedProperties()
	{
		return TextProperties;
	}

	protected override bool Equals(StyleDiffing.StyleSignature a) {
		if (a is not TextSignature other
		    ||text!=other.text
		    ||textFlag!=other.textFlag)
		{
			return false;
		}
		return base.Equals(a);
	}

	public override int GetHashCode() {
		// Multiplication binds before XOR, so the text hash is multiplied by 3079 and then XORed
		// with the base hash.
		return base.GetHashCode()^text.GetHashCode()*3079;
	}

	static TextSignature()
	{
		TextProperties = new zVPW.PVPe<Quaratia.Constants.PName>(new []
		{
			Quaratia.Constants.PName.SIZE,
			Quaratia.Constants.PName.FILL,
			Quaratia.Constants.PName.BORDER_FILL,
			Quaratia.Constants.PName.BORDER_WIDTH,
			Quaratia.Constants.PName.BORDER_VISIBILITY,
			Quaratia.Constants.PName.LINE_PATTERN,
			Quaratia.Constants.PName.CORNER_RADIUS,
			Quaratia.Constants.PName.CORNER_VISIBILITY,
			Quaratia.Constants.PName.OUTER_SHADOW,
			Quaratia.Constants.PName.INNER_SHADOW
		});
	}
}
}
