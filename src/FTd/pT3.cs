/*
 * Keeps the editing state for a grid that edits the style of a group of diagram objects. It holds
 * the target, preview and related objects, an xEM editor, and a cache of one style for each
 * IxStyleState. The constructor takes its targets from its argument, or from the HQ4 selection
 * when the argument is null. Choosing a state through B7wm either applies the cached style or
 * rebuilds it with i7w1. Assigning Style moves the OFEC and OnStylePreview handlers from the old
 * style to the new one. Property previews go through a wxB instance. An editor must be set through
 * Q7wl before Style, B7wm or K7we run, since they call Y7wu and dereference its result.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;
using C5a;
using FHt;
using FRF;
using Err8;
using fxZ;
using Gryj;
using TwoWayCollections;
using SzW;
using qreK;
using u7n;
using XIe;
using Xre0;
using zli;
using CRj;
using fraD;
using sQP;
using lEp;
using GridDefinitions;
using System.Collections.Generic;
using System.Linq;
using System;

namespace FTd
{
    public abstract partial class pT3 : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Set once in the constructor, which reads the selection, related objects, client and
        /// diagram from it.
        /// </summary>
        protected readonly HQ4 H7wh;
        private xEM styleEditor;
        protected readonly zreQ n7wK;
        private IEnumerable<sR1> targetObjects;
        private IEnumerable<sR1> previewObjects;
        private readonly IEnumerable<sR1> relatedObjects;
        protected readonly wxB w7wP;
        /// <summary>
        /// Starts as true in the constructor and changes only through f7wk.
        /// </summary>
        private bool previewEnabled;
        /// <summary>
        /// Holds the last value g7wc received. When it is true, turning preview back on also passes
        /// the related preview objects to z7wg.
        /// </summary>
        protected bool H7ww;
        private pT3.StyleMode styleMode;
        /// <summary>
        /// Filled once by the static constructor with seven states and their LocalizedName text.
        /// Normal is not among them.
        /// </summary>
        public static readonly TwoWayDictionary<IxStyleState, string> m7wa;
        /// <summary>
        /// Cache of one style per state. B7wm and K7we index it directly, so B7wm throws
        /// KeyNotFoundException for a state that has no entry.
        /// </summary>
        protected readonly Dictionary<IxStyleState, rrra> G7wH;
        private IxStyleState styleState;

        public abstract void hFEu();
        protected abstract void OFEC(object sender, R7b<PName> args);
        protected abstract void TFEp(object sender, EventArgs e);

        public xEM Y7wu()
        {
            return this.styleEditor;
        }

        protected void Q7wl(xEM a)
        {
            this.styleEditor = a;
        }

        protected IEnumerable<sR1> y7wi()
        {
            return this.targetObjects;
        }

        protected void C7w3(IEnumerable<sR1> a)
        {
            this.targetObjects = a;
        }

        public IEnumerable<sR1> G7wS()
        {
            return this.previewObjects;
        }

        protected void o7w5(IEnumerable<sR1> a)
        {
            this.previewObjects = a;
        }

        protected IEnumerable<sR1> I7wJ()
        {
            return this.relatedObjects;
        }

        public bool c7wd()
        {
            return this.previewEnabled;
        }

        /// <summary>
        /// Acts only when the flag changes. Turning preview on calls I7wq, then z7wg if H7ww is
        /// set. Turning it off calls Nj18 and then resets the previewed objects through w7wY.
        /// </summary>
        public void f7wk(bool a)
        {
            if (this.previewEnabled != a)
            {
                this.previewEnabled = a;
                if (this.previewEnabled)
                {
                    this.I7wq();
                    if (this.H7ww)
                    {
                        this.z7wg(CRj.LogicExtensions.Among(G7wS(), I7wJ()).ToList<sR1>());
                        return;
                    }
                }
                else
                {
                    this.w7wP.Nj18();
                    this.w7wY();
                }
            }
        }

        protected pT3(HQ4 a, IEnumerable<sR1> b)
        {
            this.previewEnabled = true;
            this.G7wH = new Dictionary<IxStyleState, rrra>();
            this.H7wh = a;
            // ToList copies the sequence, so later reads of the targets see a fixed list rather
            // than a live selection.
            this.C7w3((b ?? a.Selection).ToList<sR1>());
            // Related objects are read only here, so later calls to I7wJ return the set from
            // construction time.
            this.relatedObjects = this.H7wh.cG04();
            this.w7wP = new wxB(true, this.H7wh.Client);
            this.n7wK = this.H7wh.Diagram.pFVH().StyleSheet;
        }

        protected pT3.StyleMode y7w6()
        {
            return this.styleMode;
        }

        private void SetStyleMode(pT3.StyleMode a)
        {
            this.styleMode = a;
        }

        protected IxStyleState e7w9()
        {
            return this.styleState;
        }

        protected void B7wm(IxStyleState a)
        {
            this.styleState = a;
            // When DnYg is true for the cached style, there are two cases. If the preview objects
            // differ in this state, a new rrra with Overrides off is shown and the editor gets
            // F7pn(true). Otherwise K7we rebuilds the cached style.
            if (Gryj.sryw.DnYg(this.G7wH[this.styleState]))
            {
                if (CRj.LogicExtensions.StylesDiffer(this.G7wS(), this.styleState))
                {
                    this.Style = new rrra((rz2)null, xraI.qESJ(117440), true)
                    {
                        Overrides = false
                    };
                    this.Y7wu().F7pn(true);
                }
                else
                {
                    this.K7we();
                }
            }
            else
            {
                this.Y7wu().F7pn(false);
                this.Style = this.G7wH[this.styleState];
            }
            // Runs after every branch, so the preview is refreshed for the newly chosen state.
            this.w7wP.Nj18();
            this.I7wq();
        }

        /// <summary>
        /// Only lists of fewer than 25 objects reach Ij1C. For example, 24 objects are passed on,
        /// while 25 or more are dropped without notice.
        /// </summary>
        protected void z7wg(List<sR1> a)
        {
            if (a.Count < 25)
            {
                this.w7wP.Ij1C(a);
            }
        }

        protected void w7wY()
        {
            foreach (sR1 item in this.G7wS())
            {
                // Returns every preview object to the Normal state, with null for both other
                // arguments.
                item.dg7S(IxStyleState.Normal, null, null);
            }
            foreach (PlainTextObject item1 in FHt.jHD.S2Eh<PlainTextObject>(this.G7wS()))
            {
                item1.PlaceholderPreviewOverride = false;
            }
            // The repeater step below runs only when F2en reports true for the preview objects.
            if (!FHt.jHD.F2en<sR1>(this.G7wS()))
            {
                return;
            }
            CIr parent = FHt.jHD.First<sR1>(this.G7wS()).GetContainingDesign() as CIr;
            // Only the first preview object's design is checked. Its repeater cache is cleared
            // only when that repeater is not the one rG8v returns.
            if (parent != null && parent.Repeater != this.H7wh.rG8v())
            {
                parent.Repeater.ClearEvalCacheAllKeys();
            }
        }

        public rrra Style
        {
            get
            {
                return this.Y7wu().Style;
            }
            // Handlers are removed from the old style before the swap and added to the new one
            // afterwards, so a replaced style no longer reaches OFEC or OnStylePreview. hFEu runs
            // after every assignment.
            protected set
            {
                if (this.Style != null)
                {
                    this.Style.TnnT(new EventHandler<R7b<PName>>(this.OFEC));
                    this.Style.GnnW(new EventHandler<j5B<PropertyValue>>(this.OnStylePreview));
                }
                this.Y7wu().Style = value;
                if (this.Style != null)
                {
                    this.Style.tnnf(new EventHandler<R7b<PName>>(this.OFEC));
                    this.Style.EnnP(new EventHandler<j5B<PropertyValue>>(this.OnStylePreview));
                }
                this.hFEu();
            }
        }

        private void OnStylePreview(object a, j5B<PropertyValue> b)
        {
            // Passes the changed property's name, its fF50 value and the style sheet n7wK to the
            // preview.
            this.w7wP.Preview(b.Value.Name, b.Value.fF50(), this.n7wK, true);
        }

        /// <summary>
        /// Preview objects that are Among the related objects reach z7wg only when preview is
        /// enabled and the event value is true. Otherwise Nj18 runs. The value is stored in H7ww
        /// either way.
        /// </summary>
        public void g7wc(object a, j5B<bool> b)
        {
            if (c7wd() && b.Value)
            {
                z7wg(CRj.LogicExtensions.Among(G7wS(), I7wJ()).ToList<sR1>());
            }
            else
            {
                this.w7wP.Nj18();
            }
            this.H7ww = b.Value;
        }

        /// <summary>
        /// The mode depends only on the type of the first target. A type that matches none of the
        /// checks leaves the mode unchanged.
        /// </summary>
        protected void X7wI()
        {
            sR1 first = FHt.jHD.First<FRF.sR1>(this.y7wi());
            if (first is VectorShape)
            {
                this.SetStyleMode(StyleMode.Shape);
            }
            else if (first is SelectionButton)
            {
                this.SetStyleMode(StyleMode.Shape);
            }
            else if (first is InlineLink)
            {
                this.SetStyleMode(StyleMode.Link);
            }
            else if (first is TableCell)
            {
                // A table cell counts as Menu when CgOT returns a MenuObject; otherwise it counts
                // as Table.
                this.SetStyleMode(((first.CgOT() as MenuObject) != null ? StyleMode.Menu : StyleMode.Table));
            }
            else if (first is MenuObject)
            {
                this.SetStyleMode(StyleMode.Menu);
                // For a menu, the targets are replaced by the TableCell items of every menu
                // target, so later steps work on the cells.
                this.C7w3(FHt.jHD.D2EN<sR1, TableCell>(this.y7wi(), (sR1 menu) => ((MenuObject)menu).Items, false));
            }
            else if (first is ImageBox)
            {
                this.SetStyleMode(StyleMode.Image);
            }
            else if (first is TreeNodeObject)
            {
                this.SetStyleMode(StyleMode.Tree);
            }
            else if (first is TextBox)
            {
                this.SetStyleMode(StyleMode.Text);
            }
            else if (first is TextArea)
            {
                this.SetStyleMode(StyleMode.Text);
            }
            else if (first is ComboBox)
            {
                this.SetStyleMode(StyleMode.Text);
            }
            else if (first is ListBox)
            {
                this.SetStyleMode(StyleMode.Text);
            }
        }

        protected void j7wE(xEM a)
        {
            // Links the editor to the diagram style sheet n7wK and sets F7pn(true). After that,
            // TFEp is registered through N7p5.
            a.m7D1<rrra>(this.n7wK);
            a.F7pn(true);
            a.N7p5(new EventHandler(this.TFEp));
        }

        protected void K7we()
        {
            this.Y7wu().F7pn(false);
            // Rebuilds the cached style for the current state from the preview objects. Assigning
            // it to Style then moves the handlers and calls hFEu.
            this.G7wH[this.styleState] = pT3.i7w1(this.G7wS(), this.styleState);
            this.Style = this.G7wH[this.styleState];
            this.I7wq();
        }

        public static rrra i7w1(IEnumerable<sR1> a, IxStyleState b)
        {
            // Builds the style for the state from the objects, then passes it to zreQ.VnyZ
            // together with the CombinedStyle of the same objects. The style built here is the one
            // returned.
            rrra style = CRj.LogicExtensions.StyleForState(a, xraI.qESJ(133062), b);
            zreQ.VnyZ(style, CRj.LogicExtensions.CombinedStyle(a, xraI.qESJ(133106), null));
            return style;
        }

        static pT3()
        {
            TwoWayDictionary<IxStyleState, string> names = new TwoWayDictionary<IxStyleState, string>
            {
                { IxStyleState.MouseOver, zli.StyleStateExtensions.LocalizedName(IxStyleState.MouseOver) },
                { IxStyleState.MouseDown, zli.StyleStateExtensions.LocalizedName(IxStyleState.MouseDown) },
                { IxStyleState.Selected, zli.StyleStateExtensions.LocalizedName(IxStyleState.Selected) },
                { IxStyleState.Disabled, zli.StyleStateExtensions.LocalizedName(IxStyleState.Disabled) },
                { IxStyleState.Hint, zli.StyleStateExtensions.LocalizedName(IxStyleState.Hint) },
                { IxStyleState.Focused, zli.StyleStateExtensions.LocalizedName(IxStyleState.Focused) },
                { IxStyleState.Error, zli.StyleStateExtensions.LocalizedName(IxStyleState.Error) }
            };
            pT3.m7wa = names;
        }

        /// <summary>
        /// Chosen by X7wI from the first target's type and read back through y7w6.
        /// </summary>
        protected enum StyleMode
        {
            Shape,
            Link,
            Table,
            Menu,
            Image,
            Tree,
            Text
        }
    }
}
