/*
 * Presents a fixed set of expression building blocks and a per-call set as a collapsible tree, and
 * reports which one the user picked as text ready to insert. The static constructor fills three
 * shared tables: the ordered category list, the items of each category, and a map from an item's
 * displayed text to its inserted text, which is often a prefix plus the item. UgNV refreshes the
 * variable and widget categories and then calls aLXb, which rebuilds the tree from those tables
 * through the recursive AddItems. A mouse action or Enter on an item node looks the item's text up
 * in the map and raises the item-chosen event. Collapse state is saved in client settings, keyed
 * by node text, and all tables are static, so every instance reads and changes the same data.
 */
namespace ugNN
{
    using System;
    using System.Collections.Generic;
    using B148;
    using eVaz;
    using fD0;
    using lLQ0;
    using lyIT;
    using QOW3;
    using RIkh;
    using S18i;
    using SZF;
    using uqp8;
    using VVJB;

    public partial class MgNg : TZL
    {
        /// <summary>
        /// Display names of the twelve categories, filled once in the static constructor from
        /// looked-up strings. They serve as folder captions and as keys into CategoryItems and
        /// Categories.
        /// </summary>
        private static readonly string GlobalVariablesCategory;
        private static readonly string LocalVariablesCategory;
        private static readonly string StringCategory;
        private static readonly string NumberCategory;
        private static readonly string MathCategory;
        private static readonly string DateCategory;
        private static readonly string BooleanCategory;
        private static readonly string RepeaterCategory;
        private static readonly string WidgetCategory;
        private static readonly string WindowCategory;
        private static readonly string CursorCategory;
        private static readonly string PageCategory;

        /// <summary>
        /// Maps an item's displayed text to the text passed to item-chosen handlers; an item
        /// without an entry inserts its own text. It is static, so the widget and connector entries
        /// that UgNV adds are shared by all instances and remain after later calls.
        /// </summary>
        private static readonly Dictionary<string, string> InsertTexts;

        /// <summary>
        /// Holds item-chosen subscribers. It is created in the instance constructor, so handlers
        /// belong to one instance while the tables are shared.
        /// </summary>
        private readonly lIy9.WeakEvent<MgNg.aV1T> itemChosenHandlers;

        /// <summary>
        /// The two categories whose items come from UgNV's variable arguments; rgNU leaves them
        /// out.
        /// </summary>
        private static readonly string[] VariableCategories;

        /// <summary>
        /// Items of each category, keyed by category name. AddItems also checks item texts against
        /// these keys, so an item whose text equals a category name gets that category's items as
        /// children.
        /// </summary>
        private static readonly VVJB.cVJj<string, System.Collections.Generic.IEnumerable<string>> CategoryItems;

        /// <summary>
        /// Order in which aLXb shows the categories; it follows the order of the Add calls in the
        /// static constructor.
        /// </summary>
        private static readonly System.Collections.Generic.List<string> Categories;

        // Methods
        public void EgNA(System.EventHandler<MgNg.aV1T> handler)
        {
            // Subscribes a handler to the item-chosen event, which both mouse and Enter selection
            // raise.
            this.itemChosenHandlers.Add(handler, true);
        }

        public void ogNM(System.EventHandler<MgNg.aV1T> handler)
        {
            this.itemChosenHandlers.Remove(handler);
        }

        private void RaiseItemChosen(MgNg.aV1T args)
        {
            this.itemChosenHandlers.Raise(this, args);
        }

        private List<string> GetCollapsedKeys()
        {
            // Shared list of node keys, which are node texts, that the client settings hold as
            // collapsed.
            return Quaratia.Client.ClientSettings.CollapseVarAndFuncListKeys;
        }

        /// <summary>
        /// Restores saved collapse state by collapsing every node whose key is in the settings
        /// list. Each node must be a KeyedNode, because the foreach casts every element and throws
        /// on any other type.
        /// </summary>
        public override void eLX3(System.Collections.Generic.IEnumerable<rDe> nodes)
        {
            var collapsedKeys = this.GetCollapsedKeys();
            foreach (MgNg.KeyedNode node in nodes)
            {
                var key = node.Key;
                if (collapsedKeys.Contains(key))
                {
                    // Collapses with both flags false, unlike FolderNode's toggle, which passes
                    // true.
                    this.Collapse((rDe) node, false, false);
                }
            }
        }

