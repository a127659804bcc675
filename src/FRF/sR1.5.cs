/*
 * Manages an element's interaction map and its styles. Setting the map through Ug7H records the
 * map's event types in egqw, raises change notifications and passes the current Data to every map
 * action. xg7a and DFiA later remove those types again. Other members restyle the element or its
 * sub-items from a named style, and refit gradient-like fills to the bounds worked out from
 * element sizes.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.ObjectPersistanceContext;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FRF;
public abstract partial class sR1 : MryA.pryg, gR7.TR5, uRC.iRO, Nrec.ereL
{
	private void rg7f(Err8.rrra element)
	{
		// Each of the two adjustments runs only when its own check passes, so Location and Size
		// are handled independently.
		if (vrr2.wrrC.Kn5y(element.ancd()))
		{
			element.Location = element.Location.kcrv(0, MidpointRounding.ToEven);
		}
		if (vrr2.wrrC.Kn5y(element.FncA()))
		{
			element.Size = element.Size.IcIE(0, MidpointRounding.ToEven);
		}
	}

	private void Dg7T(string styleName)
	{
		if (!Jrkg.lrkS.StyleName(Capabilities))
		{
			return;
		}
		// When CgOB() is empty, only the base style is replaced. Otherwise each item's properties
		// are changed in place.
		if (FHt.jHD.IsEmpty(CgOB()))
		{
			MyStyle.BaseStyle = StyleSheet.enyT(styleName, false);
		}
		else
		{
			Err8.rrra defaultStyle = StyleSheet.DefaultStyle;
			Err8.rrra namedStyle = StyleSheet.WnyJ(styleName, true);
			foreach (dln.ulx item in N9O.N97.ogRF(this))
			{
				Quaratia.Model.Style.ObjectStyle properties = ag7q(item);
				foreach (qreK.PropertyValue property in properties.Inl6(Xre0.zreQ.ynyD()))
				{
					Quaratia.Constants.PName name = property.Name;
					// A property is changed only while it is the very same object as the default
					// style's entry and the named style has a different value. A value the user
					// set explicitly is therefore kept.
					if (!ReferenceEquals(property, defaultStyle[name]) || namedStyle[name] == null || property.HasSameValue(namedStyle[name]))
					{
						continue;
					}
					properties.znll(name, namedStyle[name].Value);
				}
			}
		}
		// Runs in both branches, but only after the capability check has passed.
		Pgjs(true, true);
	}

	internal void Ug7Z()
	{
		nzb.TzV state = Fngw();
		if (state == null)
		{
			return;
		}
		// Both calls run inside the using scope, so the disposable is released after them even if
		// one throws.
		using (Disposal.DisposableAction.Set(CgGr, Jgqm))
		{
			kgjE(Ft8.gta.bgfa(state), true, false);
			xgjl(Ft8.gta.hgfV(state), true, false);
		}
	}

	/// <summary>
	/// Bounds is shared by ref. A child without a size reuses the bounds set by the parent or by
	/// the last sized sibling before it.
	/// </summary>
	private static void Wg7P(object element, ref zrxP.Erx4 bounds)
	{
		eg7W(element, ref bounds);
		foreach (Err8.rrra item in ((Err8.rrra)element).Jnek())
		{
			eg7W(item, ref bounds);
		}
	}

	private static void eg7W(object target, ref zrxP.Erx4 bounds)
	{
		Err8.rrra element = (Err8.rrra)target;
		if (vrr2.wrrC.Kn5y(element.FncA()))
		{
			// Replaced only when the element has a size. Otherwise the incoming bounds are used.
			bounds = new DrxM.prxs(irxv.srxh.BcjK, element.Size);
		}
		if (vrr2.wrrC.Kn5y(element.tnIY()))
		{
			UrbB.lrb0 fill = element.tnIY().Value as UrbB.lrb0;
			if (fill != null && !global::MathUtilities.MathExtensions.IsNaN(fill.hn0P()))
			{
				// The fill is refitted to the bounds and assigned back, so the element receives
				// the updated fill.
				fill.En0f(bounds);
				element.Fill = fill;
			}
		}
		if (vrr2.wrrC.Kn5y(element.RnIc()))
		{
			UrbB.lrb0 borderFill = element.RnIc().Value as UrbB.lrb0;
			if (borderFill != null && !global::MathUtilities.MathExtensions.IsNaN(borderFill.hn0P()))
			{
				borderFill.En0f(bounds);
				element.BorderFill = borderFill;
			}
		}
	}

	public System.Collections.Generic.IEnumerable<Quaratia.Platform.ObjectPersistanceContext.IxStyleState> Dg7w()
	{
		return FHt.jHD.G2Em(CommonStyleEffects, xgGj);
	}

	public System.Collections.Generic.IEnumerable<System.ValueTuple<Quaratia.Constants.IxEventType, string>> bg7M()
	{
		if (OFi7() == null || OFi7().Tree.tguf() == 0)
		{
			return CommonInteractions;
		}
		// For example, if CommonInteractions holds entries of types A and B and the map already
		// has an event of type A, only the B entry is returned.
		IEnumerable<IxEventType> currentTypes = FHt.jHD.j2ek(FHt.jHD.Select(OFi7().sges(), (IxEvent e) => e.EventType));
		return FHt.jHD.n2EQ(CommonInteractions, ((IxEventType, string) interaction) => !currentTypes.Contains(interaction.Item1));
	}

	public virtual System.Collections.Generic.IEnumerable<(Quaratia.Constants.IxEventType, string)> CommonInteractions => new (Quaratia.Constants.IxEventType, string)[0];

	public virtual System.Collections.Generic.IEnumerable<Quaratia.Platform.ObjectPersistanceContext.IxStyleState> CommonStyleEffects => new Quaratia.Platform.ObjectPersistanceContext.IxStyleState[0];

	public void DFiA()
	{
		// xg7a removes entries from egqw, so the loop runs over what c2ed returns rather than over
		// egqw itself.
		foreach (IxEventType item in FHt.jHD.c2ed(egqw))
		{
			xg7a(item);
		}
	}

	public void xg7a(IxEventType evtType)
	{
		if (!egqw.Remove(evtType))
		{
			return;
		}
		// Raised is dropped from egqw but never passed on to the map.
		if (evtType == IxEventType.Raised)
		{
			return;
		}
		OFi7().xgeV(evtType);
	}

	public virtual System.Collections.Generic.IEnumerable<Quaratia.Constants.IxEventType> SupportedIxEventTypes => JgqP;

	protected virtual System.Collections.Generic.IEnumerable<Quaratia.Constants.IxEventType> PrimaryInteractionEventTypes => GgqW;

	public virtual void UpdateIxMap()
	{
		if (IsContained)
		{
			return;
		}
		if (OFi7() == null)
		{
			// A new map is attached without raising events. Its event types are then recorded on
			// the next line.
			Ug7H(new y90.h9Q(TngZ(), this), false, false);
		}
		egqw.Add(FHt.jHD.Select(OFi7().sges(), (IxEvent e) => e.EventType));
	}

	[System.Runtime.CompilerServices.SpecialName]
	public y90.h9Q OFi7()
	{
		return GgqM;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void Cggc(y90.h9Q ixMap)
	{
		Ug7H(ixMap, true, false);
	}

	public void Ug7H(y90.h9Q ixMap, bool raiseEvent = true, bool force = false)
	{
		// force re-applies the same map, for example to register this element with it again.
		if (!force && OFi7() == ixMap)
		{
			return;
		}
		GgqM = ixMap;
		if (OFi7() != null)
		{
			OFi7().fg14(this);
			if (raiseEvent)
			{
				// Event types are recorded only when raiseEvent is true. OnIxMapChanged and
				// UpdateDataSetActions still run in both cases.
				egqw.Add(FHt.jHD.Select(OFi7().sges(), (IxEvent e) => e.EventType));
			}
		}
		if (raiseEvent)
		{
			Pgjs(false, true);
		}
		OnIxMapChanged(raiseEvent);
		UpdateDataSetActions();
	}

	protected virtual void OnIxMapChanged(bool raise = true)
	{
		if (Igqa != null)
		{
			Igqa.Raise(this, System.EventArgs.Empty);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void BFix(System.EventHandler handler)
	{
		if (Igqa == null)
		{
			// The weak event is created on the first subscription. Removing a handler before that
			// does nothing.
			Igqa = new EventHelpers.WeakEvent();
		}
		Igqa.Add(handler, true);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void XFiV(System.EventHandler handler)
	{
		Igqa?.Remove(handler);
	}

	public virtual void UpdateDataSetActions()
	{
		if (OFi7() == null || OFi7().XngK())
		{
			return;
		}
		foreach (Quaratia.DocumentModel.Interaction.IxAction action in FHt.jHD.D2EN<IxEvent, IxAction>(OFi7().sges(), (IxEvent e) => e.Actions, false))
		{
			action.UpdateDataSet(Data);
		}
	}

	public bool Bg7V()
	{
		if (vg7p())
		{
			// True only when the tree check passes and at least one event is not a default event.
			return !ig7D();
		}
		return false;
	}

	public bool ig7D()
	{
		if (null != OFi7())
		{
			return FHt.jHD.All(OFi7().sges(), (IxEvent e) => e.IsDefaultEvent);
		}
		return false;
	}

	public bool vg7p()
	{
		// Returns false with no map or an empty tree. Otherwise the result is b2eI over the tree's
		// children with DgG7.
		if (!(OFi7() != null) || OFi7().Tree.tguf() <= 0)
		{
			return false;
		}
		return FHt.jHD.b2eI(OFi7().Tree.Children, DgG7);
	}
}
