/*
 * Builds a tree of insertable names grouped under localized category headings, and raises
 * FunctionSelected with the text to insert when a name node is activated through KC2e or the Enter
 * key. The static constructor fills three shared tables: categoryOrder sets the heading order,
 * categoryItems maps each heading to its item names, and insertTexts maps an item name to the text
 * actually inserted, usually the name with a category-specific prefix. UpdateDynamicCategories
 * refills the local-variable, global-variable and widget entries, then calls QCRL, which rebuilds
 * the nodes from the tables through AddItemNodes. Collapsed headings are remembered by Key through
 * pdN.Yd3, and HCRp reapplies them. Because all tables are static, every instance reads and
 * changes the same data.
 */
using System;
using System.Collections.Generic;
using Localizer = global::Quaratia.Localization.Localizer;

namespace Quaratia.DocumentPanel
{
    public class FunctionListTree : fQd.wQx
    {
		/// <summary>
		/// Carries the text to insert to FunctionSelected handlers; by the time it is built, the
		/// name has already been resolved through insertTexts.
		/// </summary>
		public class FunctionSelectedEventArgs : System.EventArgs
		{
			private readonly string insertText;

			public FunctionSelectedEventArgs(string insertText)
			{
				this.insertText = insertText;
			}

			public string InsertText
			{
				get
				{
					return this.insertText;
				}
			}
		}
		/// <summary>
		/// Key is the node's displayed Text. For headings that is the translated category name, so
		/// a stored collapse preference matches only while the same translation is in use.
		/// </summary>
		private abstract class NodeBase : tQX.ElementBase
		{
			public string Key
			{
				get
				{
					return base.Text;
				}
			}
		}

		/// <summary>
		/// Heading node, built highlighted, locked and not a drop target; unlike FunctionNode, it
		/// never raises FunctionSelected.
		/// </summary>
		private class CategoryNode : FunctionListTree.NodeBase
		{
			private readonly Guid id;

			public override Guid GetId()
			{
				return this.id;
			}

			/// <summary>
			/// Each instance gets a fresh Guid, so headings created by a rebuild never share ids
			/// with earlier ones.
			/// </summary>
			public CategoryNode()
			{
				base.SetHighlighted(true);
				this.SetDropTarget(false);
                this.SetLocked(true);
                this.id = Guid.NewGuid();
			}

			/// <summary>
			/// OnToggle flips the current state through the owner, so the owner's collapse and expand
			/// callbacks, and with them the stored preference, stay in step.
			/// </summary>
			public override void OnToggle()
			{
				bool expanded = this.IsExpanded();
				if (expanded)
				{
					base.GetController().Collapse(this, true, true);
				}
				else
				{
					base.GetController().Expand(this, true, true, true);
				}
			}
		}

		/// <summary>
		/// Item node; FunctionName is the key looked up in insertTexts on activation, and
		/// AddItemNodes sets it equal to Text.
		/// </summary>
		private class FunctionNode : FunctionListTree.NodeBase
		{
			private readonly Guid id;

			private string functionName;

			public override Guid GetId()
			{
				return this.id;
			}

			public string FunctionName
			{
				get
				{
					return this.functionName;
				}
				set
				{
					this.functionName = value;
				}
			}