        /// <summary>
        /// Passes the node's key to the client settings; wLXE does the same through a different
        /// settings method. Both casts require a KeyedNode.
        /// </summary>
        public override void wLXG(rDe node)
        {
            Quaratia.Client.ClientSettings.tAX(((MgNg.KeyedNode) node).Key);
        }

        public override void wLXE(rDe node)
        {
            Quaratia.Client.ClientSettings.UAZ(((MgNg.KeyedNode) node).Key);
        }

        /// <summary>
        /// On a mouse action over an item node, raises item-chosen with the mapped insert text and
        /// marks the event handled; folder nodes are skipped, and the base handler runs in every
        /// case.
        /// </summary>
        public override void GLW5(r144 mouseArgs)
        {
            if (this.Sus() is MgNg.ItemNode item)
            {
                var key = item.GetInsertText();
                // Falls back to the displayed text when the map has no entry, as for the variable
                // names supplied by UgNV.
                var insertText = InsertTexts.ContainsKey(key) ? InsertTexts[key] : key;
                this.RaiseItemChosen(new MgNg.aV1T(insertText));
                mouseArgs.C14R(true);
            }

            base.GLW5(mouseArgs);
        }

        protected internal override void OL0r(p18b keyArgs)
        {
            // Acts only on Enter over an item node; other keys and folder nodes go straight to the
            // base handler.
            if (keyArgs.Q18m() == Quaratia.Constants.AxKeys.Enter && this.Sus() is MgNg.ItemNode item)
            {
                var key = item.GetInsertText();
                var insertText = InsertTexts.ContainsKey(key) ? InsertTexts[key] : key;
                this.RaiseItemChosen(new MgNg.aV1T(insertText));
                keyArgs.J18n(true);
            }

            base.OL0r(keyArgs);
        }

