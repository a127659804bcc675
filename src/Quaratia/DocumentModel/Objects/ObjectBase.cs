/*
 * Derives display and tooltip names, forwards capability values, and holds the disabled, selected,
 * error and visible state flags with the placement and visibility checks built on them. Each state
 * setter does nothing when the value is unchanged; otherwise it stores the value and then asks
 * MakeKeyFrame whether to skip the change hook. Contained objects take Disabled and ForceVisible
 * from GetAxContainer, and Visible also defers to any container. Visibility queries walk up
 * through the container and the parent layer, and placement and settings visibility are read from
 * the object returned by GetMaster.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Controls;
using Quaratia.DocumentModel.Objects.Capabilities;
using Quaratia.DocumentModel.Objects.ActionModel;
using Quaratia.IO.Repository;
using Quaratia.IO.Repository.JsonB;
using Quaratia.IO.Repository.BIN;
using Quaratia.DocumentModel.Objects.ActionModel.ParameterModel;
using Quaratia.DocumentModel.Behaviors.Events;
using Quaratia.DocumentModel.Behaviors.Events.Filters;
using Quaratia.DocumentModel.Base;
using StringUtil = global::MelsaVan.StringExtensions;

namespace Quaratia.DocumentModel.Objects
{
    public abstract partial class ObjectBase : XlatXliff, ITypeTranslator, ITypeInfoTranslator, INodeTranslator
    {
        /// <summary>
        /// Contained objects keep their capabilities unchanged; otherwise the value goes to every
        /// entry in G0sF and to MyStyle when one exists.
        /// </summary>
        protected void SetCapabilities(Quaratia.Platform.Controls.Capabilities value)
        {
            if (IsContained)
            {
                return;
            }
            foreach (var item in G0sF)
            {
                item.Value.Capabilities = value;
            }
            if (MyStyle != null)
            {
                MyStyle.Capabilities = value;
            }
        }

        public string DisplayName
        {
            get
            {
                // Falls back when NameOrText is null; for example, with no name and
                // FriendlyTypeName "Button" this yields "(unnamed Button)".
                return NameOrText ?? "(unnamed " + FriendlyTypeName + ")";
            }
        }

        public string GetDisplayName()
        {
            // Has no fallback: a null NameOrText concatenates as empty, giving " (Button)" for the
            // same unnamed button.
            return NameOrText + " (" + FriendlyTypeName + ")";
        }

        /// <summary>
        /// Prefers a non-empty Name, then for a TextRectObject with non-blank OriginalText takes
        /// its first 20 characters and replaces matches of Constants.TextRegexSingleLineUnicode
        /// with a space; otherwise null.
        /// </summary>
        private string NameOrText
        {
            get
            {
                if (!string.IsNullOrEmpty(Name))
                {
                    return Name;
                }
                if (this is TextRectObject trobj && StringUtil.IsNotBlank(trobj.OriginalText))
                {
                    return Constants.TextRegexSingleLineUnicode.Replace(StringUtil.First(trobj.OriginalText, 20), " ");
                }
                return null;
            }
        }

        VersionMapper INodeTranslator.VersionMapper()
        {
            // The as cast gives null when the type info is not a VersionMapper.
            return GetTypeInfo() as VersionMapper;
        }

        public virtual string FriendlyTypeName
        {
            get { return TypeAndDefaults.GetFriendlyName(ActualTypeName); }
        }

        public string GetTooltipInfoLine()
        {
            // Uses IsWhiteSpace rather than the IsNullOrEmpty check in NameOrText, so a name of
            // only spaces is left out of the tooltip.
            if (!StringUtil.IsWhiteSpace(Name))
            {
                return FriendlyTypeName + " (" + Name + ")";
            }
            return FriendlyTypeName;
        }

        public virtual IEnumerable<INodeTranslator> SubObjects
        {
            get
            {
                // No sub-objects by default; subclasses override to expose children.
                return Enumerable.Empty<INodeTranslator>();
            }
        }

        public virtual string ActualTypeName
        {
            // Defaults to TypeName, and FriendlyTypeName looks up its name from this value.
            get { return TypeName; }
        }

        public virtual void Translate()
        {
        }

        public virtual IEnumerable<string> GetTranslationStrings()
        {
            yield break;
        }

        public bool IsVisibile()
        {
            // True when any layer from this object upward passes CheckLayerVisible, or any dynamic
            // panel along the same path passes CheckPanelVisible.
            return CollectionUtil.Any(GetLayersBottomUpIncludingThis(), CheckLayerVisible) ||
                CollectionUtil.Any(GetDynamicPanelsBottomUpIncludingThis(), CheckPanelVisible);
        }

        #region Disabled

        /// <summary>
        /// The control is disabled.
        /// </summary>		
        public bool Disabled
        {
            get
            {
                if (IsContained)
                {
                    // A contained object reports its container's state and ignores its own S0sy
                    // flag.
                    return GetAxContainer().Disabled;
                }
                return S0sy.Value;
            }
            set
            {
                if (S0sy.Value != value)
                {
                    // The value is stored before MakeKeyFrame runs; when it returns true,
                    // OnDisabledPropChanged is skipped.
                    S0sy.Value = value;
                    if (MakeKeyFrame())
                    {
                        return;
                    }
                    OnDisabledPropChanged();
                }
            }
        }

        protected internal virtual void OnDisabledPropChanged()
        {
            // Clears status with true, as the selected and error hooks also do.
            q0sS.ClearStatus(true);
        }

        #endregion

        #region Selected
        public bool ShouldShowSelectedPermission()
        {
            // Same layer-then-panel search as IsVisibile, using the selected checks.
            return CollectionUtil.Any(GetLayersBottomUpIncludingThis(), CheckLayerSelected) ||
                CollectionUtil.Any(GetDynamicPanelsBottomUpIncludingThis(), CheckPanelSelected);
        }

        /// <summary>
        /// The control is in the selected state.
        /// </summary>
        public bool Selected
        {
            get { return e0sT.Value; }
            set
            {
                if (e0sT.Value != value)
                {
                    // Stored first; OnSelectedPropChanged only runs when MakeKeyFrame returns
                    // false.
                    e0sT.Value = value;
                    if (!MakeKeyFrame())
                    {
                        OnSelectedPropChanged();
                    }
                }
            }
        }

        protected internal virtual void OnSelectedPropChanged()
        {
            q0sS.ClearStatus(true);
        }
        #endregion

        #region Error

        public bool ShouldShowErrorPermission()
        {
            // Same layer-then-panel search as IsVisibile, using the error checks.
            return CollectionUtil.Any(GetLayersBottomUpIncludingThis(), CheckLayerError) ||
                CollectionUtil.Any(GetDynamicPanelsBottomUpIncludingThis(), CheckPanelError);
        }

        /// <summary>
        /// The control is in the error state.
        /// </summary>
        public bool Error
        {
            get { return d0s0.Value; }
            set
            {
                if (d0s0.Value == value)
                {
                    return;
                }
                // Stored first; OnErrorPropChanged only runs when MakeKeyFrame returns false.
                d0s0.Value = value;
                if (MakeKeyFrame())
                {
                    return;
                }
                OnErrorPropChanged();
            }
        }

        protected internal virtual void OnErrorPropChanged()
        {
            q0sS.ClearStatus(true);
        }
        #endregion

        #region Visible

        /// <summary>
        /// Fires when the visible property changes.
        /// </summary>
        public event EventHandler VisibleChanged
        {
            add
            {
                // The handler set is created on the first subscription; removing before any add
                // does nothing.
                if (b0sv == null)
                {
                    b0sv = new EventHandlerSet();
                }
                b0sv.Add(value, true);
            }
            remove => b0sv?.Remove(value);
        }

        public virtual void OnVisibleChanged()
        {
            // Reads the field once so the null check and Raise use the same set.
            var handlers = b0sv;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Determines whether to display this design object.
        /// </summary>				
        public bool Visible
        {
            get
            {
                // Own flag false hides the object; when true, a container's Visible decides, so
                // hiding a container hides everything inside it.
                if (u0ss.Value)
                {
                    var objectBase = GetAxContainer();
                    if (objectBase != null)
                    {
                        return objectBase.Visible;
                    }
                    return true;
                }
                return false;
            }
            set
            {
                if (u0ss.Value == value)
                {
                    return;
                }
                // ChangePlaced runs before the new value is stored.
                ChangePlaced(false, true);
                u0ss.Value = value;
                // VisibleChanged is raised only when u0ss is not Overridden.
                if (!u0ss.Overridden)
                {
                    OnVisibleChanged();
                }
            }
        }

        /// <summary>
        /// The result is cached in K0sm after the first call; it is true only when this object is
        /// visible, placed and visible from settings, and any container and parent layer are also
        /// aggregate.
        /// </summary>
        public bool IsAggregate()
        {
            if (K0sm.HasValue)
            {
                return K0sm.Value;
            }
            // Set to true before the checks, so every failing check below turns it to false.
            K0sm = true;
            if (!Visible || !Placed || !VisibleFromSettings)
            {
                K0sm = false;
                return K0sm.Value;
            }
            var objectBase = GetAxContainer();
            if (objectBase != null && !objectBase.IsAggregate())
            {
                K0sm = false;
                return K0sm.Value;
            }
            var layer = GetParentLayer();
            if (layer != null && !layer.IsAggregate())
            {
                K0sm = false;
            }
            return K0sm.Value;
        }

        /// <summary>
        /// Needs the object to be placed (or UnplacedOverride set) and visible from settings, then
        /// defers to the container, else to the parent layer's IsAggregate, else true.
        /// </summary>
        public bool UsesForceVisible()
        {
            if (!Placed && !UnplacedOverride)
            {
                return false;
            }
            if (!VisibleFromSettings)
            {
                return false;
            }
            var objectBase = GetAxContainer();
            if (objectBase != null)
            {
                return objectBase.UsesForceVisible();
            }
            var layer = GetParentLayer();
            if (layer != null)
            {
                return layer.IsAggregate();
            }
            return true;
        }

        /// <summary>
        /// Reads and writes Visible on the object from GetMaster, not on this object.
        /// </summary>
        private bool ForceVisibleOrVisibleInSettings
        {
            get
            {
                return GetMaster().Visible;
            }
            set
            {
                GetMaster().Visible = value;
            }
        }

        /// <summary>
        /// False when the master is hidden; when contents are displayed the parent layer chain
        /// decides through VisibleAndChildren, otherwise true.
        /// </summary>
        public bool GetForceVisibleMaybeInChildren()
        {
            if (!ForceVisibleOrVisibleInSettings)
            {
                return false;
            }
            if (GetShouldDisplayContents())
            {
                return VisibleAndChildren();
            }
            return true;
        }

        public void SetForceVisibleMaybeInChildren(bool value)
        {
            ForceVisibleOrVisibleInSettings = value;
        }

        /// <summary>
        /// With contents displayed the flag lives in z0sW; otherwise GetVisibilityOwner answers on
        /// read, and writes go to the container or are dropped when there is none.
        /// </summary>
        public virtual bool ForceVisible
        {
            get
            {
                if (GetShouldDisplayContents())
                {
                    return z0sW;
                }
                return GetVisibilityOwner().ForceVisible;
            }
            set
            {
                if (!GetShouldDisplayContents())
                {
                    if (GetAxContainer() != null)
                    {
                        GetAxContainer().ForceVisible = value;
                        return;
                    }
                    return;
                }
                if (z0sW == value)
                {
                    return;
                }
                z0sW = value;
                // No property update is raised while the master is visible in settings.
                if (VisibleInSettings)
                {
                    return;
                }
                PropUpdatedLocal(new PropItem[] { AsPropItem() });
            }
        }

        public bool VisibleInSettings
        {
            get { return ForceVisibleOrVisibleInSettings; }
        }

        /// <summary>
        /// True with no parent layer, no diagram, or when the parent is the diagram's root layer;
        /// otherwise the parent layer's force-visible state or IsTerminalParent decides.
        /// </summary>
        public bool VisibleAndChildren()
        {
            var layer = GetParentLayer();
            if (layer == null || GetDiagram() == null || layer == GetDiagram().GetRootLayer())
            {
                return true;
            }
            if (layer.GetForceVisibleMaybeInChildren())
            {
                return true;
            }
            return layer.IsTerminalParent;
        }

        /// <summary>
        /// Unplaced gives false and placed with no layer gives true; otherwise the answer comes
        /// from the parent layer, which repeats the same check up the chain.
        /// </summary>
        public bool HasVisibleChildren()
        {
            var layer = GetParentLayer();
            if (!Placed)
            {
                return false;
            }
            if (layer == null)
            {
                return true;
            }
            return layer.HasVisibleChildren();
        }

        public virtual bool UnplacedOverride
        {
            get
            {
                return A0sB;
            }
            set
            {
                if (A0sB == value)
                {
                    return;
                }
                A0sB = value;
                // A changed override triggers ChangePlaced(false, false) so placement-dependent
                // state follows.
                ChangePlaced(false, false);
            }
        }

        /// <summary>
        /// Requires the master to be placed and no override; for example, master placed with
        /// UnplacedOverride true gives false.
        /// </summary>
        public bool Placed
        {
            get
            {
                if (BoolUtil.IsTrue(GetMaster().Placed))
                {
                    return !UnplacedOverride;
                }
                return false;
            }
        }

        #endregion
    }
}
