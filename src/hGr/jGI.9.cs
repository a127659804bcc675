/*
 * Gives jGI a set of private nested helper classes over widget objects. mu has one shared
 * instance, ecf, built in its static constructor, and its methods are small getters, setters and
 * predicates over properties of repeaters, text boxes, screenshots, vector shapes, tree nodes,
 * images and panels. The classes mv through na each carry one public field and one method that
 * reads it, so that field has to be assigned before the method runs. Every nested class also keeps
 * a static field of its own type, with a null test and a getter.
 */
using System;
using global::MelsaVan.Models.Grid;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Interaction;
using BGh;
using BmV;
using YJv;
using mG9;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using CF6;
using GnV;
using CxA6;
using gxqi;
using rxAc;
using vzf;
using System.Collections.Generic;
using Gxd9;
using global::MelsaVanLib.Edits;
using ix7i;
using rJw;
using Vp0;
using Wgh;
using Htz;
using eRg;
using SxqS;
using hVv;
using Bxsc;
using wxDc;

namespace hGr
{
    public partial class jGI: GridTrackSizeList, yx7y, Gpt
    {
		private sealed partial class mu
		{
			/// <summary>
			/// Assigned once by the static constructor below; mu declares no instance fields, so
			/// this single instance carries no per-call state.
			/// </summary>
			public static readonly mu ecf;

			internal static mu y0A;

			static mu()
			{
				VxDz.txDm.oWct5B();
				ecf = new mu();
			}

			public mu()
			{
				VxDz.txDm.oWct5B();
			}

			internal bool eet(HGE g)
			{
				return g.wtL3();
			}

			internal bool eeu(Repeater obj)
			{
				return obj.FitToContent;
			}

			internal void eev(Repeater obj, bool val)
			{
				obj.FitToContent = val;
			}

			internal bool eew(PlainTextObject obj)
			{
				return obj.ReadOnly;
			}

			internal void eex(PlainTextObject obj, bool val)
			{
				obj.ReadOnly = val;
			}

			/// <summary>
			/// The cast throws InvalidCastException when obj is an oJ2 that is not a Screenshot,
			/// and eez has the same requirement.
			/// </summary>
			internal bool eey(oJ2 obj)
			{
				return ((Screenshot)obj).AutoUpdate;
			}

			internal void eez(oJ2 obj, bool val)
			{
				((Screenshot)obj).AutoUpdate = val;
			}

			internal string efa(InputType type)
			{
				return InputTypeFunctions.Name(type);
			}

			internal string efb(sxsB obj)
			{
				return obj.lmmb();
			}

			/// <summary>
			/// Builds a combined string from an accumulator res and a new name. With res empty the
			/// result is name alone, e.g. ("", "Width") gives "Width"; otherwise res and name, in
			/// that order, are passed to VV2.IT1i with the string from FxDB.bJku(204060).
			/// </summary>
			internal string efc(string res, string name)
			{
				if (res == "")
				{
					return name;
				}
				return VV2.IT1i(wxDc.FxDB.bJku(204060), new object[] { res, name });
			}

			internal int efd(VectorShape widget)
			{
				return (int)widget.Shape;
			}

			internal Guid efe(VectorShape obj)
			{
				return obj.ReferencePageOrFolderId;
			}

			internal Guid eff(VectorShape obj)
			{
				return obj.ReferencePageOrFolderId;
			}

			internal void efg(VectorShape obj, Guid val)
			{
				obj.ReferencePageOrFolderId = val;
			}

			internal Guid efi(Screenshot obj)
			{
				return obj.ReferredPackageId;
			}

			internal Guid efj(Screenshot obj)
			{
				return obj.ReferredPackageId;
			}

			internal void efk(Screenshot obj, Guid val)
			{
				obj.ReferredPackageId = val;
			}

			internal bool efl(Screenshot obj)
			{
				return obj.ScaleToFit;
			}

			internal void efm(Screenshot obj, bool val)
			{
				obj.ScaleToFit = val;
			}

			internal int efn(TableCell cell)
			{
				return cell.Row;
			}

			internal int efo(TableCell cell)
			{
				return cell.Column;
			}

			internal ImageBox efp(TreeNodeObject node)
			{
				return node.IconImageBox;
			}

			internal bool efq(TreeNodeObject node)
			{
				// True for every node except its parent's first child, the one at index 0.
				return node.IndexInParent() != 0;
			}

