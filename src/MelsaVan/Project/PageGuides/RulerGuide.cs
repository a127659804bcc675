using System;
using System.Diagnostics;
using Quaratia.DocumentModel;
using Quaratia.Platform;
using MelsaVan.Core.ADO.DocumentIO.Generator.Packets;
using cOam;
using COnD;
using cOvH;
using dLvA;
using eVaz;
using iOnT;
using IysG;
using lLQ0;
using lOnM;
using oyUQ;
using wORE;

namespace MelsaVan.Project.PageGuides
{
    [DebuggerDisplay("{Orientation} - {Value}")]
    public class RulerGuide : RORG
    {
        private pys3 viewConfiguration;

        private GuideType type;

        private Guid rulerGuideId;

        private readonly bool allowedOnHtmlPages;

        private Guid adaptiveViewSetId;

        private Guid viewId;

        private readonly bool includeInBaseScope;

        private Orientation orientation;

        private int guideValue;

        private bool locked;

        /// <summary>
        ///     Occurs when the guide's <see cref="P:Quaratia.DocumentModel.GuideModel.Locked" /> property has changed.
        /// </summary>
        public EventHandler LockedChanged;

        /// <summary>
        ///     Occurs when the guide's <see cref="P:Quaratia.DocumentModel.GuideModel.Value" /> property has changed.
        /// </summary>
        public EventHandler ValueChanged;

        private AOnA viewContext;

        private bool resetToDefaultViewSet;

        /// <summary>
        /// A guide built here is always locked, always counted in base scope and allowed on HTML
        /// pages; isAdaptive picks Adaptive over Print.
        /// </summary>
        public RulerGuide(GOad owner, Orientation guideOrientation, int position, bool isAdaptive)
            : base(owner)
        {
            // Every constructor resets the view set to empty and the view to eOn7.bOeu before
            // anything else, so a guide that is never given a view starts from that same default
            // scope.
            DLvO.MTTr();
            adaptiveViewSetId = Guid.Empty;
            viewId = eOn7.bOeu;
            RulerGuideId = Guid.NewGuid();
            Orientation = guideOrientation;
            Value = position;
            includeInBaseScope = true;
            allowedOnHtmlPages = true;
            Locked = true;
            Type = (isAdaptive ? GuideType.Adaptive : GuideType.Print);
        }

        /// <summary>
        /// Unlike the other constructor, this one leaves Locked at false, and the view set and view
        /// given here replace the defaults set just above.
        /// </summary>
        public RulerGuide(GOad owner, Orientation guideOrientation, int position, Guid viewSet, Guid view, bool isGlobal)
            : base(owner)
        {
            DLvO.MTTr();
            adaptiveViewSetId = Guid.Empty;
            viewId = eOn7.bOeu;
            RulerGuideId = Guid.NewGuid();
            Orientation = guideOrientation;
            Value = position;
            adaptiveViewSetId = viewSet;
            viewId = view;
            Type = (isGlobal ? GuideType.Global : GuideType.Page);
        }

        /// <summary>
        /// Keeps the packet's guide id rather than making a new one, so a guide that goes through a
        /// packet and back keeps its identity.
        /// </summary>
        public RulerGuide(GOad owner, RulerGuidePacket packet, bool isGlobal)
            : base(owner)
        {
            DLvO.MTTr();
            adaptiveViewSetId = Guid.Empty;
            viewId = eOn7.bOeu;
            RulerGuideId = packet.RulerGuideId;
            Orientation = packet.Orientation;
            Value = packet.Value;
            adaptiveViewSetId = packet.AdaptiveViewSetId;
            viewId = packet.ViewId;
            Locked = packet.Locked;
            Type = (isGlobal ? GuideType.Global : GuideType.Page);
        }

        /// <summary>
        /// Only the base identity and the default view scope are set here; orientation, value, lock
        /// and type keep their field defaults.
        /// </summary>
        public RulerGuide(GOad owner, Guid id)
            : base(owner, id)
        {
            DLvO.MTTr();
            adaptiveViewSetId = Guid.Empty;
            viewId = eOn7.bOeu;
        }

        public override string TypeName
        {
            get
            {
                return ELQe.ULf1(309200);
            }
        }

        /// <summary>
        ///     Gets or sets the view configuration that this ruler guide is associated with.
        /// </summary>
        public pys3 ViewConfiguration
        {
            get
            {
                return viewConfiguration;
            }
            set
            {
                viewConfiguration = value;
            }
        }

        public GuideType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        ///     Gets a value indicating if this is a global guide that goes across all view configurations.
        /// </summary>
        public bool IsGlobal
        {
            get
            {
                return Type == GuideType.Global;
            }
        }

        /// <summary>
        ///     Gets or sets the ruler guide id.
        /// </summary>
        public Guid RulerGuideId
        {
            get
            {
                return rulerGuideId;
            }
            private set
            {
                rulerGuideId = value;
            }
        }

