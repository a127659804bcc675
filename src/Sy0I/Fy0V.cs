/*
 * Builds style rules as text in one StringBuilder: each writer opens a rule for a selector,
 * appends property name and value lines, and closes it. Callers read the text back through vy04.
 * Element rules for widgets, shapes, text, panels and page backgrounds are made from property
 * lists that static helpers compute for fills, borders, shadows and images. A dictionary keyed by
 * selector keeps the bounds, rotation and opacity last written, so Cy0y can emit only what differs
 * from an earlier rule for the same id, suffix or state. While suspended, the writers that check
 * that flag write nothing, and when scoped selectors are on, non-raw rules use the scoped opening
 * format.
 */
namespace Sy0I {
	public partial class Fy0V {
		/// <summary>
		/// All rule text is appended here in call order; properties carry no selector of their own,
		/// so they belong to whichever rule was opened last and not yet closed.
		/// </summary>
		private readonly System.Text.StringBuilder builder;

		/// <summary>
		/// Export context that supplies widget ids, output states, style ids, adaptive views and
		/// image paths, and that receives background reference info.
		/// </summary>
		private readonly OutputGeneration.HtmlOutputGenerator context;

		/// <summary>
		/// While true, Cy0y, ey0M, WriteShapeRule, Ky0Y, Uy03, ky0G, xy0E and Xy0t return without
		/// writing; the other public writers ignore it.
		/// </summary>
		private bool suspended;

		/// <summary>
		/// Bounds, rotation and opacity last written per selector; ey0M always stores its id here,
		/// and Cy0y stores its selector only when something changed and the state is Normal or
		/// MouseOver.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<string, Fy0V.RuleState> states;

		/// <summary>
		/// When true, OpenRule uses the scoped opening format for every rule not marked raw.
		/// </summary>
		private bool scopedSelectors;

		public System.Text.StringBuilder vy04() {
			return this.builder;
		}

		public OutputGeneration.HtmlOutputGenerator Ey0J() {
			return this.context;
		}

		public bool Fy0p() {
			return this.suspended;
		}

		public void ly0z(bool value) {
			this.suspended = value;
		}

		/// <summary>
		/// Chains to the parameterless constructor first, then keeps the export context that the
		/// writers later use.
		/// </summary>
		public Fy0V(OutputGeneration.HtmlOutputGenerator exportContext) : this() {
			this.context = exportContext;
		}

		/// <summary>
		/// Writes a rule for id, optionally qualified by suffix and state, with only the bounds,
		/// rotation and opacity that differ from the closest earlier rule; optional properties are
		/// always appended.
		/// </summary>
		public void Cy0y(string id, global::Geometry.Rect bounds, double rotation, double opacity, string suffix, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state = Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, System.Collections.Generic.Dictionary<string, string> properties = null) {
			if (this.Fy0p()) {
				return;
			}
			// Both state names come from the same mapping, so the MouseOver name matches the key
			// part that an earlier MouseOver rule stored.
			string stateName = yIS3.XISY.fISP(state);
			string mouseOverName = yIS3.XISY.fISP(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver);
			global::Geometry.Rect rounded;
			// Unless xA4n holds, the bounds are replaced by lA5l(0), the same form that ey0M
			// stores, so the later equality test compares like with like.
			if (!bounds.xA4n()) {
				rounded = bounds.lA5l(0);
			} else {
				rounded = bounds;
			}
			global::Geometry.Rect box = rounded;
			bool stateCheck;
			// A state counts only if it maps to a non-empty name and is not Normal, so a Normal
			// state never adds to the selector.
			if (EVXj.StringExtensions.IsNotNullOrEmpty(stateName)) {
				stateCheck = !global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.Normal(state);
			} else {
				stateCheck = false;
			}
			bool hasState = stateCheck;
			bool hasSuffix = EVXj.StringExtensions.IsNotNullOrEmpty(suffix);
			Fy0V.RuleState previous = null;
			// With both a state and a suffix, the baseline is sought from most to least specific:
			// for MouseDown first the suffix plus MouseOver rule, then the suffix rule alone, then
			// the state rule without suffix; each step runs only while nothing was found.
			if (hasState & hasSuffix) {
				if (state == Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown) {
					previous = eVaz.mVap.bV6M<string, Fy0V.RuleState>(this.states, string.Concat(new string[] {
						id,
						lLQ0.ELQe.ULf1(1512),
						suffix,
						lLQ0.ELQe.ULf1(1512),
						mouseOverName
					}), null);
				}
				if (previous == null) {
					previous = eVaz.mVap.bV6M<string, Fy0V.RuleState>(this.states, string.Concat(new string[] {
						id,
						lLQ0.ELQe.ULf1(1512),
						suffix
					}), null);
				}
				if (previous == null) {
					previous = eVaz.mVap.bV6M<string, Fy0V.RuleState>(this.states, string.Concat(new string[] {
						id,
						lLQ0.ELQe.ULf1(1512),
						stateName
					}), null);
				}
			}
			// A MouseDown rule without a match falls back to the plain MouseOver rule, so a press
			// inherits what hover already set.
			if(previous == null && state == Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown) {
				previous = eVaz.mVap.bV6M<string, Fy0V.RuleState>(this.states, string.Concat(new string[] {
						id,
						lLQ0.ELQe.ULf1(1512),
						mouseOverName
					}), null);
			}
			// Last resort is the rule stored under the bare id, which ey0M always records.
			if (previous == null) {
				previous = eVaz.mVap.bV6M<string, Fy0V.RuleState>(this.states, id, null);
			}
			bool differs;
			// The rule counts as unchanged only when a baseline exists with equal bounds and with
			// rotation and opacity each within 1E-05. For example, opacity 0.5 against a stored
			// 0.5000001 stays unchanged.
			if (previous != null && !(previous.Bounds != box) && global::Utilities.Numerics.NumericExtensions.IsNear(previous.Rotation, rotation, 1E-05)) {
				differs = !global::Utilities.Numerics.NumericExtensions.IsNear(previous.Opacity, opacity, 1E-05);
			} else {
				differs = true;
			}
			bool changed = differs;
			// The selector joins id, then suffix, then state name with the ULf1(1512) string; this
			// order must match the lookup keys above, or later rules would not find this one as a
			// baseline.
			string selector = id;
			if (hasSuffix) {
				selector = string.Concat(new string[] {
					selector,
					lLQ0.ELQe.ULf1(1512),
					suffix
				});
			}
			if (hasState) {
				selector = string.Concat(new string[] {
					selector,
					lLQ0.ELQe.ULf1(1512),
					stateName
				});
			}
			// The rule is opened even when nothing changed, so the optional properties still get a
			// rule of their own.
			this.OpenRule(selector, false);
			if (changed) {
				// Selectors containing the ULf1(323768) text never get an opacity line, whatever
				// the opacity value.
				bool skipOpacity = selector.Contains(lLQ0.ELQe.ULf1(323768));
				if (previous == null || !(previous.Bounds == box)) {
					if (!box.xA4n()) {
						// Passing previous makes only the sides that differ from the baseline get
						// written; with no baseline every side and the position are written.
						this.WriteChangedBounds(box, previous);
					}
				}
				if (previous == null || !global::Utilities.Numerics.NumericExtensions.IsNear(previous.Rotation, rotation, 1E-05)) {
					this.WriteRotation(rotation, previous);
				}
				if (!skipOpacity) {
					if (previous == null || !global::Utilities.Numerics.NumericExtensions.IsNear(previous.Opacity, opacity, 1E-05)) {
						this.WriteOpacity(opacity, previous);
					}
				}
			}
			this.WriteOptionalProperties(properties);
			this.CloseRule();
			bool cacheable;
			// Only stateless and MouseOver rules become baselines; other states are never stored,
			// so later lookups can't chain from them.
			if (hasState) {
				cacheable = (state == Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver);
			} else {
				cacheable = true;
			}
			if (cacheable & changed) {
				this.states[selector] = new Fy0V.RuleState
				{
					Bounds = box,
					Rotation = rotation,
					Opacity = opacity
				};
			}
		}