			/// <summary>
			/// Keeps whichever node sits earlier among its siblings: res at index 3 and node at
			/// index 1 gives node, and on equal indexes res is kept.
			/// </summary>
			internal TreeNodeObject efr(TreeNodeObject res, TreeNodeObject node)
			{
				if (node.IndexInParent() < res.IndexInParent())
				{
					return node;
				}
				return res;
			}

			internal IxTarget efs(InlineFrame frame)
			{
				return frame.DefaultTarget;
			}

			internal bool eft(MxdE obj)
			{
				return PJn.x0my(obj, eRU.HMg4);
			}

			/// <summary>
			/// Ranks a property by its propOrder entry. A key with no entry gets 1000 instead of
			/// failing the lookup, so an unlisted property always ranks 1000.
			/// </summary>
			internal int efu(KeyValuePair<WidgetSpecificProps, JnP> pair)
			{
				if (!propOrder.TryGetValue(pair.Key, out var value))
				{
					return 1000;
				}
				return value;
			}

			internal bool efv(oJ2 obj)
			{
				return obj.Disabled;
			}

			internal bool efw(oJ2 obj)
			{
				return obj.Selected;
			}

			internal bool efx(oJ2 obj)
			{
				return obj.Error;
			}

			internal bool efy(ImageBox obj)
			{
				return obj.PreserveCornersEnabled;
			}

			internal bool ega(ImageBox imageBox)
			{
				// True whenever the base image is not a vector, i.e. the negation of
				// IsBaseImageVector.
				return !imageBox.IsBaseImageVector;
			}

			internal bool egb(ImageBox obj)
			{
				return obj.FitToImage;
			}

			internal bool egc(DynamicPanel obj)
			{
				return obj.FitToContent;
			}

			internal bool egd(Repeater obj)
			{
				return obj.FitToContent;
			}

			internal bool ege(oJ2 obj)
			{
				// Requires obj to implement IPropagates; otherwise the cast throws.
				return ((IPropagates)obj).Propagate;
			}

			internal bool egf(DynamicPanel obj)
			{
				return obj.IsPercentWidth;
			}

			internal bool egg(PlainTextObject obj)
			{
				return obj.ReadOnly;
			}

			internal bool egh(TreeNodeObject obj)
			{
				return obj.RootShowIcon;
			}

			internal bool egi(Repeater obj)
			{
				return obj.IsolateRadioGroups;
			}

			internal bool egj(ReferenceDiagramObject obj)
			{
				return obj.IsolateRadioGroups;
			}

			internal bool egk(Repeater obj)
			{
				return obj.IsolateSelectionGroups;
			}

			internal bool egl(ReferenceDiagramObject obj)
			{
				return obj.IsolateSelectionGroups;
			}

			internal bool egm(VectorShape obj)
			{
				return obj.AutoFitWidth;
			}

			internal bool egn(VectorShape obj)
			{
				return obj.AutoFitHeight;
			}

			internal bool ego(Screenshot obj)
			{
				return obj.AutoUpdate;
			}

			internal string egq(oJ2 widget)
			{
				return widget.SelectedStyleGroup;
			}

			internal string egr(RadioButton widget)
			{
				return widget.RadioGroup;
			}

			internal int egs(DynamicPanel obj)
			{
				return (int)obj.Scrollbars;
			}

			/// <summary>
			/// Produces an int for the text box's Type by passing every value from
			/// InputTypeFunctions.Values(), together with that type, to zgc.GT4Z.
			/// </summary>
			internal int egt(TextBox obj)
			{
				return zgc.GT4Z<InputType>(InputTypeFunctions.Values(), obj.Type);
			}

			internal string egu(oJ2 obj)
			{
				return obj.ToolTip;
			}

			internal int egv(TextBox obj)
			{
				return obj.MaxLength;
			}

			internal oFZ egw(oJ2 obj)
			{
				return obj.SubmitButton;
			}

			internal ImageAsset egx(ImageBox obj)
			{
				return obj.Image;
			}

			internal ImageAsset egy(VectorShape obj)
			{
				return obj.Image;
			}

			internal bool egz(ImageBox obj)
			{
				ImageAsset image = obj.Image;
				return image.IsSvg();
			}

			internal bool eha(TreeNodeObject obj)
			{
				return obj.RootShowPlusMinus;
			}

			internal ImageAsset ehb(TreeNodeObject obj)
			{
				return obj.RootPlusImage;
			}

			internal ImageAsset ehc(TreeNodeObject obj)
			{
				return obj.RootMinusImage;
			}