        /// <summary>
        /// Builds the shared tables once. Each category is appended to Categories and CategoryItems
        /// together, so the two stay in step. Static categories get their insert texts here, while
        /// the variable and widget categories start empty and are filled by UgNV.
        /// </summary>
        static MgNg()
        {
            dLvA.DLvO.MTTr();
            GlobalVariablesCategory = AIVB.sIVi.UIVh(ELQe.ULf1(79536));
            LocalVariablesCategory = AIVB.sIVi.UIVh(ELQe.ULf1(79022));
            StringCategory = AIVB.sIVi.UIVh(ELQe.ULf1(79572));
            NumberCategory = AIVB.sIVi.UIVh(ELQe.ULf1(79588));
            MathCategory = AIVB.sIVi.UIVh(ELQe.ULf1(79604));
            DateCategory = AIVB.sIVi.UIVh(ELQe.ULf1(79616));
            BooleanCategory = AIVB.sIVi.UIVh(ELQe.ULf1(79628));
            RepeaterCategory = AIVB.sIVi.UIVh(ELQe.ULf1(79646));
            WidgetCategory = AIVB.sIVi.UIVh(ELQe.ULf1(79662));
            WindowCategory = AIVB.sIVi.UIVh(ELQe.ULf1(79702));
            CursorCategory = AIVB.sIVi.UIVh(ELQe.ULf1(79718));
            PageCategory = AIVB.sIVi.UIVh(ELQe.ULf1(35566));
            InsertTexts = new Dictionary<string, string>();
            VariableCategories = new[]
            {
                GlobalVariablesCategory,
                LocalVariablesCategory
            };
            InsertTexts[ELQe.ULf1(79734)] = ELQe.ULf1(79734);
            InsertTexts[ELQe.ULf1(79794)] = ELQe.ULf1(79794);
            InsertTexts[ELQe.ULf1(79842)] = ELQe.ULf1(79842);
            Categories = new List<string>();
            CategoryItems = new VVJB.cVJj<string, System.Collections.Generic.IEnumerable<string>>();
            Categories.Add(GlobalVariablesCategory);
            // Stays empty until UgNV supplies items; aLXb's check on a category's items decides
            // whether its folder appears.
            CategoryItems.Add(GlobalVariablesCategory, new string[0]);
            Categories.Add(LocalVariablesCategory);
            CategoryItems.Add(LocalVariablesCategory, new string[0]);
            Categories.Add(WidgetCategory);
            CategoryItems.Add(WidgetCategory, new string[0]);
            Categories.Add(RepeaterCategory);
            CategoryItems.Add(RepeaterCategory, new[]
            {
                ELQe.ULf1(79884),
                ELQe.ULf1(79896),
                ELQe.ULf1(79912),
                ELQe.ULf1(79918),
                ELQe.ULf1(79924),
                ELQe.ULf1(79938),
                ELQe.ULf1(79954),
                ELQe.ULf1(79972),
                ELQe.ULf1(79990),
                ELQe.ULf1(52514),
                ELQe.ULf1(80002),
                ELQe.ULf1(80012),
                ELQe.ULf1(80024),
                ELQe.ULf1(80038),
                ELQe.ULf1(80054),
                ELQe.ULf1(80072)
            });
            // In the repeater category the first two items insert unchanged and every other item
            // gets the same prefix.
            foreach (var item in CategoryItems[RepeaterCategory])
            {
                if (item == ELQe.ULf1(79884) || item == ELQe.ULf1(79896))
                {
                    InsertTexts[item] = item;
                }
                else
                {
                    InsertTexts[item] = ELQe.ULf1(80092) + item;
                }
            }

            Categories.Add(PageCategory);
            CategoryItems.Add(PageCategory, new[]
            {
                ELQe.ULf1(80106)
            });
            // Page, window, cursor and boolean items insert unchanged.
            foreach (var item in CategoryItems[PageCategory])
            {
                InsertTexts[item] = item;
            }

            Categories.Add(WindowCategory);
            CategoryItems.Add(WindowCategory, new[]
            {
                ELQe.ULf1(80126),
                ELQe.ULf1(80154),
                ELQe.ULf1(80184),
                ELQe.ULf1(80216)
            });
            foreach (var item in CategoryItems[WindowCategory])
            {
                InsertTexts[item] = item;
            }

            Categories.Add(CursorCategory);
            CategoryItems.Add(CursorCategory, new[]
            {
                ELQe.ULf1(80248),
                ELQe.ULf1(80268),
                ELQe.ULf1(80288),
                ELQe.ULf1(80302),
                ELQe.ULf1(80316),
                ELQe.ULf1(80340),
                ELQe.ULf1(80364)
            });
            foreach (var item in CategoryItems[CursorCategory])
            {
                InsertTexts[item] = item;
            }

            Categories.Add(NumberCategory);
            CategoryItems.Add(NumberCategory, new[]
            {
                ELQe.ULf1(79734),
                ELQe.ULf1(79794),
                ELQe.ULf1(79842)
            });
            // Number and string items share one prefix, while math items use another.
            foreach (var item in CategoryItems[NumberCategory])
            {
                InsertTexts[item] = ELQe.ULf1(80384) + item;
            }

            Categories.Add(StringCategory);
            CategoryItems.Add(StringCategory, new[]
            {
                ELQe.ULf1(80398),
                ELQe.ULf1(80414),
                ELQe.ULf1(80444),
                ELQe.ULf1(80482),
                ELQe.ULf1(80518),
                ELQe.ULf1(80566),
                ELQe.ULf1(80622),
                ELQe.ULf1(80692),
                ELQe.ULf1(80728),
                ELQe.ULf1(80780),
                ELQe.ULf1(80824),
                ELQe.ULf1(80864),
                ELQe.ULf1(80894),
                ELQe.ULf1(80924),
                ELQe.ULf1(80940)
            });
            foreach (var item in CategoryItems[StringCategory])
            {
                InsertTexts[item] = ELQe.ULf1(80384) + item;
            }

            Categories.Add(MathCategory);
            CategoryItems.Add(MathCategory, new[]
            {
                ELQe.ULf1(80964),
                ELQe.ULf1(18804),
                ELQe.ULf1(80970),
                ELQe.ULf1(28644),
                ELQe.ULf1(18342),
                ELQe.ULf1(80976),
                ELQe.ULf1(80992),
                ELQe.ULf1(81010),
                ELQe.ULf1(81028),
                ELQe.ULf1(81046),
                ELQe.ULf1(81070),
                ELQe.ULf1(81088),
                ELQe.ULf1(81104),
                ELQe.ULf1(81120),
                ELQe.ULf1(81140),
                ELQe.ULf1(81156),
                ELQe.ULf1(81176),
                ELQe.ULf1(81196),
                ELQe.ULf1(81216),
                ELQe.ULf1(81236),
                ELQe.ULf1(81252),
                ELQe.ULf1(81270)
            });
            foreach (var item in CategoryItems[MathCategory])
            {
                InsertTexts[item] = ELQe.ULf1(81286) + item;
            }

            Categories.Add(DateCategory);
            CategoryItems.Add(DateCategory, new[]
            {
                ELQe.ULf1(81300),
                ELQe.ULf1(81310),
                ELQe.ULf1(81328),
                ELQe.ULf1(81350),
                ELQe.ULf1(81370),
                ELQe.ULf1(81402),
                ELQe.ULf1(81432),
                ELQe.ULf1(81456),
                ELQe.ULf1(81494),
                ELQe.ULf1(81522),
                ELQe.ULf1(81546),
                ELQe.ULf1(81578),
                ELQe.ULf1(81606),
                ELQe.ULf1(81628),
                ELQe.ULf1(81670),
                ELQe.ULf1(81698),
                ELQe.ULf1(81724),
                ELQe.ULf1(81760),
                ELQe.ULf1(81790),
                ELQe.ULf1(81834),
                ELQe.ULf1(81868),
                ELQe.ULf1(81898),
                ELQe.ULf1(81932),
                ELQe.ULf1(81970),
                ELQe.ULf1(82002),
                ELQe.ULf1(82032),
                ELQe.ULf1(82052),
                ELQe.ULf1(82096),
                ELQe.ULf1(82140),
                ELQe.ULf1(82176),
                ELQe.ULf1(82208),
                ELQe.ULf1(82238),
                ELQe.ULf1(82324),
                ELQe.ULf1(82346),
                ELQe.ULf1(82380),
                ELQe.ULf1(82418),
                ELQe.ULf1(82448),
                ELQe.ULf1(82482),
                ELQe.ULf1(82524),
                ELQe.ULf1(82566)
            });
            // Date items fall into three groups: two get one prefix, two insert unchanged, and the
            // rest get a second prefix.
            foreach (var item in CategoryItems[DateCategory])
            {
                if (item == ELQe.ULf1(81932) || item == ELQe.ULf1(82238))
                {
                    InsertTexts[item] = ELQe.ULf1(82608) + item;
                }
                else if (item == ELQe.ULf1(81300) || item == ELQe.ULf1(81310))
                {
                    InsertTexts[item] = item;
                }
                else
                {
                    InsertTexts[item] = ELQe.ULf1(82622) + item;
                }
            }

            Categories.Add(BooleanCategory);
            CategoryItems.Add(BooleanCategory, new[]
            {
                ELQe.ULf1(82634),
                ELQe.ULf1(82642),
                ELQe.ULf1(82650),
                ELQe.ULf1(82656),
                ELQe.ULf1(82664),
                ELQe.ULf1(82670),
                ELQe.ULf1(79312),
                ELQe.ULf1(82678)
            });
            foreach (var item in CategoryItems[BooleanCategory])
            {
                InsertTexts[item] = item;
            }
        }

