using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;



namespace YJv
{
	public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
	{
		public void Q0vU(EventHandler handler)
		{
			if (v0sD == null)
			{
				v0sD = new rVz.qVm();
			}
			v0sD.Add(handler, true);
		}

		public void y0vY(EventHandler handler)
		{
			rVz.qVm handlers = v0sD;
			if (handlers != null)
			{
				handlers.Remove(handler);
			}
		}

		protected virtual void OnNameChanged(EventArgs e)
		{
			rVz.qVm handlers = v0sD;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public string Name
		{
			get
			{
				return G0s7 ?? "";
			}
			set
			{
				// An unchanged name raises no event.
				if (G0s7 == value)
				{
					return;
				}
				G0s7 = value;
				OnNameChanged(EventArgs.Empty);
			}
		}

		public string b0Tp()
		{
			return (rJw.PJn.Q0sL(this, false) ?? this).Name;
		}

		public virtual bool CanBeSelected
		{
			get
			{
				return !IsContained;
			}
		}

		public bool K0TA()
		{
			return Q0Tn() && !IsContained;
		}

		public bool IsLocked
		{
			get
			{
				return Locked(true);
			}
			set
			{
				K0so = value;
			}
		}

		/// <summary>
		/// A background object is locked unless backgroundOverridesLayer is false. An object on a
		/// layer other than the current one takes that layer's lock state. Otherwise the object's
		/// own lock flag decides.
		/// </summary>
		public bool Locked(bool backgroundOverridesLayer = true)
		{
			if (backgroundOverridesLayer && IsBackground)
			{
				return true;
			}
			if (X0TH() != null && !X0TH().IsCurrentLayer)
			{
				return X0TH().IsLocked;
			}
			if (!K0so)
			{
				return IsBackground;
			}
			return true;
		}

		public virtual bool IsBackground
		{
			get
			{
				return false;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Walks up past parents that cannot be selected, such as contained ones. Returns null when
		/// no selectable parent exists.
		/// </summary>
		public virtual oJ2 GetNextParentForSelection
		{
			get
			{
				oJ2 parent = R0Tc() as oJ2;
				if (parent == null)
				{
					return parent;
				}
				if (!parent.CanBeSelected)
				{
					return parent.GetNextParentForSelection;
				}
				return parent;
			}
		}

		/// <summary>
		/// Builds a readable path such as "Page &gt; Group &gt; Box" by walking up through
		/// containers. A row or column ends the walk by taking its owner's full path. If the walk
		/// throws, the partial text is returned between
		/// "&gt;&gt;&gt;&gt;&gt;&gt;&gt;&gt;&gt;&gt;&gt;" markers. If the object's own name throws,
		/// the type name and exception are returned.
		/// </summary>
		public string K00w()
		{
			string result;
			try
			{
				string text = c0yE();
				try
				{
					Quaratia.DocumentModel.Objects.IDiagramObjectContainer diagramObjectContainer = R0Tc();
					while (diagramObjectContainer != null)
					{
						oJ2 parentObject = diagramObjectContainer as oJ2;
						OYs.oFz rowOrColumn = diagramObjectContainer as OYs.oFz;
						pJE.tJh fragment = diagramObjectContainer as pJE.tJh;
						if (parentObject != null)
						{
							text = parentObject.c0yE() + " > " + text;
							diagramObjectContainer = parentObject.R0Tc();
						}
						else if (rowOrColumn != null)
						{
							oJ2 owner = rowOrColumn.PCYZ();
							text = rowOrColumn.Name + ((rowOrColumn is yYd.cYx) ? " Column " : " Row ") + " > " + text;
							// Recursion on the owner gives its complete path, so the loop stops
							// here.
							text = owner.K00w() + " > " + text;
							diagramObjectContainer = null;
						}
						else if (fragment != null)
						{
							yFn.SFf fragmentOwner = fragment.Vmsi() as yFn.SFf;
							if (fragmentOwner != null)
							{
								text = fragmentOwner.Name + " (" + fragmentOwner.TypeName + ") > " + text;
							}
							diagramObjectContainer = null;
						}
						else
						{
							diagramObjectContainer = null;
						}
					}
				}
				catch
				{
					return " >>>>>>>>>>> " + text + " >>>>>>>>>>> ";
				}
				result = text;
			}
			catch (Exception ex)
			{
				result = string.Format("{0}: {1}", GetType().FullName, ex);
			}
			return result;
		}

		public virtual Y2a.I2u AttributedString
		{
			get
			{
				return null;
			}
			set
			{
				throw new NotImplementedException("Cannot set AttributedString on a " + FriendlyTypeName + ".");
			}
		}

		public virtual string Text
		{
			get
			{
				return null;
			}
			set
			{
				throw new NotImplementedException("Cannot set Text on a " + FriendlyTypeName + ".");
			}
		}

		public void C0Ms(int start, int length, string text)
		{
			Y2a.I2u i2u = AttributedString.Ov43();
			i2u.Iv4l(start, length, text);
			AttributedString = i2u;
		}

		/// <summary>
		/// Empty text gives an empty string. The text is wrapped in quotes without escaping inner
		/// quotes.
		/// </summary>
		public virtual string GetCsv()
		{
			string text = Text;
			if (global::MelsaVan.StringExtensions.IsNotEmpty(text))
			{
				return string.Format("\"{0}\"{1}", text, '\n');
			}
			return "";
		}

		public bool IsContained
		{
			get
			{
				return P0s8;
			}
			set
			{
				P0s8 = value;
			}
		}

		/// <summary>
		/// The interaction-state styles (IX_STYLES) of the resolved style chain.
		/// </summary>
		public wmY.fmF W00C()
		{
			return r00O().GetStyleData().Value;
		}

		/// <summary>
		/// Collects the resolved styles of the default chain plus this object's style, then those
		/// of every per-view style. Where a view style has overrides, the styles those override are
		/// added too.
		/// </summary>
		public IEnumerable<HxxX.lxxp> p00y()
		{
			IEnumerable<HxxX.lxxp> enumerable = Wgh.zgc.STqI<HxxX.lxxp>(W00C(), new HxxX.lxxp[]
			{
				MyStyle
			});
			Jr9.brh<HxxX.lxxp> styles = new Jr9.brh<HxxX.lxxp>(Wgh.zgc.ATuf<HxxX.lxxp>(Wgh.zgc.Select<HxxX.lxxp, HxxX.lxxp>(enumerable, new YgM.igb<HxxX.lxxp, HxxX.lxxp>(x => (HxxX.lxxp)x.BaseStyle))));
			foreach (HxxX.lxxp style in G0sF.Values)
			{
				HxxX.lxxp resolvedStyle = (HxxX.lxxp)style.BaseStyle;
				if (resolvedStyle != null)
				{
					styles.Add(resolvedStyle);
				}
				if (Jxxn.nxxf.Fm3h(style.FmuK()))
				{
					styles.UnionWith(Wgh.zgc.ATuf<HxxX.lxxp>(Wgh.zgc.Select<HxxX.lxxp, HxxX.lxxp>(style.nm4T(), new YgM.igb<HxxX.lxxp, HxxX.lxxp>(x => (HxxX.lxxp)x.BaseStyle))));
				}
			}
			return styles;
		}

		/// <summary>
		/// Returns true only if applying the context changed the chain's identifier, compared
		/// before and after (build A's TLRC; ReferenceDiagramObject and Screenshot extend it).
		/// </summary>
		public virtual bool I0Mm(Oxxk.dxxN context)
		{
			Guid value = r00O().tmx8().Value;
			MyStyle.mCyL(context);
			W00C().wszh(context);
			foreach (HxxX.lxxp style in G0sF.Values)
			{
				style.mCyL(context);
				QxdS.ExdM overrides = style.FmuK();
				if (overrides != null)
				{
					overrides.Value.wszh(context);
				}
			}
			return r00O().tmx8().Value != value;
		}

		/// <summary>
		/// Marks the area for repaint and reapplies the current view when the styles changed or the
		/// cache info takes the chain; the result tells whether that ran (twin: FRF.sR1.UpdateForCache).
		/// </summary>
		public virtual bool UpdateForCache(axxP.Gxxl cache)
		{
			if (I0Mm(null) || cache.BCyK(r00O()))
			{
				InvalidateArea();
				Update(Qwt.awv.Csrd(CurrentAdaptiveView));
				return true;
			}
			return false;
		}

		public void c0MW()
		{
			MyStyle.NCyu();
			foreach (HxxX.lxxp style in G0sF.Values)
			{
				style.NCyu();
			}
		}

		public HxxX.lxxp O000()
		{
			// Returns the base of the first style in the chain whose own base is null. That base
			// is always null, so this yields null or throws when no style matches.
			return (HxxX.lxxp)r00O().First((HxxX.lxxp x) => x.BaseStyle == null).BaseStyle;
		}

		public bool u0MB(IEnumerable<HxxX.lxxp> styles)
		{
			return Wgh.zgc.WTqi<HxxX.lxxp>(styles, new YgM.igb<HxxX.lxxp, bool>(r00O().ContainsStyle));
		}

		protected nxde.UxdK StyleSheet
		{
			get
			{
				return uCEn().StyleSheet;
			}
		}

		public HxxX.lxxp DefaultStyle
		{
			get
			{
				return StyleSheet.DefaultStyle;
			}
		}

		/// <summary>
		/// The style of a state: for a state other than normal the object's style of that state;
		/// for normal the object's own style when topLevel is set, else the style sheet's default
		/// style (as DiagramObject.GetStyleForState; twin: FRF.Element.GetStyleForState).
		/// </summary>
		public HxxX.lxxp GetStyleForState(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state, bool topLevel = false)
		{
			if (state != Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal)
				return W00C()[state];
			return topLevel ? MyStyle : DefaultStyle;
		}

		protected Sxxh.ixxc i00W()
		{
			if (!IsContained)
			{
				return new Sxxh.ixxc(InternalDefaultChain());
			}
			return JCa9().i00W();
		}

		internal virtual IEnumerable<HxxX.lxxp> InternalDefaultChain()
		{
			yield return this.DefaultStyle;
			yield break;
		}

		/// <summary>
		/// resetFirst clears the property before the new value is set. raiseChanged false
		/// suppresses the change notification, for example during batch updates.
		/// </summary>
		/// <summary>Clears the named properties from the chain that I0MJ sets them on.</summary>
		public void T0Mk(IEnumerable<Quaratia.Constants.PName> names)
		{
			i00W().ClearProps(names);
		}

		public void I0MJ(Quaratia.Constants.PName propertyName, object value, bool resetFirst = false, bool raiseChanged = true)
		{
			if (resetFirst)
			{
				T0Mk(new Quaratia.Constants.PName[]
				{
					propertyName
				});
			}
			i00W().SetProp(propertyName, value);
			r00O().RemoveResolved(propertyName);
			if (raiseChanged)
			{
				d0tL(new uv8.Tvu<Quaratia.Constants.PName>(propertyName), true);
			}
		}

		public void N0Mu(Quaratia.Constants.PName propertyName, object value, Jm8.Pma view)
		{
			q0Ma(view).SetProp(propertyName, value);
			u0hF(true, true);
		}

		/// <summary>
		/// Copies only the properties that have a value into the chain for the given view. Null
		/// values never clear existing ones.
		/// </summary>
		public void B0Mq(HxxX.lxxp style, Jm8.Pma view)
		{
			Sxxh.ixxc ixxc = q0Ma(view);
			using (IEnumerator<dxd7.PropertyValue> enumerator = style.Props.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					dxd7.PropertyValue p = enumerator.Current;
					if (p.xCyo() != null)
					{
						ixxc.SetProp(p.Name, p.xCyo());
					}
				}
			}
			u0hF(true, true);
		}

		protected global::Overrides.OverridableValue<Sxxh.ixxc> h00J()
		{
			if (q0sS.IsOverrideActive() && q0sS.GetOverrideStyle() != null)
			{
				return q0sS.GetOverrideStyle();
			}
			return this.e0sd;
		}

		protected global::Overrides.OverridableValue<Sxxh.ixxc> e00q()
		{
			if (!IsContained)
			{
				return h00J();
			}
			return JCa9().e00q();
		}

		public Sxxh.ixxc r00O()
		{
			if (!IsContained)
			{
				return h00J().Value;
			}
			return JCa9().r00O();
		}

		protected void W00R(Sxxh.ixxc chain)
		{
			if (IsContained)
			{
				JCa9().W00R(chain);
				return;
			}
			// An overridden chain is not replaced. It is rebuilt around a single style taken from
			// the new chain, and change notification is not attached.
			this.q0sS.ResetStyleCache(false);
			if (this.e0sd.Overridden)
			{
				global::Overrides.OverridableValue<Sxxh.ixxc> muu = this.e0sd;
				Sxxh.ixxc ixxc = new Sxxh.ixxc(new HxxX.lxxp[]
				{
					chain.CreateStyle("Layer Unassigned")
				});
				ixxc.SetInheritFromBase(false);
				muu.Value = ixxc;
				return;
			}
			this.e0sd.Value = chain;
			if (this.e0sd.Value == null)
			{
				return;
			}
			// Change handlers are attached only to a chain that is not overridden.
			if (this.e0sd.Overridden)
			{
				return;
			}
			this.e0sd.Value.AddPropsChangedHandler(new EventHandler<uv8.Tvu<Quaratia.Constants.PName>>(x0MK));
		}

		/// <summary>Passes a change of the chain's properties on as a change of this object.</summary>
		private void x0MK(object sender, uv8.Tvu<Quaratia.Constants.PName> changedProps)
		{
			d0tL(changedProps, true);
		}

		public HxxX.lxxp MyStyle
		{
			get
			{
				if (IsContained)
				{
					return JCa9().MyStyle;
				}
				return this.r0s9;
			}
			set
			{
				this.r0s9 = value;
				W00R(M00E());
				this.N0sV = WwO.Gw0.BinId(CurrentAdaptiveView);
			}
		}

		/// <summary>
		/// Gives the style and each per-view style the capabilities; a contained object sets none
		/// (twins: FRF.sR1.SetCapabilities, readable ObjectBase.SetCapabilities).
		/// </summary>
		protected void MI6Z(Quaratia.Platform.Controls.Capabilities capabilities)
		{
			if (IsContained)
			{
				return;
			}
			if (MyStyle != null)
			{
				MyStyle.Capabilities = capabilities;
			}
			foreach (KeyValuePair<Guid, HxxX.lxxp> item in G0sF)
			{
				item.Value.Capabilities = capabilities;
			}
		}

		/// <summary>
		/// Replaces this object's style with a copy of a's style but keeps this object's own
		/// location and size; with zipPageChanged the copy is also marked placed (twin: FRF.sR1.yg7x).
		/// </summary>
		public void k0MV(oJ2 a, bool zipPageChanged = false)
		{
			// Location and size are read before the style is swapped, because the copied style
			// would otherwise bring a's position and dimensions.
			global::Geometry.Vector2D location = Location;
			global::Quaratia.SizeD size = Size;
			MyStyle = (HxxX.lxxp)a.MyStyle.Copy(Vmsi());
			MyStyle.Location = location;
			MyStyle.Size = size;
			if (zipPageChanged)
			{
				MyStyle.Placed = Quaratia.Constants.BoolOverride.TRUE;
			}
			d0tL(new uv8.Tvu<Quaratia.Constants.PName>(), true);
		}

		public virtual string StyleTypeName
		{
			get
			{
				return TypeName;
			}
		}

		private bool EditAllAdaptive
		{
			get
			{
				return uCEn().EditAllAdaptive;
			}
		}

		protected Jm8.Pma C00P()
		{
			return this.W0sH;
		}

		protected void B00k(Jm8.Pma view)
		{
			this.W0sH = view;
		}

		/// <summary>
		/// An explicit default view maps to null. With no view set, the page fragment's view is
		/// used, then the owner's.
		/// </summary>
		public Jm8.Pma CurrentAdaptiveView
		{
			get
			{
				if (this.C00P() != null)
				{
					if (this.C00P().Default)
					{
						return null;
					}
					return this.C00P();
				}
				if (this.M0TD() != null)
				{
					return this.M0TD().PageFragment.CurrentAdaptiveView;
				}
				return this.uCEn().CurrentAdaptiveView;
			}
		}
	}
}