			public FunctionNode()
			{
                this.SetDropTarget(false);
				this.SetLocked(true);
				this.id = Guid.NewGuid();
			}
		}
        /// <summary>
        /// Holds FunctionSelected handlers; the event accessors and OnFunctionSelected go through
        /// this object instead of a delegate field.
        /// </summary>
        private readonly global::Events.WeakEvent<FunctionListTree.FunctionSelectedEventArgs> functionSelected;
        /// <summary>
        /// The two headings whose items come only from UpdateDynamicCategories; StaticCategories
        /// filters out exactly these, although the widget entry is also replaced there.
        /// </summary>
        private static readonly string[] dynamicCategories;
        /// <summary>
        /// Heading or item name to child names; a child name that is itself a key here becomes a
        /// nested node in AddItemNodes.
        /// </summary>
        private static readonly sPO.LPv<string, System.Collections.Generic.IEnumerable<string>> categoryItems;
        private static readonly string localVariablesCategory;
        private static readonly string globalVariablesCategory;
        private static readonly string mathCategory;
        private static readonly string numberCategory;
        private static readonly string stringCategory;
        private static readonly string dateCategory;
        private static readonly string booleanCategory;
        private static readonly string repeaterCategory;
        private static readonly string widgetCategory;
        private static readonly string windowCategory;
        private static readonly string cursorCategory;
        private static readonly string pageCategory;
        /// <summary>
        /// Item name to inserted text; a name with no entry is inserted unchanged. Keyed by name
        /// alone, so a name listed in two categories keeps whichever text was assigned last.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> insertTexts;
        /// <summary>
        /// Heading order used by QCRL; each entry must also be a key of categoryItems, because QCRL
        /// indexes it directly.
        /// </summary>
        private static readonly System.Collections.Generic.List<string> categoryOrder;
        public FunctionListTree()
        {
            this.functionSelected = new global::Events.WeakEvent<FunctionListTree.FunctionSelectedEventArgs>();
        }
        public event System.EventHandler<FunctionListTree.FunctionSelectedEventArgs> FunctionSelected
        {
            add
            {
                this.functionSelected.Add(value, true);
            }
            remove
            {
                this.functionSelected.Remove(value);
            }
        }
        private void OnFunctionSelected(FunctionListTree.FunctionSelectedEventArgs e)
        {
            this.functionSelected.Raise(this, e);
        }
        /// <summary>
        /// Keys of headings to show collapsed, read from pdN.Yd3 on each access and compared with
        /// node Keys in HCRp.
        /// </summary>
        private System.Collections.Generic.List<string> CollapsedCategories
        {
            get
            {
                return pdN.Yd3.LmH();
            }
        }
        /// <summary>
        /// Every node is cast to NodeBase by the foreach, so the sequence must hold only nodes of
        /// this tree, or an InvalidCastException is thrown. Matching nodes are collapsed with false
        /// flags, unlike the true flags OnToggle passes.
        /// </summary>
        public override void HCRp(System.Collections.Generic.IEnumerable<tQX.ElementBase> nodes)
        {
            System.Collections.Generic.List<string> b = this.CollapsedCategories;
            foreach (FunctionListTree.NodeBase current in nodes)
            {
                if (b.Contains(current.Key))
                {
                    this.Collapse(current, false, false);
                }
            }
        }
        /// <summary>
        /// Hands the node's Key to pdN.Yd3.Ks2; xCRC below does the same with ysV, and both cast to
        /// NodeBase in the same way.
        /// </summary>
        public override void TCRV(tQX.ElementBase node)
        {
            pdN.Yd3.Ks2(((FunctionListTree.NodeBase)node).Key);
        }
        public override void xCRC(tQX.ElementBase node)
        {
            pdN.Yd3.ysV(((FunctionListTree.NodeBase)node).Key);
        }
        /// <summary>
        /// Only a selected FunctionNode raises the event; a selected heading passes straight to
        /// base. For example, a math item maps to the 81300 string plus its name, while a column
        /// name with no entry is inserted as is. IvgF(true) is set before base.KC2e, which runs in
        /// both cases.
        /// </summary>
        public override void KC2e(tvx.evs e)
        {
            if (this.GetSelectedItem() is FunctionListTree.FunctionNode)
            {
                string text = ((FunctionListTree.FunctionNode)this.GetSelectedItem()).FunctionName;
                string text2 = (!FunctionListTree.insertTexts.ContainsKey(text)) ? text : FunctionListTree.insertTexts[text];
                this.OnFunctionSelected(new FunctionListTree.FunctionSelectedEventArgs(text2));
                e.IvgF(true);
            }
            base.KC2e(e);
        }
        /// <summary>
        /// Same lookup as KC2e, written with the test inverted, and applied only for Enter with an
        /// item selected; base.OnKeyStroke still runs afterward.
        /// </summary>
        protected internal override void OnKeyStroke(Cvq.gv7 e)
        {
            if (e.ivPu() == Quaratia.Constants.AxKeys.Enter && this.GetSelectedItem() is FunctionListTree.FunctionNode)
            {
                string text = ((FunctionListTree.FunctionNode)this.GetSelectedItem()).FunctionName;
                string text2 = FunctionListTree.insertTexts.ContainsKey(text) ? FunctionListTree.insertTexts[text] : text;
                this.OnFunctionSelected(new FunctionListTree.FunctionSelectedEventArgs(text2));
                e.RvPa(true);
            }
            base.OnKeyStroke(e);
        }
        /// <summary>
        /// Headings are translated once, when the type is initialized, so every instance and every
        /// rebuild uses the translation current at that moment.
        /// </summary>
        static FunctionListTree()
        {
            localVariablesCategory = Localizer.Translate(wxDc.FxDB.bJku(80452));
            globalVariablesCategory = Localizer.Translate(wxDc.FxDB.bJku(79938));
            mathCategory = Localizer.Translate(wxDc.FxDB.bJku(80488));
            numberCategory = Localizer.Translate(wxDc.FxDB.bJku(80504));
            stringCategory = Localizer.Translate(wxDc.FxDB.bJku(80520));
            dateCategory = Localizer.Translate(wxDc.FxDB.bJku(80532));
            booleanCategory = Localizer.Translate(wxDc.FxDB.bJku(80544));
            repeaterCategory = Localizer.Translate(wxDc.FxDB.bJku(80562));
            widgetCategory = Localizer.Translate(wxDc.FxDB.bJku(80578));
            windowCategory = Localizer.Translate(wxDc.FxDB.bJku(80618));
            cursorCategory = Localizer.Translate(wxDc.FxDB.bJku(80634));
            pageCategory = Localizer.Translate(wxDc.FxDB.bJku(36712));
            insertTexts = new System.Collections.Generic.Dictionary<string, string>();
            // Built from the two fields assigned above, so these assignments must stay before it.
            dynamicCategories = new string[] { localVariablesCategory, globalVariablesCategory };
            // These three self-mappings are overwritten by the number category loop, which assigns
            // prefixed texts to the same three names.
            insertTexts[wxDc.FxDB.bJku(80650)] = wxDc.FxDB.bJku(80650);
            insertTexts[wxDc.FxDB.bJku(80710)] = wxDc.FxDB.bJku(80710);
            insertTexts[wxDc.FxDB.bJku(80758)] = wxDc.FxDB.bJku(80758);
            categoryOrder = new System.Collections.Generic.List<string>();
            categoryItems = new sPO.LPv<string, System.Collections.Generic.IEnumerable<string>>();

            // Local, global and widget headings start with no items, so QCRL shows none of them
            // until UpdateDynamicCategories fills them.
            categoryOrder.Add(localVariablesCategory);
            categoryItems.Add(localVariablesCategory, new string[0]);
            categoryOrder.Add(globalVariablesCategory);
            categoryItems.Add(globalVariablesCategory, new string[0]);
            categoryOrder.Add(widgetCategory);
            categoryItems.Add(widgetCategory, new string[0]);

            categoryOrder.Add(repeaterCategory);
            categoryItems.Add(repeaterCategory, new string[]
            {
                wxDc.FxDB.bJku(80800), wxDc.FxDB.bJku(80812), wxDc.FxDB.bJku(80828), wxDc.FxDB.bJku(80834),
                wxDc.FxDB.bJku(80840), wxDc.FxDB.bJku(80854), wxDc.FxDB.bJku(80870), wxDc.FxDB.bJku(80888),
                wxDc.FxDB.bJku(80906), wxDc.FxDB.bJku(53670), wxDc.FxDB.bJku(80918), wxDc.FxDB.bJku(80928),
                wxDc.FxDB.bJku(80940), wxDc.FxDB.bJku(80954), wxDc.FxDB.bJku(80970), wxDc.FxDB.bJku(80988)
            });
            // The first two repeater names are inserted bare; every other name gets the 81008
            // string in front.
            foreach (string text in categoryItems[repeaterCategory])
            {
                if (text != wxDc.FxDB.bJku(80800) && text != wxDc.FxDB.bJku(80812))
                {
                    insertTexts[text] = wxDc.FxDB.bJku(81008) + text;
                }
                else
                {
                    insertTexts[text] = text;
                }
            }

            categoryOrder.Add(pageCategory);
            categoryItems.Add(pageCategory, new string[] { wxDc.FxDB.bJku(81022) });
            // Page, window, cursor and boolean items are inserted exactly as listed.
            foreach (string text in categoryItems[pageCategory])
            {
                insertTexts[text] = text;
            }

            categoryOrder.Add(windowCategory);
            categoryItems.Add(windowCategory, new string[]
            {
                wxDc.FxDB.bJku(81042), wxDc.FxDB.bJku(81070), wxDc.FxDB.bJku(81100), wxDc.FxDB.bJku(81132)
            });
            foreach (string text in categoryItems[windowCategory])
            {
                insertTexts[text] = text;
            }

            categoryOrder.Add(cursorCategory);
            categoryItems.Add(cursorCategory, new string[]
            {
                wxDc.FxDB.bJku(81164), wxDc.FxDB.bJku(81184), wxDc.FxDB.bJku(81204), wxDc.FxDB.bJku(81218),
                wxDc.FxDB.bJku(81232), wxDc.FxDB.bJku(81256), wxDc.FxDB.bJku(81280)
            });
            foreach (string text in categoryItems[cursorCategory])
            {
                insertTexts[text] = text;
            }

            categoryOrder.Add(numberCategory);
            categoryItems.Add(numberCategory, new string[]
            {
                wxDc.FxDB.bJku(80650), wxDc.FxDB.bJku(80710), wxDc.FxDB.bJku(80758)
            });
            // Number and math items share the same 81300 prefix, so both loops produce text of the
            // same shape.
            foreach (string text in categoryItems[numberCategory])
            {
                insertTexts[text] = wxDc.FxDB.bJku(81300) + text;
            }

            categoryOrder.Add(mathCategory);
            categoryItems.Add(mathCategory, new string[]
            {
                wxDc.FxDB.bJku(81314), wxDc.FxDB.bJku(81330), wxDc.FxDB.bJku(81360), wxDc.FxDB.bJku(81398),
                wxDc.FxDB.bJku(81434), wxDc.FxDB.bJku(81482), wxDc.FxDB.bJku(81538), wxDc.FxDB.bJku(81608),
                wxDc.FxDB.bJku(81644), wxDc.FxDB.bJku(81696), wxDc.FxDB.bJku(81740), wxDc.FxDB.bJku(81780),
                wxDc.FxDB.bJku(81810), wxDc.FxDB.bJku(81840), wxDc.FxDB.bJku(81856)
            });
            foreach (string text in categoryItems[mathCategory])
            {
                insertTexts[text] = wxDc.FxDB.bJku(81300) + text;
            }

            categoryOrder.Add(stringCategory);
            categoryItems.Add(stringCategory, new string[]
            {
                wxDc.FxDB.bJku(81880), wxDc.FxDB.bJku(19750), wxDc.FxDB.bJku(81886), wxDc.FxDB.bJku(29808),
                wxDc.FxDB.bJku(19288), wxDc.FxDB.bJku(81892), wxDc.FxDB.bJku(81908), wxDc.FxDB.bJku(81926),
                wxDc.FxDB.bJku(81944), wxDc.FxDB.bJku(81962), wxDc.FxDB.bJku(81986), wxDc.FxDB.bJku(82004),
                wxDc.FxDB.bJku(82020), wxDc.FxDB.bJku(82036), wxDc.FxDB.bJku(82056), wxDc.FxDB.bJku(82072),
                wxDc.FxDB.bJku(82092), wxDc.FxDB.bJku(82112), wxDc.FxDB.bJku(82132), wxDc.FxDB.bJku(82152),
                wxDc.FxDB.bJku(82168), wxDc.FxDB.bJku(82186)
            });
            foreach (string text in categoryItems[stringCategory])
            {
                insertTexts[text] = wxDc.FxDB.bJku(82202) + text;
            }

            categoryOrder.Add(dateCategory);
            categoryItems.Add(dateCategory, new string[]
            {
                wxDc.FxDB.bJku(82216), wxDc.FxDB.bJku(82226), wxDc.FxDB.bJku(82244), wxDc.FxDB.bJku(82266),
                wxDc.FxDB.bJku(82286), wxDc.FxDB.bJku(82318), wxDc.FxDB.bJku(82348), wxDc.FxDB.bJku(82372),
                wxDc.FxDB.bJku(82410), wxDc.FxDB.bJku(82438), wxDc.FxDB.bJku(82462), wxDc.FxDB.bJku(82494),
                wxDc.FxDB.bJku(82522), wxDc.FxDB.bJku(82544), wxDc.FxDB.bJku(82586), wxDc.FxDB.bJku(82614),
                wxDc.FxDB.bJku(82640), wxDc.FxDB.bJku(82676), wxDc.FxDB.bJku(82706), wxDc.FxDB.bJku(82750),
                wxDc.FxDB.bJku(82784), wxDc.FxDB.bJku(82814), wxDc.FxDB.bJku(82848), wxDc.FxDB.bJku(82886),
                wxDc.FxDB.bJku(82918), wxDc.FxDB.bJku(82948), wxDc.FxDB.bJku(82968), wxDc.FxDB.bJku(83012),
                wxDc.FxDB.bJku(83056), wxDc.FxDB.bJku(83092), wxDc.FxDB.bJku(83124), wxDc.FxDB.bJku(83154),
                wxDc.FxDB.bJku(83240), wxDc.FxDB.bJku(83262), wxDc.FxDB.bJku(83296), wxDc.FxDB.bJku(83334),
                wxDc.FxDB.bJku(83364), wxDc.FxDB.bJku(83398), wxDc.FxDB.bJku(83440), wxDc.FxDB.bJku(83482)
            });
            // Three-way choice: the 82848 and 83154 names get the 83524 prefix, the 82216 and
            // 82226 names stay bare, and all others get the 83538 prefix.
            foreach (string text in categoryItems[dateCategory])
            {
                if (text == wxDc.FxDB.bJku(82848) || text == wxDc.FxDB.bJku(83154))
                {
                    insertTexts[text] = wxDc.FxDB.bJku(83524) + text;
                }
                else if (text != wxDc.FxDB.bJku(82216) && text != wxDc.FxDB.bJku(82226))
                {
                    insertTexts[text] = wxDc.FxDB.bJku(83538) + text;
                }
                else
                {
                    insertTexts[text] = text;
                }
            }

            categoryOrder.Add(booleanCategory);
            categoryItems.Add(booleanCategory, new string[]
            {
                wxDc.FxDB.bJku(83550), wxDc.FxDB.bJku(83558), wxDc.FxDB.bJku(83566), wxDc.FxDB.bJku(83572),
                wxDc.FxDB.bJku(83580), wxDc.FxDB.bJku(83586), wxDc.FxDB.bJku(80228), wxDc.FxDB.bJku(83594)
            });
            foreach (string text in categoryItems[booleanCategory])
            {
                insertTexts[text] = text;
            }
        }
        /// <summary>
        /// Returns a new list on each call: every categoryItems key except the two in
        /// dynamicCategories.
        /// </summary>
        public static System.Collections.Generic.List<string> StaticCategories
        {
            get
            {
                return
                    new System.Collections.Generic.List<string>(
                    System.Linq.Enumerable.Where<string>(FunctionListTree.categoryItems.Keys,
                    key => !System.Linq.Enumerable.Contains<string>(FunctionListTree.dynamicCategories, key)));
            }
        }
		/// <summary>
		/// Rebuilds the nodes before the base handler runs, but only when Host is set.
		/// </summary>
		protected override void BC23(System.EventArgs e)
		{
			if (this.Host != null)
			{
				this.QCRL();
			}
			base.BC23(e);
		}
		/// <summary>
		/// Replaces the three dynamic entries in the shared tables and rebuilds. Entries that
		/// earlier calls added to insertTexts stay there and are overwritten only when the same
		/// name comes up again.
		/// </summary>
		public void UpdateDynamicCategories(dml.smr variableSet, lFX.aFp scope, UJo.BJY thisWidget, UJo.BJY targetWidget, bool includeTarget)
		{
			// Enumerable.Select is deferred, so scope is read each time this entry is enumerated,
			// including twice in QCRL (Count and AddItemNodes), not at this call.
			FunctionListTree.categoryItems[FunctionListTree.localVariablesCategory] = System.Linq.Enumerable.Select<NFW.LFD, string>(scope, literal => literal.Name);
			FunctionListTree.categoryItems[FunctionListTree.globalVariablesCategory] = variableSet.Psj8();
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			// The first block takes columns from thisWidget if present, otherwise from
			// targetWidget, each preceded by the false-form prefix.
			if (thisWidget != null)
			{
				list.Add(UJo.BJY.GetTrimmedColumnNamePrefix(false));
				list.AddRange(thisWidget.GetColumnNames(false));
			}
			else if (targetWidget != null)
			{
				list.Add(UJo.BJY.GetTrimmedColumnNamePrefix(false));
				list.AddRange(targetWidget.GetColumnNames(false));
			}
			// Example: thisWidget null, targetWidget T, includeTarget true gives the false prefix
			// and T's false columns, then the true prefix and T's true columns. With includeTarget
			// false, the true block appears only when both widgets exist and differ.
			if (includeTarget)
			{
				if (targetWidget != null)
				{
					list.Add(UJo.BJY.GetTrimmedColumnNamePrefix(true));
					list.AddRange(targetWidget.GetColumnNames(true));
				}
			}
			else if (thisWidget != null && targetWidget != null && targetWidget != thisWidget)
			{
				list.Add(UJo.BJY.GetTrimmedColumnNamePrefix(true));
				list.AddRange(targetWidget.GetColumnNames(true));
			}
			bool flag = thisWidget != null || targetWidget != null;
			// The argument is true exactly when there is no thisWidget, so the prefix follows
			// whichever widget supplied the first column block.
			string str = UJo.BJY.GetColumnNamePrefix(thisWidget == null);
			string itemPrefix;
			// With any widget, the common property names are listed and each is inserted behind
			// str. The five names below then get str plus the 36644 string as their base.
			if (flag)
			{
				list.AddRange(WidgetProperties.CommonNames);
				foreach (string text in WidgetProperties.CommonNames)
				{
					FunctionListTree.insertTexts[text] = str + text;
				}
				itemPrefix = str + wxDc.FxDB.bJku(36644);
			}
			else
			{
				// With no widget, one 36644 item is listed, inserted as the 83602 string, which
				// also becomes the base for the five names below.
				list.Add(wxDc.FxDB.bJku(36644));
				FunctionListTree.insertTexts[wxDc.FxDB.bJku(36644)] = wxDc.FxDB.bJku(83602);
				itemPrefix = wxDc.FxDB.bJku(83602);
			}
			System.Collections.Generic.List<string> list2 = new System.Collections.Generic.List<string>();
			list2.Add(wxDc.FxDB.bJku(83616));
			list2.Add(wxDc.FxDB.bJku(83652));
			list2.Add(wxDc.FxDB.bJku(83674));
			list2.Add(wxDc.FxDB.bJku(83696));
			list2.Add(wxDc.FxDB.bJku(83718));
			list.AddRange(list2);
			foreach (string text in list2)
			{
				// Example: with a widget, name X inserts as str, then the 36644 string, then the
				// 1512 string, then X.
				FunctionListTree.insertTexts[text] = itemPrefix + wxDc.FxDB.bJku(1512) + text;
			}
			// The widget category is assigned last, after all of its insert texts exist.
			// QCRL then shows the new lists.
			FunctionListTree.categoryItems[FunctionListTree.widgetCategory] = list;
			this.QCRL();
		}
		/// <summary>
		/// Rebuilds all nodes from the static tables after calling YHJ, then runs base.QCRL once
		/// every node is added.
		/// </summary>
		public override void QCRL()
		{
			this.YHJ();
			FunctionListTree.CategoryNode categoryNode = null;
			System.Collections.Generic.List<string>.Enumerator enumerator = FunctionListTree.categoryOrder.GetEnumerator();
			try
			{
                while (enumerator.MoveNext())
                {
                    string text = enumerator.Current;
                    // A heading is added only if its category has at least one item; for the
                    // local-variable entry, this enumerates the scope projection.
                    if (System.Linq.Enumerable.Count<string>(FunctionListTree.categoryItems[text]) > 0)
                    {
                        categoryNode = new FunctionListTree.CategoryNode
                        {
                            Text = text
                        };
                        // The owner must be set before adding, because OnToggle reaches the tree
                        // through GetController.
                        categoryNode.SetController(this);
                        this.TH4(categoryNode);
                        // Level 0 gives the direct children Indent 1; nested levels add one more
                        // each.
                        this.AddItemNodes(FunctionListTree.categoryItems[text], 0, categoryNode);
                    }
                }
			}
			finally
			{
				enumerator.Dispose();
			}
			base.QCRL();
		}
		/// <summary>
		/// Adds one node per item under parent, recursing into items that are themselves
		/// categoryItems keys. This relies on no category listing itself, directly or through
		/// another, or the recursion would not end.
		/// </summary>
		private void AddItemNodes(System.Collections.Generic.IEnumerable<string> items, int level, tQX.ElementBase parent)
		{
			System.Collections.Generic.IEnumerator<string> enumerator = items.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					string text = enumerator.Current;
					// A plain name becomes a leaf FunctionNode.
					if (!FunctionListTree.categoryItems.ContainsKey(text))
					{
						FunctionListTree.FunctionNode functionNode2 = new FunctionListTree.FunctionNode
						{
							Text = text
						};
                        functionNode2.FunctionName = text;
						functionNode2.SetController(this);
						functionNode2.Indent = level + 1;
						functionNode2.SetParent(parent);
						FunctionListTree.FunctionNode functionNode = functionNode2;
						this.TH4(functionNode);
					}
					else if (FunctionListTree.insertTexts.ContainsKey(text))
					{
						FunctionListTree.FunctionNode functionNode2 = new FunctionListTree.FunctionNode
						{
							Text = text
						};
                        functionNode2.FunctionName = text;
						functionNode2.SetController(this);
						functionNode2.Indent = level + 1;
						functionNode2.SetParent(parent);
						FunctionListTree.FunctionNode functionNode = functionNode2;
						this.TH4(functionNode);
						this.AddItemNodes(FunctionListTree.categoryItems[text], level + 1, functionNode);
					}
					else
					{
						FunctionListTree.CategoryNode categoryNode2 = new FunctionListTree.CategoryNode
						{
							Text = text
						};
						categoryNode2.SetController(this);
						categoryNode2.Indent = level + 1;
						categoryNode2.SetParent(parent);
						FunctionListTree.CategoryNode categoryNode = categoryNode2;
						this.TH4(categoryNode);
						this.AddItemNodes(FunctionListTree.categoryItems[text], level + 1, categoryNode);
					}
				}
			}
			finally
			{
				// The null check before Dispose follows the usual foreach expansion; GetEnumerator
				// on items is expected to return an enumerator.
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
		}
	}
}