        /// <summary>
        /// Returns a new list of category names without the two variable categories. It filters
        /// CategoryItems' keys with a predicate that negates a membership test against
        /// VariableCategories.
        /// </summary>
        public static List<string> rgNU()
        {
            return eVaz.mVap.lVD1<string>(eVaz.mVap.CVkx<string>(CategoryItems.Keys, key => !eVaz.mVap.IVRU<string>(VariableCategories, key)));
        }

        /// <summary>
        /// Rebuilds the tree only when a Host is attached, then lets the base class handle the
        /// event.
        /// </summary>
        protected override void NLXy(System.EventArgs args)
        {
            if (this.Host != null)
            {
                this.aLXb();
            }

            base.NLXy(args);
        }

        /// <summary>
        /// Replaces the variable and widget categories with the current context and rebuilds the
        /// tree. Because CategoryItems and InsertTexts are static, this changes what every instance
        /// shows.
        /// </summary>
        public void UgNV(iOWY globalVariables, IyIH localVariables, WIkm sourceWidget, WIkm targetWidget, bool showTarget)
        {
            CategoryItems[GlobalVariablesCategory] = globalVariables.COWX();
            CategoryItems[LocalVariablesCategory] = localVariables.oyIi();
            var widgetItems = new List<string>();
            // The source widget's items come first; the target is used here only when there is no
            // source.
            if (sourceWidget != null)
            {
                widgetItems.Add(WIkm.KIkp(false));
                widgetItems.AddRange(sourceWidget.wIk2(false));
            }
            else if (targetWidget != null)
            {
                widgetItems.Add(WIkm.KIkp(false));
                widgetItems.AddRange(targetWidget.wIk2(false));
            }

            // Adds a second, target-marked section. Traces: with source null, target T and
            // showTarget true, T appears twice, once from the else branch with false and once here
            // with true. Distinct source S and target T give S then T. A source equal to the
            // target with showTarget false gives one section.
            if ((showTarget && targetWidget != null)
                || (targetWidget != null && sourceWidget != null && targetWidget != sourceWidget))
            {
                widgetItems.Add(WIkm.KIkp(true));
                widgetItems.AddRange(targetWidget.wIk2(true));
            }

            var hasWidget = sourceWidget != null || targetWidget != null;
            // The prefix depends only on whether a source widget exists.
            var widgetPrefix = WIkm.tIkz(sourceWidget == null);
            string connectorPrefix;
            // With a widget, each entry of the shared property list inserts as the widget prefix
            // plus the property, and the connector prefix extends the widget prefix. Without a
            // widget, one fixed item is shown, and a fixed string is both its insert text and the
            // connector prefix.
            if (hasWidget)
            {
                widgetItems.AddRange(kqp4.Oqzs);
                foreach (var property in kqp4.Oqzs)
                {
                    InsertTexts[property] = widgetPrefix + property;
                }

                connectorPrefix = widgetPrefix + ELQe.ULf1(35498);
            }
            else
            {
                widgetItems.Add(ELQe.ULf1(35498));
                InsertTexts[ELQe.ULf1(35498)] = ELQe.ULf1(82686);
                connectorPrefix = ELQe.ULf1(82686);
            }

            var connectorItems = new List<string>
            {
                ELQe.ULf1(82700),
                ELQe.ULf1(82736),
                ELQe.ULf1(82758),
                ELQe.ULf1(82780),
                ELQe.ULf1(82802)
            };
            widgetItems.AddRange(connectorItems);
            foreach (var connectorItem in connectorItems)
            {
                // Each connector item inserts as the connector prefix, a fixed separator and the
                // item, so the result depends on which branch above ran.
                InsertTexts[connectorItem] = connectorPrefix + ELQe.ULf1(1512) + connectorItem;
            }

            CategoryItems[WidgetCategory] = widgetItems;
            this.aLXb();
        }