		/// <summary>
		/// Writes a rule with the selector exactly as given, marked raw so the scoped format is
		/// never used, holding only the given properties.
		/// </summary>
		public void Cy01(string selector, System.Collections.Generic.Dictionary<string, string> properties) {
			this.OpenRule(selector, true);
			this.WriteOptionalProperties(properties);
			this.CloseRule();
		}

		/// <summary>
		/// The selector is id plus ULf1(323780), then the ULf1(1512) string and suffix only when
		/// suffix is non-empty; raw is passed on to OpenRule.
		/// </summary>
		public void ky0U(string id, bool raw, string suffix, System.Collections.Generic.Dictionary<string, string> properties) {
			this.OpenRule(id + lLQ0.ELQe.ULf1(323780) + (EVXj.StringExtensions.IsNotNullOrEmpty(suffix) ? lLQ0.ELQe.ULf1(1512) + suffix : ""), raw);
			this.WriteOptionalProperties(properties);
			this.CloseRule();
		}

		/// <summary>
		/// Writes a fixed two-property rule for id plus ULf1(323796); it neither checks suspended
		/// nor records a baseline.
		/// </summary>
		public void Iy0O(string id) {
			this.OpenRule(id + lLQ0.ELQe.ULf1(323796), false);
			this.WriteProperty(lLQ0.ELQe.ULf1(80012), lLQ0.ELQe.ULf1(323812));
			this.WriteProperty(lLQ0.ELQe.ULf1(79924), lLQ0.ELQe.ULf1(29910));
			this.CloseRule();
		}

		/// <summary>
		/// Writes bounds from the unrounded rectangle, as X, Y, Width and Height, with three fixed
		/// properties, then the text object's style; no baseline is stored.
		/// </summary>
		public void Py0A(string id, global::Geometry.Rect bounds, Quaratia.DocumentModel.Objects.RichTextObject text) {
			this.OpenRule(id, false);
			this.WriteProperty(lLQ0.ELQe.ULf1(322088), lLQ0.ELQe.ULf1(323812));
			this.WriteProperty(lLQ0.ELQe.ULf1(323822), lLQ0.ELQe.ULf1(323842));
			this.WriteProperty(lLQ0.ELQe.ULf1(323862), lLQ0.ELQe.ULf1(323880));
			this.WriteProperty(lLQ0.ELQe.ULf1(80012), EVXj.StringExtensions.ToInvariantStringWithUnit(bounds.X));
			this.WriteProperty(lLQ0.ELQe.ULf1(80002), EVXj.StringExtensions.ToInvariantStringWithUnit(bounds.Y));
			this.WriteProperty(lLQ0.ELQe.ULf1(79924), EVXj.StringExtensions.ToInvariantStringWithUnit(bounds.Width));
			this.WriteProperty(lLQ0.ELQe.ULf1(79938), EVXj.StringExtensions.ToInvariantStringWithUnit(bounds.Height));
			this.WriteTextStyle(text, false);
			this.CloseRule();
		}

		/// <summary>
		/// Writes the full base rule for a widget and records it in states under id as the baseline
		/// that Cy0y later diffs against.
		/// </summary>
		public void ey0M(string id, global::Geometry.Rect bounds, double rotation = 0d, double opacity = 1d, eI6b.FI6j widget = null, System.Collections.Generic.Dictionary<string, string> properties = null, System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<string, string>> extraProperties = null, bool raw = false, Quaratia.DocumentModel.Objects.FrameScrollBars scrollBars = Quaratia.DocumentModel.Objects.FrameScrollBars.None, bool hasBorder = false, bool withText = false) {
			// clipsToQuaratiaText is worked out before the suspended test, but it is used only in
			// the stored state, which is skipped while suspended.
			Quaratia.DocumentModel.Objects.VectorShape vectorShape = widget as Quaratia.DocumentModel.Objects.VectorShape;
			bool clips;
			if (vectorShape != null) {
				clips = vectorShape.rypD(false);
			} else {
				clips = false;
			}
			bool clipsToQuaratiaText = clips;
			if (this.Fy0p()) {
				return;
			}
			this.OpenRule(id, raw);
			this.WriteProperty(lLQ0.ELQe.ULf1(322088), hasBorder ? lLQ0.ELQe.ULf1(323892) : lLQ0.ELQe.ULf1(323812));
			// The baseline holds lA5l(0) of the bounds, while WriteBounds below writes rounded to
			// 0 digits via BoundsProperties; both use 0 digits so a later diff sees the same
			// numbers.
			this.states[id] = new Fy0V.RuleState
			{
				Bounds = bounds.lA5l(0),
				Rotation = rotation,
				Opacity = opacity,
				ClipsText = clipsToQuaratiaText
			};
			if (!bounds.xA4n()) {
				this.WriteBounds(bounds, lLQ0.ELQe.ULf1(323842), null, 0);
			}
			if (withText) {
				this.WriteProperty(lLQ0.ELQe.ULf1(323862), lLQ0.ELQe.ULf1(323880));
			}
			if (scrollBars != Quaratia.DocumentModel.Objects.FrameScrollBars.None) {
				this.WriteProperty(lLQ0.ELQe.ULf1(323902), yIS3.XISY.pIuk(scrollBars));
			}
			// A null previous means a zero rotation and an opacity of one add no lines.
			this.WriteRotation(rotation, null);
			this.WriteOpacity(opacity, null);
			this.WriteOptionalProperties(properties);
			// Extra pairs are written one by one in list order, so a name that repeats, like the
			// gradient fill pairs from fy0b, appears once for each pair.
			if (extraProperties != null) {
				using (System.Collections.Generic.IEnumerator<ValueTypes.ValuePair<string, string>> enumerator = extraProperties.GetEnumerator()) {
					while (enumerator.MoveNext()) {
						ValueTypes.ValuePair<string, string> pair = enumerator.Current;
						this.WriteProperty(pair.First, pair.Second);
					}
				}
			}
			// List boxes get no text style in this rule.
			if (!(widget is Quaratia.DocumentModel.Objects.ListBox)) {
				this.WriteTextStyle(widget, false);
			}
			this.CloseRule();
			// The text rule comes after the closing line, so it is a separate rule and not nested
			// in this one.
			if (withText) {
				this.Dy0L(id, widget, raw);
			}
		}

		/// <summary>
		/// Writes the widget's style properties from ByWt; null or contained widgets write nothing,
		/// and with skipColors the entries keyed ULf1(291186) and ULf1(277688) are dropped.
		/// </summary>
		private void WriteTextStyle(eI6b.FI6j widget, bool skipColors = false) {
			if (widget == null || widget.IsContained) {
				return;
			}
			foreach (System.Collections.Generic.KeyValuePair<string, string> keyValuePair in PyWO.gyWU.ByWt(widget.MyStyle, this.Ey0J(), false, widget.wI8D().Typeface, false)) {
				if (skipColors && (keyValuePair.Key == lLQ0.ELQe.ULf1(291186) || keyValuePair.Key == lLQ0.ELQe.ULf1(277688))) {
					continue;
				}
				this.WriteProperty(keyValuePair.Key, keyValuePair.Value);
			}
		}

