/*
 * Records drawing calls as XML elements and assembles them into an XDocument, so it works as a
 * drawing surface whose output is a vector document rather than pixels. Most draw calls get the
 * current transform from acuf, which folds the transform operations stored in state.Mcl6. They
 * write that transform as an attribute, widen the running bounds and pass the element to
 * AddElement. Many also attach the current clip through ApplyClip. AddElement sends elements to
 * the shadow list while a shadow is open, and otherwise to the list on top of elementStack;
 * qcu9/Bcum and SetOpacity push and pop those lists to build nested groups. Shared filters, clip
 * paths and reused images go to a separate definitions list, which dcuY writes out along with the
 * root group, styles and viewport attributes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using fraD;

namespace MrnF {
	public partial class Trn1 : lrbk.FrbA, ttR.INativeWrapper, IDisposable {
		/// <summary>
		/// Bottom list of elementStack, holding top-level drawn elements in drawing order; dcuY and
		/// MergeFrom move them into an output element.
		/// </summary>
		private readonly List<XElement> rootElements;

		/// <summary>
		/// Shared elements written once into a single container by AddDefinitions, ahead of the
		/// drawn content.
		/// </summary>
		private readonly List<XElement> definitions;

		private readonly List<XElement> shadowElements;

		/// <summary>
		/// Running union of drawn areas, starting at prxs.tc7z; while Sc7D() is true the next area
		/// replaces it instead of being merged, and SetViewBox reads it for the viewport.
		/// </summary>
		private DrxM.prxs bounds;

		/// <summary>
		/// The second constructor shares this with another instance, so both append under the same
		/// root element.
		/// </summary>
		private readonly XDocument document;

		/// <summary>
		/// The list on top receives new elements; qcu9 and SetOpacity push lists and Bcum pops
		/// them, with rootElements pushed first by the constructor.
		/// </summary>
		private readonly Stack<List<XElement>> elementStack;

		/// <summary>
		/// Holds Mcl6, the ordered list of transform, clip and opacity operations; Save copies it
		/// and MF5f swaps a saved copy back in.
		/// </summary>
		private trnz.Grnl state;

		/// <summary>
		/// Stretchy, set by ocu2, makes SetViewBox stop after the size attributes and makes images
		/// inline instead of shared definitions.
		/// </summary>
		public ViewBoxMode Fclg;

		private LineHeightOptions lineHeightOptions;

		/// <summary>
		/// Translation subtracted in RootTransform; RootGroup may overwrite it with srxh.BcjK.
		/// </summary>
		private irxv.srxh origin;

		/// <summary>
		/// Replaced by hcue only for shapes with nonzero rotation; applied after the origin
		/// translation.
		/// </summary>
		private NU7.LU5 viewTransform;

		/// <summary>
		/// Stays null until Mcul or McuI supplies text; dcuY writes a style element only when it is
		/// non-null.
		/// </summary>
		private StringBuilder styles;

		private bool settingFlag;

		/// <summary>
		/// When set and On, images drawn by YFQM get a color-matrix filter built from it.
		/// </summary>
		private OrVn.SrVx effect;

		/// <summary>
		/// Maps an image content hash to the id of its shared definition, so identical image bytes
		/// are defined once outside Stretchy mode.
		/// </summary>
		private readonly Dictionary<string, string> imageIds;

		/// <summary>
		/// Caches the clip element for the current clip set; AddClip and MF5f reset Current to null
		/// so the next ApplyClip rebuilds it.
		/// </summary>
		private readonly ClipPathCache clipPathCache;

		/// <summary>
		/// When true, gFQJ returns immediately and no shadow is started.
		/// </summary>
		private bool shadowsSuppressed;

		/// <summary>
		/// Its On flag decides whether AddElement routes elements into shadowElements.
		/// </summary>
		private VrxX.brxf shadow;

		/// <summary>
		/// Area the shadow filter covers, taken from the transformed area passed to CFQO.
		/// </summary>
		private DrxM.prxs shadowBounds;

		private double settingValue;

		private bool secondarySettingFlag;

		/// <summary>
		/// When true, SetOpacity ignores every call.
		/// </summary>
		private bool opacityDisabled;

		/// <summary>
		/// Creates a fresh document whose root element carries one attribute; the options are later
		/// passed to text layout through WcuT.
		/// </summary>
		public Trn1(LineHeightOptions options) : this()
		{
			SetLineHeightOptions(options);
			document = new XDocument();
			XElement root = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + xraI.qESJ(528982));
			LcuJ(root, xraI.qESJ(115692), xraI.qESJ(530036));
			document.Add(root);
		}

		/// <summary>
		/// Shares source's document, while every collection is new, so content from both instances
		/// lands under the same root when each runs dcuY.
		/// </summary>
		public Trn1(LineHeightOptions options, Trn1 source) : this()
		{
			SetLineHeightOptions(options);
			document = source.document;
		}

		/// <summary>
		/// Starts with an empty operation list, shadow off, an identity view transform and
		/// rootElements as the only list on the stack.
		/// </summary>
		public Trn1()
		{
			origin = irxv.srxh.TcjZ;
			viewTransform = NU7.LU5.s2Ii();
			imageIds = new Dictionary<string, string>();
			shadow = new VrxX.brxf(false, 0d, 0d, 10d, 0d, null);
			rootElements = new List<XElement>();
			elementStack = new Stack<List<XElement>>();
			elementStack.Push(rootElements);
			shadowElements = new List<XElement>();
			definitions = new List<XElement>();
			state = new trnz.Grnl()
			{
				Mcl6 = new List<Frn7.Brn5>()
			};
			bounds = DrxM.prxs.tc7z;
			clipPathCache = new ClipPathCache();
		}

		public LineHeightOptions WcuT()
		{
			return lineHeightOptions;
		}

		private void SetLineHeightOptions(LineHeightOptions options)
		{
			lineHeightOptions = options;
		}

		/// <summary>
		/// Adds the elements in drawing order.
		/// </summary>
		private void AddRootElements(XElement target)
		{
			foreach (XElement element in rootElements)
			{
				target.Add(element);
			}
		}

		/// <summary>
		/// Returns without a container when FHt.jHD.F2en reports false for the list.
		/// </summary>
		private void AddDefinitions(XElement target)
		{
			if (!FHt.jHD.F2en<XElement>(definitions))
			{
				return;
			}
			XElement container = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + xraI.qESJ(530046));
			foreach (XElement definition in definitions)
			{
				container.Add(definition);
			}
			target.Add(container);
		}

		/// <summary>
		/// Drops null, so callers can pass an optional out definition straight through.
		/// </summary>
		private void AddDefinition(XElement definition)
		{
			if (definition == null)
			{
				return;
			}
			definitions.Add(definition);
		}

		private List<XElement> CurrentElements
		{
			get
			{
				return elementStack.Peek();
			}
		}

		/// <summary>
		/// Builds the document with dcuY and saves it into a memory stream for the asset; because
		/// dcuY appends to the root on each call, this should run once per drawing.
		/// </summary>
		public Yl3.ImageAsset bcu7()
		{
			MemoryStream stream = new MemoryStream();
			dcuY().Save(stream);
			return new Yl3.ImageAsset(stream, xraI.qESJ(2606), (string)null, true);
		}

		/// <summary>
		/// The element must already carry the id attribute read here; otherwise Attribute returns
		/// null and this throws.
		/// </summary>
		private static string GetUrlReference(XElement element)
		{
			return FormatUrl(element.Attribute(xraI.qESJ(53298)).Value);
		}

		private static string FormatUrl(string id)
		{
			return string.Concat(xraI.qESJ(530058), id, xraI.qESJ(22070));
		}

		/// <summary>
		/// Switches to Stretchy mode as well as moving the origin, which changes how SetViewBox and
		/// image output behave.
		/// </summary>
		public void ocu2(irxv.srxh newOrigin)
		{
			Fclg = ViewBoxMode.Stretchy;
			origin = newOrigin;
		}

		/// <summary>
		/// When origin.jcjQ() and viewTransform.G2cb() are both true, it returns null so content
		/// goes straight under the root. Otherwise it replaces origin with srxh.BcjK before
		/// building the group. This changes state, so reading it twice can give different groups.
		/// </summary>
		private XElement RootGroup
		{
			get
			{
				if (origin.jcjQ())
				{
					if (viewTransform.G2cb())
					{
						return null;
					}
					origin = irxv.srxh.BcjK;
				}
				return CreateGroup(RootTransform);
			}
		}

		private static XElement CreateGroup(NU7.LU5 transform)
		{
			XElement group = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + xraI.qESJ(285278));
			ApplyTransform(transform, group);
			return group;
		}

		/// <summary>
		/// Translation by the negated origin combined with viewTransform; for origin (10, 20) the
		/// first factor translates by (-10, -20).
		/// </summary>
		private NU7.LU5 RootTransform
		{
			get
			{
				return NU7.LU5.b2c0(-origin.X, -origin.Y) * viewTransform;
			}
		}

		/// <summary>
		/// The reference goes in the extension namespace as a prefix followed by the id, so the
		/// namespace declaration added in AppendContent must be present.
		/// </summary>
		private static XElement CreateUse(string id)
		{
			XElement use = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + xraI.qESJ(530072));
			use.Add(new XAttribute(Quaratia.View.Core.VectorElement.SvgExtensionsNamespace + xraI.qESJ(319446), string.Concat(xraI.qESJ(34416), id)));
			return use;
		}

		/// <summary>
		/// Writes definitions and content first, then styles, then the viewport attributes, which
		/// are skipped when bounds.Sc7D() is true.
		/// </summary>
		public XDocument dcuY()
		{
			XElement root = document.Root;
			AppendContent(root, RootGroup);
			if (styles != null)
			{
				XElement style = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + xraI.qESJ(265562));
				style.Add(styles.ToString());
				root.Add(style);
			}
			if (!bounds.Sc7D())
			{
				SetViewBox(root);
			}
			return document;
		}

		/// <summary>
		/// Definitions are added before the content so they precede it in the root. The extension
		/// namespace declaration is added only if the root lacks it, which avoids a
		/// duplicate-attribute exception on repeated calls.
		/// </summary>
		private void AppendContent(XElement root, XElement group)
		{
			AddDefinitions(root);
			if (group == null)
			{
				AddRootElements(root);
			}
			else
			{
				AddRootElements(group);
				root.Add(group);
			}
			if (root.Attribute(XNamespace.Xmlns + xraI.qESJ(529642)) == null)
			{
				root.Add(new XAttribute(XNamespace.Xmlns + xraI.qESJ(529642), Quaratia.View.Core.VectorElement.SvgExtensionsNamespace));
			}
		}

		/// <summary>
		/// The other instance's definitions go directly under this root instead of into
		/// this.definitions. Its elements are wrapped in a transformed group when transform.G2cb()
		/// is false; otherwise they are passed one by one through AddElement, so an open shadow
		/// here captures them.
		/// </summary>
		private void MergeFrom(Trn1 other, NU7.LU5 transform)
		{
			XElement root = document.Root;
			other.AddDefinitions(root);
			if (!transform.G2cb())
			{
				XElement group = CreateGroup(transform);
				other.AddRootElements(group);
				AddElement(group);
			}
			else
			{
				foreach (XElement element in other.rootElements)
				{
					AddElement(element);
				}
			}
			if (root.Attribute(XNamespace.Xmlns + xraI.qESJ(529642)) == null)
			{
				root.Add(new XAttribute(XNamespace.Xmlns + xraI.qESJ(529642), Quaratia.View.Core.VectorElement.SvgExtensionsNamespace));
			}
		}

		/// <summary>
		/// Offsets the merged content by area.Location. When this instance has no styles it takes
		/// the other's StringBuilder object itself, so later Mcul calls here also change the
		/// other's text.
		/// </summary>
		public void McuI(Trn1 other, xrnm.wrnp size, DrxM.prxs area, NU7.LU5 transform)
		{
			MergeFrom(other, transform * NU7.LU5.b2c0(area.Location.X, area.Location.Y));
			if (styles == null)
			{
				styles = other.styles;
			}
			else if (other.styles != null)
			{
				styles.Append(other.styles);
			}
		}

		/// <summary>
		/// Merges the shape's bounding rectangle into bounds, or takes it outright while
		/// bounds.Sc7D() is true.
		/// </summary>
		public void YcuE(zrxP.Erx4 shape)
		{
			DrxM.prxs shapeBounds = shape.BoundingRect;
			bounds = bounds.Sc7D() ? shapeBounds : lrVk.hrVA.YnXc(bounds, shapeBounds, false);
		}

		/// <summary>
		/// Bounds are replaced, not merged, by shape.pFWB(). The view transform changes only when
		/// the rotation differs from zero by more than 1e-5.
		/// </summary>
		public void hcue(zrxP.Erx4 shape)
		{
			if (!global::MathUtilities.MathExtensions.IsZero(shape.Rotation, 1e-05))
			{
				viewTransform = shape.pFWB().qFWI() * shape.qFWI().D2c8();
			}
			bounds = shape.pFWB();
		}

		/// <summary>
		/// Writes the two size attributes from the full bounds; Stretchy stops there. LetterBox
		/// shrinks the smaller dimension by 2, moves the location by 1 on that axis and writes an
		/// aspect attribute. For bounds 100×50 that gives height 48 and location.Y + 1, while the
		/// size attributes keep 100 and 50. The final attribute joins the location and the possibly
		/// shrunk width and height.
		/// </summary>
		private void SetViewBox(XElement root)
		{
			string width = hUM.aUs.f2Y2(bounds.Width);
			string height = hUM.aUs.f2Y2(bounds.Height);
			LcuJ(root, xraI.qESJ(80452), width + xraI.qESJ(100310));
			LcuJ(root, xraI.qESJ(80466), height + xraI.qESJ(100310));
			irxv.srxh location = bounds.Location;
			ViewBoxMode mode = Fclg;
			if (mode == ViewBoxMode.Stretchy)
			{
				return;
			}
			if (mode == ViewBoxMode.LetterBox)
			{
				string aspectRatio;
				if (bounds.Width < bounds.Height)
				{
					width = hUM.aUs.f2Y2(bounds.Width - 2d);
					location.X += 1d;
					aspectRatio = xraI.qESJ(530082);
				}
				else
				{
					height = hUM.aUs.f2Y2(bounds.Height - 2d);
					location.Y += 1d;
					aspectRatio = xraI.qESJ(530112);
				}
				LcuJ(root, xraI.qESJ(529324), aspectRatio);
			}
			LcuJ(root, xraI.qESJ(529100), string.Concat(location.Icjl(), xraI.qESJ(3272), width, xraI.qESJ(3272), height));
		}

		/// <summary>
		/// Wraps caller markup in a positioned, transformed element. The string replacement runs
		/// before XElement.Parse, which throws if the result is not well-formed XML with a single
		/// root.
		/// </summary>
		public void vcuu(DrxM.prxs area, string content)
		{
			XElement element = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + xraI.qESJ(530142));
			Fcu5(element, xraI.qESJ(80440), area.X);
			Fcu5(element, xraI.qESJ(80446), area.Y);
			Fcu5(element, xraI.qESJ(80452), area.Width);
			Fcu5(element, xraI.qESJ(80466), area.Height);
			ApplyTransform(acuf(), element);
			string markup = content.Replace(xraI.qESJ(318922), xraI.qESJ(530172));
			element.Add(XElement.Parse(markup));
			AddElement(element);
		}

		public void Mcul(StringBuilder css)
		{
			if (styles == null)
			{
				styles = new StringBuilder();
			}
			styles.Append(css);
		}

		/// <summary>
		/// Holds no unmanaged resources, so there is nothing to release.
		/// </summary>
		public void Dispose()
		{
		}

		public AxSmoothingMode fcuD()
		{
			return AxSmoothingMode.None;
		}

		public bool nF5A()
		{
			return settingFlag;
		}

		public void cF5R(bool value)
		{
			settingFlag = value;
		}

		/// <summary>
		/// Returns this instance as the wrapped native object.
		/// </summary>
		public lrbk.FrbA pF57()
		{
			return this;
		}

		/// <summary>
		/// Like YcuE but calls YnXc with true.
		/// </summary>
		private void IncludeBounds(DrxM.prxs area)
		{
			bounds = bounds.Sc7D() ? area : lrVk.hrVA.YnXc(bounds, area, true);
		}

		/// <summary>
		/// Runs Hnbd and UpdateDerivedData on each active clip path for their side effects, then
		/// returns hrVA.EnBO whatever the clips are.
		/// </summary>
		public DrxM.prxs gF5Z()
		{
			IEnumerable<prVB.NrV0> clipPaths = state.mclk();
			if (clipPaths != null)
			{
				foreach (prVB.NrV0 clipPath in clipPaths)
				{
					clipPath.Hnbd();
					clipPath.UpdateDerivedData(true);
				}
			}
			return EmptyBounds();
		}

		private DrxM.prxs EmptyBounds()
		{
			return lrVk.hrVA.EnBO;
		}

		public IEnumerable<DrxM.prxs> GF5b()
		{
			return FHt.jHD.B2eT<DrxM.prxs>(gF5Z());
		}

		public OrVn.SrVx kF5y()
		{
			return effect;
		}

		public void NF5a(OrVn.SrVx value)
		{
			effect = value;
		}

		/// <summary>
		/// Images whose format is Svg are skipped. The element joins the current list before
		/// ApplyClip, which works because ApplyClip adds an attribute to the same object. Bounds
		/// use the untransformed rectangle.
		/// </summary>
		public void YFQM(BrbP.Jrb4 image, double x, double y, double width, double height)
		{
			if (image.AFQ3() == AxImageFormat.Svg)
			{
				return;
			}
			XElement element = CreateImageElement(image, x, y, width, height);
			if (kF5y() != null && kF5y().On)
			{
				ApplyEffect(element);
			}
			AddElement(element);
			ApplyClip(element);
			IncludeBounds(new DrxM.prxs(x, y, width, height));
		}

		/// <summary>
		/// PNG and JPEG keep their format, and any other format is converted by U75.t7F.Hq9J and
		/// encoded as PNG. The stream is rewound after hashing so AcuF reads it from the start. In
		/// Stretchy mode each call inlines the image. Otherwise one definition per hash is reused,
		/// so the same bitmap drawn three times gives one definition and three references.
		/// </summary>
		private XElement CreateImageElement(BrbP.Jrb4 image, double x, double y, double width, double height)
		{
			bool isPng;
			if (image.AFQ3() == AxImageFormat.Png)
			{
				isPng = true;
			}
			else if (image.AFQ3() == AxImageFormat.Jpg)
			{
				isPng = false;
			}
			else
			{
				isPng = true;
				image = U75.t7F.Hq9J(image);
			}
			string mimePrefix = isPng ? xraI.qESJ(530234) : xraI.qESJ(530186);
			Stream stream = image.IFQN(isPng ? AxImageFormat.Png : AxImageFormat.Jpg, false);
			string hash = Yl3.ImageAsset.ComputeHash(stream);
			stream.Position = 0L;
			XElement element;
			if (Fclg == ViewBoxMode.Stretchy)
			{
				element = AcuF(image, width, height, stream, mimePrefix);
			}
			else
			{
				if (!imageIds.ContainsKey(hash))
				{
					XElement definition = AcuF(image, width, height, stream, mimePrefix);
					imageIds[hash] = Quaratia.View.Core.VectorElement.SetUniqueName(definition, xraI.qESJ(55628));
					definitions.Add(definition);
				}
				element = CreateUse(imageIds[hash]);
			}
			Fcu5(element, xraI.qESJ(80440), x);
			Fcu5(element, xraI.qESJ(80446), y);
			ApplyTransform(acuf(), element);
			return element;
		}

		/// <summary>
		/// Writes the formatted number without the suffix that Fcu5 appends.
		/// </summary>
		public static void CcuS(object element, object name, double value)
		{
			((XContainer)element).Add(new XAttribute((string)name, hUM.aUs.f2Y2(value)));
		}

		internal static void Fcu5(object element, object name, double value)
		{
			LcuJ(element, name, hUM.aUs.f2Y2(value) + xraI.qESJ(100310));
		}

		internal static void Ucuy(object element, object name, double value)
		{
			// Uses the invariant culture so the decimal separator does not follow the machine's
			// locale.
			LcuJ(element, name, value.ToString(xraI.qESJ(530318), CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Casts element to XContainer, so any other type throws. Adding an attribute name the
		/// element already has throws, which is why jcuL exists.
		/// </summary>
		public static void LcuJ(object element, object name, object value)
		{
			((XContainer)element).Add(new XAttribute((string)name, value));
		}

		public void YFQM(BrbP.Jrb4 image, DrxM.prxs rect)
		{
			YFQM(image, rect.X, rect.Y, rect.Width, rect.Height);
		}

		/// <summary>
		/// Builds a new filter on each call and adds it to definitions without checking for an
		/// existing one.
		/// </summary>
		private void ApplyEffect(XElement element)
		{
			XElement filter = NrSo.FilterDefinition.CreateColorMatrix(kF5y().WnvU()).ToXml();
			definitions.Add(filter);
			LcuJ(element, xraI.qESJ(287336), GetUrlReference(filter));
		}

		/// <summary>
		/// Rewinds the source stream before parsing it. The group transform combines the current
		/// transform, a translation to rect.Location and the fitting transform from yclx. The
		/// content is clipped to the computed view-box rectangle. Children of the definitions
		/// container go to definitions and every other child goes into the group; because these
		/// children already have a parent, XElement.Add copies them. The effect is applied whenever
		/// one is set, and bounds come from the clip path.
		/// </summary>
		public void VFQh(Yl3.ImageAsset svg, DrxM.prxs rect, bool option)
		{
			Stream stream = svg.GetSource();
			stream.Position = 0L;
			XElement svgRoot = XDocument.Load(new StreamReader(stream)).Root;
			if (svgRoot == null)
			{
				return;
			}
			SvgImport.Translations.TranslateTransform viewBoxTransform;
			lrV7.TrV5 viewBox = erSr.BrSy.yclx(svgRoot, rect.Size, out viewBoxTransform);
			XElement group = CreateGroup(acuf() * NU7.LU5.b2c0(rect.Location.X, rect.Location.Y) * viewBoxTransform.GetCombinedMatrix());
			prVB.NrV0 clipPath = new prVB.NrV0(double.NaN, (MrSQ.brSm)null, (double[])null, (MrSQ.brSm)null, FillRuleSvg.EvenOdd);
			clipPath.xnbL((zrxP.Erx4)viewBox.wn0n, NU7.LU5.s2Ii());
			string clipId = CreateClipPath(clipPath, false);
			jcuL(group, xraI.qESJ(530332), FormatUrl(clipId));
			foreach (XElement child in svgRoot.Elements())
			{
				if (child.Name.LocalName.Equals(xraI.qESJ(530046)))
				{
					foreach (XElement definition in child.Elements())
					{
						AddDefinition(definition);
					}
				}
				else
				{
					group.Add(child);
				}
			}
			if (kF5y() != null)
			{
				ApplyEffect(group);
			}
			AddElement(group);
			IncludeBounds(clipPath.onbK());
		}

		/// <summary>
		/// Applies the given color matrix unconditionally, ignoring the effect field.
		/// </summary>
		public void YFQM(BrbP.Jrb4 image, DrxM.prxs rect, double[][] colorMatrix)
		{
			XElement element = CreateImageElement(image, rect.X, rect.Y, rect.Width, rect.Height);
			XElement filter = NrSo.FilterDefinition.CreateColorMatrix(colorMatrix).ToXml();
			definitions.Add(filter);
			LcuJ(element, xraI.qESJ(287336), GetUrlReference(filter));
			AddElement(element);
			ApplyClip(element);
			IncludeBounds(new DrxM.prxs(rect.X, rect.Y, rect.Width, rect.Height));
		}

		/// <summary>
		/// Truncates the location to whole numbers and draws at the image's own size.
		/// </summary>
		public void YFQM(BrbP.Jrb4 image, irxv.srxh location)
		{
			YFQM(image, (int)location.X, (int)location.Y, image.Width, image.Height);
		}

		public void dF52(Rendering.Stroke pen, double x1, double y1, double x2, double y2)
		{
			dF52(pen, new irxv.srxh(x1, y1), new irxv.srxh(x2, y2));
		}

		/// <summary>
		/// AdaptLinePoints adjusts the endpoints for the pen width before anything else. Bounds
		/// come from the transformed endpoints grown by half the pen width, 2 for a width of 4. A
		/// zero-width pen still extends the bounds but adds no element, and no clip is attached.
		/// </summary>
		public void dF52(Rendering.Stroke pen, irxv.srxh from, irxv.srxh to)
		{
			NU7.LU5 transform = acuf();
			irxv.srxh start;
			irxv.srxh end;
			ShapeGeometry.ShapePath.AdaptLinePoints(from, to, pen.Width, out start, out end);
			prVf.wrVd line = new prVf.wrVd(start, end, pen);
			if (!transform.G2cb())
			{
				line.znBn(new SvgImport.MatrixTransforms.MatrixTransform(transform, (SvgImport.Transforms.Transform)null));
				start = transform * start;
				end = transform * end;
			}
			irxv.srxh[] points = new irxv.srxh[] { start, end };
			IncludeBounds(lrVk.hrVA.dnXe(points) + pen.Width * 0.5);
			if (global::MathUtilities.MathExtensions.IsZero(pen.Width, 1e-05))
			{
				return;
			}
			XElement definition;
			XElement element = line.lnNu(out definition);
			AddStroke(pen, definition, element);
		}

		/// <summary>
		/// The transformed points are used only for bounds; the path itself is built from the
		/// original points and given the transform through Enbx.
		/// </summary>
		public void qF5t(Rendering.Stroke pen, irxv.srxh[] points)
		{
			NU7.LU5 transform = acuf();
			irxv.srxh[] transformed;
			if (!transform.G2cb())
			{
				transformed = FHt.jHD.T2ep<irxv.srxh>(FHt.jHD.Select<irxv.srxh, irxv.srxh>(points, new kHp.VHP<irxv.srxh, irxv.srxh>(point => transform * point)));
			}
			else
			{
				transformed = points;
			}
			IncludeBounds(lrVk.hrVA.dnXe(transformed) + pen.Width * 0.5);
			if (global::MathUtilities.MathExtensions.IsZero(pen.Width, 1e-05))
			{
				return;
			}
			prVB.NrV0 path = new prVB.NrV0(pen);
			NrVy.prKz? style = null;
			ShapeGeometry.ShapePath figure = new ShapeGeometry.ShapePath(style, BoxModel.BorderBox);
			figure.Polyline(points);
			path.Enbx(FHt.jHD.B2eT<ShapeGeometry.ShapePath>(figure), transform);
			XElement definition;
			XElement element = path.tnb9(true, out definition);
			AddStroke(pen, definition, element);
		}

		public void yF5q(Rendering.Stroke pen, ShapeGeometry.ShapePath figure)
		{
			aF5G(pen, FHt.jHD.B2eT<ShapeGeometry.ShapePath>(figure));
		}

		/// <summary>
		/// Bounds come from the built path grown by half the pen width; zero-width pens stop after
		/// updating the bounds.
		/// </summary>
		public void aF5G(Rendering.Stroke pen, List<ShapeGeometry.ShapePath> figures)
		{
			NU7.LU5 transform = acuf();
			prVB.NrV0 path = new prVB.NrV0(pen);
			path.Enbx(figures, transform);
			IncludeBounds(path.onbK() + pen.Width * 0.5);
			if (global::MathUtilities.MathExtensions.IsZero(pen.Width, 1e-05))
			{
				return;
			}
			XElement definition;
			XElement element = path.tnb9(true, out definition);
			AddStroke(pen, definition, element);
			ApplyClip(element);
		}

		/// <summary>
		/// The dash offset is written only when the element carries the checked attribute and the
		/// offset differs from zero by more than 1e-5.
		/// </summary>
		private void AddStroke(Rendering.Stroke pen, XElement definition, XElement element)
		{
			AddDefinition(definition);
			if (element.Attribute(xraI.qESJ(442342)) != null && !global::MathUtilities.MathExtensions.IsZero(pen.DashOffset, 1e-05))
			{
				CcuS(element, xraI.qESJ(530354), pen.DashOffset);
			}
			AddElement(element);
		}

		/// <summary>
		/// Reuses clipPathCache.Current until AddClip or MF5f clears it. With no active clips the
		/// element gets no clip attribute. Register returns an earlier element with identical
		/// content, so repeated clip sets share one definition.
		/// </summary>
		private void ApplyClip(XElement element)
		{
			if (clipPathCache.Current == null)
			{
				List<prVB.NrV0> clipPaths = FHt.jHD.c2ed<prVB.NrV0>(state.mclk());
				if (!FHt.jHD.F2en<prVB.NrV0>(clipPaths))
				{
					return;
				}
				XElement clip = ecux(clipPaths, true);
				bool added;
				clipPathCache.Register(clip, out added);
				if (added)
				{
					AddDefinition(clip);
				}
			}
			LcuJ(element, xraI.qESJ(530392), GetUrlReference(clipPathCache.Current));
		}

		public void rF5z(Rendering.Stroke pen, int x, int y, int width, int height)
		{
			rF5z(pen, (double)x, (double)y, (double)width, (double)height);
		}

		public void rF5z(Rendering.Stroke pen, double x, double y, double width, double height)
		{
		}

		public void rF5z(Rendering.Stroke pen, DrxM.prxs rect)
		{
			rF5z(pen, rect.X, rect.Y, rect.Width, rect.Height);
		}

		/// <summary>
		/// Builds a wrapping, untrimmed text style from the brush color and the format's horizontal
		/// alignment, then lays it out with this surface's line-height options.
		/// </summary>
		public void FFQe(string text, orKY.DrKi font, PrKP.xrK4 brush, DrxM.prxs rect, TextFormatting.TextFormat format)
		{
			t5S.a5n textStyle = new t5S.a5n(text, font, brush.Color, format.HorizontalAlignment, AxWordWrapping.Wrap, AxStringTrimming.None);
			fjL.fjt layout = B7o.O78.jq5V().IFRf(textStyle, WcuT());
			xcuA(layout, rect);
		}

		/// <summary>
		/// A null layout result is ignored. The element goes straight into the current list, so it
		/// is neither captured by an open shadow nor clipped.
		/// </summary>
		public void xcuA(fjL.fjt layout, DrxM.prxs rect)
		{
			XElement element = layout.hYX3(rect);
			if (element != null)
			{
				ApplyTransform(acuf(), element);
				CurrentElements.Add(element);
			}
		}

		/// <summary>
		/// No attribute is written when transform.G2cb() is true.
		/// </summary>
		private static void ApplyTransform(NU7.LU5 transform, XElement element)
		{
			if (!transform.G2cb())
			{
				LcuJ(element, xraI.qESJ(317784), SvgImport.MatrixTransforms.MatrixTransform.FormatMatrix(transform));
			}
		}

		public void FFQe(string text, orKY.DrKi font, PrKP.xrK4 brush, DrxM.prxs rect)
		{
			FFQe(text, font, brush, rect, TextFormatting.TextFormat.Default);
		}

		/// <summary>
		/// Puts both shapes into one even-odd clip path and records it with Intersect mode.
		/// </summary>
		public void WFQC(zrxP.Erx4 first, zrxP.Erx4 second)
		{
			prVB.NrV0 clipPath = new prVB.NrV0(double.NaN, (MrSQ.brSm)null, (double[])null, (MrSQ.brSm)null, FillRuleSvg.EvenOdd);
			clipPath.xnbL(first, NU7.LU5.s2Ii());
			clipPath.xnbL(second, NU7.LU5.s2Ii());
			AddClip(CombineMode.Intersect, true, clipPath);
		}

		/// <summary>
		/// Appends the clip to the state's operations and clears the cached clip element so the
		/// next ApplyClip rebuilds it.
		/// </summary>
		private void AddClip(CombineMode mode, bool intersectShapes, prVB.NrV0 clipPath)
		{
			rrnj.ornw clip = new rrnj.ornw();
			clip.vclJ = mode;
			clip.lcld = intersectShapes;
			clip.ncl4 = clipPath;
			state.Mcl6.Add(clip);
			clipPathCache.Current = null;
		}

		/// <summary>
		/// Returns null for an empty list. Each clip path contributes its geometry element, and any
		/// definition it produces is discarded; the container gets a unique id so it can be
		/// referenced.
		/// </summary>
		internal static XElement ecux(List<prVB.NrV0> clipPaths, bool evenOdd)
		{
			string fillRule = evenOdd ? xraI.qESJ(530418) : xraI.qESJ(530404);
			if (!FHt.jHD.F2en<prVB.NrV0>(clipPaths))
			{
				return null;
			}
			XElement clip = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + xraI.qESJ(530392));
			LcuJ(clip, xraI.qESJ(270808), fillRule);
			foreach (prVB.NrV0 clipPath in clipPaths)
			{
				XElement definition;
				clip.Add(clipPath.tnb9(false, out definition));
			}
			Quaratia.View.Core.VectorElement.SetUniqueName(clip, xraI.qESJ(530432));
			return clip;
		}

		public void YFQo(PrKP.xrK4 brush, DrxM.prxs rect)
		{
		}

		public bool fF5V()
		{
			return shadowsSuppressed;
		}

		public void fF55(bool value)
		{
			shadowsSuppressed = value;
		}

		/// <summary>
		/// Closes an already open shadow first, so its elements are written before the new one
		/// starts. The new shadow starts off and opens only when begin is true.
		/// </summary>
		public void gFQJ(double offsetX, double offsetY, double blur, XrKJ.WrKo color, bool begin = false)
		{
			if (fF5V())
			{
				return;
			}
			if (shadow.On)
			{
				nFQ0();
			}
			shadow = new VrxX.brxf(false, offsetX, offsetY, blur, 0d, new XrKJ.WrKo?(color));
			if (begin)
			{
				CFQO(default(DrxM.prxs));
			}
		}

		/// <summary>
		/// Clears earlier shadow elements and transforms the area's corners. MinMax keeps the size
		/// positive under flipping transforms: corners at x 50 and 10 give left 10 and width 40.
		/// The shadow is rebuilt with two values read from the transform.
		/// </summary>
		public void CFQO(DrxM.prxs area = default)
		{
			shadow.On = true;
			shadowElements.Clear();
			NU7.LU5 transform = acuf();
			irxv.srxh topLeft = transform * area.OFWM();
			irxv.srxh bottomRight = transform * area.YFWe();
			double left;
			double right;
			double top;
			double bottom;
			global::MathUtilities.MathExtensions.MinMax(topLeft.X, bottomRight.X, out left, out right);
			global::MathUtilities.MathExtensions.MinMax(topLeft.Y, bottomRight.Y, out top, out bottom);
			shadowBounds = new DrxM.prxs(left, top, right - left, bottom - top);
			shadow = shadow.TcO8(transform.n2Ir(), transform.M2In());
		}

		/// <summary>
		/// Stores the collected elements as a group definition and references it twice, first
		/// through the shadow filter and then plainly, so the shadow draws beneath the content. The
		/// shadow then resets to its constructor values.
		/// </summary>
		public void nFQ0()
		{
			NrSo.FilterDefinition filterBuilder = NrSo.FilterDefinition.CreateShadow(shadow);
			filterBuilder.SetRegion(shadowBounds);
			XElement filter = filterBuilder.ToXml();
			if (!definitions.Contains(filter))
			{
				AddDefinition(filter);
			}
			XElement group = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + xraI.qESJ(285278));
			string groupId = Quaratia.View.Core.VectorElement.SetUniqueName(group, xraI.qESJ(55628));
			foreach (XElement element in shadowElements)
			{
				group.Add(element);
			}
			AddDefinition(group);
			XElement shadowUse = CreateUse(groupId);
			LcuJ(shadowUse, xraI.qESJ(287336), GetUrlReference(filter));
			CurrentElements.Add(shadowUse);
			CurrentElements.Add(CreateUse(groupId));
			shadowElements.Clear();
			shadow = new VrxX.brxf(false, 0d, 0d, 10d, 0d, null);
			shadowBounds = DrxM.prxs.Pc7C;
		}

		/// <summary>
		/// Must be paired with Bcum, which pops this list and wraps its elements in a group.
		/// </summary>
		public void qcu9()
		{
			elementStack.Push(new List<XElement>());
		}

		/// <summary>
		/// Attributes are applied to the group before the popped elements are added. The group
		/// joins the list that is on top after the pop.
		/// </summary>
		public void Bcum(List<ValueTypes.ValuePair<string, string>> attributes = null)
		{
			List<XElement> elements = elementStack.Pop();
			XElement group = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + xraI.qESJ(285278));
			if (attributes != null && FHt.jHD.F2en<ValueTypes.ValuePair<string, string>>(attributes))
			{
				foreach (ValueTypes.ValuePair<string, string> attribute in attributes)
				{
					LcuJ(group, attribute.First, attribute.Second);
				}
			}
			foreach (XElement element in elements)
			{
				group.Add(element);
			}
			CurrentElements.Add(group);
		}

		/// <summary>
		/// Routes elements drawn while a shadow is open into shadowElements so nFQ0 can wrap them.
		/// </summary>
		private void AddElement(XElement element)
		{
			if (shadow.On)
			{
				shadowElements.Add(element);
			}
			else
			{
				CurrentElements.Add(element);
			}
		}

		/// <summary>
		/// Strokes the figures at the given width in the glow color with a blurred-offset filter,
		/// clipped to the same figures. jcuL overwrites attributes the generated element may
		/// already have instead of throwing on duplicates.
		/// </summary>
		public void KFQF(DrxM.prxs rect, List<ShapeGeometry.ShapePath> figures, double width, VrxX.brxf glow)
		{
			XElement filter = NrSo.FilterDefinition.CreateBlurredOffset(glow).ToXml();
			NU7.LU5 transform = acuf();
			prVB.NrV0 clipPath = new prVB.NrV0(double.NaN, (MrSQ.brSm)null, (double[])null, (MrSQ.brSm)null, FillRuleSvg.Unspecified);
			clipPath.Enbx(figures, transform);
			string clipId = CreateClipPath(clipPath, false);
			if (!definitions.Contains(filter))
			{
				AddDefinition(filter);
			}
			prVB.NrV0 outline = new prVB.NrV0(width, new ArSa.PrSZ(glow.Color), (double[])null, (MrSQ.brSm)null, FillRuleSvg.Unspecified);
			outline.Enbx(figures, transform);
			XElement definition;
			XElement element = outline.tnb9(true, out definition);
			jcuL(element, xraI.qESJ(442314), width.ToString(CultureInfo.InvariantCulture));
			jcuL(element, xraI.qESJ(287336), GetUrlReference(filter));
			jcuL(element, xraI.qESJ(530332), FormatUrl(clipId));
			AddElement(element);
			AddDefinition(definition);
		}

		/// <summary>
		/// Emits the path as a named definition with its fill rule, plus a clip element that
		/// references it, and returns the clip's id for use in a url reference.
		/// </summary>
		private string CreateClipPath(prVB.NrV0 clipPath, bool evenOdd)
		{
			string fillRule = evenOdd ? xraI.qESJ(530418) : xraI.qESJ(530404);
			XElement unused;
			XElement path = clipPath.tnb9(false, out unused);
			LcuJ(path, xraI.qESJ(270808), fillRule);
			string pathId = Quaratia.View.Core.VectorElement.SetUniqueName(path, xraI.qESJ(265348));
			AddDefinition(path);
			XElement clip = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + xraI.qESJ(530444));
			string clipId = Quaratia.View.Core.VectorElement.SetUniqueName(clip, xraI.qESJ(530432));
			clip.Add(CreateUse(pathId));
			AddDefinition(clip);
			return clipId;
		}

		/// <summary>
		/// Replaces an existing attribute, since LcuJ would throw on a duplicate name.
		/// </summary>
		public void jcuL(XElement element, string name, string value)
		{
			if (element.Attribute(name) != null)
			{
				element.SetAttributeValue(name, value);
			}
			else
			{
				LcuJ(element, name, value);
			}
		}

		public double gF5Q()
		{
			return settingValue;
		}

		public void qF5W(double value)
		{
			settingValue = value;
		}

		public bool FF5H()
		{
			return secondarySettingFlag;
		}

		public void AF5X(bool value)
		{
			secondarySettingFlag = value;
		}

		public void kFQ9(PrKP.xrK4 brush, ShapeGeometry.ShapePath figure)
		{
			GFQl(brush, FHt.jHD.B2eT<ShapeGeometry.ShapePath>(figure));
		}

		/// <summary>
		/// Uses the nonzero fill rule. The clip attribute is set before the element is routed by
		/// AddElement.
		/// </summary>
		public void GFQl(PrKP.xrK4 brush, List<ShapeGeometry.ShapePath> figures)
		{
			NU7.LU5 transform = acuf();
			prVB.NrV0 path = new prVB.NrV0(double.NaN, (MrSQ.brSm)null, (double[])null, MrSQ.brSm.iciy(brush), FillRuleSvg.NonZero);
			path.Enbx(figures, transform);
			XElement definition;
			XElement element = path.tnb9(false, out definition);
			AddDefinition(definition);
			IncludeBounds(path.onbK());
			ApplyClip(element);
			AddElement(element);
		}

		public void FFQD(PrKP.xrK4 brush, int x, int y, int width, int height)
		{
			FFQD(brush, new DrxM.prxs((double)x, (double)y, (double)width, (double)height));
		}

		public void cFQL(PrKP.xrK4 brush, params DrxM.prxs[] rects)
		{
			for (int i = 0; i < rects.Length; i++)
			{
				FFQD(brush, rects[i]);
			}
		}

		public void FFQD(PrKP.xrK4 brush, double x, double y, double width, double height)
		{
			FFQD(brush, new DrxM.prxs(x, y, width, height));
		}

		/// <summary>
		/// Under a transform, bounds come from the transformed rectangle through mrVp; otherwise
		/// the raw rectangle is used.
		/// </summary>
		public void FFQD(PrKP.xrK4 brush, DrxM.prxs rect)
		{
			NU7.LU5 transform = acuf();
			prVQ.srVm rectangle = new prVQ.srVm(rect, 0d, (MrSQ.brSm)null, (double[])null, MrSQ.brSm.iciy(brush), FillRuleSvg.EvenOdd);
			DrxM.prxs area = rect;
			if (!transform.G2cb())
			{
				rectangle.znBn(new SvgImport.MatrixTransforms.MatrixTransform(transform, (SvgImport.Transforms.Transform)null));
				area = new mrVp.MrVM(rect, rectangle.NnBY()).vnBb();
			}
			XElement definition;
			XElement element = rectangle.pnbI(out definition);
			AddDefinition(definition);
			IncludeBounds(area);
			ApplyClip(element);
			AddElement(element);
		}

		public InterpolationMode YF5k()
		{
			return InterpolationMode.Invalid;
		}

		public void nF5U(InterpolationMode mode)
		{
		}

		/// <summary>
		/// A maxWidth of zero or less becomes 10000, so −1 measures the text as if width were
		/// practically unlimited.
		/// </summary>
		public xrnm.wrnp YFQT(string text, orKY.DrKi font, double maxWidth, bool wrap = true)
		{
			t5S.a5n textStyle = new t5S.a5n(text, font, XrKJ.WrKo.Black, AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None);
			fjL.fjt layout = B7o.O78.jq5V().IFRf(textStyle, WcuT());
			double width = maxWidth <= 0d ? 10000d : maxWidth;
			xrnm.wrnp size = layout.xF8j(width, wrap).Size;
			return size.CcIu();
		}

		public PixelOffsetMode ncuC()
		{
			return PixelOffsetMode.Invalid;
		}

		public void dcu8(PixelOffsetMode mode)
		{
		}

		/// <summary>
		/// Removes every transform operation and keeps clip and opacity entries in their original
		/// order.
		/// </summary>
		public void MFQ1()
		{
			List<Frn7.Brn5> remaining = new List<Frn7.Brn5>();
			foreach (Frn7.Brn5 operation in state.Mcl6)
			{
				if (operation is arnC.SrnO)
				{
					continue;
				}
				remaining.Add(operation);
			}
			state.Mcl6 = remaining;
		}

		/// <summary>
		/// Opacity groups opened after the saved state must be closed before the swap, because
		/// their element lists would otherwise stay on the stack.
		/// </summary>
		public void MF5f(Brbv.Jrbh savedState)
		{
			trnz.Grnl restored = (trnz.Grnl)savedState;
			CloseOpacityGroups(restored);
			state = restored;
			clipPathCache.Current = null;
		}

		public void vFQc(double angle)
		{
			AddTransform(new SvgImport.Rotations.RotateTransform(angle, null));
		}

		public Brbv.Jrbh Save()
		{
			return state.Copy();
		}

		public void NFQp(double scaleX, double scaleY)
		{
			AddTransform(new SvgImport.Scaling.ScaleTransform(scaleX, scaleY, (SvgImport.Transforms.Transform)null));
		}

		/// <summary>
		/// Transforms are appended, and acuf multiplies them in list order.
		/// </summary>
		private void AddTransform(SvgImport.Transforms.Transform transform)
		{
			arnC.SrnO operation = new arnC.SrnO();
			operation.VclS = transform;
			state.Mcl6.Add(operation);
		}

		public void gFQB(DrxM.prxs rect, CombineMode mode)
		{
			prVB.NrV0 clipPath = new prVB.NrV0(double.NaN, (MrSQ.brSm)null, (double[])null, (MrSQ.brSm)null, FillRuleSvg.EvenOdd);
			clipPath.xnbL((zrxP.Erx4)rect, NU7.LU5.s2Ii());
			AddClip(mode, false, clipPath);
		}

		public void gFQB(ShapeGeometry.ShapePath figure, CombineMode mode)
		{
			gFQB(FHt.jHD.B2eT<ShapeGeometry.ShapePath>(figure), mode, false);
		}

		public void gFQB(IEnumerable<ShapeGeometry.ShapePath> figures, CombineMode mode, bool option)
		{
			prVB.NrV0 clipPath = new prVB.NrV0(double.NaN, (MrSQ.brSm)null, (double[])null, (MrSQ.brSm)null, FillRuleSvg.EvenOdd);
			clipPath.Enbx(figures, NU7.LU5.s2Ii());
			AddClip(mode, false, clipPath);
		}

		/// <summary>
		/// Restores an empty state, which closes every opacity group that is still open and removes
		/// all clips and transforms.
		/// </summary>
		public void qFQn()
		{
			trnz.Grnl emptyState = new trnz.Grnl();
			emptyState.Mcl6 = new List<Frn7.Brn5>();
			MF5f(emptyState);
		}

		/// <summary>
		/// Does nothing when opacity is disabled or within 1e-5 of 1. Otherwise it pushes a new
		/// list and records it with the opacity, so later drawing collects there until a restore
		/// closes the group.
		/// </summary>
		public void SetOpacity(double opacity)
		{
			if (EF5S())
			{
				return;
			}
			if (global::MathUtilities.MathExtensions.IsOne(opacity, 1e-05))
			{
				return;
			}
			List<XElement> elements = new List<XElement>();
			elementStack.Push(elements);
			krnW.Lrn2 operation = new krnW.Lrn2();
			operation.ncl5 = opacity;
			operation.dcly = elements;
			state.Mcl6.Add(operation);
		}

		/// <summary>
		/// Takes the opacity operations chosen by FHt.jHD.i2ET from the current and restored lists
		/// and processes them latest first. Lists no longer on the stack are skipped. Groups above
		/// a list are closed plainly, then the list is wrapped with its opacity; an unclosed qcu9
		/// group inside a 0.5 opacity group is closed first, then the outer group gets the
		/// attribute.
		/// </summary>
		private void CloseOpacityGroups(trnz.Grnl restored)
		{
			List<krnW.Lrn2> opacityGroups = FHt.jHD.c2ed<krnW.Lrn2>(FHt.jHD.S2Eh<krnW.Lrn2>(FHt.jHD.i2ET<Frn7.Brn5>(state.Mcl6, restored.Mcl6)));
			for (int i = opacityGroups.Count - 1; i >= 0; i--)
			{
				List<XElement> elements = opacityGroups[i].dcly;
				if (!elementStack.Contains(elements))
				{
					continue;
				}
				while (elementStack.Peek() != elements)
				{
					Bcum(null);
				}
				ValueTypes.ValuePair<string, string> opacityAttribute = new ValueTypes.ValuePair<string, string>(xraI.qESJ(80582), hUM.aUs.f2Y2(opacityGroups[i].ncl5));
				Bcum(FHt.jHD.B2eT<ValueTypes.ValuePair<string, string>>(opacityAttribute));
			}
		}

		public bool EF5S()
		{
			return opacityDisabled;
		}

		public void bF5x(bool value)
		{
			opacityDisabled = value;
		}

		/// <summary>
		/// Edits the array in place using the current transform's offset and scale. For point (10,
		/// 10), offset (2, 0) and scale (2, 2), World gives (6, 5) and Page gives (24, 20); equal
		/// spaces leave points unchanged.
		/// </summary>
		public void MFQg(AxCoordinateSpace destination, AxCoordinateSpace source, irxv.srxh[] points)
		{
			if (destination == source)
			{
				return;
			}
			NU7.LU5 transform = acuf();
			irxv.srxh offset = new irxv.srxh(transform.a2IE(), transform.F2Iu());
			xrnm.wrnp scale = new xrnm.wrnp(transform.n2Ir(), transform.M2In());
			for (int i = 0; i < points.Length; i++)
			{
				if (destination == AxCoordinateSpace.World)
				{
					points[i] = (points[i] + offset) / scale;
				}
				else if (destination == AxCoordinateSpace.Page)
				{
					points[i] = (points[i] + offset) * scale;
				}
			}
		}

		public void jFQu(irxv.srxh offset)
		{
			AddTransform(new SvgImport.Translations.TranslateTransform(offset, (SvgImport.Transforms.Transform)null));
		}

		public void jFQu(double dx, double dy)
		{
			AddTransform(new SvgImport.Translations.TranslateTransform(dx, dy, (SvgImport.Transforms.Transform)null));
		}

		/// <summary>
		/// Starts from NU7.LU5.s2Ii() and multiplies in the LocalMatrix of each transform operation
		/// in list order, ignoring clip and opacity entries.
		/// </summary>
		public NU7.LU5 acuf()
		{
			IEnumerable<arnC.SrnO> transforms = FHt.jHD.S2Eh<arnC.SrnO>(state.Mcl6);
			return FHt.jHD.Q2et<arnC.SrnO, NU7.LU5>(transforms, NU7.LU5.s2Ii(), new lHZ.KHm<NU7.LU5, arnC.SrnO, NU7.LU5>((current, operation) => current * operation.VclS.LocalMatrix));
		}

		/// <summary>
		/// Remembers every clip element registered so far, so clip sets with identical content
		/// resolve to the first element built.
		/// </summary>
		private class ClipPathCache
		{
			internal XElement Current;

			private readonly List<ClipPathEntry> entries;

			internal ClipPathCache()
			{
				entries = new List<ClipPathEntry>();
			}

			/// <summary>
			/// On a match Current becomes the earlier element and added is false, so the caller
			/// skips the duplicate definition; otherwise the candidate is stored and becomes
			/// Current.
			/// </summary>
			internal void Register(XElement clipPath, out bool added)
			{
				ClipPathEntry candidate = new ClipPathEntry(clipPath);
				foreach (ClipPathEntry entry in entries)
				{
					if (candidate.Matches(entry))
					{
						Current = entry.Element;
						added = false;
						return;
					}
				}
				entries.Add(candidate);
				Current = clipPath;
				added = true;
			}
		}

		/// <summary>
		/// Snapshots the element's child nodes as strings at construction, so later changes to the
		/// element do not affect matching.
		/// </summary>
		private class ClipPathEntry
		{
			private readonly List<string> nodes;

			internal readonly XElement Element;

			internal ClipPathEntry(XElement element)
			{
				Element = element;
				nodes = FHt.jHD.c2ed<string>(FHt.jHD.Select<XNode, string>(element.Nodes(), new kHp.VHP<XNode, string>(node => node.ToString())));
			}

			/// <summary>
			/// Requires the same value for the compared attribute, which both elements must have,
			/// the same node count and equal strings at every index.
			/// </summary>
			internal bool Matches(ClipPathEntry other)
			{
				if (!Element.Attribute(xraI.qESJ(270808)).Value.Equals(other.Element.Attribute(xraI.qESJ(270808)).Value))
				{
					return false;
				}
				if (nodes.Count != other.nodes.Count)
				{
					return false;
				}
				return !FHt.jHD.F2en<string>(FHt.jHD.u2EU<string>(nodes, new Func<string, int, bool>((node, index) => !node.Equals(other.nodes[index]))));
			}
		}
	}
}