        /// <summary>
        /// Rebuilds the whole tree. After TS1, each category whose items pass yV7Q gets a top-level
        /// folder, which AddItems fills at indent 0. The base rebuild runs last.
        /// </summary>
        public override void aLXb()
        {
            this.TS1();
            foreach (var category in Categories)
            {
                if (eVaz.mVap.yV7Q<string>(CategoryItems[category]))
                {
                    var categoryNode = new MgNg.FolderNode { Text = category };
                    categoryNode.tCu(this);
                    this.JSA(categoryNode);
                    this.AddItems(CategoryItems[category], 0, categoryNode);
                }
            }

            base.aLXb();
        }

        /// <summary>
        /// Adds one node per item under parent at indent + 1 and recurses for items that name a
        /// category. Categories nested this way must not refer back to themselves, or the recursion
        /// never ends.
        /// </summary>
        private void AddItems(IEnumerable<string> items, int indent, rDe parent)
        {
            foreach (var item in items)
            {
                // A plain item becomes a leaf ItemNode whose insert text is its display text;
                // InsertTexts maps it only when the item is chosen.
                if (!CategoryItems.ContainsKey(item))
                {
                    var itemNode = new MgNg.ItemNode();
                    itemNode.Text = item;
                    itemNode.SetInsertText(item);
                    itemNode.tCu(this);
                    itemNode.Indent = indent + 1;
                    itemNode.YLZd(parent);
                    this.JSA(itemNode);
                }
                else if (InsertTexts.ContainsKey(item))
                {
                    // An item that names a category and has an insert text becomes a selectable
                    // node that also holds that category's items.
                    var itemNode = new MgNg.ItemNode();
                    itemNode.Text = item;
                    itemNode.SetInsertText(item);
                    itemNode.tCu(this);
                    itemNode.Indent = indent + 1;
                    itemNode.YLZd(parent);
                    this.JSA(itemNode);
                    this.AddItems(CategoryItems[item], indent + 1, itemNode);
                }
                else
                {
                    // An item that names a category but has no insert text becomes a folder only.
                    var folderNode = new MgNg.FolderNode { Text = item };
                    folderNode.tCu(this);
                    folderNode.Indent = indent + 1;
                    folderNode.YLZd(parent);
                    this.JSA(folderNode);
                    this.AddItems(CategoryItems[item], indent + 1, folderNode);
                }
            }
        }

