/*
 * Calls S0M2 on the diagram object with the RenderContext built by eCSE, inside nested temporary
 * scopes, one of them a cache guard chosen by the object's runtime type. Ee0 keeps that flow but
 * turns on image-map masking in the options it builds.
 */
namespace Bay {
    using System;
    using Quaratia.DocumentModel.Objects;

    public partial class Uab : fQd.wQx {
        public partial class @get : de9 {
            public override void zCSl(Ix7j.jx7C context) {
                // The scopes are disposed in reverse order, so the cache guard outlasts the other
                // two. A null guard is allowed by using and is then not disposed.
                using (IDisposable cacheGuard = this.CreateCacheGuard()) {
                    using (IDisposable previewStyle = this.diagramObject.TrapPreviewStyle(10)) {
                        using (Disposables.DisposableAction scope = lvt.gvv.bvC6()) {
                            this.diagramObject.S0M2(this.eCSE(context), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Type checks run in order and the first match wins. Any other type gets null, so no
            /// cache scope is set up.
            /// </summary>
            IDisposable CreateCacheGuard() {
                YJv.oJ2 target = this.diagramObject;
                DynamicPanel panel = target as DynamicPanel;
                if (panel != null)
                    return RepeaterFunctions.WithTemporaryCachePermission(panel.CurrentPanelDiagram);
                Repeater repeater = target as Repeater;
                if (repeater != null)
                    return repeater.PushShouldCache();
                ReferenceDiagramObject reference = target as ReferenceDiagramObject;
                if (reference != null)
                    return RepeaterFunctions.WithTemporaryCachePermission(reference.Diagram);
                TableCell cell = target as TableCell;
                if (cell != null)
                    return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(value => cell.SoloDraw = value), cell.SoloDraw);
                return null;
            }
        }

        public class Ee0 : @get {
            public Ee0(YJv.oJ2 diagramObject) : base(diagramObject) {
            }

            protected override global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext eCSE(Ix7j.jx7C context) {
                global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext options = base.eCSE(context);
                // This is the only change from the base options.
                options.MaskImageMaps = true;
                return options;
            }
        }
    }
}
