/*
 * Handles copying styles, moving, rendering, preview-style trapping and override updates for a
 * diagram object. Moves go one of two ways. Plain moves set an absolute location through lgjI.
 * Adaptive moves add the offset to the base style location and to every variant style's location
 * entry. Rendering draws the object either before or after its children, depending on DelayRender.
 * Trap methods apply an override update right away and return a disposable that runs a
 * closure-built action when disposed.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Utils;
using DrxM;
using E9l;
using Err8;
using gHU;
using gR7;
using hUM;
using irxv;
using Jrkg;
using kHp;
using KUB = Interactions.OverrideOptions;
using lrbk;
using Quaratia.Model.Style;
using Mrn8;
using MryA;
using Nrec;
using OUX;
using P5x;
using p9P;
using q9n;
using sHu;
using u7n;
using uRC;
using vrr2;
using wUt;
using xrnm;
using XrKJ;
using XRB = AnnotationModel.Annotation;

namespace FRF
{
	public abstract partial class sR1 : pryg, TR5, iRO, ereL
	{
		/// <summary>
		/// Location and Size are read before MyStyle is replaced because the copied style carries
		/// the source's values. They are then written back, so the object takes the source's look
		/// but stays where it was.
		/// </summary>
		public void yg7x(sR1 source, bool placed = false)
		{
			srxh location = Location;
			wrnp size = Size;
			MyStyle = (rrra)source.MyStyle.Copy(TngZ());
			MyStyle.Location = location;
			MyStyle.Size = size;
			if (placed)
			{
				MyStyle.Placed = BoolOverride.TRUE;
			}
			vgra(new R7b<PName>(), true);
		}

		public virtual void Move(srxh offset, IEnumerable<sR1> coll, bool editAllAdaptive = false, bool blockReflow = false, bool updateInvalidate = true)
		{
			// The new absolute location is the current Location plus offset.
			lgjI(Location + offset, editAllAdaptive, updateInvalidate);
		}

		/// <summary>
		/// When adaptive location is allowed and not every adaptive variant is being edited, the
		/// offset goes to MoveAdaptive with an empty collection. Otherwise an absolute location is
		/// set without the invalidation update.
		/// </summary>
		public virtual void SetLocationFromOffsetAdaptive(srxh offset, bool editAllAdaptive = false)
		{
			if (!editAllAdaptive && AllowAdaptiveLocation)
			{
				MoveAdaptive(offset, new i9x(), false);
				return;
			}
			lgjI(Location + offset, editAllAdaptive, false);
		}

		public virtual void MoveAdaptive(srxh offset, IEnumerable<sR1> coll, bool editAllAdaptive = false)
		{
			// This is the same condition under which SetLocationFromOffsetAdaptive avoids calling
			// here, so the two methods do not bounce back and forth.
			if (editAllAdaptive || !AllowAdaptiveLocation)
			{
				Move(offset, coll, editAllAdaptive, false, false);
				return;
			}
			eg7r(PName.LOCATION, VgOt().Location + offset, false, true);
			// Each style in vgqs whose location entry passes Kn5y is shifted by the same offset.
			// This keeps the variant locations aligned with the base.
			foreach (rrra item in vgqs.Values)
			{
				if (wrrC.Kn5y(item.ancd()))
				{
					Trex.GreV<srxh> location = item.ancd();
					location.Value = location.Value + offset;
				}
			}
			// The change event is raised once, after the base and all variant locations have
			// moved.
			OnLocationChanged(EventArgs.Empty);
		}

		public void ApplyCurrentTransform(FrbA transform)
		{
			// Parents apply their transforms first, recursively, so the transform builds up from
			// the outermost container down before this object's location is added.
			IDiagramObjectContainer container = GetParent();
			if (container != null)
			{
				container.ApplyCurrentTransform(transform);
			}
			transform.jFQu(Location);
		}

		/// <summary>
		/// Contained objects always return false. Otherwise the result is true when any of the
		/// selected, disabled, hint or error capability flags is set.
		/// </summary>
		public bool aggG()
		{
			if (IsContained)
			{
				return false;
			}
			if (lrkS.Selected(Capabilities))
			{
				return true;
			}
			if (lrkS.Disabled(Capabilities))
			{
				return true;
			}
			if (lrkS.Hint(Capabilities))
			{
				return true;
			}
			return lrkS.Error(Capabilities);
		}

		protected virtual bool DelayRender
		{
			get
			{
				return false;
			}
		}

		public void Lg79(e94 renderer, bool includeLayerObjects = false)
		{
			if (!rgGm())
			{
				return;
			}
			// The scope from Egcn is disposed in the finally block even if rendering throws.
			IDisposable editing = ggqo.Egcn(renderer);
			try
			{
				if (!DelayRender)
				{
					NgjK(renderer);
				}
				IEnumerable<sR1> children = this is IDiagramObjectContainer container ? container.DiagramObjects : null;
				srxh origin = srxh.BcjK;
				Layer layer = this as Layer;
				// A layer with no container children can render its nested objects instead. Its
				// origin becomes the layer's own location, so the translation Location - origin is
				// zero.
				if (children == null && includeLayerObjects && layer != null)
				{
					children = layer.GetNestedObjects(false);
					origin = layer.Location;
				}
				if (children != null)
				{
					FrbA graphics = renderer.UgIt();
					using (lrVk.hrVA.vnvb(graphics, Location - origin, double.NaN, double.NaN))
					{
						foreach (sR1 child in children)
						{
							prxs clip = graphics.gF5Z();
							// A child is drawn only when the current clip passes EFWK for the
							// child's bounds from sgOc. Children are drawn with
							// includeLayerObjects false, so nested layers do not pull in their
							// objects again.
							if (clip.EFWK(child.sgOc()))
							{
								child.Lg79(renderer, false);
							}
						}
					}
				}
				if (DelayRender)
				{
					NgjK(renderer);
				}
			}
			finally
			{
				if (editing != null)
				{
					editing.Dispose();
				}
			}
		}

		public bool Rgg2()
		{
			// The result is true if this object or any ancestor has ugqf set. The walk goes
			// through sR1 parents directly and through U9j owners via the object EFsg returns, and
			// gives false at the top.
			if (ugqf)
			{
				return true;
			}
			if (GetParent() is sR1 parent)
			{
				return parent.Rgg2();
			}
			U9j owner = GetParent() as U9j;
			sR1 ownerObject = owner is null ? null : owner.EFsg();
			if (ownerObject == null)
			{
				return false;
			}
			return owner.EFsg().Rgg2();
		}

		public IDisposable Hg7m()
		{
			// Re-entry guard: once mgqK is set, later calls get null, so callers must allow for a
			// null result. The first call gets a disposable that runs Lg78.
			if (mgqK)
			{
				return null;
			}
			mgqK = true;
			return new Disposal.DisposableAction(new FHJ(Lg78), null);
		}

		public IDisposable TrapPreviewStyle(int repeaterLimit = 10)
		{
			akr closure = new akr();
			closure.repeaterLimit = repeaterLimit;
			IUD traps = new IUD(Array.Empty<IDisposable>());
			if (this is Layer layer)
			{
				traps.x2nW(FHt.jHD.Select<sR1, IDisposable>(layer.DiagramObjects, sR1.akb.idy ?? (sR1.akb.idy = new VHP<sR1, IDisposable>(sR1.akb.ide.ifc))));
			}
			// A repeaterLimit of -1 skips trapping repeaters. Otherwise every Repeater found by
			// flattening this object gets its own trap built with the limit.
			if (closure.repeaterLimit != -1)
			{
				traps.x2nW(FHt.jHD.Select<Repeater, IDisposable>(FHt.jHD.S2Eh<Repeater>(CRj.LogicExtensions.FlattenedFrom(this, false, true, true, false, null)), new VHP<Repeater, IDisposable>(closure.ihn)));
			}
			// The layer and repeater traps are passed as the extra trap, so they are bundled into
			// the single disposable returned.
			IDisposable result = TrapOverrides((IDisposable)traps);
			rrra placedStyleToInherit = PlacedStyleToInherit;
			if (placedStyleToInherit != null)
			{
				DUo<ObjectStyle> styles = wg2r();
				// When a placed style to inherit exists, the object style is replaced by a
				// two-entry chain: a new style first, then the inherited placed style.
				ObjectStyle value = new ObjectStyle(new rrra[]
				{
					new rrra(TngZ(), fraD.xraI.qESJ(293632), false),
					placedStyleToInherit
				});
				value.lnlZ(false);
				styles.Value = value;
				if (this is TextRectObject textRectObject)
				{
					textRectObject.UpdateRect(false);
				}
				if (this is VectorShape vectorShape)
				{
					vectorShape.InitializeNoDimension(false);
				}
			}
			GetStyleChain().Placed = BoolOverride.TRUE;
			MgGK(true);
			VisibleFromSettings = true;
			Visible = true;
			// This is checked right after Visible is set, so the parent is trapped too, with the
			// default limit of 10, only when the getter still reports hidden.
			if (!Visible && GetParent() is sR1 parent)
			{
				result = new IUD(new IDisposable[] { parent.TrapPreviewStyle(10), result });
			}
			return result;
		}

		public void Xg7U()
		{
			// The override for key 666 is applied only when it is not already the current key.
			if (wg2r().i2nk() != 666)
			{
				UpdateOverrides(new KUB(OverridableAction.Override, 666, true, false));
			}
		}

		public void Tg7Q()
		{
			UpdateOverrides(new KUB(OverridableAction.Disable, 666, true, true));
		}

		public IDisposable ng7L()
		{
			return cg7h(666);
		}

		private IDisposable TrapOverrides(IDisposable extraTrap)
		{
			return TrapOverrides(HU8.CUa.D2nG(), extraTrap);
		}

		public IDisposable TrapOverrides(int rootKey, IDisposable extraTrap)
		{
			aks closure = new aks();
			closure.iho = this;
			closure.rootKey = rootKey;
			// The override is applied immediately. Undoing it is left to the returned disposable.
			UpdateOverrides(new KUB(OverridableAction.Override, closure.rootKey, true, false));
			return new Disposal.DisposableAction(new FHJ(closure.ihp), extraTrap);
		}

		public IDisposable cg7h(int rootKey)
		{
			akt closure = new akt();
			closure.ihq = this;
			closure.rootKey = rootKey;
			UpdateOverrides(new KUB(OverridableAction.Disable, closure.rootKey, false, false));
			return new Disposal.DisposableAction(new FHJ(closure.ihr), null);
		}

		public virtual void UpdateOverrides(KUB update)
		{
			// Contained objects ignore override updates entirely.
			if (IsContained)
			{
				return;
			}
			ggqo.bgc1(false);
			// Only Agqk is given a mapping function, and on reset it also gets Cg7z for key K2nr.
			// The other five stores receive the same update with no function.
			Agqk.e2nF(update, new VHP<ObjectStyle, ObjectStyle>(vg7t));
			if (update.Reset)
			{
				Agqk.v2n3(update.K2nr, new JHH<ObjectStyle>(Cg7z));
			}
			ngqr.e2nF(update, null);
			pggC.e2nF(update, null);
			RggB.e2nF(update, null);
			aggb.e2nF(update, null);
			rgqQ.e2nF(update, null);
			// The preview is refreshed only when the update disables or enables.
			if (update.Disable || update.Enable)
			{
				UpdateForPreview();
			}
			Pgjs(true, true);
		}

		public override string ToString()
		{
			string rect;
			string text;
			// The text and the rect each have their own try block, so a failure in one still
			// yields a string with a fallback for that part. Null text becomes empty.
			try
			{
				t5b attributedString = AttributedString;
				string shortText;
				if (attributedString is null)
				{
					shortText = null;
				}
				else
				{
					shortText = aUs.e2qh(attributedString.Text, 10, false);
				}
				if (shortText == null)
				{
					shortText = "";
				}
				text = shortText;
			}
			catch
			{
				text = fraD.xraI.qESJ(293668);
			}
			try
			{
				prxs bounds = Rect;
				rect = bounds.ToString();
			}
			catch
			{
				rect = fraD.xraI.qESJ(293692);
			}
			return string.Format(fraD.xraI.qESJ(293716), EgGR(), text, rect, vngU());
		}

		private bool cg7o()
		{
			// With no stored connector points, nothing counts as changed. With equal counts and
			// every current id found in IggX, the key sets match, so only a differing
			// UnitRelativeLocation can still report a change.
			if (IggX == null)
			{
				return false;
			}
			Dictionary<Guid, ConnectorPoint> current = Tgrb();
			if (FHt.jHD.Count<KeyValuePair<Guid, ConnectorPoint>>(IggX) != FHt.jHD.Count<KeyValuePair<Guid, ConnectorPoint>>(current))
			{
				return true;
			}
			foreach (Guid id in current.Keys)
			{
				if (!IggX.ContainsKey(id))
				{
					return true;
				}
				if (!(IggX[id].UnitRelativeLocation == current[id].UnitRelativeLocation))
				{
					return true;
				}
			}
			return false;
		}

		public XRB Dggq()
		{
			return VgqT;
		}

		private void mggY(XRB value)
		{
			VgqT = value;
		}

		private void tg7K()
		{
			// The default border and fill are applied only when the style chain's Pnl0(true) check
			// passes.
			if (!GetStyleChain().Pnl0(true))
			{
				return;
			}
			BorderWidth = 1d;
			LinePattern = LineStyle.Solid;
			BorderFill = new Xrna(WrKo.QnQG(4286151033u));
			Fill = new Xrna(WrKo.WnfR());
		}
	}
}