        public MgNg()
        {
            dLvA.DLvO.MTTr();
            // Only sets up the event store; the tree is not built until UgNV, aLXb or the
            // Host-gated handler runs.
            this.itemChosenHandlers = new lIy9.WeakEvent<MgNg.aV1T>();
        }

        // Nested Types
        public partial class aV1T : System.EventArgs
        {
            /// <summary>
            /// Insert text delivered to handlers, read through bV1j.
            /// </summary>
            private readonly string text;

            public aV1T(string text) { this.text = text; }

            public string bV1j() { return this.text; }
        }

        /// <summary>
        /// Base of both node kinds. Its Key is the node's display text, so nodes with equal text
        /// share one saved collapse state.
        /// </summary>
        private abstract class KeyedNode : fD0.rDe
        {
            public string Key
            {
                get
                {
                    return this.Text;
                }
            }

            protected KeyedNode()
            {
                dLvA.DLvO.MTTr();
            }
        }

        private partial class FolderNode : KeyedNode
        {
            private readonly Guid id;

            public override Guid XLZw() { return this.id; }

            /// <summary>
            /// Toggles on activation: collapses when bLX2() holds and expands otherwise, through
            /// the control returned by nCS().
            /// </summary>
            public override void ELZm()
            {
                if (this.bLX2())
                {
                    this.nCS().Collapse(this, true, true);
                }
                else
                {
                    this.nCS().Expand(this, true, true, true);
                }
            }
        }

        private class ItemNode : KeyedNode
        {
            private readonly Guid id;
            /// <summary>
            /// AddItems sets this to the display text, and GLW5 and OL0r map it through
            /// InsertTexts.
            /// </summary>
            private string insertText;

            public override Guid XLZw() { return this.id; }

            public string GetInsertText() { return this.insertText; }

            public void SetInsertText(string value)
            {
                this.insertText = value;
            }

            public ItemNode()
            {
                dLvA.DLvO.MTTr();
                this.OCo(false);
                this.rDP(false);
                // Each node gets a fresh id, so every rebuild by aLXb produces new ids.
                this.id = Guid.NewGuid();
            }
        }
    }
}
