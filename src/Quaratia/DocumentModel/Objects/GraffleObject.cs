/*
 * Implements the display, visibility, placement and state flags shared by every graffle object.
 * Visible, Disabled, ForceVisible, Dynamic and IsShownInOutput each combine the object's own
 * stored flag or the per-view settings from GetViewProps with the answers of its parent object,
 * root object or parent layer, so one object's result can depend on its whole ancestor chain. The
 * Disabled, Selected and Error setters only mark ggqo for a state refresh, and only when property
 * change is not suspended. Visible changes are announced through a lazily created weak event.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Properties;
using Quaratia.Util;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ModelObject = global::eI6b.FI6j;

namespace Quaratia.DocumentModel.Objects
{
    public abstract partial class GraffleObject : ModelObject, IGraffle, IPropEventFirer, IGraffleNode
    {
        public string DisplayName
        {
            get
            {
                var text = NameOrText;
                if (text != null)
                    return text;

                return Strings.GraffleObject_DisplayName_Prefix + FriendlyTypeName + ")";
            }
        }

        public string NameOrTextWithType()
        {
            return String.Format("{0} ({1})", NameOrText, FriendlyTypeName);
        }

        private string NameOrText
        {
            get
            {
                if (!String.IsNullOrEmpty(Name))
                    return Name;
                var label = this as TextRectObject;
                if (label != null)
                {
                    if (String.IsNullOrEmpty(label.OriginalText))
                        return null;
                    return label.OriginalText.First(20) + Strings.GraffleObject_DisplayName_Ellipsis;
                }

                return null;
            }
        }

        IGraffleContainer IGraffleNode.Container
        {
            // The as-cast yields null when the owner is not an IGraffleContainer.
            get { return GetOwner() as IGraffleContainer; }
        }

        public virtual string FriendlyTypeName { get { return GraffleConstants.GetFriendlyObjectTypeName(ActualTypeName); } }

        public string TypeAndName()
        {
            if (String.IsNullOrEmpty(Name))
                return FriendlyTypeName;
            else
                return String.Format("{0} ({1})", FriendlyTypeName, Name);
        }

        /// <summary>
        /// Leaf objects report no children unless a subclass overrides this.
        /// </summary>
        public virtual IEnumerable<IGraffleNode> SubObjects { get { return new IGraffleChild[0]; } }

        public virtual string ActualTypeName { get { return TypeName; } }

        public virtual void Translate() { }

        public virtual IEnumerable<string> GetTranslationStrings() { yield break; }

        public bool HasParentOverride()
        {
            if (GetParentLayers().Any(p => p.StyleOverride != null))
                return true;
            return GetParentPanels().Any(p => p.StyleOverride != null);
        }

        public bool Disabled
        {
            get
            {
                if (!IsContained)
                    return RggB.Value;
                return GetParentObject().Disabled;
            }
            set
            {
                if (RggB.Value == value)
                    return;
                RggB.Value = value;
                if (!IsPropertyChangeSuspended())
                    OnDisabledPropChanged();
            }
        }

        protected internal virtual void OnDisabledPropChanged()
        {
            ggqo.RefreshStateOnNextPushModel = true;
        }

        public bool IsInteractive()
        {
            if (GetParentLayers().Any(p => p.Type == LayerType.Interactive))
                return true;
            return GetParentPanels().Any(p => p.Type == LayerType.Interactive);
        }

        public bool Selected
        {
            get
            {
                return aggb.Value;
            }
            set
            {
                if (aggb.Value == value)
                    return;

                aggb.Value = value;
                if (!IsPropertyChangeSuspended())
                    OnSelectedPropChanged();
            }
        }

        protected internal virtual void OnSelectedPropChanged()
        {
            ggqo.RefreshStateOnNextPushModel = true;
        }

        public bool IsInImageMapContainer()
        {
            if (GetParentLayers().Any(i => i.Type == LayerType.ImageMap))
                return true;
            return GetParentPanels().Any(i => i.Type == LayerType.ImageMap);
        }

        public bool Error
        {
            get { return pggN.Value; }
            set
            {
                if (pggN.Value == value)
                    return;

                pggN.Value = value;
                if (!IsPropertyChangeSuspended())
                    OnErrorPropChanged();
            }
        }

        protected internal virtual void OnErrorPropChanged()
        {
            ggqo.RefreshStateOnNextPushModel = true;
        }

        public event EventHandler VisibleChanged
        {
            add
            {
                if (Igg0 == null)
                    Igg0 = new global::pIyO.SimpleWeakEvent();
                Igg0.Add(value, true);
            }
            remove
            {
                if (Igg0 != null)
                    Igg0.Remove(value);
            }
        }

        public virtual void OnVisibleChanged()
        {
            // Copying to a local keeps the null check and the Raise call on the same instance.
            var handlers = Igg0;
            if (handlers != null)
                handlers.Raise(this, EventArgs.Empty);
        }


        public bool Visible
        {
            get
            {
                if (pggC.Value)
                {
                    var parent = GetParentObject();
                    if (parent == null)
                        return true;
                    else
                        return parent.Visible;
                }
                return false;
            }
            set
            {
                if (pggC.Value == value)
                    return;
                // RefreshPlacement runs before the new value is stored.
                RefreshPlacement(false, true);
                pggC.Value = value;
                // When pggC reports Overridden after the assignment, VisibleChanged is not raised.
                if (pggC.Overridden)
                    return;
                OnVisibleChanged();
            }
        }

        public bool Dynamic
        {
            get
            {
                if (Dgg8.HasValue)
                    return Dgg8.Value;

                Dgg8 = true;
                // Hidden, unplaced or settings-hidden objects are never dynamic, whatever their
                // ancestors say.
                if (!Visible || !Placed || !VisibleFromSettings)
                {
                    Dgg8 = false;
                    return Dgg8.Value;
                }

                var parent = GetParentObject();
                if (parent != null && !parent.Dynamic)
                {
                    Dgg8 = false;
                    return Dgg8.Value;
                }

                var layer = GetParentLayer();
                if (layer != null && !layer.Dynamic)
                    Dgg8 = false;

                return Dgg8.Value;
            }
        }

        public bool IsShownInOutput()
        {
            if (!Placed && !UnplacedOverride)
                return false;
            if (!VisibleFromSettings)
                return false;

            var parent = GetParentObject();
            // A contained object defers entirely to its parent object; only objects without one
            // consult their layer's Dynamic flag, and objects with neither are shown.
            if (parent != null)
                return parent.IsShownInOutput();

            var layer = GetParentLayer();
            if (layer != null)
                return layer.Dynamic;
            return true;
        }

        private bool VisibleFromSettings
        {
            get
            {
                return GetViewProps().Visible;
            }
            set
            {
                GetViewProps().Visible = value;
            }
        }

        public bool IsVisibleInView()
        {
            if (!VisibleFromSettings)
                return false;
            if (IsTopLevel())
                return TerminallyVisible();
            return true;
        }

        public void SetVisibleInView(bool value)
        {
            VisibleFromSettings = value;
        }

        public virtual bool ForceVisible
        {
            get
            {
                if (IsTopLevel())
                    return Pggt;
                return GetRootObject().ForceVisible;
            }
            set
            {
                if (IsTopLevel())
                {
                    if (Pggt != value)
                    {
                        Pggt = value;
                        // A redraw is needed only when the settings hide the object, since
                        // otherwise forcing visibility changes nothing on screen.
                        if (!IsVisibleFromSettings())
                            RefreshViews(new[] { GetCurrentView() });
                    }
                }
                else if (GetParentObject() != null)
                    GetParentObject().ForceVisible = value;
            }
        }

        public bool IsVisibleFromSettings()
        {
            return VisibleFromSettings;
        }

        public bool TerminallyVisible()
        {
            var layer = GetParentLayer();
            if (layer == null)
                return true;
            if (GetPage() == null)
                return true;
            if (layer == GetPage().GetRootLayer())
                return true;
            if (layer.IsVisibleInView())
                return true;
            return layer.IsTerminalParent;
        }

        public bool TerminallyPlaced()
        {
            var layer = GetParentLayer();
            if (!Placed)
                return false;
            if (layer == null)
                return true;
            return layer.TerminallyPlaced();
        }

        public virtual bool UnplacedOverride
        {
            get
            {
                return aggz;
            }
            set
            {
                if (aggz == value)
                    return;
                aggz = value;
                RefreshPlacement(false, false);
            }
        }

        public bool Placed
        {
            get
            {
                if (UnplacedOverride)
                    return false;
                if(BoolOverrideHelper.True(GetViewProps().Placed))
                    return true;
                return false;
            }
        }

        public void SetPlacedFromErrors(IEnumerable<IGraffleError> ErrorList, AdaptiveViewKey viewKey)
        {
            // Without positive-severity errors placement is IGNORE, with positive but no
            // negative-severity errors it is FALSE, and with both kinds it stays TRUE.
            BoolOverride o = BoolOverride.TRUE;
            if (ErrorList.IsEmpty(ez=>ez.Severity>0))
                o = BoolOverride.IGNORE;
            else if (ErrorList.IsEmpty(ez2 => ez2.Severity < 0))
                o = BoolOverride.FALSE;
            SetPlaced(o, viewKey);
        }

        public void SetPlaced(BoolOverride value, AdaptiveViewKey viewKey)
        {
            SetVisibilityValue(PName.PLACED, value, viewKey);
        }

        public BoolOverride GetPlaced(AdaptiveViewKey viewKey)
        {
            // Reads the raw BoolOverride for the given view key, not the resolved Placed value.
            return PropForIgnoreID(viewKey).Placed;
        }

		public void SetIncludedViewsKeepPlaced(IEnumerable<Guid> viewIds)
		{
			// Does nothing in the base view; elsewhere the included views are set on the base view
			// and placement in the current view props is reset to TRUE afterwards if the object
			// was placed before the change.
			if (!CurrentAdaptiveView.IsBaseView())
            {
                bool b = Placed;
                SetIncludedViews(CurrentAdaptiveView.GetBaseView(), viewIds);
                if (b)
                {
                    GetViewProps().Placed = BoolOverride.TRUE;
                }
            }
		}
    }
}
