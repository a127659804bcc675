/*
 * Handles a pointer press on the diagram and opens in-place text editing on the single selected
 * object. RGXI first records where and when the press happened, both raw and through the view
 * transform. It then offers the press to a chain of handlers in a fixed order and stops at the
 * first that reports it handled. UGXl picks an editing action from the selected object's concrete
 * type, wGXR creates and stores the text editor, and TG8Q reads that editor back so BGXe, YGX1 and
 * SGXu can select or replace text.
 */
using System;
using System.Runtime.CompilerServices;
using aBX;
using FRF;
using irxv;
using K7T;
using k2w;
using lrbk;
using lrVk;
using nCs;
using P5x;
using Qw3;
using v2g;
using GridDefinitions;
using XrKJ;
namespace sQP
{
	public partial class HQ4 : GridDefinitions.GridDefinition
	{
		private void RGXI(object sender, C7v args)
		{
			this.cOjk = false;
			this.aGzN.jYQP(true);
			if (this.Diagram == null || !this.gGNV())
			{
				return;
			}
			// The test compares against the previous press (mOjD, dOjK), so it must run before
			// those fields are overwritten below. It requires a left press within the gFAs
			// interval, within a tolerance of half of VFA8().Width from the last press, and both
			// uG8u and FG8i false.
			bool isDoubleClick = !this.uG8u() && l50.i5Q.Left(args.CqSd()) && args.CqSo() - this.mOjD < B7o.O78.Information.gFAs() && lrVk.hrVA.pnXl(args.Location, this.dOjK, B7o.O78.Information.VFA8().Width / 2.0) && !this.FG8i();
			this.SG8l(isDoubleClick);
			this.mOjD = args.CqSo();
			this.IGB6();
			this.SGXk();
			this.aGzN.Focus();
			// The transform is disposed when the using block ends, so every handler in the chain
			// receives the same live instance.
			FrbA transform = this.SGVC(true);
			using (transform)
			{
				// dOjK and HOjf both start at the press point; the transformed copies are stored
				// through rG8A and SGtA.
				this.dOjK = args.Location;
				this.rG8A(hrVA.MnX6(this.dOjK, transform));
				this.HOjf = args.Location;
				this.SGtA(hrVA.MnX6(this.HOjf, transform));
				using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(this.zGB0), default(bool)))
				{
					this.UGVW();
				}
				// The earlier state is captured before xGX5(false) clears it, because AF8g still
				// needs it as wasActive.
				bool wasActive = this.nGNa();
				this.xGX5(false);
				bool handled = false;
				// When hFjE is true the whole chain is skipped and the press goes straight to the
				// fallback below.
				if (!this.dGCA().hFjE())
				{
					handled = this.WGXg(args, transform);
					// If WGXg declines, a left press still runs JGCo(null), then RGbC(false) runs,
					// before the press is offered to KGXq.
					if (!handled)
					{
						if (l50.i5Q.Left(args.CqSd()))
						{
							this.JGCo(null);
						}
						this.RGbC(false);
					}
					if (!handled)
					{
						handled = this.KGXq(args);
					}
					else
					{
						this.rOjM = null;
					}
					if (!handled)
					{
						handled = this.dGCA().AF8g(args.CqSd(), false, wasActive, false);
					}
					if (!handled)
					{
						handled = this.qGXY(args, transform);
					}
					if (!handled)
					{
						handled = this.tGXc(args, transform);
					}
				}
				if (!handled)
				{
					// The assignment runs only when uG8u is true, because of short-circuiting;
					// eFjT runs when uG8u is false or BF8e returns false.
					if (!this.uG8u() || !(handled = this.dGCA().BF8e(this, args, transform)))
					{
						this.dGCA().eFjT(this, args, transform);
					}
				}
				// The event is flagged through fqSw(true) on every path past the early return,
				// handled or not.
				args.fqSw(true);
			}
		}

		/// <summary>
		/// Last link of the press chain: it claims only left presses when dFjw is false and sets
		/// the flag that MG8J reads.
		/// </summary>
		private bool tGXc(C7v args, FrbA transform)
		{
			if (this.dGCA().dFjw())
			{
				return false;
			}
			if (!l50.i5Q.Left(args.CqSd()))
			{
				return false;
			}
			this.XG84(true);
			return true;
		}

		public void IGXE(DrxM.prxs value)
		{
			// Example: value 12 with xGCy() returning 2 passes 34 to LYTy.
			this.WGb9().LYTy(value * this.xGCy() + 10.0, true);
		}

		/// <summary>
		/// Results are cached per location in EOri, including a null from the unlocked-object
		/// fallback. A null from cGD1 is returned without caching, so that point is searched again
		/// next time.
		/// </summary>
		private sR1 RGXn(srxh location)
		{
			if (this.PGCd())
			{
				return null;
			}
			sR1 result;
			if (this.EOri.ContainsKey(location))
			{
				result = this.EOri[location];
			}
			else
			{
				sR1 found = this.cGD1(location);
				if (found == null)
				{
					return null;
				}
				found = found.CgOT();
				// A locked hit that is not selected is swapped for an unlocked object found among
				// SGNI at the same point, limited by EGtg.
				result = ((!found.Locked(true) || this.Selection.HgY8(found)) ? found : CRj.LogicExtensions.IncludedAtPoint(CRj.LogicExtensions.WhereNotLocked(this.SGNI(), true), location, this.EGtg()));
				this.EOri[location] = result;
			}
			// When EGtg is set and excludes the result, only an already selected object is kept;
			// otherwise the selection is searched at the point.
			if (result == null || this.EGtg() == null || this.EGtg().Contains(result) || this.Selection.HgY8(result))
			{
				return result;
			}
			return CRj.LogicExtensions.AtPoint(this.Selection, location, this.EGtg());
		}

		[SpecialName]
		private oBf MG8h()
		{
			return this.nOjX;
		}

		[SpecialName]
		private void QG8o(oBf value)
		{
			this.nOjX = value;
		}

		[SpecialName]
		private void XG84(bool value)
		{
			this.lOjH = value;
		}

		[SpecialName]
		public bool MG8J()
		{
			return this.lOjH;
		}

		[SpecialName]
		private void rG8A(srxh value)
		{
			this.YOjV = value;
		}

		[SpecialName]
		public srxh EG8k()
		{
			return this.YOjV;
		}

		[SpecialName]
		public srxh IG8s()
		{
			// Passes 0 digits and MidpointRounding.AwayFromZero to kcrv on the stored transformed
			// press point.
			return this.EG8k().kcrv(0, MidpointRounding.AwayFromZero);
		}

		public void BGXe(sR1 target, int start, int length)
		{
			// Selects the target, then forces editing mode so that TG8Q has an editor whose text
			// range can be set.
			this.PGv3(dRW.BR2.cgqH(target, false), false, false);
			this.UGXl(true, true);
			k2S textEditor = this.TG8Q();
			if (textEditor != null)
			{
				textEditor.Select(start, length);
			}
		}

		public void YGX1(sR1 target, int start, int length, string text)
		{
			if (!this.wFjP())
			{
				return;
			}
			// The given range is selected first, so HFSy replaces exactly those characters.
			this.BGXe(target, start, length);
			if (this.TG8Q() != null)
			{
				this.TG8Q().HFSy(text);
			}
		}

		private bool SGXu(string text, t5b format = null)
		{
			// Acts only when dG0k() is exactly 1, and only for text-bearing objects that are not
			// lists or vector shapes linked to a page or folder.
			if (this.dG0k() != 1)
			{
				return false;
			}
			if (!(this.tG06() is Quaratia.DocumentModel.Objects.IHasText) || this.tG06() is Quaratia.DocumentModel.Objects.ListObject)
			{
				return false;
			}
			if (q0Y.U0i.VOFl(this.dGCA()))
			{
				return false;
			}
			Quaratia.DocumentModel.Objects.VectorShape vectorShape = this.tG06() as Quaratia.DocumentModel.Objects.VectorShape;
			if (vectorShape != null && vectorShape.HasReferencePageOrFolder)
			{
				return false;
			}
			this.UGXl(true, false);
			k2S textEditor = this.TG8Q();
			if (textEditor == null)
			{
				return false;
			}
			// When a format is given, text is ignored and only AFSH runs.
			if (format != null)
			{
				textEditor.AFSH(format);
			}
			else
			{
				textEditor.HFSy(text);
			}
			return true;
		}

		[SpecialName]
		public k2S TG8Q()
		{
			k2S result;
			// A T2W yields its qYul() result cast to k2S, an HCP yields its xqtO, and anything
			// else yields null.
			if (!(this.SG89() is T2W))
			{
				HCP host;
				if ((host = (this.SG89() as HCP)) != null)
				{
					result = host.xqtO;
				}
				else
				{
					result = null;
				}
			}
			else
			{
				result = (k2S)((T2W)this.SG89()).qYul();
			}
			return result;
		}

		[SpecialName]
		public kwG SG89()
		{
			return this.vOjv;
		}

		[SpecialName]
		private void vG8m(kwG value)
		{
			this.vOjv = value;
		}

		private void wGXR(oBf editor)
		{
			sR1 target = dRW.BR2.cgqH(editor.jOd7(), false);
			// Passing true as the third argument to PGv3 differs from BGXe, which passes false.
			if (!this.Selection.HgY8(target))
			{
				this.PGv3(target, false, true);
			}
			this.IGXE(target.lgOE());
			WrKo color;
			// Semi-transparent targets, or fills for which rFQH is true, get a color from rGVR
			// rather than the raw fill color.
			if (target.Opacity < 1.0 || target.Fill.rFQH())
			{
				color = this.rGVR(target);
			}
			else
			{
				color = target.Fill.Color;
			}
			T2W textEditor = editor.aO40(color);
			// The editor is stored before the text editor is installed and before mGVU runs with
			// the target.
			this.QG8o(editor);
			this.yGXi(textEditor);
			this.mGVU(target, null);
		}

		public bool UGXl(bool forceEdit = false, bool reserved = false)
		{
			// Refuses while nGNa is true, unless exactly one object is selected, when VOFl holds,
			// or when SGNW is false and the object is not CanAlwaysEdit.
			if (this.nGNa())
			{
				return false;
			}
			if (this.Selection.Count != 1)
			{
				return false;
			}
			if (q0Y.U0i.VOFl(this.dGCA()))
			{
				return false;
			}
			sR1 target = this.tG06();
			if (!this.SGNW() && !target.CanAlwaysEdit)
			{
				return false;
			}
			// Type tests run in this order and the first match returns, so earlier cases win for
			// objects that match several.
			Quaratia.DocumentModel.Objects.Layer layer = target as Quaratia.DocumentModel.Objects.Layer;
			if (layer != null)
			{
				this.jGXQ(layer.GetContainingDesign(), layer);
				return true;
			}
			Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel = target as Quaratia.DocumentModel.Objects.DynamicPanel;
			if (dynamicPanel != null)
			{
				this.jGXQ(dynamicPanel.CurrentPanelDiagram, null);
				return true;
			}
			Quaratia.DocumentModel.Objects.ReferenceDiagramObject referenceDiagramObject = target as Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
			if (referenceDiagramObject != null)
			{
				this.aGVv(referenceDiagramObject);
				return true;
			}
			Quaratia.DocumentModel.Objects.Repeater repeater = target as Quaratia.DocumentModel.Objects.Repeater;
			if (repeater != null)
			{
				// An inner repeater still returns true, but no editor is opened.
				if (!repeater.IsInnerRepeater)
				{
					this.VGVX(repeater);
				}
				return true;
			}
			Quaratia.DocumentModel.Objects.InlineFrame inlineFrame = target as Quaratia.DocumentModel.Objects.InlineFrame;
			if (inlineFrame != null)
			{
				LQ5.rQF.NOne(FHt.jHD.B2eT<Quaratia.DocumentModel.Objects.InlineFrame>(inlineFrame), this.Client);
				return true;
			}
			Quaratia.DocumentModel.Objects.Screenshot screenshot = target as Quaratia.DocumentModel.Objects.Screenshot;
			if (screenshot != null)
			{
				// A screenshot with package info that is not scaled to fit goes to oOqF; otherwise
				// Vj03 receives every screenshot in the selection.
				if (screenshot.ReferredPackageInfo != null && !screenshot.ScaleToFit)
				{
					this.CGbp().oOqF(screenshot);
				}
				else
				{
					fAG.eAq.Vj03(this, FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Screenshot>(this.Selection));
				}
				return true;
			}
			Quaratia.DocumentModel.Objects.ImageBox imageBox = target as Quaratia.DocumentModel.Objects.ImageBox;
			if (imageBox != null)
			{
				// An image box opens text editing only when forced or when Control is held;
				// otherwise EO4A runs.
				if (forceEdit || Dix.KeyExtensions.HasControl(B7o.O78.jq5V().TFR2()))
				{
					this.wGXR(new oBf(this, imageBox));
				}
				else
				{
					uBJ.YBo.EO4A(this, false);
				}
				return true;
			}
			Quaratia.DocumentModel.Objects.Connector connector = target as Quaratia.DocumentModel.Objects.Connector;
			if (connector != null)
			{
				this.wGXR(new oBf(this, connector));
				return true;
			}
			Quaratia.DocumentModel.Objects.Button button = target as Quaratia.DocumentModel.Objects.Button;
			if (button != null)
			{
				this.wGXR(new oBf(this, button));
				return true;
			}
			Quaratia.DocumentModel.Objects.TextArea textArea = target as Quaratia.DocumentModel.Objects.TextArea;
			if (textArea != null)
			{
				this.wGXR(new oBf(this, textArea));
				return true;
			}
			Quaratia.DocumentModel.Objects.TextBox textBox = target as Quaratia.DocumentModel.Objects.TextBox;
			if (textBox != null)
			{
				this.wGXR(new oBf(this, textBox));
				return true;
			}
			Quaratia.DocumentModel.Objects.InlineLink inlineLink = target as Quaratia.DocumentModel.Objects.InlineLink;
			if (inlineLink != null)
			{
				// Edits the link's containing object, with the link's range preset through ROdY.
				oBf linkEditor = new oBf(this, inlineLink.ContainingObject);
				linkEditor.ROdY(KBG.IBq.hO4V(inlineLink.Range));
				this.wGXR(linkEditor);
				return true;
			}
			Quaratia.DocumentModel.Objects.ListObject listObject = target as Quaratia.DocumentModel.Objects.ListObject;
			if (listObject != null)
			{
				new rvi.zvX(listObject, this).J7Nn();
				return true;
			}
			Quaratia.DocumentModel.Objects.SelectionButton selectionButton = target as Quaratia.DocumentModel.Objects.SelectionButton;
			if (selectionButton != null)
			{
				this.wGXR(new oBf(this, selectionButton));
				return true;
			}
			Quaratia.DocumentModel.Objects.TableCell tableCell = target as Quaratia.DocumentModel.Objects.TableCell;
			if (tableCell != null)
			{
				this.wGXR(new oBf(this, tableCell));
				return true;
			}
			Quaratia.DocumentModel.Objects.TreeNodeObject treeNodeObject = target as Quaratia.DocumentModel.Objects.TreeNodeObject;
			if (treeNodeObject != null)
			{
				// A tree root cannot be edited; other nodes edit their VectorShape.
				if (treeNodeObject.IsTreeRoot)
				{
					return false;
				}
				this.wGXR(new oBf(this, treeNodeObject.VectorShape));
				return true;
			}
			Quaratia.DocumentModel.Objects.VectorShape vectorShape = target as Quaratia.DocumentModel.Objects.VectorShape;
			if (vectorShape != null)
			{
				// A shape linked to a reference page or folder runs AOcS instead of text editing.
				if (vectorShape.HasReferencePageOrFolder)
				{
					LQ5.rQF.AOcS();
					return true;
				}
				this.wGXR(new oBf(this, vectorShape));
				return true;
			}
			return false;
		}
	}
}
