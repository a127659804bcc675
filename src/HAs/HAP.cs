/*
 * Shows a tree menu of insertable names grouped by category, and raises an event with the text to
 * insert when an item is clicked or chosen with Enter. The static constructor builds three shared
 * tables: the fixed category order, each category's item list, and a map from item name to insert
 * text. djBp refills the variable, local-variable and widget categories for a given context and
 * then rebuilds. dFdO rebuilds the tree from those tables. Collapsed state is kept by node Key in
 * Gei.deX and reapplied through CFdn, and subscribers are held through a weak event.
 */
using System.Linq;
using Quaratia;
using fraD;

namespace HAs
{
	public partial class HAP : eVe.AVr
	{
		public partial class SZj : System.EventArgs
		{
			/// <summary>
			/// Text the selected item inserts. It is resolved from insertTexts, or is the item name
			/// when there is no entry, and sOTP returns it.
			/// </summary>
			private readonly string insertText;

			public string sOTP()
			{
				return insertText;
			}
		}

		/// <summary>
		/// Base for both node kinds. Key is the node's display Text, so nodes with equal text share
		/// one stored collapsed state.
		/// </summary>
		private abstract class MenuNode : jVJ.OVo
		{
			public string Key
			{
				get
				{
					return Text;
				}
			}

			protected MenuNode()
			{
				Lraj.eraw.uYtZJ6();
			}
		}

		private class CategoryNode : MenuNode
		{
			/// <summary>
			/// A new Guid is made for each instance, so every rebuild gives every node a fresh id.
			/// </summary>
			private readonly System.Guid id;

			public override System.Guid GetId()
			{
				return id;
			}

			public CategoryNode()
			{
				Lraj.eraw.uYtZJ6();
				xHd(true);
				IHb(false);
				IH1(false);
				id = System.Guid.NewGuid();
			}

			/// <summary>
			/// Toggles the category: it collapses when expanded and expands otherwise.
			/// </summary>
			public override void qFmr()
			{
				if (IsExpanded())
				{
					GetTree().Collapse(this, true, true);
				}
				else
				{
					GetTree().Expand(this, true, true, true);
				}
			}
		}

		/// <summary>
		/// Leaf or selectable node. ItemName is the lookup key into insertTexts, and AddItems sets
		/// it to the same string as Text.
		/// </summary>
		private class ItemNode : MenuNode
		{
			private readonly System.Guid id;

			private string itemName;

			public override System.Guid GetId()
			{
				return id;
			}

			public string ItemName
			{
				get
				{
					return itemName;
				}
				set
				{
					itemName = value;
				}
			}

			public ItemNode()
			{
				Lraj.eraw.uYtZJ6();
				IHb(false);
				IH1(false);
				id = System.Guid.NewGuid();
			}
		}

		/// <summary>
		/// Category display names, resolved once in the static constructor through DfF.nf1.i2JE.
		/// They are also the keys of categoryItems and categoryOrder.
		/// </summary>
		private static readonly string variablesCategory;

		private static readonly string localVariablesCategory;

		private static readonly string propertiesCategory;

		private static readonly string commonPropertiesCategory;

		private static readonly string functionsCategory;

		private static readonly string methodsCategory;

		private static readonly string operatorsCategory;

		private static readonly string mathCategory;

		private static readonly string widgetsCategory;

		private static readonly string windowCategory;

		private static readonly string pageCategory;

		private static readonly string cursorCategory;

		/// <summary>
		/// Item name to insert text. It is static, so every instance shares it, and djBp adds
		/// entries that remain for later contexts.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<string, string> insertTexts;

		/// <summary>
		/// Holds the item-selected subscribers. AjB0 and hjBC add and remove them, and
		/// OnItemSelected raises them.
		/// </summary>
		private readonly WeakEvents.WeakEvent<SZj> itemSelectedHandlers;

		/// <summary>
		/// Left out of DjBb's list, but dFdO still shows these categories whenever they have items.
		/// </summary>
		private static readonly string[] hiddenCategories;

		/// <summary>
		/// Category name to its items. AddItems also checks item names against these keys to decide
		/// whether an item has children.
		/// </summary>
		private static readonly hdO.ydF<string, System.Collections.Generic.IEnumerable<string>> categoryItems;

		/// <summary>
		/// Sets the display order, because dFdO walks this list rather than the dictionary keys.
		/// </summary>
		private static readonly System.Collections.Generic.List<string> categoryOrder;