		/// <summary>
		/// Writes the text rule of a widget through ky0U with an empty suffix, from the widget's
		/// padding and vertical alignment; widget must not be null, since the non-vector path calls
		/// sI5V on it.
		/// </summary>
		public void Dy0L(string id, eI6b.FI6j widget, bool raw) {
			Quaratia.DocumentModel.Objects.VectorShape vectorShape = widget as Quaratia.DocumentModel.Objects.VectorShape;
			BAW8.BoundingBox padding;
			if (vectorShape != null) {
				padding = vectorShape.fyzo();
			} else {
				padding = widget.sI5V();
			}
			System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
			dictionary[lLQ0.ELQe.ULf1(323822)] = lLQ0.ELQe.ULf1(323842);
			// Vertical alignment maps to one of three values: Center, then Far, otherwise the
			// third value for any other alignment.
			dictionary[lLQ0.ELQe.ULf1(323922)] = global::Quaratia.Platform.PlatformEnumExtensions.Center(widget.VerticalAlignment) ? lLQ0.ELQe.ULf1(184886) :
				(global::Quaratia.Platform.PlatformEnumExtensions.Far(widget.VerticalAlignment) ? lLQ0.ELQe.ULf1(323970) : lLQ0.ELQe.ULf1(323946));
			// Padding is formatted in top, right, bottom, left order.
			dictionary[lLQ0.ELQe.ULf1(323990)] = EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(324008), new object[] {
				padding.Top,
				padding.Right,
				padding.Bottom,
				padding.Left
			});
			dictionary[lLQ0.ELQe.ULf1(324058)] = lLQ0.ELQe.ULf1(324082);
			// Selection buttons keep their own width; every other widget gets the fixed
			// ULf1(29910) value.
			if (!(widget is Quaratia.DocumentModel.Objects.SelectionButton)) {
				dictionary[lLQ0.ELQe.ULf1(79924)] = lLQ0.ELQe.ULf1(29910);
			}
			this.ky0U(id, raw, "", dictionary);
		}

		/// <summary>
		/// Same as Dy0L but with the id taken from the export context and the rule always raw.
		/// </summary>
		public void ay0F(OutputGeneration.HtmlOutputGenerator exportContext, eI6b.FI6j widget) {
			this.Dy0L(exportContext.GetOrCreateWidgetId(widget), widget, true);
		}

		public void Ay0s(string id, global::Geometry.Rect bounds, eI6b.FI6j widget, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state = Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, string suffix = "") {
			// Passes mA4m of the bounds to the shape writer instead of the given rectangle.
			this.WriteShapeRule(id, bounds.mA4m(), widget, state, suffix);
		}

		/// <summary>
		/// Gathers fill, image, border and shadow pairs in that order and hands them to ey0M as
		/// extra properties, so the shape's rule also becomes a baseline under the built selector.
		/// </summary>
		private void WriteShapeRule(string id, global::Geometry.Rect bounds, eI6b.FI6j widget, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state = Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, string suffix = "") {
			if (this.Fy0p()) {
				return;
			}
			System.Collections.Generic.List<ValueTypes.ValuePair<string, string>> list = new System.Collections.Generic.List<ValueTypes.ValuePair<string, string>>();
			// One saturation from the export context's output states is applied to every color in
			// this rule.
			double saturation = VOPp.oOP2.ColorSaturation(this.Ey0J().OutputStates);
			double borderWidth = widget.BorderWidth;
			list.AddRange(Sy0I.Fy0V.fy0b(widget.Fill, saturation, bounds));
			Quaratia.DocumentModel.Objects.VectorShape vectorShape = widget as Quaratia.DocumentModel.Objects.VectorShape;
			if (vectorShape != null) {
				SOWk.CacheableImageSource image = vectorShape.Image;
				if (!image.IsEmpty()) {
					// Vector images are first resampled for the shape's repeat mode; raster images
					// are used as they are.
					SOWk.CacheableImageSource source = image.IsVector() ? image.BestEffortResample(vectorShape.wI8D().ImageRepeat, true) : image;
					string imagePath = zyup.Myu2.Sylc(source, id, this.Ey0J());
					// The image path is also registered with the export context for this widget
					// and state.
					this.Ey0J().XAddStyleProperty(widget, imagePath, state, null, null);
					list.AddRange(this.ImageProperties(id, bounds, vectorShape, imagePath));
				}
			}
			list.AddRange(Sy0I.Fy0V.ey0B(borderWidth, widget.LinePattern, widget.BorderFill, widget.BorderVisibility, widget.CornerRadius, widget.CornerVisibility, widget.rFrX().BoxModel, saturation));
			list.AddRange(Sy0I.Fy0V.fy0j(widget.OuterShadow, widget.InnerShadow, saturation));
			string selector = id;
			// Here the state name comes before the suffix, the reverse of Cy0y's order, so these
			// selectors are not the keys that Cy0y looks up for a suffixed state.
			if (state != Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal) {
				selector = selector + lLQ0.ELQe.ULf1(1512) + yIS3.XISY.fISP(state);
			}
			if (suffix != "") {
				selector = selector + lLQ0.ELQe.ULf1(1512) + suffix;
			}
			// Rotation 0 and opacity 1 mean ey0M writes neither, while bounds and text style are
			// written as usual.
			this.ey0M(selector, bounds, 0d, 1d, widget, null, list, false, Quaratia.DocumentModel.Objects.FrameScrollBars.None, false, false);
		}

		/// <summary>
		/// Scales the size uniformly by the larger (larger true) or smaller ratio of bounds to size
		/// and truncates. For example, bounds 200x100 and size 50x50 give ratios 4 and 2: larger
		/// gives 200x200, smaller gives 100x100.
		/// </summary>
		private static void ScaleToBounds(global::Geometry.Rect bounds, global::Geometry.Size2D size, bool larger, out int width, out int height) {
			double scaleX = bounds.Width / size.Width;
			double scaleY = bounds.Height / size.Height;
			double chosen;
			if (larger) {
				double max = System.Math.Max(scaleX, scaleY);
				chosen = max;
			} else {
				double min = System.Math.Min(scaleX, scaleY);
				chosen = min;
			}
			double scale = chosen;
			width = (int)(size.Width * scale);
			height = (int)(size.Height * scale);
		}