        /// <summary>
        ///     Indicates if this guide can go on HTML pages or not.<p/>
        /// </summary>
        public bool AllowedOnHtmlPages
        {
            get
            {
                return allowedOnHtmlPages;
            }
        }

        /// <summary>
        ///     Gets a value indicating if the guide is associated with the print view.
        /// </summary>
        public bool IsPrint
        {
            get
            {
                return Type == GuideType.Print;
            }
        }

        /// <summary>
        ///     Gets a value indicating if the guide is associated with adaptive view.
        /// </summary>
        public bool IsAdaptive
        {
            get
            {
                return Type == GuideType.Adaptive;
            }
        }

        /// <summary>
        ///     Used for specifing the adaptive view scope of this guide.
        /// </summary>
        public Guid AdaptiveViewSetId
        {
            get
            {
                return adaptiveViewSetId;
            }
        }

        public Guid ViewId
        {
            get
            {
                return viewId;
            }
        }

        private eOn7 View
        {
            get
            {
                return rFrX().sODd(AdaptiveViewSetId, ViewId, null);
            }
        }

        /// <summary>
        /// A guide counted in base scope matches every view set and view; otherwise both the view
        /// set id and the view id must match.
        /// </summary>
        public bool IsInScope(AdaptiveViewSet viewSet, eOn7 view)
        {
            if (IncludeInBaseScope)
            {
                return true;
            }
            if (AdaptiveViewSetId != nOv9.eOvb(viewSet))
            {
                return false;
            }
            return ViewId == nOv9.jOvj(view);
        }

        /// <summary>
        ///     Used to specify if the guide should be included in the scope when using a design derived from another design - i.e.
        ///     a base design.
        /// </summary>
        public bool IncludeInBaseScope
        {
            get
            {
                return includeInBaseScope;
            }
        }

        /// <summary>
        ///     Gets or sets if the ruler guide is horizontal or vertical.<p/>
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                orientation = value;
            }
        }

        /// <summary>
        ///     Gets or sets the location of the ruler guide in pixels.<p/>
        /// </summary>
        public int Value
        {
            get
            {
                return guideValue;
            }
            // Setting the same value again raises no ValueChanged, so listeners see only real
            // moves.
            set
            {
                if (guideValue == value)
                {
                    return;
                }
                guideValue = value;
                OnValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating if the widget is locked.<p/>
        /// </summary>
        public bool Locked
        {
            get
            {
                return locked;
            }
            // As with Value, LockedChanged fires only when the lock state really flips.
            set
            {
                if (locked == value)
                {
                    return;
                }
                locked = value;
                OnLockedChanged(EventArgs.Empty);
            }
        }

        private void OnLockedChanged(EventArgs e)
        {
            // The handler is copied to a local first, so a listener removed between the null check
            // and the call still leaves a delegate to call.
            EventHandler eventHandler = LockedChanged;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        private void OnValueChanged(EventArgs e)
        {
            EventHandler eventHandler = ValueChanged;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// RulerGuideId and Type are not compared, so two separate guides with the same position
        /// and scope count as having the same settings.
        /// </summary>
        public bool HasSameSettings(RulerGuide other)
        {
            if (Orientation != other.Orientation)
            {
                return false;
            }
            if (Value != other.Value)
            {
                return false;
            }
            if (AdaptiveViewSetId != other.AdaptiveViewSetId)
            {
                return false;
            }
            if (ViewId != other.ViewId)
            {
                return false;
            }
            if (Locked != other.Locked)
            {
                return false;
            }
            return AllowedOnHtmlPages == other.AllowedOnHtmlPages;
        }

        /// <summary>
        /// With no view context, the view set goes back to the first adaptive view set and the view
        /// to its default only when reset is asked for and the settings flag holds true.
        /// </summary>
        protected override void yLCi()
        {
            if (viewContext == null && resetToDefaultViewSet)
            {
                gyUo settings = PFrl() as gyUo;
                if (settings != null && settings.vyAn.HasValue && settings.vyAn.Value)
                {
                    adaptiveViewSetId = nOv9.eOvb(mVap.WV7Y<AdaptiveViewSet>(rFrX().AdaptiveViewSets));
                    viewId = eOn7.bOeu;
                }
            }
            if (viewContext != null)
            {
                if (resetToDefaultViewSet)
                {
                    adaptiveViewSetId = nOv9.eOvb(mVap.WV7Y<AdaptiveViewSet>(rFrX().AdaptiveViewSets));
                }
                // When the context maps to no view in the chosen set, the guide is passed to its
                // view configuration instead of having its view id changed.
                eOn7 view = rFrX().XODm(adaptiveViewSetId, viewContext);
                if (view != null)
                {
                    viewId = view.Id;
                }
                else
                {
                    ViewConfiguration.Mysn(this);
                }
            }
            // The base step runs last, after the view set and view ids have been settled.
            base.yLCi();
        }
    }
}