		[System.Runtime.CompilerServices.SpecialName]
		public void AjB0(System.EventHandler<SZj> handler)
		{
			itemSelectedHandlers.Add(handler, true);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void hjBC(System.EventHandler<SZj> handler)
		{
			itemSelectedHandlers.Remove(handler);
		}

		private void OnItemSelected(SZj args)
		{
			itemSelectedHandlers.Raise(this, args);
		}

		/// <summary>
		/// Keys of nodes recorded as collapsed in the shared store.
		/// </summary>
		private System.Collections.Generic.List<string> GetCollapsedKeys()
		{
			return Gei.deX.YnT();
		}

		/// <summary>
		/// Collapses each node whose Key is in the stored list. Each node is cast to MenuNode, so
		/// every node passed here must be one.
		/// </summary>
		public override void CFdn(System.Collections.Generic.IEnumerable<jVJ.OVo> nodes)
		{
			System.Collections.Generic.List<string> collapsedKeys = GetCollapsedKeys();
			foreach (jVJ.OVo node in nodes)
			{
				MenuNode menuNode = (MenuNode)node;
				if (collapsedKeys.Contains(menuNode.Key))
				{
					Collapse(menuNode, false, false);
				}
			}
		}

		public override void cFdJ(jVJ.OVo node)
		{
			// Passes the node's Key to the shared store through tYP. hFdB does the same through
			// JYW.
			Gei.deX.tYP(((MenuNode)node).Key);
		}

		public override void hFdB(jVJ.OVo node)
		{
			Gei.deX.JYW(((MenuNode)node).Key);
		}

		/// <summary>
		/// When the selected node fZq() is an ItemNode, it resolves the insert text and raises the
		/// event; the base handler runs in every case. For example, an item with no insertTexts
		/// entry inserts its own name unchanged.
		/// </summary>
		public override void uFrH(B5z.g5l args)
		{
			if (fZq() is ItemNode)
			{
				string name = ((ItemNode)fZq()).ItemName;
				string text;
				if (insertTexts.ContainsKey(name))
				{
					text = insertTexts[name];
				}
				else
				{
					text = name;
				}
				OnItemSelected(new SZj(text));
				args.IqF5(true);
			}
			base.uFrH(args);
		}

		/// <summary>
		/// Gives the Enter key the same path as a click, and only for ItemNodes. Other keys and
		/// node types go straight to the base handler.
		/// </summary>
		protected internal override void YFvo(P7V.y7K args)
		{
			if (args.sqFb() == Quaratia.Constants.AxKeys.Enter && fZq() is ItemNode)
			{
				string name = ((ItemNode)fZq()).ItemName;
				string text;
				if (insertTexts.ContainsKey(name))
				{
					text = insertTexts[name];
				}
				else
				{
					text = name;
				}
				OnItemSelected(new SZj(text));
				args.CqFz(true);
			}
			base.YFvo(args);
		}

		/// <summary>
		/// Order matters here: the category names must exist before hiddenCategories, categoryOrder
		/// and categoryItems use them, and insertTexts must exist before any entry is written.
		/// </summary>
		static HAP()
		{
			Lraj.eraw.uYtZJ6();
			variablesCategory = DfF.nf1.i2JE(xraI.qESJ(80064));
			localVariablesCategory = DfF.nf1.i2JE(xraI.qESJ(79550));
			propertiesCategory = DfF.nf1.i2JE(xraI.qESJ(80100));
			commonPropertiesCategory = DfF.nf1.i2JE(xraI.qESJ(80116));
			functionsCategory = DfF.nf1.i2JE(xraI.qESJ(80132));
			methodsCategory = DfF.nf1.i2JE(xraI.qESJ(80144));
			operatorsCategory = DfF.nf1.i2JE(xraI.qESJ(80156));
			mathCategory = DfF.nf1.i2JE(xraI.qESJ(80174));
			widgetsCategory = DfF.nf1.i2JE(xraI.qESJ(80190));
			windowCategory = DfF.nf1.i2JE(xraI.qESJ(80230));
			pageCategory = DfF.nf1.i2JE(xraI.qESJ(80246));
			cursorCategory = DfF.nf1.i2JE(xraI.qESJ(36348));
			insertTexts = new System.Collections.Generic.Dictionary<string, string>();
			hiddenCategories = new string[2]
			{
				variablesCategory,
				localVariablesCategory
			};
			// These three keys are the same strings as the common-properties items, so the loop at
			// the common-properties step later overwrites them with the prefixed form.
			insertTexts[xraI.qESJ(80262)] = xraI.qESJ(80262);
			insertTexts[xraI.qESJ(80322)] = xraI.qESJ(80322);
			insertTexts[xraI.qESJ(80370)] = xraI.qESJ(80370);
			categoryOrder = new System.Collections.Generic.List<string>();
			categoryItems = new hdO.ydF<string, System.Collections.Generic.IEnumerable<string>>();
			// Variables, local variables and widgets start empty. djBp fills them, and dFdO skips
			// them until then.
			categoryOrder.Add(variablesCategory);
			categoryItems.Add(variablesCategory, new string[0]);
			categoryOrder.Add(localVariablesCategory);
			categoryItems.Add(localVariablesCategory, new string[0]);
			categoryOrder.Add(widgetsCategory);
			categoryItems.Add(widgetsCategory, new string[0]);
			categoryOrder.Add(mathCategory);
			categoryItems.Add(mathCategory, new string[16]
			{
				xraI.qESJ(80412),
				xraI.qESJ(80424),
				xraI.qESJ(80440),
				xraI.qESJ(80446),
				xraI.qESJ(80452),
				xraI.qESJ(80466),
				xraI.qESJ(80482),
				xraI.qESJ(80500),
				xraI.qESJ(80518),
				xraI.qESJ(53306),
				xraI.qESJ(80530),
				xraI.qESJ(80540),
				xraI.qESJ(80552),
				xraI.qESJ(80566),
				xraI.qESJ(80582),
				xraI.qESJ(80600)
			});
			// The first two math items insert their bare name, and the other fourteen get the
			// prefix qESJ(80620).
			foreach (string item in categoryItems[mathCategory])
			{
				if (item != xraI.qESJ(80412) && item != xraI.qESJ(80424))
				{
					insertTexts[item] = xraI.qESJ(80620) + item;
				}
				else
				{
					insertTexts[item] = item;
				}
			}
			categoryOrder.Add(cursorCategory);
			categoryItems.Add(cursorCategory, new string[1]
			{
				xraI.qESJ(80634)
			});
			// Cursor, window, page and operator items insert exactly their names.
			foreach (string item in categoryItems[cursorCategory])
			{
				insertTexts[item] = item;
			}
			categoryOrder.Add(windowCategory);
			categoryItems.Add(windowCategory, new string[4]
			{
				xraI.qESJ(80654),
				xraI.qESJ(80682),
				xraI.qESJ(80712),
				xraI.qESJ(80744)
			});
			foreach (string item in categoryItems[windowCategory])
			{
				insertTexts[item] = item;
			}
			categoryOrder.Add(pageCategory);
			categoryItems.Add(pageCategory, new string[7]
			{
				xraI.qESJ(80776),
				xraI.qESJ(80796),
				xraI.qESJ(80816),
				xraI.qESJ(80830),
				xraI.qESJ(80844),
				xraI.qESJ(80868),
				xraI.qESJ(80892)
			});
			foreach (string item in categoryItems[pageCategory])
			{
				insertTexts[item] = item;
			}
			categoryOrder.Add(commonPropertiesCategory);
			categoryItems.Add(commonPropertiesCategory, new string[3]
			{
				xraI.qESJ(80262),
				xraI.qESJ(80322),
				xraI.qESJ(80370)
			});
			foreach (string item in categoryItems[commonPropertiesCategory])
			{
				// Common and ordinary properties share the prefix qESJ(80912).
				insertTexts[item] = xraI.qESJ(80912) + item;
			}
			categoryOrder.Add(propertiesCategory);
			categoryItems.Add(propertiesCategory, new string[15]
			{
				xraI.qESJ(80926),
				xraI.qESJ(80942),
				xraI.qESJ(80972),
				xraI.qESJ(81010),
				xraI.qESJ(81046),
				xraI.qESJ(81094),
				xraI.qESJ(81150),
				xraI.qESJ(81220),
				xraI.qESJ(81256),
				xraI.qESJ(81308),
				xraI.qESJ(81352),
				xraI.qESJ(81392),
				xraI.qESJ(81422),
				xraI.qESJ(81452),
				xraI.qESJ(81468)
			});
			foreach (string item in categoryItems[propertiesCategory])
			{
				insertTexts[item] = xraI.qESJ(80912) + item;
			}
			categoryOrder.Add(functionsCategory);
			categoryItems.Add(functionsCategory, new string[22]
			{
				xraI.qESJ(81492),
				xraI.qESJ(19750),
				xraI.qESJ(81498),
				xraI.qESJ(29808),
				xraI.qESJ(19288),
				xraI.qESJ(81504),
				xraI.qESJ(81520),
				xraI.qESJ(81538),
				xraI.qESJ(81556),
				xraI.qESJ(81574),
				xraI.qESJ(81598),
				xraI.qESJ(81616),
				xraI.qESJ(81632),
				xraI.qESJ(81648),
				xraI.qESJ(81668),
				xraI.qESJ(81684),
				xraI.qESJ(81704),
				xraI.qESJ(81724),
				xraI.qESJ(81744),
				xraI.qESJ(81764),
				xraI.qESJ(81780),
				xraI.qESJ(81798)
			});
			foreach (string item in categoryItems[functionsCategory])
			{
				// Every function item gets the prefix qESJ(81814).
				insertTexts[item] = xraI.qESJ(81814) + item;
			}
			categoryOrder.Add(methodsCategory);
			categoryItems.Add(methodsCategory, new string[40]
			{
				xraI.qESJ(81828),
				xraI.qESJ(81838),
				xraI.qESJ(81856),
				xraI.qESJ(81878),
				xraI.qESJ(81898),
				xraI.qESJ(81930),
				xraI.qESJ(81960),
				xraI.qESJ(81984),
				xraI.qESJ(82022),
				xraI.qESJ(82050),
				xraI.qESJ(82074),
				xraI.qESJ(82106),
				xraI.qESJ(82134),
				xraI.qESJ(82156),
				xraI.qESJ(82198),
				xraI.qESJ(82226),
				xraI.qESJ(82252),
				xraI.qESJ(82288),
				xraI.qESJ(82318),
				xraI.qESJ(82362),
				xraI.qESJ(82396),
				xraI.qESJ(82426),
				xraI.qESJ(82460),
				xraI.qESJ(82498),
				xraI.qESJ(82530),
				xraI.qESJ(82560),
				xraI.qESJ(82580),
				xraI.qESJ(82624),
				xraI.qESJ(82668),
				xraI.qESJ(82704),
				xraI.qESJ(82736),
				xraI.qESJ(82766),
				xraI.qESJ(82852),
				xraI.qESJ(82874),
				xraI.qESJ(82908),
				xraI.qESJ(82946),
				xraI.qESJ(82976),
				xraI.qESJ(83010),
				xraI.qESJ(83052),
				xraI.qESJ(83094)
			});
			// Two methods get the prefix qESJ(83136), two insert their bare name, and the
			// remaining thirty-six get qESJ(83150).
			foreach (string item in categoryItems[methodsCategory])
			{
				if (item == xraI.qESJ(82460) || item == xraI.qESJ(82766))
				{
					insertTexts[item] = xraI.qESJ(83136) + item;
				}
				else if (item == xraI.qESJ(81828) || item == xraI.qESJ(81838))
				{
					insertTexts[item] = item;
				}
				else
				{
					insertTexts[item] = xraI.qESJ(83150) + item;
				}
			}
			categoryOrder.Add(operatorsCategory);
			categoryItems.Add(operatorsCategory, new string[8]
			{
				xraI.qESJ(83162),
				xraI.qESJ(83170),
				xraI.qESJ(83178),
				xraI.qESJ(83184),
				xraI.qESJ(83192),
				xraI.qESJ(83198),
				xraI.qESJ(79840),
				xraI.qESJ(83206)
			});
			foreach (string item in categoryItems[operatorsCategory])
			{
				insertTexts[item] = item;
			}
		}

		/// <summary>
		/// Names of all categories except the hidden ones, in the order categoryItems yields its
		/// keys.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static System.Collections.Generic.List<string> DjBb()
		{
			return categoryItems.Keys.Where(key => !hiddenCategories.Contains(key)).ToList();
		}

		/// <summary>
		/// Rebuilds only once Host is set, then lets the base class handle the event.
		/// </summary>
		protected override void MFdD(System.EventArgs args)
		{
			if (Host != null)
			{
				dFdO();
			}
			base.MFdD(args);
		}

		/// <summary>
		/// Refills the context-dependent categories and rebuilds. For example, with thisWidget set
		/// and a different targetWidget, the list gets header J2CL(false) with thisWidget's
		/// p2CQ(false) entries, then header J2CL(true) with targetWidget's p2CQ(true) entries. With
		/// only targetWidget and showTarget false, it gets only the false pass, taken from
		/// targetWidget.
		/// </summary>
		public void djBp(glq.ylu variableSource, Q98.Q9a localVariableSource, OR9.TRR thisWidget, OR9.TRR targetWidget, bool showTarget)
		{
			categoryItems[variablesCategory] = variableSource.nY0t();
			categoryItems[localVariablesCategory] = localVariableSource.eg1a();
			System.Collections.Generic.List<string> widgets = new System.Collections.Generic.List<string>();
			if (thisWidget != null)
			{
				widgets.Add(OR9.TRR.J2CL(false));
				widgets.AddRange(thisWidget.p2CQ(false));
			}
			else if (targetWidget != null)
			{
				widgets.Add(OR9.TRR.J2CL(false));
				widgets.AddRange(targetWidget.p2CQ(false));
			}
			if (targetWidget != null && (showTarget || (thisWidget != null && targetWidget != thisWidget)))
			{
				widgets.Add(OR9.TRR.J2CL(true));
				widgets.AddRange(targetWidget.p2CQ(true));
			}
			bool hasWidget = thisWidget != null || targetWidget != null;
			// The prefix depends only on whether thisWidget is null. It is applied to every VIB0
			// name and to the member entries below.
			string prefix = OR9.TRR.U2Ch(thisWidget == null);
			if (hasWidget)
			{
				widgets.AddRange(frMp.SrMM.VIB0);
				foreach (string name in frMp.SrMM.VIB0)
				{
					insertTexts[name] = prefix + name;
				}
			}
			else
			{
				// With no widget at all, the single name qESJ(36280) is listed and mapped to the
				// fixed text qESJ(83214).
				widgets.Add(xraI.qESJ(36280));
				insertTexts[xraI.qESJ(36280)] = xraI.qESJ(83214);
			}
			string widgetText;
			if (hasWidget)
			{
				widgetText = prefix + xraI.qESJ(36280);
			}
			else
			{
				widgetText = xraI.qESJ(83214);
			}
			System.Collections.Generic.List<string> members = new System.Collections.Generic.List<string>
			{
				xraI.qESJ(83228),
				xraI.qESJ(83264),
				xraI.qESJ(83286),
				xraI.qESJ(83308),
				xraI.qESJ(83330)
			};
			widgets.AddRange(members);
			// Each of the five members inserts widgetText, then the separator qESJ(1512), then the
			// member name.
			foreach (string member in members)
			{
				insertTexts[member] = widgetText + xraI.qESJ(1512) + member;
			}
			categoryItems[widgetsCategory] = widgets;
			dFdO();
		}

		/// <summary>
		/// tfz runs before any node is added. Each category in categoryOrder with at least one item
		/// gets a top-level node, and its items go beneath it.
		/// </summary>
		public override void dFdO()
		{
			tfz();
			foreach (string category in categoryOrder)
			{
				if (categoryItems[category].Any())
				{
					CategoryNode categoryNode = new CategoryNode();
					categoryNode.Text = category;
					categoryNode.SetTree(this);
					lT7(categoryNode);
					AddItems(categoryItems[category], 0, categoryNode);
				}
			}
			base.dFdO();
		}

		/// <summary>
		/// Items fall into three kinds. A name that is not a category key becomes a leaf ItemNode.
		/// A category key that also has insert text becomes a selectable ItemNode with children.
		/// Any other category key becomes a CategoryNode with children. Indent is the parent's
		/// level plus one, so the first level under a top-level category gets 1.
		/// </summary>
		private void AddItems(System.Collections.Generic.IEnumerable<string> items, int indent, jVJ.OVo parent)
		{
			foreach (string item in items)
			{
				if (!categoryItems.ContainsKey(item))
				{
					ItemNode itemNode = new ItemNode();
					itemNode.Text = item;
					itemNode.ItemName = item;
					itemNode.SetTree(this);
					itemNode.Indent = indent + 1;
					itemNode.sFmv(parent);
					lT7(itemNode);
				}
				else if (insertTexts.ContainsKey(item))
				{
					ItemNode itemNode = new ItemNode();
					itemNode.Text = item;
					itemNode.ItemName = item;
					itemNode.SetTree(this);
					itemNode.Indent = indent + 1;
					itemNode.sFmv(parent);
					lT7(itemNode);
					AddItems(categoryItems[item], indent + 1, itemNode);
				}
				else
				{
					CategoryNode categoryNode = new CategoryNode();
					categoryNode.Text = item;
					categoryNode.SetTree(this);
					categoryNode.Indent = indent + 1;
					categoryNode.sFmv(parent);
					lT7(categoryNode);
					AddItems(categoryItems[item], indent + 1, categoryNode);
				}
			}
		}

		public HAP()
		{
			Lraj.eraw.uYtZJ6();
			// The weak event must exist before AjB0, hjBC or OnItemSelected is used.
			itemSelectedHandlers = new WeakEvents.WeakEvent<SZj>();
		}
	}
}