		/// <summary>
		/// Center gives half the free space and Far all of it, both through the ULf1(324106)
		/// format. For example, available 200 and used 80 give 60 and 120; Near or any other value
		/// gives ULf1(324128).
		/// </summary>
		private static string AlignmentOffset(double available, double used, Quaratia.Platform.LayoutAlignment alignment) {
			if (alignment == Quaratia.Platform.LayoutAlignment.Center) {
				return EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(324106), new object[] {
					0.5 * (available - used)
				});
			}
			if (alignment == Quaratia.Platform.LayoutAlignment.Far) {
				return EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(324106), new object[] {
					available - used
				});
			}
			return lLQ0.ELQe.ULf1(324128);
		}

		/// <summary>
		/// Joins outer and inner shadow into one value and emits it under three property names. The
		/// ULf1(277840) value stands for no shadow: a missing inner shadow yields it, and an outer
		/// shadow equal to it is replaced by the inner one instead of being joined with
		/// ULf1(12766).
		/// </summary>
		public static System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<string, string>> fy0j(object outerShadow, object innerShadow, double saturation) {
			var list = new System.Collections.Generic.List<ValueTypes.ValuePair<string, string>>();
			string shadow = PyWO.gyWU.pyW9(outerShadow, false, saturation);
			var inner = (innerShadow != null) ? PyWO.gyWU.UyWH(innerShadow, true, saturation) : lLQ0.ELQe.ULf1(277840);
			if (inner != lLQ0.ELQe.ULf1(277840)) {
				shadow = (shadow != lLQ0.ELQe.ULf1(277840)) ? (shadow + lLQ0.ELQe.ULf1(12766) + inner) : inner;
			}
			// Nothing is emitted when the combined value is null or empty.
			if (EVXj.StringExtensions.IsNotNullOrEmpty(shadow)) {
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324140), shadow));
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324174), shadow));
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324214), shadow));
			}
			return list;
		}

		/// <summary>
		/// Returns background pairs for a solid or gradient fill; any other fill yields an empty
		/// list.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<string, string>> fy0b(object fill, double saturation, global::Geometry.Rect bounds) {
			System.Collections.Generic.List<ValueTypes.ValuePair<string, string>> list = new System.Collections.Generic.List<ValueTypes.ValuePair<string, string>>();
			global::QuaratiaRP.QMc4 solid = fill as global::QuaratiaRP.QMc4;
			qAkw.xAkE gradient = fill as qAkw.xAkE;
			if (solid != null) {
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324238), lLQ0.ELQe.ULf1(324262)));
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324280), PyWO.gyWU.iyWF(solid.Color.tAYx(saturation))));
			} else if (gradient != null) {
				double rotation;
				var gradientStops = gradient.PAkd((NA5v.GA5f)bounds, out rotation);
				// The standard angle adds 90 to the gradient rotation and the prefixed one uses
				// 360 minus it, both modulo 360. For example, rotation 30 gives 120 and 330, and
				// rotation 300 gives 30 and 60.
				double angle = (rotation + 90.0) % 360.0;
				// Stops are folded into one string starting from empty, each adding its saturated
				// color and position times 100, so a stop at 0.25 contributes 25.
				string stops = eVaz.mVap.NVCd<AAl4.DAl5, string>(gradientStops, "", (str, stop) => {
					return EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(372722), new object[] { str, PyWO.gyWU.iyWF(stop.Color.tAYx(saturation)), stop.yAl2() * 100.0 });
				});
				string standard = EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(324316), new object[] { angle, stops });
				string prefixed = EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(324316), new object[] { (360.0 - rotation) % 360.0, stops });
				// Three pairs share one property name, two prefixed forms then the plain one; the
				// list keeps all three and they are written in this order.
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324238), lLQ0.ELQe.ULf1(324372) + prefixed));
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324238), lLQ0.ELQe.ULf1(324392) + standard));
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324238), standard));
			}
			return list;
		}

		/// <summary>
		/// Builds image pairs for a shape: the url from imagePath, repeat mode, pixel size and
		/// position, all from the shape's image settings and the bounds.
		/// </summary>
		private System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<string, string>> ImageProperties(string id, global::Geometry.Rect bounds, Quaratia.DocumentModel.Objects.VectorShape shape, string imagePath) {
			var list = new System.Collections.Generic.List<ValueTypes.ValuePair<string, string>>
			{
				new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324406), EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(324442), new object[] { imagePath }))
			};

			Quaratia.Platform.LayoutAlignment horizontalAlignment = shape.wI8D().ImageAlignment.Horizontal;
			Quaratia.Platform.LayoutAlignment verticalAlignment = shape.wI8D().ImageAlignment.Vertical;
			int width = (int)shape.Image.Width;
			int height = (int)shape.Image.Height;
			// None and any mode not listed keep the ULf1(324478) default and the image's own
			// truncated size.
			string repeat = lLQ0.ELQe.ULf1(324478);
			switch (shape.wI8D().ImageRepeat) {
			case Quaratia.Platform.ImageRepeat.None: break;
			case Quaratia.Platform.ImageRepeat.RepeatHorizontal: repeat = lLQ0.ELQe.ULf1(324540); break;
			case Quaratia.Platform.ImageRepeat.RepeatVertical: repeat = lLQ0.ELQe.ULf1(324500); break;
			case Quaratia.Platform.ImageRepeat.RepeatAll: repeat = lLQ0.ELQe.ULf1(324520); break;
			// Fit takes the larger scale so the image covers the bounds, Fill the smaller so it
			// fits inside; Tile uses the bounds size directly, and all three keep the default
			// repeat value.
			case Quaratia.Platform.ImageRepeat.Fit: Fy0V.ScaleToBounds(bounds, shape.Image.Size, true, out width, out height); break;
			case Quaratia.Platform.ImageRepeat.Fill: Fy0V.ScaleToBounds(bounds, shape.Image.Size, false, out width, out height); break;
			case Quaratia.Platform.ImageRepeat.Tile: width = (int)bounds.Width; height = (int)bounds.Height; break;
			}
			list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324556), repeat));
			list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324594), EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(324628), new object[] {
				width,
				height
			})));
			string horizontalPosition;
			string verticalPosition;
			// If either axis is centered, both axes get numeric offsets from AlignmentOffset;
			// otherwise each axis gets one of two fixed values, picked by whether it is Far.
			if (horizontalAlignment == Quaratia.Platform.LayoutAlignment.Center || verticalAlignment == Quaratia.Platform.LayoutAlignment.Center) {
				horizontalPosition = Fy0V.AlignmentOffset(bounds.Width, width, horizontalAlignment);
				verticalPosition = Fy0V.AlignmentOffset(bounds.Height, height, verticalAlignment);
			} else {
				horizontalPosition = ((horizontalAlignment == Quaratia.Platform.LayoutAlignment.Far) ? lLQ0.ELQe.ULf1(324668) : lLQ0.ELQe.ULf1(324654));
				verticalPosition = ((verticalAlignment == Quaratia.Platform.LayoutAlignment.Far) ? lLQ0.ELQe.ULf1(324696) : lLQ0.ELQe.ULf1(324684));
			}
			// The two position parts are concatenated with nothing added between them.
			list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324714), horizontalPosition + verticalPosition));
			return list;
		}

		/// <summary>
		/// Returns border pairs: width, line style and color only when the border is drawable, then
		/// hide values for sides absent from borderVisibility, the corner radius, and values for
		/// corners that are off or sit between a visible and a hidden side.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<string, string>> ey0B(double borderWidth, Quaratia.Platform.LineStyle lineStyle, object borderFill, Quaratia.Platform.Position borderVisibility, double cornerRadius, Quaratia.Platform.Position cornerVisibility, Quaratia.Platform.BoxModel boxModel, double saturation) {
			System.Collections.Generic.List<ValueTypes.ValuePair<string, string>> list = new System.Collections.Generic.List<ValueTypes.ValuePair<string, string>>();
			// borderFill is cast to gAlY.qAlB both here and for the color below, so other fill
			// types throw an InvalidCastException.
			if (borderWidth > 0d && lineStyle != Quaratia.Platform.LineStyle.None && !((gAlY.qAlB)borderFill).IsTransparent) {
				if (boxModel == Quaratia.Platform.BoxModel.Traditional) {
					list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324058), lLQ0.ELQe.ULf1(324082)));
				}
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(322088), EVXj.StringExtensions.ToInvariantStringWithUnit(borderWidth)));
				string value = lLQ0.ELQe.ULf1(40184);
				// Dot, DashDot and DashDotDot share one value; ShortDash, LongDash, MediumDash and
				// LongDashShortDash share another; any other style keeps ULf1(40184).
				switch (lineStyle) {
				case Quaratia.Platform.LineStyle.Dot: value = lLQ0.ELQe.ULf1(291454); break;
				case Quaratia.Platform.LineStyle.ShortDash: value = lLQ0.ELQe.ULf1(291438); break;
				case Quaratia.Platform.LineStyle.DashDot: value = lLQ0.ELQe.ULf1(291454); break;
				case Quaratia.Platform.LineStyle.DashDotDot: value = lLQ0.ELQe.ULf1(291454); break;
				case Quaratia.Platform.LineStyle.LongDash: value = lLQ0.ELQe.ULf1(291438); break;
				case Quaratia.Platform.LineStyle.MediumDash: value = lLQ0.ELQe.ULf1(291438); break;
				case Quaratia.Platform.LineStyle.LongDashShortDash: value = lLQ0.ELQe.ULf1(291438); break;
				}
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324756), value));
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(321898), PyWO.gyWU.iyWF(((gAlY.qAlB)borderFill).Color.tAYx(saturation))));
			} else {
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324784), lLQ0.ELQe.ULf1(277840)));
			}
			if (!global::Quaratia.Platform.PlatformEnumExtensions.M163(borderVisibility)) {
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324800), lLQ0.ELQe.ULf1(323812)));
			}
			if (!global::Quaratia.Platform.PlatformEnumExtensions.A16E(borderVisibility)) {
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324826), lLQ0.ELQe.ULf1(323812)));
			}
			if (!global::Quaratia.Platform.PlatformEnumExtensions.w16t(borderVisibility)) {
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324850), lLQ0.ELQe.ULf1(323812)));
			}
			if (!global::Quaratia.Platform.PlatformEnumExtensions.K16m(borderVisibility)) {
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324878), lLQ0.ELQe.ULf1(323812)));
			}
			// The corner radius is always written, even for width zero or no border.
			list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324908), EVXj.StringExtensions.ToInvariantStringWithUnit(cornerRadius)));
			// Each corner gets the value when its own flag is off or when the two side flags
			// compared for it differ; M163 with A16E gives the first corner, for example.
			if (!global::Quaratia.Platform.PlatformEnumExtensions.M163(cornerVisibility) || global::Quaratia.Platform.PlatformEnumExtensions.M163(borderVisibility) != global::Quaratia.Platform.PlatformEnumExtensions.A16E(borderVisibility)) {
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324938), lLQ0.ELQe.ULf1(323812)));
			}
			if (!global::Quaratia.Platform.PlatformEnumExtensions.A16E(cornerVisibility) || global::Quaratia.Platform.PlatformEnumExtensions.w16t(borderVisibility) != global::Quaratia.Platform.PlatformEnumExtensions.A16E(borderVisibility)) {
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(324986), lLQ0.ELQe.ULf1(323812)));
			}
			if (!global::Quaratia.Platform.PlatformEnumExtensions.w16t(cornerVisibility) || global::Quaratia.Platform.PlatformEnumExtensions.w16t(borderVisibility) != global::Quaratia.Platform.PlatformEnumExtensions.K16m(borderVisibility)) {
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(325036), lLQ0.ELQe.ULf1(323812)));
			}
			if (!global::Quaratia.Platform.PlatformEnumExtensions.K16m(cornerVisibility) || global::Quaratia.Platform.PlatformEnumExtensions.M163(borderVisibility) != global::Quaratia.Platform.PlatformEnumExtensions.K16m(borderVisibility)) {
				list.Add(new ValueTypes.ValuePair<string, string>(lLQ0.ELQe.ULf1(325092), lLQ0.ELQe.ULf1(323812)));
			}
			return list;
		}

		/// <summary>
		/// Writes an offset rule only for a positive offset; each of the two properties gets minus
		/// the offset when its position flag (M163 or A16E) is set, else zero.
		/// </summary>
		public void Ky0Y(string id, iA1F.HA1L style) {
			if (this.Fy0p()) {
				return;
			}
			double offset = style.OAyz().Value;
			if (offset > 0d) {
				Quaratia.Platform.Position position = style.nA1V().Value;
				this.OpenRule(id, false);
				this.WriteProperty(lLQ0.ELQe.ULf1(80012), EVXj.StringExtensions.ToInvariantStringWithUnit(global::Quaratia.Platform.PlatformEnumExtensions.M163(position) ? -offset : 0d));
				this.WriteProperty(lLQ0.ELQe.ULf1(80002), EVXj.StringExtensions.ToInvariantStringWithUnit(global::Quaratia.Platform.PlatformEnumExtensions.A16E(position) ? -offset : 0d));
				this.CloseRule();
			}
		}

		/// <summary>
		/// Writes an absolute location rounded away from zero, plus a hidden marker when not
		/// visible, then the given properties.
		/// </summary>
		public void Uy03(string id, global::Quaratia.Geometry.Vector2D location, bool visible, System.Collections.Generic.Dictionary<string, string> properties = null) {
			if (this.Fy0p()) {
				return;
			}
			this.OpenRule(id, false);
			this.WriteLocation(location);
			this.Ay0w(visible, ref properties);
			this.WriteOptionalProperties(properties);
			this.CloseRule();
		}

		/// <summary>
		/// Like Uy03 but writes full bounds with the ULf1(325146) position instead of a location.
		/// </summary>
		public void ky0G(string id, global::Geometry.Rect bounds, bool visible, System.Collections.Generic.Dictionary<string, string> properties = null) {
			if (this.Fy0p()) {
				return;
			}
			this.OpenRule(id, false);
			this.WriteBounds(bounds, lLQ0.ELQe.ULf1(325146), null, 0);
			this.Ay0w(visible, ref properties);
			this.WriteOptionalProperties(properties);
			this.CloseRule();
		}

		/// <summary>
		/// Writes a dynamic panel rule from ByWA's properties; not scrolling adds one fixed value,
		/// and a rotation of zero writes nothing.
		/// </summary>
		public void xy0E(string id, Quaratia.DocumentModel.Objects.DynamicPanel panel, bool scrolls = true, bool visible = true, bool includePadding = true, double rotation = 0d, System.Collections.Generic.Dictionary<string, string> properties = null) {
			if (this.Fy0p()) {
				return;
			}
			this.OpenRule(id, false);
			this.WriteProperties(PyWO.gyWU.ByWA(panel, includePadding));
			if (!scrolls) {
				this.WriteProperty(lLQ0.ELQe.ULf1(323902), lLQ0.ELQe.ULf1(325166));
			}
			this.Ay0w(visible, ref properties);
			this.WriteRotation(rotation, null);
			this.WriteOptionalProperties(properties);
			this.CloseRule();
		}

		/// <summary>
		/// Adds the hidden entry only when not visible, creating the dictionary if it is null; a
		/// dictionary passed in is changed in place, so the caller sees the added entry.
		/// </summary>
		public void Ay0w(bool visible, ref System.Collections.Generic.Dictionary<string, string> properties) {
			if (!visible) {
				if (properties == null) {
					properties = new System.Collections.Generic.Dictionary<string, string>();
				}
				properties[lLQ0.ELQe.ULf1(325182)] = lLQ0.ELQe.ULf1(325166);
			}
		}

		/// <summary>
		/// Writes a plain text object's rule: bounds, padding split into inner and negative parts,
		/// filtered text style, fixed color values, and state-dependent font and color overrides.
		/// </summary>
		public void Xy0t(Quaratia.DocumentModel.Objects.PlainTextObject widget, string id, OutputGeneration.HtmlOutputGenerator exportContext, bool reserved, global::Geometry.Rect bounds, string suffix, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state = Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal) {
			if (this.Fy0p()) {
				return;
			}
			// The selector is built as id, then state, then suffix, the same order as
			// WriteShapeRule.
			string selector = id;
			if (state != Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal) {
				selector = selector + lLQ0.ELQe.ULf1(1512) + yIS3.XISY.fISP(state);
			}
			if (suffix != "") {
				selector = selector + lLQ0.ELQe.ULf1(1512) + suffix;
			}
			this.OpenRule(selector, false);
			this.WriteBounds(bounds, lLQ0.ELQe.ULf1(323842), null, 0);
			Quaratia.Platform.Controls.Capabilities capabilities = widget.Capabilities;
			BAW8.BoundingBox inner;
			BAW8.BoundingBox outer;
			bool hasNegative = this.SplitPadding(widget.sI5V(), out inner, out outer);
			// Inner padding is written only when some side is non-zero beyond 1E-05.
			if (!global::Utilities.Numerics.NumericExtensions.IsZero(inner.Top, 1E-05) || !global::Utilities.Numerics.NumericExtensions.IsZero(inner.Right, 1E-05) || !global::Utilities.Numerics.NumericExtensions.IsZero(inner.Bottom, 1E-05) || !global::Utilities.Numerics.NumericExtensions.IsZero(inner.Left, 1E-05)) {
				this.WriteProperty(lLQ0.ELQe.ULf1(323990), EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(324008), new object[] {
						inner.Top,
						inner.Right,
						inner.Bottom,
						inner.Left
				}));
			}
			// Negative sides turn into the ULf1(322088) property built from outer, so the padding
			// line itself never holds a negative side.
			if (hasNegative) {
				this.WriteProperty(lLQ0.ELQe.ULf1(322088), EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(324008), new object[] {
						outer.Top,
						outer.Right,
						outer.Bottom,
						outer.Left
				}));
			}
			System.Collections.Generic.Dictionary<string, string> dictionary = PyWO.gyWU.ByWt(widget.wI8D(), exportContext, false, null, false);
			// The ULf1(325206) entry survives only for widgets with some horizontal alignment
			// capability; the ULf1(325230) entry is always dropped.
			if (!StyleSupport.CapabilityExtensions.HasAnyHorizontalAlign(capabilities)) {
				dictionary.Remove(lLQ0.ELQe.ULf1(325206));
			}
			dictionary.Remove(lLQ0.ELQe.ULf1(325230));
			this.WriteProperties(dictionary);
			this.WriteProperty(lLQ0.ELQe.ULf1(324280), lLQ0.ELQe.ULf1(325256));
			this.WriteProperty(lLQ0.ELQe.ULf1(321898), lLQ0.ELQe.ULf1(325256));
			// With page states, the ULf1(291186) entry already written is written again from the
			// page style when rAQr rejects its value, so the later line follows the first.
			if (exportContext.PageHasStates) {
				iA1F.HA1L pageStyle = exportContext.OutputStates;
				if (dictionary.ContainsKey(lLQ0.ELQe.ULf1(291186)) && !FontServices.FontSpec.rAQr(dictionary[lLQ0.ELQe.ULf1(291186)])) {
					this.WriteProperty(lLQ0.ELQe.ULf1(291186), EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(325282), new object[] {
						pageStyle.jAy2().Value
					}));
				}
				this.WriteProperty(lLQ0.ELQe.ULf1(277688), PyWO.gyWU.pyWL(widget.ForeGroundFill.Color.tAYx(VOPp.oOP2.ColorSaturation(pageStyle))));
			}
			if ((object)widget is Quaratia.DocumentModel.Objects.TextArea) {
				this.WriteProperty(lLQ0.ELQe.ULf1(325296), lLQ0.ELQe.ULf1(277840));
			}
			this.CloseRule();
		}

		/// <summary>
		/// Moves each negative side of padding into outer, which starts as new BoundingBox(2d), and
		/// clears that side in inner. The result is true when at least one side was negative.
		/// </summary>
		private bool SplitPadding(BAW8.BoundingBox padding, out BAW8.BoundingBox inner, out BAW8.BoundingBox outer) {
			outer = new BAW8.BoundingBox(2d);
			bool result;
			if (padding.Top < 0d) {
				outer.Top += padding.Top;
				padding.Top = 0d;
				result = true;
			} else {
				result = false;
			}
			if (padding.Right < 0d) {
				outer.Right += padding.Right;
				padding.Right = 0d;
				result = true;
			}
			if (padding.Bottom < 0d) {
				outer.Bottom += padding.Bottom;
				padding.Bottom = 0d;
				result = true;
			}
			if (padding.Left < 0d) {
				outer.Left += padding.Left;
				padding.Left = 0d;
				result = true;
			}
			inner = padding;
			return result;
		}

		/// <summary>
		/// Writes a single-property color rule using pyWL, the same conversion used for the state
		/// color in Xy0t.
		/// </summary>
		public void Ay0m(string id, KABK.fABu color) {
			this.OpenRule(id, false);
			this.WriteProperty(lLQ0.ELQe.ULf1(324280), PyWO.gyWU.pyWL(color));
			this.CloseRule();
		}

		/// <summary>
		/// Always uses the scoped format, whatever scopedSelectors holds, and drops the two color
		/// entries from the list's text style.
		/// </summary>
		public void ly0h(string selector, Quaratia.DocumentModel.Objects.ListObject list) {
			this.OpenScopedRule(selector);
			this.WriteTextStyle(list, true);
			this.CloseRule();
		}

		/// <summary>
		/// Returns a widget's box: dynamic panels add their padding, bordered inline frames shrink
		/// by 4 by 4, and any other object must be an FI6j or the cast throws.
		/// </summary>
		public static global::Geometry.Rect dy0o(object widget) {
			Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel = widget as Quaratia.DocumentModel.Objects.DynamicPanel;
			if (dynamicPanel != null) {
				return dynamicPanel.xI4u() + dynamicPanel.DYNAMIC_PANEL_PADDING;
			}
			Quaratia.DocumentModel.Objects.InlineFrame inlineFrame = widget as Quaratia.DocumentModel.Objects.InlineFrame;
			if (inlineFrame != null && inlineFrame.ShowBorder) {
				return inlineFrame.xI4u() - new global::Geometry.Size2D(4d, 4d);
			}
			return ((eI6b.FI6j)widget).xI4u();
		}

		/// <summary>
		/// Writes the style's text properties in a scoped rule under the context's style id,
		/// dropping the ULf1(325312) entry.
		/// </summary>
		internal void yy0Q(UO8i.zO8b style) {
			this.OpenScopedRule(this.Ey0J().StyleId(style));
			System.Collections.Generic.Dictionary<string, string> dictionary = PyWO.gyWU.ByWt(style, this.Ey0J(), true, style.StyleSheet.KAUC(style).Typeface, false);
			dictionary.Remove(lLQ0.ELQe.ULf1(325312));
			this.WriteProperties(dictionary);
			this.CloseRule();
		}

		/// <summary>
		/// Writes the page rule by appending its opening text directly, so scoping never applies,
		/// then a scoped rule holding the two fixed color values from Ny0v.
		/// </summary>
		public void Uy0f(qyUr.IyUx page, OutputGeneration.HtmlOutputGenerator exportContext) {
			this.vy04().Append(lLQ0.ELQe.ULf1(325346)).AppendLine();
			this.WriteProperty(lLQ0.ELQe.ULf1(325362), lLQ0.ELQe.ULf1(323812));
			this.WritePageBackground(page, exportContext, null);
			this.CloseRule();
			this.OpenScopedRule(lLQ0.ELQe.ULf1(325378));
			this.Ny0v();
			this.CloseRule();
		}

		/// <summary>
		/// Writes the two color properties without opening or closing a rule; the caller must have
		/// a rule open.
		/// </summary>
		public void Ny0v() {
			this.WriteProperty(lLQ0.ELQe.ULf1(321898), lLQ0.ELQe.ULf1(325256));
			this.WriteProperty(lLQ0.ELQe.ULf1(324280), lLQ0.ELQe.ULf1(325256));
		}

		/// <summary>
		/// Writes with the same opening format as an unscoped OpenRule, so scopedSelectors never
		/// changes this rule.
		/// </summary>
		public void My0n(string selector) {
			this.vy04().AppendFormat(lLQ0.ELQe.ULf1(325404), selector).AppendLine();
			this.WriteProperty(lLQ0.ELQe.ULf1(323822), lLQ0.ELQe.ULf1(323842));
			this.WriteProperty(lLQ0.ELQe.ULf1(325422), lLQ0.ELQe.ULf1(31112));
			this.CloseRule();
		}

		/// <summary>
		/// Writes a background rule for the context's state set and current adaptive view; its
		/// opening format receives StateSetId as its only argument.
		/// </summary>
		public void Qy0e(qyUr.IyUx page, OutputGeneration.HtmlOutputGenerator exportContext) {
			this.vy04().AppendFormat(lLQ0.ELQe.ULf1(325440), exportContext.StateSetId);
			this.WritePageBackground(page, exportContext, exportContext.CurrentAdaptiveView);
			this.CloseRule();
		}

		/// <summary>
		/// Writes background image and color, records image reference info, then sizing and
		/// placement worked out from the diagram area and the page or view size.
		/// </summary>
		private void WritePageBackground(qyUr.IyUx page, OutputGeneration.HtmlOutputGenerator exportContext, COnD.eOn7 view) {
			string viewSuffix = "";
			if (view != null) {
				viewSuffix = lLQ0.ELQe.ULf1(67674) + exportContext.AdaptiveViewId(view.Id);
			}
			iA1F.HA1L pageStyle = page.nyOu();
			System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
			// Color is forced only for a view, attachment is always fixed and default colors are
			// left out; the image name gets the view suffix so each view has its own file.
			SOWk.CacheableImageSource image = this.sy0W<OOzw.gOzE>(exportContext, pageStyle, view != null, true, false, lLQ0.ELQe.ULf1(325466) + viewSuffix, dictionary, out string imagePath);
			this.WriteProperties(dictionary);
			if (!image.IsEmpty()) {
				OutputGeneration.HtmlOutputGenerator.ReferenceInfo background = new OutputGeneration.HtmlOutputGenerator.ReferenceInfo();
				background.Data = image.Size;
				background.Path = imagePath;
				// Without a view the reference goes to the current slot, otherwise it is kept per
				// view id.
				if (view == null) {
					exportContext.CurrentReferenceInfo = background;
				} else {
					exportContext.SetReferenceInfo(view.Id, background);
				}
			}
			global::Geometry.Rect area = page.Diagram.rICB(false);
			if (area.IsEmpty(false)) {
				area = page.Diagram.Bounds;
			}
			// A negative left edge moves X to 0 and adds twice X to the width. For example, X -10
			// and width 500 give X 0 and width 480.
			if (area.X < 0d) {
				area = new global::Geometry.Rect(0d, area.Y, area.Width + 2d * area.X, area.Height);
			}
			global::Geometry.Size2D size;
			// For pages where syAx holds, the view's size is used, or the default adaptive view's
			// size when there is no view; otherwise the page's own size is used.
			if (page.syAx()) {
				size = view != null ? view.Size : page.rFrX().DefaultAdaptiveView.Size;
			} else {
				size = page.Size;
			}
			// A positive width overrides the diagram area, so the left edge is 0 from here on.
			if (size.Width > 0d) {
				area.X = 0d;
				area.Width = size.Width;
			}
			// Centered alignment with no positive height writes one set of placement values using
			// minus the left edge and the width; otherwise the right edge, left plus width, is
			// written as the width.
			if (pageStyle.AAyS().Value == Quaratia.Platform.LayoutAlignment.Center && size.Height <= 0d) {
				this.WriteProperty(lLQ0.ELQe.ULf1(323822), lLQ0.ELQe.ULf1(325146));
				this.WriteProperty(lLQ0.ELQe.ULf1(80012), EVXj.StringExtensions.ToInvariantStringWithUnit(-area.Left));
				this.WriteProperty(lLQ0.ELQe.ULf1(79924), EVXj.StringExtensions.ToInvariantStringWithUnit(area.Width));
				this.WriteProperty(lLQ0.ELQe.ULf1(320936), lLQ0.ELQe.ULf1(212680));
				this.WriteProperty(lLQ0.ELQe.ULf1(320962), lLQ0.ELQe.ULf1(212680));
				this.WriteProperty(lLQ0.ELQe.ULf1(325206), lLQ0.ELQe.ULf1(80012));
			} else {
				this.WriteProperty(lLQ0.ELQe.ULf1(323822), lLQ0.ELQe.ULf1(228720));
				this.WriteProperty(lLQ0.ELQe.ULf1(80012), lLQ0.ELQe.ULf1(212680));
				this.WriteProperty(lLQ0.ELQe.ULf1(79924), EVXj.StringExtensions.ToInvariantStringWithUnit(area.Left + area.Width));
				this.WriteProperty(lLQ0.ELQe.ULf1(320936), lLQ0.ELQe.ULf1(31112));
				this.WriteProperty(lLQ0.ELQe.ULf1(320962), lLQ0.ELQe.ULf1(31112));
				this.WriteProperty(lLQ0.ELQe.ULf1(325206), lLQ0.ELQe.ULf1(80012));
			}
		}

		/// <summary>
		/// Fills properties with the style's background color and image settings and returns the
		/// image, or Empty with imagePath left empty when the style has no image.
		/// </summary>
		public SOWk.CacheableImageSource sy0W<TStyle>(OutputGeneration.HtmlOutputGenerator exportContext, FAyf.kAyo<TStyle> style, bool forceColor, bool fixedAttachment, bool includeDefaultColor, string imageName, System.Collections.Generic.Dictionary<string, string> properties, out string imagePath) where TStyle : OOzw.gOzE {
			imagePath = "";
			global::QuaratiaRP.QMc4 fill = style.sAyK().Value as global::QuaratiaRP.QMc4;
			if (fill != null) {
				// With page states, EFNX is called on the solid fill itself with the context's
				// saturation before its color is read.
				if (exportContext.PageHasStates) {
					fill.EFNX(VOPp.oOP2.ColorSaturation(exportContext.OutputStates));
				}
				// The color is written when forced, or when it is not transparent and is either
				// allowed as a default or differs from KABK.fABu.jAt1().
				if (forceColor || (!fill.IsTransparent && (includeDefaultColor || fill.Color != KABK.fABu.jAt1()))) {
					properties[lLQ0.ELQe.ULf1(324280)] = PyWO.gyWU.iyWF(fill.Color);
				}
			}
			SOWk.CacheableImageSource image = style.rAya().Value;
			if (image.IsEmpty()) {
				properties[lLQ0.ELQe.ULf1(324406)] = lLQ0.ELQe.ULf1(277840);
				return SOWk.CacheableImageSource.Empty;
			}
			SOWk.CacheableImageSource result = style.rAya().Value;
			imagePath = zyup.Myu2.Sylc(result, imageName, exportContext);
			properties[lLQ0.ELQe.ULf1(324406)] = EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(324442), new object[] {
				imagePath
			});
			properties[lLQ0.ELQe.ULf1(324714)] = EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(140392), new object[] {
				PyWO.gyWU.eyWY(style.wAy7().Value.Horizontal),
				PyWO.gyWU.kyW3(style.wAy7().Value.Vertical)
			});
			properties[lLQ0.ELQe.ULf1(324556)] = PyWO.gyWU.fyWT(style.EAyC().Value);
			// Scaled repeat modes from G16g set the size from byWj instead of pixel dimensions,
			// and with fixed attachment they also choose the ULf1(325536) attachment, as does any
			// vertical alignment other than Near.
			bool scaled = global::Quaratia.Platform.PlatformEnumExtensions.G16g(style.EAyC().Value);
			properties[lLQ0.ELQe.ULf1(325474)] = ((fixedAttachment && (scaled || style.wAy7().Value.Vertical != Quaratia.Platform.LayoutAlignment.Near)) ? lLQ0.ELQe.ULf1(325536) : lLQ0.ELQe.ULf1(325520));
			image = style.rAya().Value;
			global::Geometry.Size2D size = image.GetSize();
			// The pixel size uses string.Format with the ULf1(324628) format, not FormatInvariant
			// like the other numbers here.
			properties[lLQ0.ELQe.ULf1(324594)] = ((!scaled) ? string.Format(lLQ0.ELQe.ULf1(324628), size.Width, size.Height) : PyWO.gyWU.byWj(style.EAyC().Value));
			properties[lLQ0.ELQe.ULf1(325550)] = lLQ0.ELQe.ULf1(324082);
			return result;
		}

		/// <summary>
		/// Writes each pair from BoundsProperties; the defaults give the ULf1 position argument as
		/// it stands, no baseline and rounding to 0 digits.
		/// </summary>
		private void WriteBounds(global::Geometry.Rect bounds, string position = "absolute", Fy0V.RuleState previous = null, int digits = 0) {
			foreach (System.Collections.Generic.KeyValuePair<string, string> keyValuePair in this.BoundsProperties(bounds, position, previous, digits)) {
				this.WriteProperty(keyValuePair.Key, keyValuePair.Value);
			}
		}

		/// <summary>
		/// Returns only width and height from lA5l(0); a side is left out when its unrounded value
		/// is exactly -1.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, string> Qy0S(global::Geometry.Rect bounds) {
			System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
			global::Geometry.Rect rounded = bounds.lA5l(0);
			if (bounds.Width != -1d) {
				dictionary[lLQ0.ELQe.ULf1(79924)] = EVXj.StringExtensions.ToInvariantStringWithUnit(rounded.Width);
			}
			if (bounds.Height != -1d) {
				dictionary[lLQ0.ELQe.ULf1(79938)] = EVXj.StringExtensions.ToInvariantStringWithUnit(rounded.Height);
			}
			return dictionary;
		}

		public System.Collections.Generic.Dictionary<string, string> py0u(global::Geometry.Rect bounds) {
			return this.BoundsProperties(bounds, lLQ0.ELQe.ULf1(323842), null, 0);
		}

		/// <summary>
		/// With no previous, position and every side are included; otherwise only sides whose
		/// lA5l(digits) value differs from the stored bounds. For example, stored 10,20,100,50 and
		/// new 10,25,100,60 give only top and height.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, string> BoundsProperties(global::Geometry.Rect bounds, string position, Fy0V.RuleState previous, int digits = 0) {
			System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
			global::Geometry.Rect rounded = bounds.lA5l(digits);
			if (previous == null) {
				dictionary[lLQ0.ELQe.ULf1(323822)] = position;
			}
			if (previous == null || previous.Bounds.Left != rounded.Left) {
				dictionary[lLQ0.ELQe.ULf1(80012)] = EVXj.StringExtensions.ToInvariantStringWithUnit(rounded.Left);
			}
			if (previous == null || previous.Bounds.Top != rounded.Top) {
				dictionary[lLQ0.ELQe.ULf1(80002)] = EVXj.StringExtensions.ToInvariantStringWithUnit(rounded.Top);
			}
			// The -1 check uses the unrounded bounds, so only an exact -1 width or height is left
			// out.
			if (bounds.Width != -1d && (previous == null || previous.Bounds.Width != rounded.Width)) {
				dictionary[lLQ0.ELQe.ULf1(79924)] = EVXj.StringExtensions.ToInvariantStringWithUnit(rounded.Width);
			}
			if (bounds.Height != -1d && (previous == null || previous.Bounds.Height != rounded.Height)) {
				dictionary[lLQ0.ELQe.ULf1(79938)] = EVXj.StringExtensions.ToInvariantStringWithUnit(rounded.Height);
			}
			return dictionary;
		}

		private void WriteChangedBounds(global::Geometry.Rect bounds, Fy0V.RuleState previous) {
			this.WriteBounds(bounds, lLQ0.ELQe.ULf1(323842), previous, 0);
		}

		/// <summary>
		/// Rounds away from zero, so 2.5 becomes 3 and -2.5 becomes -3.
		/// </summary>
		private void WriteLocation(global::Quaratia.Geometry.Vector2D location) {
			this.WriteProperty(lLQ0.ELQe.ULf1(323822), lLQ0.ELQe.ULf1(323842));
			this.WriteProperty(lLQ0.ELQe.ULf1(80012), EVXj.StringExtensions.ToInvariantStringWithUnit(global::Utilities.Numerics.NumericExtensions.Round(location.X, 0, System.MidpointRounding.AwayFromZero)));
			this.WriteProperty(lLQ0.ELQe.ULf1(80002), EVXj.StringExtensions.ToInvariantStringWithUnit(global::Utilities.Numerics.NumericExtensions.Round(location.Y, 0, System.MidpointRounding.AwayFromZero)));
		}

		/// <summary>
		/// With previous, a rotation within 1E-05 of it is skipped, so a change back to 0 is still
		/// written; without previous, only a zero rotation is skipped.
		/// </summary>
		private void WriteRotation(double rotation, Fy0V.RuleState previous = null) {
			if (previous != null) {
				if (global::Utilities.Numerics.NumericExtensions.IsNear(rotation, previous.Rotation, 1E-05)) {
					return;
				}
			} else if (global::Utilities.Numerics.NumericExtensions.IsZero(rotation, 1E-05)) {
				return;
			}
			string transform = EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(325588), new object[] {
				rotation
			});
			// The same transform string is written under four property names.
			this.WriteProperty(lLQ0.ELQe.ULf1(325620), transform);
			this.WriteProperty(lLQ0.ELQe.ULf1(325658), transform);
			this.WriteProperty(lLQ0.ELQe.ULf1(325690), transform);
			this.WriteProperty(lLQ0.ELQe.ULf1(325720), transform);
		}

		/// <summary>
		/// With previous, an opacity within 1E-05 of it is skipped; without previous, only an
		/// opacity of one is skipped.
		/// </summary>
		private void WriteOpacity(double opacity, Fy0V.RuleState previous = null) {
			if (previous != null) {
				if (global::Utilities.Numerics.NumericExtensions.IsNear(opacity, previous.Opacity, 1E-05)) {
					return;
				}
			} else if (global::Utilities.Numerics.NumericExtensions.IsOne(opacity, 1E-05)) {
				return;
			}
			this.WriteProperty(lLQ0.ELQe.ULf1(80054), EVXj.StringExtensions.ToInvariantString(opacity));
		}

		internal bool EyWr() {
			return this.scopedSelectors;
		}

		internal void iyWg(bool value) {
			this.scopedSelectors = value;
		}

		/// <summary>
		/// Raw rules and any rule while scoping is off use the ULf1(325404) format; all others use
		/// the scoped one.
		/// </summary>
		private void OpenRule(string selector, bool raw = false) {
			if (raw || !this.EyWr()) {
				this.vy04().AppendFormat(lLQ0.ELQe.ULf1(325404), selector).AppendLine();
			} else {
				this.OpenScopedRule(selector);
			}
		}

		private void OpenScopedRule(string selector) {
			this.vy04().AppendFormat(lLQ0.ELQe.ULf1(325742), selector).AppendLine();
		}

		private void CloseRule() {
			this.vy04().Append(lLQ0.ELQe.ULf1(45470)).AppendLine();
		}

		/// <summary>
		/// Every property line uses the ULf1(325760) format with ULf1(89608) as first argument,
		/// then name and value.
		/// </summary>
		private void WriteProperty(string name, string value) {
			this.vy04().AppendFormat(lLQ0.ELQe.ULf1(325760), lLQ0.ELQe.ULf1(89608), name, value).AppendLine();
		}

		private void WriteProperties(System.Collections.Generic.Dictionary<string, string> properties) {
			foreach (System.Collections.Generic.KeyValuePair<string, string> keyValuePair in properties) {
				this.WriteProperty(keyValuePair.Key, keyValuePair.Value);
			}
		}

		/// <summary>
		/// A null dictionary writes nothing, so callers may pass optional properties without
		/// checking.
		/// </summary>
		private void WriteOptionalProperties(System.Collections.Generic.Dictionary<string, string> properties) {
			if (properties != null) {
				foreach (System.Collections.Generic.KeyValuePair<string, string> keyValuePair in properties) {
					this.WriteProperty(keyValuePair.Key, keyValuePair.Value);
				}
			}
		}

		/// <summary>
		/// Snapshot of what was last written for one selector, read by Cy0y to decide which values
		/// still need writing; ClipsText is set only by ey0M.
		/// </summary>
		private class RuleState {
			private global::Geometry.Rect bounds;

			private double rotation;

			private double opacity;

			private bool clipsText;

			public global::Geometry.Rect Bounds {
				get {
					return this.bounds;
				}
				set {
					this.bounds = value;
				}
			}

			public double Rotation {
				get {
					return this.rotation;
				}
				set {
					this.rotation = value;
				}
			}

			public double Opacity {
				get {
					return this.opacity;
				}
				set {
					this.opacity = value;
				}
			}

			public bool ClipsText {
				get {
					return this.clipsText;
				}
				set {
					this.clipsText = value;
				}
			}
		}
	}
}
