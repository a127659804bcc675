/*
 * Shows a fixed hierarchy of string keys as a tree, built from the static Categories list and the
 * Children map, and keeps collapse state in client settings. aLXb rebuilds the tree: each category
 * becomes a GroupNode, and AddChildren recurses through Children to add iVOE items or nested
 * groups. eLX3 collapses again the items whose Key is in the stored list, and wLXG and wLXE pass
 * an item's Key to the settings. When an iVOE node comes through KLW4 with the args flag false,
 * the control raises CollapseInteractionToggled with that node's key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lIy9;
using VVJB;
using fD0;
using SZF;
using zgsV;
using lLQ0;

namespace Rgsq
{
	public class MgsM : TZL
	{
		public event EventHandler<yVOj> CollapseInteractionToggled
		{
			add
			{
				collapseInteractionToggled.Add(value,true);
			}
			remove
			{
				collapseInteractionToggled.Remove(value);
			}
		}

		private void OnCollapseInteractionToggled(yVOj args)
		{
			collapseInteractionToggled.Raise(this, args);
		}

		private readonly WeakEvent<yVOj> collapseInteractionToggled;

		public MgsM()
		{
			dLvA.DLvO.MTTr();collapseInteractionToggled=new WeakEvent<yVOj>();
		}

		public class yVOj:EventArgs
		{
			private readonly string key;

			public yVOj(string key)
			{
				dLvA.DLvO.MTTr();this.key=key;
			}

			public string qVOb()
			{
				return key;
			}
		}

		private List<string> CollapsedKeys
		{
			get
			{
				return Quaratia.Client.ClientSettings.CollapseInteractionListKeys;
			}
		}

		/// <summary>
		/// The foreach casts every item to kVOY, so an item of another type throws
		/// InvalidCastException. Matching items are collapsed with both flags false, unlike
		/// GroupNode's own toggle, which passes true, true.
		/// </summary>
		public override void eLX3(IEnumerable<rDe> items)
		{
			List<string>keys=CollapsedKeys;foreach(kVOY item in items)
			{
				if(keys.Contains(item.Key))
				{
					Collapse(item,false,false);
				}
			}
		}

		public override void wLXG(rDe item)
		{
			Quaratia.Client.ClientSettings.XA0(((kVOY)item).Key);
		}

		public override void wLXE(rDe item)
		{
			Quaratia.Client.ClientSettings.VAW(((kVOY)item).Key);
		}

		public abstract class kVOY:rDe
		{
			protected kVOY()
			{
				dLvA.DLvO.MTTr();
			}

			/// <summary>
			/// Defaults to the displayed Text, and GroupNode keeps this, so a group's key is its
			/// category or raw key label.
			/// </summary>
			public virtual string Key
			{
				get
				{
					return Text;
				}
			}
		}

		private class GroupNode:kVOY
		{
			private readonly Guid id;

			public override Guid XLZw()
			{
				return id;
			}

			public GroupNode()
			{
				dLvA.DLvO.MTTr();ICc(true);OCo(false);rDP(false);id=Guid.NewGuid();
			}

			/// <summary>
			/// When bLX2() is true the node is collapsed, otherwise it is expanded, in both cases
			/// through the control returned by nCS().
			/// </summary>
			public override void ELZm()
			{
				if(bLX2())
				{
					nCS().Collapse(this,true,true);
				}
				else
				{
					nCS().Expand(this,true,true,true);
				}
			}
		}

		public class iVOE:kVOY
		{
			private readonly Guid id;

			private string key;

			public override Guid XLZw()
			{
				return id;
			}

			public string aVOw()
			{
				return key;
			}

			public void mVOt(string value)
			{
				key=value;
			}

			public iVOE()
			{
				dLvA.DLvO.MTTr();qC6(1);OCo(false);rDP(false);id=Guid.NewGuid();
			}

			/// <summary>
			/// Only column 0 draws, and only when highlighted: an 8 by 8 rectangle at x 0, y 3.
			/// </summary>
			public override void hLZh(xAkU.PAk1 canvas,int column,bool highlighted,int state)
			{
				if(column==0)
				{
					if(highlighted)
					{
						gUig.yUir.Current.mUBQ(canvas,new global::Geometry.Rect(0d,3d,8d,8d),true,true);
					}
				}
			}

			/// <summary>
			/// Returns the stored key rather than Text, so settings and events use the raw key
			/// while Text shows the display name.
			/// </summary>
			public override string Key
			{
				get
				{
					return aVOw();
				}
			}
		}

		private bool alternateMode;

		public bool OgsH()
		{
			return alternateMode;
		}

		/// <summary>
		/// Rebuilds the tree at once, because AddChildren's key filter depends on OgsH().
		/// </summary>
		public void rgsT(bool value)
		{
			alternateMode=value;
			aLXb();
		}

		/// <summary>
		/// The event fires before the base handling, and only for iVOE nodes when Wgs1() is false.
		/// GroupNode activations go straight to the base.
		/// </summary>
		public override void KLW4(Fgsc args)
		{
			if(args.VgsI()is iVOE item&&!args.Wgs1())
			{
				OnCollapseInteractionToggled(new yVOj(item.aVOw()));
			}
			base.KLW4(args);
		}

		private static readonly string EventKeyA;

		private static readonly string EventKeyB;

		private static readonly string EventKeyC;

		private static readonly string EventKeyD;

		private static readonly string EventKeyE;

		private static readonly string EventKeyF;

		private static readonly string EventKeyG;

		public static List<string>ngsb()
		{
			return Children.Keys.Where(key=>!ExcludedKeys.Contains(key)).ToList();
		}

		private static readonly Dictionary<string,string>DisplayNames;

		protected override void NLXy(EventArgs args)
		{
			// Rebuilds only once a Host is attached.
			if(Host!=null)
			{
				aLXb();
			}
			base.NLXy(args);
		}

		private static readonly string[]ExcludedKeys;

		private static readonly cVJj<string,IEnumerable<string>>Children;

		private static readonly List<string>Categories;

		/// <summary>
		/// TS1 runs first. Then each category is added in Categories order, with its subtree looked
		/// up in Children.
		/// </summary>
		public override void aLXb()
		{
			TS1();
			foreach(var category in Categories)
			{
				var group=new GroupNode{Text=category};
				group.tCu(this);
				JSA(group);
				AddChildren(Children[category],0,group);
			}
			base.aLXb();
		}

		/// <summary>
		/// Indent is depth + 1, so a category's direct children get 1 and each nesting level adds
		/// one.
		/// </summary>
		private void AddChildren(IEnumerable<string>keys,int depth,rDe parent)
		{
			foreach(var key in keys)
			{
				// Default mode skips key ULf1(61054) and alternate mode skips ULf1(59156). A
				// skipped key also drops its whole subtree.
				if((OgsH()||key!=lLQ0.ELQe.ULf1(61054))&&(!OgsH()||key!=lLQ0.ELQe.ULf1(59156)))
				{
					// Keys without children become plain iVOE leaves. DisplayNames must hold them,
					// since the Dictionary indexer throws KeyNotFoundException otherwise.
					if(!Children.ContainsKey(key))
					{
						var item=new iVOE{Text=DisplayNames[key]};item.mVOt(key);item.tCu(this);item.Indent=depth+1;JSA(item);
					}
					else if(DisplayNames.ContainsKey(key))
					{
						var item=new iVOE{Text=DisplayNames[key]};item.mVOt(key);item.tCu(this);item.Indent=depth+1;JSA(item);AddChildren(Children[key],depth+1,item);
					}
					else
					{
						var group=new GroupNode{Text=key};group.tCu(this);group.Indent=depth+1;JSA(group);AddChildren(Children[key],depth+1,group);
					}
				}
			}
		}
	}}
