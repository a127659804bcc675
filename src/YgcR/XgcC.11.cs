/*
 * Nested helper classes of the grid definition, each exposing small methods that read or write one
 * property of a document widget such as a screenshot, vector shape, tree node, image box or text
 * object. The stateless class holds plain accessors and selectors. The other classes each carry
 * one public field that a caller must assign before invoking their single method, which then uses
 * that value. No class shares state with another.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using eI6b;
using SOPd;
using YAA2;
using XOFN;
using iygO;
using SOWk;
using HUwh;
using pA5n = global::Geometry.Rect;
using FA45;
using zAia;

#nullable disable
namespace YgcR
{
		public partial class XgcC : WUWq.GridDefinition, RAki.OAkb, iVn9.sVns
		{
			/// <summary>
			/// Stateless accessors. Several cast a general widget to a concrete type, so they only
			/// suit widgets of that type.
			/// </summary>
			[Serializable]
			private sealed class mt
			{
				/// <summary>
				/// Writes the value straight through to the ReadOnly flag; efg reads it back.
				/// </summary>
				internal void edx(PlainTextObject obj, bool val)
				{
					obj.ReadOnly = val;
				}

				/// <summary>
				/// The cast throws InvalidCastException unless the widget is a Screenshot; eea has
				/// the same requirement.
				/// </summary>
				internal bool edz(FI6j obj)
				{
					return ((Screenshot)obj).AutoUpdate;
				}

				internal void eea(FI6j obj, bool val)
				{
					((Screenshot)obj).AutoUpdate = val;
				}

				internal string eeb(Quaratia.DocumentModel.Objects.InputType type)
				{
					return Quaratia.DocumentModel.Objects.InputTypeFunctions.Name(type);
				}

				internal string eec(IOPt obj)
				{
					return obj.HOPn();
				}

				/// <summary>
				/// Combines two strings. An empty res returns name unchanged, so the first name
				/// needs no separator. Otherwise both go through a format lookup, so ("", "A")
				/// gives "A", and ("A", "B") gives the formatted pair.
				/// </summary>
				internal string eed(string res, string name)
				{
					if (res == "")
					{
						return name;
					}
					return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(208906), new object[] { res, name });
				}

				/// <summary>
				/// Returns the Shape enum as its underlying integer value.
				/// </summary>
				internal int eee(VectorShape widget)
				{
					return (int)widget.Shape;
				}

				internal Guid eef(VectorShape obj)
				{
					return obj.ReferencePageOrFolderId;
				}

				internal Guid eeg(VectorShape obj)
				{
					return obj.ReferencePageOrFolderId;
				}

				internal void eeh(VectorShape obj, Guid val)
				{
					obj.ReferencePageOrFolderId = val;
				}

				internal Guid eei(Screenshot obj)
				{
					return obj.ReferredPackageId;
				}

				internal Guid eej(Screenshot obj)
				{
					return obj.ReferredPackageId;
				}

				internal void eek(Screenshot obj, Guid val)
				{
					obj.ReferredPackageId = val;
				}

				internal bool eel(Screenshot obj)
				{
					return obj.ScaleToFit;
				}

				internal void eem(Screenshot obj, bool val)
				{
					obj.ScaleToFit = val;
				}

				internal int een(Quaratia.DocumentModel.Objects.TableCell cell)
				{
					return cell.Row;
				}

				internal int eeo(Quaratia.DocumentModel.Objects.TableCell cell)
				{
					return cell.Column;
				}

				internal ImageBox eep(Quaratia.DocumentModel.Objects.TreeNodeObject node)
				{
					return node.IconImageBox;
				}

				/// <summary>
				/// True for any node that is not the first child of its parent (index 0).
				/// </summary>
				internal bool eeq(Quaratia.DocumentModel.Objects.TreeNodeObject node)
				{
					return node.IndexInParent() != 0;
				}

				/// <summary>
				/// Keeps whichever node sits earlier in its parent. With res at index 3 and node at
				/// index 1, node is returned. On equal indexes res is kept.
				/// </summary>
				internal Quaratia.DocumentModel.Objects.TreeNodeObject eer(Quaratia.DocumentModel.Objects.TreeNodeObject res, Quaratia.DocumentModel.Objects.TreeNodeObject node)
				{
					if (node.IndexInParent() < res.IndexInParent())
					{
						return node;
					}
					return res;
				}

				internal IxTarget ees(InlineFrame frame)
				{
					return frame.DefaultTarget;
				}

				internal bool eet(NAAJ obj)
				{
					return qIpQ.WidgetTreeExtensions.IsOfAnyType(obj, XN0i.TemplatePicker.KnownTypeNames);
				}

				/// <summary>
				/// Sort key for a property pair. Keys found in sg1q use their mapped number, and
				/// every other key gets 1000, so unmapped properties sort after any mapped value
				/// below 1000.
				/// </summary>
				internal int eeu(KeyValuePair<WidgetSpecificProps, YOFg> pair)
				{
					int num = default(int);
					if (XgcC.sg1q.TryGetValue(pair.Key, out num))
					{
						return num;
					}
					return 1000;
				}

				internal bool eev(FI6j obj)
				{
					return obj.Disabled;
				}

				internal bool eew(FI6j obj)
				{
					return obj.Selected;
				}

				internal bool eex(FI6j obj)
				{
					return obj.Error;
				}

				internal bool eey(ImageBox obj)
				{
					return obj.PreserveCornersEnabled;
				}

				internal bool eez(ImageBox imageBox)
				{
					return !imageBox.IsBaseImageVector;
				}

				internal bool efa(ImageBox obj)
				{
					return obj.FitToImage;
				}

				internal bool efb(DynamicPanel obj)
				{
					return obj.FitToContent;
				}

				internal bool efc(Repeater obj)
				{
					return obj.FitToContent;
				}

				/// <summary>
				/// The cast throws unless the widget implements IPropagates.
				/// </summary>
				internal bool efe(FI6j obj)
				{
					return ((IPropagates)obj).Propagate;
				}

				internal bool eff(DynamicPanel obj)
				{
					return obj.IsPercentWidth;
				}

				internal bool efg(PlainTextObject obj)
				{
					return obj.ReadOnly;
				}

				internal bool efh(Quaratia.DocumentModel.Objects.TreeNodeObject obj)
				{
					return obj.RootShowIcon;
				}

				internal bool efi(Repeater obj)
				{
					return obj.IsolateRadioGroups;
				}

				internal bool efj(ReferenceDiagramObject obj)
				{
					return obj.IsolateRadioGroups;
				}

				internal bool efk(Quaratia.DocumentModel.Objects.Repeater obj)
				{
					return obj.IsolateSelectionGroups;
				}

				internal bool efl(Quaratia.DocumentModel.Objects.ReferenceDiagramObject obj)
				{
					return obj.IsolateSelectionGroups;
				}

				internal bool efm(VectorShape obj)
				{
					return obj.AutoFitWidth;
				}

				internal bool efn(VectorShape obj)
				{
					return obj.AutoFitHeight;
				}

				internal bool efo(Screenshot obj)
				{
					return obj.AutoUpdate;
				}

				internal string efp(FI6j widget)
				{
					return widget.SelectedStyleGroup;
				}

				internal string efq(RadioButton widget)
				{
					return widget.RadioGroup;
				}

				internal int efr(DynamicPanel obj)
				{
					return (int)obj.Scrollbars;
				}

				/// <summary>
				/// Passes the full list of input types along with the text box's current type to
				/// eVRb and returns its integer result.
				/// </summary>
				internal int efs(TextBox obj)
				{
					return eVaz.mVap.eVRb<Quaratia.DocumentModel.Objects.InputType>(InputTypeFunctions.Values(), obj.Type);
				}

				internal string eft(FI6j obj)
				{
					return obj.ToolTip;
				}

				internal int efu(TextBox obj)
				{
					return obj.MaxLength;
				}

				internal AygU efv(FI6j obj)
				{
					return obj.SubmitButton;
				}

				internal CacheableImageSource efw(ImageBox obj)
				{
					return obj.Image;
				}

				internal CacheableImageSource efx(VectorShape obj)
				{
					return obj.Image;
				}

				/// <summary>
				/// Reads the image once and asks it whether it is a vector.
				/// </summary>
				internal bool efy(Quaratia.DocumentModel.Objects.ImageBox obj)
				{
					CacheableImageSource fowa = obj.Image;
					return fowa.IsVector();
				}

				internal bool efz(Quaratia.DocumentModel.Objects.TreeNodeObject obj)
				{
					return obj.RootShowPlusMinus;
				}

				internal CacheableImageSource ega(Quaratia.DocumentModel.Objects.TreeNodeObject obj)
				{
					return obj.RootPlusImage;
				}

				internal CacheableImageSource egb(Quaratia.DocumentModel.Objects.TreeNodeObject obj)
				{
					return obj.RootMinusImage;
				}

				internal double egc(Quaratia.DocumentModel.Objects.MenuObject obj)
				{
					return obj.MenuPadding;
				}

				internal CacheableImageSource egd(Quaratia.DocumentModel.Objects.TreeNodeObject obj)
				{
					return obj.IconImageBox.Image;
				}

				internal string ege(PlainTextObject obj)
				{
					return obj.PlaceholderText;
				}

				/// <summary>
				/// Negates oypz, so the result is true exactly when oypz is false.
				/// </summary>
				internal bool egf(VectorShape vectorShape)
				{
					return !vectorShape.oypz();
				}

				/// <summary>
				/// Matches only pairs whose value is InitMap.
				/// </summary>
				internal bool egg(KeyValuePair<YOFg, WidgetSpecificProps> pair)
				{
					return pair.Value == WidgetSpecificProps.InitMap;
				}
			}

			/// <summary>
			/// Holds the button whose Selected state egh reads. Assign button before calling egh.
			/// </summary>
			private sealed class mu
			{
				public IUwm button;

				public mu()
				{
					dLvA.DLvO.MTTr();
				}

				/// <summary>
				/// Builds the root edit from the tree's own plus/minus visibility and images, plus
				/// the button's current selection.
				/// </summary>
				internal R1w1.D1wy egh(Quaratia.DocumentModel.Objects.TreeNodeObject tree)
				{
					return RootTreeNodeEdit.GetEdit(tree, tree.RootShowPlusMinus, button.Selected, tree.RootPlusImage, tree.RootMinusImage);
				}
			}

			/// <summary>
			/// Holds the rectangle that egi renders into. Assign rect first.
			/// </summary>
			private sealed class mv
			{
				public global::Geometry.Rect rect;

				public mv()
				{
					dLvA.DLvO.MTTr();
				}

				/// <summary>
				/// Renders the given path into rect with fixed arguments: 0.0 with the rectangle,
				/// scale 1.0, the border box and 0.5.
				/// </summary>
				internal AAfl.ShapePath egi(System.Collections.Generic.List<zAia.PathAdjuster> vectorPath)
				{
					return VectorShape.GetRenderPaths(vectorPath, new EA4P(rect, 0.0), 1.0, BoxModel.BorderBox, 0.5);
				}
			}

			/// <summary>
			/// Holds the info value passed to py4a. Assign info first.
			/// </summary>
			private sealed class mw
			{
				public uOlo.mOlh info;

				public mw()
				{
					dLvA.DLvO.MTTr();
				}

				/// <summary>
				/// fLPi runs both before and after py4a, and the result of py4a is returned
				/// unchanged.
				/// </summary>
				internal bool egj(Screenshot screenshot)
				{
					screenshot.fLPi();
					bool result = screenshot.py4a(screenshot.FORD(), screenshot.OI4z(), info);
					screenshot.fLPi();
					return result;
				}
			}

			/// <summary>
			/// Holds the screenshot that ids are resolved through. Assign badScreenShot first.
			/// </summary>
			private sealed class mx
			{
				public Screenshot badScreenShot;

				public mx()
				{
					dLvA.DLvO.MTTr();
				}

				/// <summary>
				/// Resolves the id through the screenshot's rFrX object and returns that result's
				/// SOlJ string.
				/// </summary>
				internal string egk(System.Guid id)
				{
					return badScreenShot.rFrX().gODS(id).SOlJ();
				}
			}

			/// <summary>
			/// Holds the ScaleToFit value to compare against.
			/// </summary>
			private sealed class my
			{
				public bool selected;

				public my()
				{
					dLvA.DLvO.MTTr();
				}

				/// <summary>
				/// True when the screenshot's ScaleToFit already equals selected.
				/// </summary>
				internal bool egl(Screenshot screenshot)
				{
					return screenshot.ScaleToFit == selected;
				}
			}

			/// <summary>
			/// Holds the child index that egm rejects.
			/// </summary>
			private sealed class mz
			{
				public int last;

				public mz()
				{
					dLvA.DLvO.MTTr();
				}

				/// <summary>
				/// True for every node whose index in its parent differs from last.
				/// </summary>
				internal bool egm(Quaratia.DocumentModel.Objects.TreeNodeObject node)
				{
					return node.IndexInParent() != last;
				}
			}
		}
}
