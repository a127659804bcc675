/*
 * Identifies a panel element reached through nested diagrams: ActionStack holds the ids of
 * reference objects leading from a starting diagram to the page that contains the element, and
 * UniqueId names the element on that last page. GetPanelPath, GetAdaptiveView and FindObject walk
 * the stack in the same way. They start from CurrentDiagramModel when WithDiagramModelContext has
 * set it, otherwise from the owner's page diagram, and each id found moves the walk into its
 * referred page's diagram. A set of fixed ids marks special elements that GetPanelPath names with
 * fixed text instead of walking. AsActionsWithNewKey pushes a key onto both stacks until its scope
 * is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using AdaptiveView = global::dln.ulx;
using Diagram = global::pJE.tJh;

namespace MelsaVan.Quaratia.Utilies.Elements
{
    public class DynamicPanelElement : IReferenceElement
    {
        /// <summary>
        /// Because ROOT_ID equals default(Guid), an element built without an explicit id counts as
        /// root.
        /// </summary>
        public static readonly Guid ROOT_ID = Guid.Empty;
        public static readonly Guid VERTICAL_MENU_MASTER_ID = new Guid("0ff67262-0b45-4e3e-af00-fc49bcf0cd37");
        public static readonly Guid HORIZONTAL_MENU_MASTER_ID = new Guid("b44eebef-0f71-4a9c-b7e7-024cc030702a");
        public static readonly Guid TABLE_ID = new Guid("8c574a93-7f89-4032-bc52-3e2e848c8e1c");
        public static readonly Guid HK_MULTILEVEL_TABLE = new Guid("06b03048-6e66-45ba-94cf-78182a41e2e2");
        public static readonly Guid HK_MULTILEVEL_MENU = new Guid("1b3df07d-fee1-4134-99a2-9b877f2ad267");
        public static readonly Guid PALLETS_ID = new Guid("429daf44-03ff-4e1c-aacf-df1ace557ccd");
        public static readonly Guid PLACEHOLDER_ID = new Guid("00000000-0000-0000-0000-000000000001");
        private static readonly EqualityComparer<DynamicPanelElement> __ElementComparer = new ElementEquality();
        public static EqualityComparer<DynamicPanelElement> ElementComparer => __ElementComparer;
        public static readonly string PlaceHolderName = Language.Translate("(placeholder)");

        /// <summary>
        /// Each factory casts its argument, so passing anything other than a ReferencableObject
        /// throws InvalidCastException.
        /// </summary>
        public static DynamicPanelElement ForVertMenu(object panel) => new DynamicPanelElement((ReferencableObject)panel, null, null, VERTICAL_MENU_MASTER_ID);
        public static DynamicPanelElement ForRoot(object panel) => new DynamicPanelElement((ReferencableObject)panel, null, null, ROOT_ID);
        public static DynamicPanelElement ForPallets(object panel) => new DynamicPanelElement((ReferencableObject)panel, null, null, PALLETS_ID);
        public static DynamicPanelElement ForNewAction(object panel)
        {
            // A fresh random id gives the element its own identity, so the IsXxx marker checks
            // stay false for it.
            var element = new DynamicPanelElement((ReferencableObject)panel, null, null, Guid.NewGuid());
            element.InAction = true;
            return element;
        }

        public DynamicPanelElement(ReferencableObject panel, List<Guid> actions = null, List<Guid> states = null, Guid uniqueId = default(Guid)) : base(panel)
        {
            StateStack = states ?? new List<Guid>();
            ActionStack = actions ?? new List<Guid>();
            UniqueId = uniqueId;
        }
        public DynamicPanelElement(ReferencableObject p, Guid uniqueID) : base(p, uniqueID)
        {
        }
        
        /// <summary>
        /// Both stack getters create an empty list on demand, so callers never see null.
        /// </summary>
        public List<Guid> ActionStack
        {
            get => _actions ?? (_actions = new List<Guid>());
            private set => _actions = value;
        }
        public List<Guid> StateStack
        {
            get => _states ?? (_states = new List<Guid>());
            private set => _states = value;
        }
        private List<Guid> _actions;
        private List<Guid> _states;
        /// <summary>
        /// Yields the full chain with the element itself last; stack [A, B] with UniqueId C gives
        /// A, B, C.
        /// </summary>
        public IEnumerable<Guid> AllParents => ActionStack.Concat(new[] { UniqueId });
        private Guid __UniqueId;
        public Guid UniqueId { get => __UniqueId; set => __UniqueId = value; }
        public override string TypeName => "DynamicPanel";
        public override bool Equals(object obj) => Equals(obj as DynamicPanelElement);

        /// <summary>
        /// Count and UniqueId are compared first as a cheap rejection before the element-by-element
        /// sequence comparison.
        /// </summary>
        public bool Equals(DynamicPanelElement other)
        {
            if (other == null) return false;
            if (ActionStack.Count != other.ActionStack.Count || UniqueId != other.UniqueId) return false;
            return SequenceHelpers.SequenceEqual(ActionStack, other.ActionStack, true);
        }

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Joins stack ids and the id with ", "; an empty stack yields only UniqueId.
        /// </summary>
        public override string ToString() => ActionStack.Aggregate("", (tot, id) => tot + id.ToString() + ", ") + UniqueId.ToString();

        /// <summary>
        /// The key goes onto both stacks; disposing the returned scope undoes this with
        /// List.Remove, which drops the first matching entry in each list.
        /// </summary>
        public IDisposable AsActionsWithNewKey(Guid key)
        {
            ActionStack.Add(key);
            StateStack.Add(key);
            return new FinallyScope(() =>
            {
                ActionStack.Remove(key);
                StateStack.Remove(key);
            }, null);
        }

        #region InvocationContext
        /// <summary>
        /// Static, so one diagram context is shared by every element.
        /// </summary>
        private static Diagram __CurrentDiagramModel;
        public static Diagram CurrentDiagramModel
        {
            get => __CurrentDiagramModel;
            private set => __CurrentDiagramModel = value;
        }
        private bool __InActionContext;
        public bool InAction
        {
            get => __InActionContext;
            set => __InActionContext = value;
        }

        /// <summary>
        /// Returns null when the model is already current, so a using block over it does nothing.
        /// Otherwise the returned scope restores the previous model, which means nested scopes must
        /// be disposed in reverse order.
        /// </summary>
        public static IDisposable WithDiagramModelContext(object dModel)
        {
            if (__CurrentDiagramModel == dModel)
                return null;
            var oldDiagram = __CurrentDiagramModel;
            DynamicPanelElement.CurrentDiagramModel = (Diagram)dModel;
            return new FinallyScope(() => DynamicPanelElement.CurrentDiagramModel = oldDiagram, null);
        }

        /// <summary>
        /// Marker ids are checked in order before any diagram walk, so special elements never touch
        /// the stack.
        /// </summary>
        public string GetPanelPath()
        {
            var path = "";
            var first = true;
            if (IsPlaceHolder) return PlaceHolderName;
            if (IsRoot) return Language.Translate("(root)");
            if (IsVertMenu) return Language.Translate("(horizontal menu)");
            if (IsHorizMenu) return Language.Translate("DynamicPanelElement.Translate.0");
            if (IsPallets)
            {
                // For pallets, the owner's document name is used when the document is a
                // NamedDocument.
                var document = GetOwner().GetDocument() as NamedDocument;
                if (document != null) return document.GetName();
                return Language.Translate("DynamicPanelElement.Translate.1");
            }
            if (IsHKMultiLevelTable) return Language.Translate("DynamicPanelElement.Translate.2");
            if (IsHKMultiLevelMenu) return Language.Translate("DynamicPanelElement.Translate.3");
            var diagram = CurrentDiagramModel ?? GetOwnDiagram();
            foreach (var panelId in ActionStack)
            {
                // A non-null object that is not a ReferenceDiagramObject makes this cast throw.
                var pelem = (ReferenceDiagramObject)diagram.DiagramObjects.B0WC(panelId, false);
                // Any broken link yields an empty string rather than a partial path.
                if (pelem == null) return "";
                if (first)
                    path = pelem.DisplayName;
                else
                    path = path + " > " + pelem.DisplayName;
                first = false;
                // The next lookup happens inside the diagram of the page this reference points to.
                diagram = pelem.ReferredPage.Diagram;
            }
            // Adds the separator before the target name, giving for example "Menu > Sub > Target";
            // with an empty stack only the target name remains.
            if (path.Length > 0)
                path = path + " > ";
            var found = diagram.DiagramObjects.B0WC(UniqueId, true);
            // The found object is resolved before its display name is read; an unresolved target
            // also yields an empty string.
            var target = found != null ? ObjectResolver.Resolve(found, false) : null;
            if (target != null) return path + target.DisplayName;
            return "";
        }

        /// <summary>
        /// Starts from the diagram's current adaptive view and maps it through each panel's master
        /// view in stack order.
        /// </summary>
        public AdaptiveView GetAdaptiveView()
        {
            var diagram = CurrentDiagramModel ?? GetOwnDiagram();
            var currentView = DiagramViews.GetState(diagram).CurrentAdaptiveView;
            foreach (var panelId in ActionStack)
            {
                var panel = (ReferenceDiagramObject)diagram.DiagramObjects.B0WC(panelId, false);
                // On a broken link the view reached so far is returned, not an error.
                if (panel == null) return currentView;
                currentView = panel.GetMasterViewForParentView(currentView);
                diagram = panel.ReferredPage.Diagram;
            }
            return currentView;
        }

        public bool MatchesPath(IEnumerable<Guid> path)
        {
            var own = AllParents.ToList();
            // Reuses the argument when it is already a List, avoiding a copy.
            var other = path as List<Guid> ?? path.ToList();
            return SequenceHelpers.ListsMatch(own, other);
        }

        /// <summary>
        /// Assumes the owner's container is a PageModel; any other container makes the cast throw.
        /// </summary>
        private Diagram GetOwnDiagram() => ((PageModel)GetOwner().GetContainer()).Diagram;

        /// <summary>
        /// An explicit diagram overrides both the context model and the owner's diagram as the
        /// starting point.
        /// </summary>
        public DiagramObject FindObject(Diagram diagram = null)
        {
            if (diagram == null)
                diagram = CurrentDiagramModel ?? GetOwnDiagram();
            foreach (var panelId in ActionStack)
            {
                var panel = diagram.DiagramObjects.B0WC(panelId, false) as ReferenceDiagramObject;
                // Returns null as soon as any stack id does not resolve to a reference object.
                if (panel == null) return null;
                diagram = panel.ReferredPage.Diagram;
            }
            return (DiagramObject)diagram.DiagramObjects.B0WC(UniqueId, true);
        }

        public bool IsRoot => UniqueId == ROOT_ID;
        public bool IsVertMenu => UniqueId == VERTICAL_MENU_MASTER_ID;
        public bool IsHorizMenu => UniqueId == HORIZONTAL_MENU_MASTER_ID;
        public bool IsPlaceHolder => UniqueId == PLACEHOLDER_ID;
        public bool IsTable => UniqueId == TABLE_ID;
        public bool IsPallets => UniqueId == PALLETS_ID;
        public bool IsHKMultiLevelTable => UniqueId == HK_MULTILEVEL_TABLE;
        public bool IsHKMultiLevelMenu => UniqueId == HK_MULTILEVEL_MENU;
        public bool IsHKMultiLevel => IsHKMultiLevelMenu || IsHKMultiLevelTable;
        /// <summary>
        /// True for each of the eight marker ids and false for every other id.
        /// </summary>
        public bool IsActionsCaller => IsRoot || IsTable || IsVertMenu || IsHorizMenu || IsPallets || IsPlaceHolder || IsHKMultiLevelTable || IsHKMultiLevelMenu;

        #endregion

        /// <summary>
        /// Equality is delegated to ElementComparison, while hashing is defined here.
        /// </summary>
        private class ElementEquality : EqualityComparer<DynamicPanelElement>
        {
            public override bool Equals(DynamicPanelElement a, DynamicPanelElement b) => ElementComparison.AreEqual(a, b);

            public override int GetHashCode(DynamicPanelElement a)
            {
                // XOR makes the hash independent of stack order, so [A, B] and [B, A] hash alike,
                // and a repeated id cancels out: stack [A, A] hashes the same as an empty stack.
                var hash = a.UniqueId.GetHashCode();
                foreach (var id in a.ActionStack)
                    hash ^= id.GetHashCode();
                return hash;
            }
        }
    }
}