			internal double ehd(MenuObject obj)
			{
				return obj.MenuPadding;
			}

			internal ImageAsset ehe(TreeNodeObject obj)
			{
				return obj.IconImageBox.Image;
			}

			internal string ehf(PlainTextObject obj)
			{
				return obj.PlaceholderText;
			}

			internal bool ehg(VectorShape vectorShape)
			{
				return !vectorShape.AllAreSingleFlat();
			}

			internal bool ehh(KeyValuePair<JnP, WidgetSpecificProps> pair)
			{
				// Unlike efu, the pair here has the property as its value, and only InitMap
				// matches.
				return pair.Value == WidgetSpecificProps.InitMap;
			}

			internal static bool t0R()
			{
				return y0A == null;
			}

			internal static mu d07()
			{
				return y0A;
			}
		}

		/// <summary>
		/// Holds the button whose Selected state ehi applies, so button must be set before ehi
		/// runs.
		/// </summary>
		private sealed class mv
		{
			public utm button;

			internal static mv R0r;

			public mv()
			{
				VxDz.txDm.oWct5B();
			}

			internal CommandEditBase ehi(TreeNodeObject tree)
			{
				// Keeps the tree's current plus/minus visibility and images and takes only the
				// third argument, button.Selected, from outside the tree.
				return RootTreeNodeEdit.GetEdit(tree, tree.RootShowPlusMinus, button.Selected, tree.RootPlusImage, tree.RootMinusImage);
			}

			internal static bool B0O()
			{
				return R0r == null;
			}

			internal static mv W01()
			{
				return R0r;
			}
		}

		private sealed class mw
		{
			public Qxqy rect;

			private static mw h0a;

			public mw()
			{
				VxDz.txDm.oWct5B();
			}

			internal PathData ehk(List<lxAZ> vectorPath)
			{
				// Renders the path into rect, with 0.0 as the second SxqM argument, 1.0 and 0.5 as
				// the numeric arguments and BoxModel.BorderBox as the box model.
				return VectorShape.GetRenderPaths(vectorPath, new SxqM(rect, 0.0), 1.0, BoxModel.BorderBox, 0.5);
			}

			internal static bool t0G()
			{
				return h0a == null;
			}

			internal static mw g0e()
			{
				return h0a;
			}
		}

		private sealed class mx
		{
			public wzO info;

			private static mx W0t;

			public mx()
			{
				VxDz.txDm.oWct5B();
			}

			internal bool ehl(Screenshot screenshot)
			{
				// EnsureBadReferenceCheck runs both before and after IsBadScreenshot; the value
				// returned is the one computed between the two calls.
				screenshot.EnsureBadReferenceCheck();
				bool result = screenshot.IsBadScreenshot(screenshot.Vmsi(), screenshot.M0TD(), info);
				screenshot.EnsureBadReferenceCheck();
				return result;
			}

			internal static bool y0i()
			{
				return W0t == null;
			}

			internal static mx Y0L()
			{
				return W0t;
			}
		}

		private sealed class my
		{
			public Screenshot badScreenShot;

			private static my R0w;

			public my()
			{
				VxDz.txDm.oWct5B();
			}

			internal string ehm(Guid id)
			{
				// Resolves id through badScreenShot, which must be assigned before ehm is used,
				// and returns the rmhH string of the lookup result.
				return badScreenShot.uCEn().Wm04(id).rmhH();
			}

			internal static bool M08()
			{
				return R0w == null;
			}

			internal static my K0u()
			{
				return R0w;
			}
		}

		private sealed class mz
		{
			public bool selected;

			internal static mz n0g;

			public mz()
			{
				VxDz.txDm.oWct5B();
			}

			internal bool ehn(Screenshot screenshot)
			{
				// Matches screenshots whose ScaleToFit already equals selected, e.g. with selected
				// true only those already scaled to fit pass.
				return screenshot.ScaleToFit == selected;
			}

			internal static bool l03()
			{
				return n0g == null;
			}

			internal static mz G0Q()
			{
				return n0g;
			}
		}

		private sealed class na
		{
			public int last;

			internal static na C0x;

			public na()
			{
				VxDz.txDm.oWct5B();
			}

			internal bool eho(TreeNodeObject node)
			{
				// True for every node whose index differs from last, so with last 2 the nodes at
				// 0, 1 and 3 pass.
				return node.IndexInParent() != last;
			}

			internal static bool Q0K()
			{
				return C0x == null;
			}

			internal static na M0M()
			{
				return C0x;
			}
		}
	}
}
