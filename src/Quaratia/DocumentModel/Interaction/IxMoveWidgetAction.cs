/*
 * Moves widgets by keeping one MoveWidgetInfo per target widget path in the PathsInfoMap it
 * inherits. CreateInfoForPath builds each entry: movement is absolute when the owning event is a
 * resize and none otherwise, and the duration comes from the value stored under TypeName. The
 * per-target getters and setters read or replace fields of an existing entry. SetDuration also
 * updates the stored value, so entries created later start from the last duration set. The
 * remaining overrides supply display text, section and element names, and the widgets and
 * containers the action treats as special.
 */
#region

using System;
using WidgetPath = global::CF6.oFZ;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using Wintellect.PowerCollections;
using Quaratia.Localization;

#endregion

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxMoveWidgetAction : IxPathInfoMapAction<MoveWidgetInfo>
    {
        /// <summary>
        /// Localized once when the type is initialized and shared by every instance, so it does not
        /// follow a later change of language.
        /// </summary>
        static readonly string DefaultText = Localizer.Instance.Localize( "Move Widget" );

        /// <summary>
        /// Both constructors only forward to the base, which handles the values dictionary or the
        /// guid.
        /// </summary>
        public IxMoveWidgetAction( gzw.qzn ds, Dictionary<string, double> values ) : base( ds, values )
        {
        }

        public IxMoveWidgetAction( gzw.qzn ds, Guid guid ) : base( ds, guid )
        {
        }

        public override string DefaultInfoText
        {
            get { return DefaultText; }
        }

        public override SpecialWidgets SpecialWidgets
        {
            get
            {
                // Special widgets are turned off only when the map's member reference is a
                // yFn.SFf. In every other case, including a null IxMap, widgets below and to the
                // right are reported.
                if( IxMap != null && IxMap.MemberDiagramObjectReference is yFn.SFf )
                    return SpecialWidgets.None;

                return SpecialWidgets.WidgetsBelow | SpecialWidgets.WidgetsRight;
            }
        }

        protected override IEnumerable<string> SectionNames
        {
            get
            {
                yield return Localizer.Instance.Localize( StringResources.Get(373560) );
            }
        }

        protected override string GetInfoText( KeyValuePair<WidgetPath, MoveWidgetInfo> pair )
        {
            // The info text is the path's own text, then a separator resource, then the info text,
            // which is called with null.
            return pair.Key.C0Jv() + StringResources.Get(3272) + pair.Value.GetText( null );
        }

        public override string TypeName
        {
            get { return StringResources.Get(4708); }
        }

        protected override MoveWidgetInfo CreateInfoForPath( WidgetPath target )
        {
            IxEventType? eventType = null;
            var behavior = MoveBehavior.None;

            var ev = GetIxEvent();
            if( ev != null )
                eventType = ev.EventType;

            // Only OnResize selects Absolute. If there is no event, eventType stays null, the
            // comparison is false and behavior stays None.
            if( eventType == IxEventType.OnResize ) behavior = MoveBehavior.Absolute;

            // Duration comes from GetDuration keyed by TypeName, with 500 ms passed as the
            // default.
            return new MoveWidgetInfo( Vmsi(), GetDuration( TypeName, 500 ), behavior );
        }

        /// <summary>
        /// The per-target accessors index PathsInfoMap directly, so the target must already have an
        /// entry.
        /// </summary>
        public string XValueText(WidgetPath target) { return PathsInfoMap[target].XValueText; }
        public StringLiteral XValue( WidgetPath target ) { return PathsInfoMap[target].XValue; }

        public string YValueText(WidgetPath target) { return PathsInfoMap[target].YValueText; }
        public StringLiteral YValue( WidgetPath target ) { return PathsInfoMap[target].YValue; }

        /// <summary>
        /// Each scope is read from the current StringLiteral, so a Set call with a new scope
        /// changes what these methods return.
        /// </summary>
        public lFX.aFp GetXValueScope( WidgetPath target ) { return PathsInfoMap[target].XValue.Scope;}
        public lFX.aFp GetYValueScope( WidgetPath target ) { return PathsInfoMap[target].YValue.Scope; }

        public MoveBehavior GetMoveType( WidgetPath target ) { return PathsInfoMap[target].MoveType; }
        public AnimationEasing GetAnimationEasing( WidgetPath target ) { return PathsInfoMap[target].Easing; }
        public double GetDuration( WidgetPath target ) { return PathsInfoMap[target].Duration; }
        public MoveTrajectory GetMoveTrajectory( WidgetPath target ) { return PathsInfoMap[target].Trajectory; }
        public Expr GetBoundaryCondition( WidgetPath target ) { return PathsInfoMap[target].BoundaryCondition; }

        public void SetXValue( WidgetPath target, string text, lFX.aFp scope )
        {
            // Each call builds a new StringLiteral that links the action's own DataSet to the
            // target's data set. It replaces the previous literal instead of editing it, and the Y
            // setter works the same way.
            PathsInfoMap[target].XValue = new StringLiteral( Vmsi(), text, scope, DataSet, GetTargetDataSet( target ) );
        }

        public void SetYValue( WidgetPath target, string text, lFX.aFp scope )
        {
            PathsInfoMap[target].YValue = new StringLiteral( Vmsi(), text, scope, DataSet, GetTargetDataSet( target ) );
        }

        public void SetMoveType( WidgetPath target, MoveBehavior type )
        {
            // These setters change only the target's entry. Unlike SetDuration, they store no
            // default for entries created later.
            PathsInfoMap[target].MoveType = type;
        }

        public void SetAnimationEasing( WidgetPath target, AnimationEasing easing )
        {
            PathsInfoMap[target].Easing = easing;
        }

        public void SetDuration( WidgetPath target, double milliseconds )
        {
            // The duration is saved under TypeName before it goes on the target, so the next
            // CreateInfoForPath starts from this value.
            SetDuration( TypeName, milliseconds );
            PathsInfoMap[target].Duration = milliseconds;
        }

        public void SetMoveTrajectory( WidgetPath target, MoveTrajectory trajectory )
        {
            PathsInfoMap[target].Trajectory = trajectory;
        }

        public void SetBoundaryCondition( WidgetPath target, Expr boundaryCondition )
        {
            PathsInfoMap[target].BoundaryCondition = boundaryCondition;
        }

        /// <summary>
        /// The version is ignored, so every version gets the same element name. GetInfosElementName
        /// below does the same.
        /// </summary>
        protected override string GetPathsElementName( fXY.SXF version )
        {
            return StringResources.Get(341834);
        }
        
        protected override string GetInfosElementName( fXY.SXF version )
        {
            return StringResources.Get(352284);
        }

        public override Quaratia.Platform.Containers SpecialSelectable
        {
            // Dynamic panels and layers are flagged as selectable.
            get { return G2e.a2K.Ovi7(Quaratia.Platform.Containers.DynamicPanel, true); }
        }
    }
}
