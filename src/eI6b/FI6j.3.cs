/*
 * Supplies naming, selection, locking, tree-path, text and style behaviour for a diagram object
 * that can sit inside containers. Containment drives most of it: when IsContained is true, style
 * reads and writes are forwarded up through iLRZ, so contained objects share their container's
 * style state instead of keeping their own. Name changes are announced through a weak event holder
 * created on first subscription. The effective style tuple comes from iIpT when that holder
 * supplies one, otherwise from the object's own holder eIp1, and assigning MyStyle rebuilds that
 * tuple via pIJr and records a value from the current adaptive view.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;

namespace eI6b
{
    public abstract partial class FI6j : wORE.RORG, BIpd.yIpt, VIph.eIpm, YAA2.NAAJ
    {
        public FI6j GetOutermostObject()
        {
            // Recurses up through each iLRZ container until one has none, so the result is this
            // object itself when it is not nested.
            FI6j container = iLRZ();
            if (container != null)
                return container.GetOutermostObject();
            return this;
        }

        public void AddOnNameChanged(EventHandler updateProperties)
        {
            // The holder is only created on first subscription; Remove and OnOnNameChanged treat a
            // null holder as having no subscribers.
            if (this.xIpc == null)
                this.xIpc = new pIyO.SimpleWeakEvent();
            this.xIpc.Add(updateProperties, true);
        }

        public void RemoveOnNameChanged(EventHandler updateProperties)
        {
            if (this.xIpc == null)
                return;
            this.xIpc.Remove(updateProperties);
        }

        protected virtual void OnOnNameChanged(EventArgs e)
        {
            if (this.xIpc != null)
                this.xIpc.vIyi(this, e);
        }

        public string Name
        {
            // The getter maps a null field to "" but the setter compares against the raw field, so
            // assigning "" when the field is null still stores it and raises the event, even
            // though Name read "" both before and after.
            get => this.tIpV ?? "";
            set
            {
                if (this.tIpV == value)
                    return;
                this.tIpV = value;
                this.OnOnNameChanged(EventArgs.Empty);
            }
        }

        public string GetComponentRootName()
        {
            // Falls back to this object when no selectable widget is returned, so a name is always
            // produced, possibly "".
            FI6j root = qIpQ.WidgetTreeExtensions.GetSelectableWidget(this, false);
            if (root == null)
                root = this;
            return root.Name;
        }

        public virtual bool CanBeSelected => !this.IsContained;

        public bool IsSelectable()
        {
            // Checks IsContained directly rather than the virtual CanBeSelected, so overriding
            // CanBeSelected does not change this result.
            if (!this.iI8B())
                return false;
            return !this.IsContained;
        }

        public bool IsLocked
        {
            // The getter applies the full Locked rules, while the setter only writes the object's
            // own flag, so a background object still reads as locked after being set to false.
            get => this.Locked();
            set => this.oIpI = value;
        }

        /// <summary>Returns true if this object is locked.</summary>
        /// <param name="backgroundOverridesLayer">If true, the value of IsBackground will override the lock status of the parent layer.</param>
        public bool Locked(bool backgroundOverridesLayer = true, bool isSelectedInEditor = false)
        {
            // Precedence is background, then editor selection, then a non-current layer, then the
            // own flag. Example: backgroundOverridesLayer false, not selected, layer not current
            // and unlocked, own flag true gives false because the layer's state wins.
            if (backgroundOverridesLayer && this.IsBackground)
                return true;
            if (isSelectedInEditor)
                return this.oIpI;
            if (this.yI8y() != null && !this.yI8y().IsCurrentLayer)
                return this.yI8y().IsLocked;
            return this.oIpI || this.IsBackground;
        }

        public virtual bool IsBackground
        {
            get => false;
            set => throw new NotImplementedException();
        }

        public virtual FI6j GetNextParentForSelection
        {
            get
            {
                // Non-selectable parents are skipped recursively; the result is null when the
                // parent is missing or is not an FI6j.
                FI6j parent = this.wI8j() as FI6j;
                if (parent == null || parent.CanBeSelected)
                    return parent;
                return parent.GetNextParentForSelection;
            }
        }

        public string ToElementTreePath()
        {
            string result;
            try
            {
                // The path grows from the leaf outward, each FI6j ancestor prepending its oI55
                // segment and a dot. Example: segment "b" inside an FI6j parent "a", whose own
                // parent is of none of the three handled kinds, yields "a.b".
                string path = this.oI55();
                try
                {
                    Quaratia.DocumentModel.Objects.IDiagramObjectContainer parent = this.wI8j();
                    while (parent != null)
                    {
                        FI6j parentObject = parent as FI6j;
                        HyA8.lyA4 diagramObject = parent as HyA8.lyA4;
                        SIDp.xID2 documentHolder = parent as SIDp.xID2;
                        if (parentObject != null)
                        {
                            path = parentObject.oI55() + "." + path;
                            parent = parentObject.wI8j();
                            continue;
                        }
                        if (diagramObject != null)
                        {
                            // Reaching a lyA4 ends the walk: its name and a suffix chosen by
                            // whether it is a ByMI are prepended, then the owner's complete path
                            // from its own recursive call.
                            FI6j owner = diagramObject.pL6W();
                            string name = diagramObject.Name;
                            string kind = diagramObject is SyMy.ByMI
                                ? lLQ0.ELQe.ULf1(301248)
                                : lLQ0.ELQe.ULf1(301206);
                            path = name + kind + "." + path;
                            path = owner.ToElementTreePath() + "." + path;
                            parent = null;
                        }
                        else if (documentHolder != null)
                        {
                            // A document holder ends the walk too, prepending the document's name,
                            // "(", its type name and a separator only when FORD returns a gyUo.
                            oyUQ.gyUo document = documentHolder.FORD() as oyUQ.gyUo;
                            if (document != null)
                            {
                                path = string.Concat(new string[]
                                {
                                    document.Name,
                                    "(",
                                    document.TypeName,
                                    lLQ0.ELQe.ULf1(301284),
                                    path
                                });
                            }
                            parent = null;
                        }
                        else
                        {
                            parent = null;
                        }
                    }
                }
                catch
                {
                    // A failure during the ancestor walk returns the part of the path built so
                    // far, wrapped in the same string on both sides.
                    return lLQ0.ELQe.ULf1(21990) + path + lLQ0.ELQe.ULf1(21990);
                }
                result = path;
            }
            catch (Exception ex)
            {
                // Reached when oI55 on this object throws; the method reports the type and
                // exception as text instead of propagating.
                result = string.Format("ToElementTreePath threw on {0}: {1}", this.GetType().FullName, ex);
            }
            return result;
        }

        /// <summary>
        /// The default implementation returns null if no text is present.
        /// </summary>
        public virtual c17M.P17A AttributedString
        {
            get => null;
            set => throw new NotImplementedException("Set AttributedString for " + this.FriendlyTypeName + " is not yet supported");
        }

        /// <summary>The default implementation returns null if no text is present.</summary>
        public virtual string Text
        {
            get => null;
            set => throw new NotImplementedException("Set Text for " + this.FriendlyTypeName + " is not yet supported");
        }

        public void ApplyAttributedTextChanges(int position, int deleteLength, string insertText)
        {
            // Edits a t170 copy with M17l and assigns it back, so the setter receives the result;
            // a subclass must override both the getter and the setter, since the base versions
            // return null and throw.
            c17M.P17A attributedString = this.AttributedString.t170();
            attributedString.M17l(position, deleteLength, insertText);
            this.AttributedString = attributedString;
        }

        /// <summary>
        /// Example: Text "Note" gives "Note\n"; null or empty Text gives "".
        /// </summary>
        public virtual string GetCommentIdentifier() => !EVXj.StringExtensions.IsNotNullOrEmpty(this.Text) ? "" : string.Format("{0}{1}", (object)this.Text, (object)'\n');

        public bool IsContained
        {
            get => this.EIpy;
            set
            {
                if (this.EIpy == value)
                    return;
                this.EIpy = value;
            }
        }

        public IEnumerable<UO8i.zO8b> GetStyles()
        {
            // Starts from the tuple's styles plus MyStyle, each mapped through eOz1; then for
            // every region style in xIpA adds its non-null eOz1 result and, when eA1T accepts its
            // OO2A value, its gOpR styles mapped the same way.
            IEnumerable<UO8i.zO8b> ownStyles = eVaz.mVap.gV7p<UO8i.zO8b>(this.BIJV(), new UO8i.zO8b[] { this.MyStyle });
            var result = new zVPW.PVPe<UO8i.zO8b>(eVaz.mVap.DVkI<UO8i.zO8b>(eVaz.mVap.Select<UO8i.zO8b, UO8i.zO8b>(ownStyles, new LVaf.gVah<UO8i.zO8b, UO8i.zO8b>(hxz))));
            foreach (UO8i.zO8b regionStyle in this.xIpA.Values)
            {
                UO8i.zO8b relatedStyle = regionStyle.eOz1();
                if (relatedStyle != null)
                    result.Add(relatedStyle);
                if (XA19.eA1s.eA1T(regionStyle.OO2A()))
                {
                    IEnumerable<UO8i.zO8b> stateStyles = regionStyle.gOpR();
                    result.Add(eVaz.mVap.DVkI<UO8i.zO8b>(eVaz.mVap.Select<UO8i.zO8b, UO8i.zO8b>(stateStyles, new LVaf.gVah<UO8i.zO8b, UO8i.zO8b>(hya))));
                }
            }
            return result;
        }

        /// <summary>
        /// Submits all style objects to the style refactorer
        /// </summary>
        /// <param name="refactorer">The refactoring session</param>
        /// <returns>True when the guid of the object's style tuple has been changed</returns>
        public bool SubmitStyles(dArd.nArt refactorer)
        {
            // The guid is captured before any submission so the final comparison detects whether
            // submitting MyStyle, the tuple styles or any region style changed the tuple's
            // identity.
            Guid beforeGuid = GetStyleTuple().aAgl().Value;

            MyStyle.KFgr(refactorer);
            this.BIJV().yOZL(refactorer);

            foreach (UO8i.zO8b zO8b in this.xIpA.Values)
            {
                zO8b.KFgr(refactorer);
                fAUl.tAUK tAuk = zO8b.OO2A();
                // Region styles without an OO2A value are still submitted themselves; only the
                // nested submission is skipped.
                if (tAuk == null)
                    continue;

                tAuk.Value.yOZL(refactorer);
            }

            return this.GetStyleTuple().aAgl().Value != beforeGuid;
        }

        public void RefreshStyles()
        {
            // Refreshes MyStyle and the region styles in xIpA; the tuple's other styles from BIJV
            // are not refreshed here.
            MyStyle.lFr2();
            foreach (UO8i.zO8b zO8b in this.xIpA.Values)
                zO8b.lFr2();
        }

        /// <summary>
        /// Takes the first tuple style whose cO8X value counts as overridden and returns its
        /// BaseStyle.
        /// </summary>
        public UO8i.zO8b GetFirstBaseStyle() => (UO8i.zO8b)eVaz.mVap.First<UO8i.zO8b>((IEnumerable<UO8i.zO8b>)this.GetStyleTuple(), new LVaf.gVah<UO8i.zO8b, bool>(hyb)).BaseStyle;

        public bool ContainsAll(IEnumerable<UO8i.zO8b> styles) => eVaz.mVap.AV7e<UO8i.zO8b>(styles, new LVaf.gVah<UO8i.zO8b, bool>(this.GetStyleTuple().ContainsStyle));

        protected vAUD.LAU7 StyleSheet => this.rFrX().StyleSheet;

        public UO8i.zO8b DefaultStyle => this.StyleSheet.DefaultStyle;

        /// <summary>
        /// Returns the default tuple with respect to any parents.
        /// </summary>
        protected gAg0.QAge GetDefaultStyleTuple()
        {
            // Contained objects defer to the container recursively; otherwise a new QAge wrapping
            // RLR7 is built on each call, so writes go through it to what RLR7 returns.
            return this.IsContained ? this.iLRZ().GetDefaultStyleTuple() : new gAg0.QAge(this.RLR7());
        }

        /// <summary>
        /// Order matters: the optional changing notice goes out before the write, and the effective
        /// tuple is invalidated for that name after it, before the optional changed notice.
        /// </summary>
        public void SetStyleProperty(PName name, object value, bool raiseChanging = false, bool raiseChanged = true)
        {
            if (raiseChanging)
                this.EIP7(new PName[1] { name });
            this.GetDefaultStyleTuple().SetValue(name, value);
            this.GetStyleTuple().Invalidate(name);
            if (raiseChanged)
                this.GI6Y(new QuaratiaRP.Shapes.TooltipEventArgs<PName>(name), true);
        }

        public void SetAdaptiveStyleProperty(PName name, object value, COnD.eOn7 view)
        {
            // Writes into the tuple aIPK returns for that view, then calls rIPI(true, true).
            this.aIPK(view).SetValue(name, value);
            this.rIPI(true, true);
        }

        public void CopyStyleToAdaptiveView(UO8i.zO8b style, COnD.eOn7 view)
        {
            gAg0.QAge qage = this.aIPK(view);
            foreach (tA1v.lA1f fA1v in style.Props)
            {
                // Properties whose QFgN value is null are skipped, so they leave whatever the
                // view's tuple already holds.
                if (fA1v.QFgN() != null)
                    qage.SetValue(fA1v.Name, fA1v.QFgN());
            }
            this.rIPI(true, true);
        }

        protected SVST.kVS9<gAg0.QAge> GetStyleTupleHolder()
        {
            // iIpT takes priority only when ryra is true and Uyr0 is non-null; otherwise the own
            // holder eIp1 is used.
            return this.iIpT.ryra() && this.iIpT.Uyr0() != null ? this.iIpT.Uyr0() : this.eIp1;
        }

        protected SVST.kVS9<gAg0.QAge> GetEffectiveStyleTupleHolder() => !this.IsContained ? this.GetStyleTupleHolder() : this.iLRZ().GetEffectiveStyleTupleHolder();

        public gAg0.QAge GetStyleTuple() => !this.IsContained ? this.GetStyleTupleHolder().Value : this.iLRZ().GetStyleTuple();

        protected void SetStyleTuple(gAg0.QAge tuple)
        {
            if (this.IsContained)
            {
                this.iLRZ().SetStyleTuple(tuple);
                return;
            }

            // Contained objects forward to the outermost container, so only non-contained objects
            // reach this point and write their own holder.
            this.iIpT.nyrQ(false);
            // With an overridden holder the given tuple is not stored as is: a single "undo" style
            // made from it is wrapped in a new tuple with inheritance resolution turned off.
            if (this.eIp1.Overridden)
            {
                var overriddenTuple = new gAg0.QAge(new UO8i.zO8b[] { tuple.CreateStyle("undo") });
                overriddenTuple.ResolveInheritance = false;
                this.eIp1.Value = overriddenTuple;
            }
            else
            {
                this.eIp1.Value = tuple;
                if (this.eIp1.Value != null && !this.eIp1.Overridden)
                    this.eIp1.Value.PropertiesChanged += new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<PName>>(this.DIPR);
            }
        }

        public UO8i.zO8b MyStyle
        {
            get => !this.IsContained ? this.AIpU : this.iLRZ().MyStyle;
            set
            {
                // The own field is written even when contained, but reads and SetStyleTuple both
                // go to the container in that case.
                this.AIpU = value;
                this.SetStyleTuple(this.pIJr());
                // QIpM is recomputed from CurrentAdaptiveView after the tuple has been replaced.
                this.QIpM = cOvH.nOv9.jOvj(this.CurrentAdaptiveView);
            }
        }

        public virtual string StyleTypeName => this.TypeName;

        protected void SetNewStyle(string typeName = null)
        {
            // Contained objects get no style of their own because their styles come from the
            // container.
            if (this.IsContained)
                return;

            var value = new UO8i.zO8b(this.FORD(), "MyStyle", false)
            {
                Capabilities = this.Capabilities
            };

            if (EVXj.StringExtensions.IsNotNullOrEmpty(typeName))
            {
                // The base style is looked up on the style sheet by typeName; "ScenarioGroup"
                // styles are also passed to the sheet's KAUP.
                value.BaseStyle = this.StyleSheet.mAO1(typeName, true);

                if (typeName == "ScenarioGroup")
                    this.StyleSheet.KAUP(value);
            }

            this.MyStyle = value;
        }

        private bool EditAllAdaptive => this.rFrX().EditAllAdaptive;

        protected COnD.eOn7 GetAdaptiveViewOverride() => this.fIpO;

        protected void SetAdaptiveViewOverride(COnD.eOn7 view)
        {
            this.fIpO = view;
        }

        public COnD.eOn7 CurrentAdaptiveView
        {
            get
            {
                // A non-default override wins, a default override forces null, and without an
                // override the view comes from OI4z's page fragment or, when OI4z is null, from
                // rFrX.
                if (this.GetAdaptiveViewOverride() != null && !this.GetAdaptiveViewOverride().Default)
                    return this.GetAdaptiveViewOverride();
                if (this.GetAdaptiveViewOverride() != null && this.GetAdaptiveViewOverride().Default)
                    return null;
                return this.OI4z() == null ? this.rFrX().CurrentAdaptiveView : this.OI4z().PageFragment.CurrentAdaptiveView;
            }
        }

        public IEnumerable<KeyValuePair<Guid, UO8i.zO8b>> GetAdaptiveStyles() => eVaz.mVap.Select<COnD.eOn7, KeyValuePair<Guid, UO8i.zO8b>>(lyUF.QyUL.AdaptiveViews(this), new LVaf.gVah<COnD.eOn7, KeyValuePair<Guid, UO8i.zO8b>>(this.WI5h));

        /// <summary>
        /// Pairs each adaptive view's Id with the AdaptiveStyle stored under that Id.
        /// </summary>
        private KeyValuePair<Guid, UO8i.zO8b> WI5h(COnD.eOn7 view) => new KeyValuePair<Guid, UO8i.zO8b>(view.Id, this.AdaptiveStyle(view.Id));

        private UO8i.zO8b hxz(UO8i.zO8b style) => style.eOz1();

        private UO8i.zO8b hya(UO8i.zO8b style) => style.eOz1();

        /// <summary>
        /// Predicate for GetFirstBaseStyle: selects styles whose cO8X value counts as overridden.
        /// </summary>
        private bool hyb(UO8i.zO8b style) => XA19.eA1s.Overridden(style.cO8X());
    }
}
