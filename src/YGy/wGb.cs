/*
 * Shows the interaction style states of the selected widgets as a tree and lets the user add,
 * edit, delete, cut, copy and paste them. ytrF takes a selection, collects the states its widgets'
 * type names allow from Ytp4, sets the add button's visibility and groups the widgets by their
 * rank in widgetTypeOrder. OCRK builds the tree from those groups, with one group node per group
 * that has a state and a state node under it for each state. The add button opens a menu of names
 * from atpO, and picking one maps the name back to its state for AddState. Keys, the context menu
 * and the cut, copy and paste commands all reach DeleteSelectedStates, EditSelectedState, Rtrc and
 * ltrN, and adding, deleting and pasting send their style changes as edits through
 * TriggerIxStyleEdit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.DocumentModel;
using Quaratia;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Generation;
namespace YGy
{
	public partial class wGb:fQd.wQx,VTG.tT8
	{
		/// <summary>
		/// Created empty by the constructor and replaced by ytrF, which substitutes an empty list
		/// for a null argument, so the code reading it does not check for null.
		/// </summary>
		private List<YJv.oJ2> widgets;
		/// <summary>
		/// The widgets grouped by their widgetTypeOrder rank, built by ytrF with unranked types
		/// (rank -1) left out; OCRK makes group nodes from it and returns early when qTOt reports
		/// it.
		/// </summary>
		private List<DrW.grK<int,YJv.oJ2>> widgetGroups;
		private Gnl.Unr addButton;
		/// <summary>
		/// Created on the first add-button click and reused after that; its items are refilled from
		/// availableStates whenever it opens through the Isx0 branch.
		/// </summary>
		private vf7.ufQ stateMenu;
		/// <summary>
		/// Lets OnResize run its pass over the nodes only on the first resize after construction.
		/// </summary>
		private bool isFirstResize;
		/// <summary>
		/// States the add button can offer, refilled by ytrF from the Ytp4 entries of the selected
		/// widgets' type names.
		/// </summary>
		private readonly Jr9.brh<Quaratia.Platform.ObjectPersistanceContext.IxStyleState> availableStates;
		/// <summary>
		/// Node state keyed by Guid; OCRK removes ids that no longer resolve to a node.
		/// </summary>
		private readonly WTr.mTI treeState;
		/// <summary>
		/// Built once by CreateContextMenu and returned by xCR9 for every node.
		/// </summary>
		private yxTX.GxTp contextMenu;
		public override bool kC2P(){return true;}
		public override bool tC26(){return true;}
		/// <summary>
		/// Every read of the add button in this class goes through this accessor; the field is set
		/// only through SetAddButton.
		/// </summary>
		public Gnl.Unr ftph(){return addButton;}
		private void SetAddButton(Gnl.Unr value)
		{
			addButton=value;
		}
		/// <summary>
		/// Menu command handlers are hooked before the context menu listing those commands is
		/// built, and the add button is created last so its click handler can be attached at once.
		/// </summary>
		public wGb()
		{
			widgets= new List<YJv.oJ2>();
			isFirstResize=true;
			availableStates= new Jr9.brh<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>();
			treeState= new WTr.mTI();
			HookMenuCommands();
			CreateContextMenu();
			kFw(true);
			gVw(true);
			UF4( Quaratia.Platform.TreeNodeFit.Wrap
			);
			XF0(false);
			ReadOnly=false;
			dHj(0d);
			SetAddButton(new gfv.Wf2(uvO.Hv0.@add,hVv.VV2.DT1g(wxDc.FxDB.bJku(83740)),5d));
			ftph().osDP(new EventHandler<C20.a2t>(OnAddButtonClick));
		}
		/// <summary>
		/// On the first resize each node in cVd gets PCRH before the base class handles the resize;
		/// the flag is then cleared, so later resizes go straight to the base.
		/// </summary>
		protected override void OnResize(Uvp.DvW e)
		{
			if(isFirstResize)
			{
				foreach(nQS.jQM node in cVd)
				{
					node.PCRH();
				}
				isFirstResize=false;
			}
			base.OnResize(e);
		}
		private void ResetAddButton(object sender,EventArgs e)
		{
			ftph().Invalidate(false,false);
		}
		/// <summary>
		/// Draws the add button's caption and icon by hand: an inactive button uses
		/// DisabledTextColor for both, an active one uses FvEt for the icon and PrimaryTextColor
		/// for the text, and RsoB() on an active button switches both to LinkMouseoverColor.
		/// </summary>
		private void PaintAddButton(object sender,rvy.pvb e)
		{
			Ix7j.jx7C g=e.uvkq();
			// An 11 by 11 icon box at (17, 7); the caption rectangle is derived from it by adding
			// (17, -3, 200, 10).
			gxqi.Qxqy iconBounds=new gxqi.Qxqy(17d,7d,11d,11d);
			nxAg.NxAU iconColor;
			if(ftph().IsEffectivelyActive())
			{
				iconColor=norratra.HtN.avcn().FvEt();
			}
			else
			{
				iconColor = norratra.HtN.avcn().DisabledTextColor;
			}
			nxAg.NxAU textColor;
			if(ftph().IsEffectivelyActive())
			{
				textColor=norratra.HtN.avcn().PrimaryTextColor;
			}
			else
			{
				textColor = norratra.HtN.avcn().DisabledTextColor;
			}
			// Only an active button is recoloured here; an inactive one keeps the disabled colour
			// even when RsoB() holds.
			if(ftph().RsoB())
			{
				if(ftph().IsEffectivelyActive())
				{
					nxAg.NxAU hoverColor=norratra.HtN.avcn().LinkMouseoverColor;
					textColor=hoverColor;
					iconColor=hoverColor;
				}
			}
			// The caption depends on GH6(): one string when it is zero or less, another otherwise,
			// the latter being the same string the constructor gives the button.
			string text=GH6()<=0?hVv.VV2.DT1g(wxDc.FxDB.bJku(83776)):hVv.VV2.DT1g(wxDc.FxDB.bJku(83740));
			g.fCxL(text
				,AppRuntime.AppHost.Assets.yvN3().vm5G()
				,textColor.Pm7S()
				,iconBounds+new gxqi.Qxqy(17d,-3d,200d,10d)
				);
			// The icon is drawn after the caption, with 1 passed to lm7n and a zero rectangle as
			// the last argument.
			norratra.HtN.CveV( g
				,iconBounds
				,iconColor.lm7n(1d)
				,global::Quaratia.RectD.Zero
				);
		}
		/// <summary>
		/// Leaves layers, tables, menus and tree roots out of the selection. A tree node that is not a
		/// root stays in.
		/// </summary>
		public IEnumerable<YJv.oJ2> JtpT()
		{
			return Wgh.zgc.aTu2<YJv.oJ2>(
				widgets
				,delegate(YJv.oJ2 obj)
				{
					// The predicate is true for layers, tables and menus, true for a tree node
					// only when it is a root, and false for everything else.
					if(obj is Quaratia.DocumentModel.Objects.Layer)
					{
						return true;
					}
					if(obj is Quaratia.DocumentModel.Objects.Table)
					{
						return true;
					}
					if(obj is Quaratia.DocumentModel.Objects.MenuObject)
					{
						return true;
					}
					Quaratia.DocumentModel.Objects.TreeNodeObject treeNodeObject=obj as Quaratia.DocumentModel.Objects.TreeNodeObject;
					if(treeNodeObject!=null)
					{
						return treeNodeObject.IsTreeRoot;
					}
					return false;
				}
			);
		}
		/// <summary>
		/// Does nothing while the control is inactive or while the menu is already open.
		/// </summary>
		private void OnAddButtonClick(object sender,C20.a2t e)
		{
			if(!IsEffectivelyActive())
			{
				return;
			}
			// The menu is created once, tied to the add button with an empty item list; items are
			// filled in below.
			if(stateMenu==null)
			{
				List<string> items=new List<string>();
				stateMenu= new vf7.ufQ((GnV.JnP)ftph(),items,null);
				stateMenu.Csif(new EventHandler<QvK.zvS>(OnStateMenuItemSelected));
			}
			if(stateMenu.Visible)
			{
				return;
			}
			// Items are rebuilt only when Isx0() holds and there are available states; each
			// offered state is named through atpO, which OnStateMenuItemSelected reverses, so
			// these names must stay unique per state.
			if(stateMenu.Isx0())
			{
				if(Wgh.zgc.PTqx<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(
					availableStates))
				{
					List<string> stateNames=new List<string>();
					foreach(Quaratia.Platform.ObjectPersistanceContext.IxStyleState ixstyle in availableStates)
					{
						string displayName=atpO[ixstyle];
						if(Wgh.zgc.All<YJv.oJ2>(
							JtpT()
							,(YJv.oJ2 w)=>GetWidgetTypeOrder(w.ActualTypeName)==GetWidgetTypeOrder(ixstyle))
						)
						{
							stateNames.Add(displayName);
						}
					}
					stateMenu.TsiD(stateNames);
				}
				// The menu takes this control's width and is shifted 16 units left before it is
				// shown.
				stateMenu.osid(Width);
				stateMenu.ssxQ(new global::Geometry.Vector2D( -16d
					,0d
					)
				);
				stateMenu.Show();
			}
		}
		/// <summary>
		/// Maps the chosen item text back to its state by finding the text among atpO's values
		/// through KT46, then adds that state.
		/// </summary>
		private void OnStateMenuItemSelected(object sender,QvK.zvS e)
		{
			string text=e.Text;
			Quaratia.Platform.ObjectPersistanceContext.IxStyleState ixStyleState=
				Wgh.zgc.KT46<Quaratia.Platform.ObjectPersistanceContext.IxStyleState,string>(
				atpO
				,text
				);
			AddState(ixStyleState);
		}
		/// <summary>
		/// Writes a fresh style for the state onto every widget that passes the filter over JtpT(),
		/// submits the change as one edit and selects the new state node. Returns with no change
		/// when no widget passes.
		/// </summary>
		private void AddState(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state)
		{
			List<YJv.oJ2> matchingWidgets=Wgh.zgc.ITqD<YJv.oJ2>(
				Wgh.zgc.bTuF<YJv.oJ2>(
				JtpT()
				,(YJv.oJ2 w)=>GetWidgetTypeOrder(w.ActualTypeName)==GetWidgetTypeOrder(state)));
			if(!Wgh.zgc.PTqx<YJv.oJ2>(matchingWidgets))
			{
				return;
			}
			(YJv.oJ2 widget,Quaratia.Platform.ObjectPersistanceContext.IxStyleState state)selection=
				new ValueTuple<YJv.oJ2,Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(null
				,state);
			// The edit is built from the matching widgets before any style is set, and is
			// submitted through TriggerIxStyleEdit only after the loop.
			eh0.dht edit=new eh0.dht(matchingWidgets,false,null);
			foreach(YJv.oJ2 widget in matchingWidgets)
			{
				// Only the first widget that is not a layer is kept, so the node selected
				// afterward belongs to that widget's group; if every match is a layer it stays
				// null.
				if(selection.widget==null&&!(widget is Quaratia.DocumentModel.Objects.Layer))
				{
					selection.widget=widget;
				}
				// Each widget gets its own new style, built from the widget's Vmsi() and named by
				// the state's ToString(), for example "MouseOver".
				HxxX.lxxp style=new HxxX.lxxp(widget.Vmsi(),state.ToString(),false);
				gL8.dLa.Vh9F(widget,state,style);
			}
			((LxTE.yxTh)(object)Client.DCA6().TriggerIxStyleEdit.Info).nWdN(edit,true);
			// Gtrj may return null; NFg receives the result either way, while GC4Z runs only on a
			// found node.
			UTB.CTo stateNode=Gtrj(selection.widget,selection.state);
			NFg(stateNode);
			if(stateNode!=null)
			{
				stateNode.GC4Z(true,true);
			}
			zHT();
		}
		public WTr.mTI RC6d(){return treeState;}
		/// <summary>
		/// Shows the add button only when at least one available state passes the same check
		/// OnAddButtonClick uses to list a state, so a visible button has something to offer.
		/// </summary>
		public void itrH()
		{
			bool visible=false;
			if(Wgh.zgc.PTqx<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(availableStates))
			{
				foreach(Quaratia.Platform.ObjectPersistanceContext.IxStyleState ixstyle in availableStates)
				{
					_=atpO[ixstyle];
					if(Wgh.zgc.All<YJv.oJ2>(JtpT(),
						(YJv.oJ2 w)=>GetWidgetTypeOrder(w.ActualTypeName)==GetWidgetTypeOrder(ixstyle)))
					{
						visible=true;
					}
				}
			}
			ftph().Visible=visible;
		}
		/// <summary>
		/// Takes a new selection and rebuilds what depends on it: available states, the add
		/// button's visibility, treeState through XhmL and the type groups, with QCRL called last
		/// once widgetGroups is set.
		/// </summary>
		public void ytrF(IEnumerable<YJv.oJ2> selectedWidgets)
		{
			widgets=((selectedWidgets==null)?null:Wgh.zgc.ITqD<YJv.oJ2>(selectedWidgets))??new List<YJv.oJ2>();
			availableStates.Clear();
			// Each selected widget's ActualTypeName is looked up in Ytp4; a name with no entry
			// adds nothing, and a repeated type name calls Add again with the same collection.
			foreach(string key in Wgh.zgc.Select(widgets,(YJv.oJ2 w)=>w.ActualTypeName))
			{
				IEnumerable<Quaratia.Platform.ObjectPersistanceContext.IxStyleState> collection;
				if(wGb.Ytp4.TryGetValue(key,out collection))
				{
					availableStates.Add(collection);
				}
			}
			itrH();
			RC6d().XhmL();
			// Widgets are grouped by GetWidgetTypeOrder and groups keyed -1, types absent from
			// widgetTypeOrder, are dropped; for example a checkbox and two radio buttons give
			// groups 2 and 1.
			widgetGroups = Wgh.zgc.ITqD<DrW.grK<int,YJv.oJ2>>(
				Wgh.zgc.bTuF<DrW.grK<int,YJv.oJ2>>(Wgh.zgc.STqm<YJv.oJ2,int>(widgets,(YJv.oJ2 w)=>GetWidgetTypeOrder(w.ActualTypeName))
					,(DrW.grK<int,YJv.oJ2> g)=>g.Key >= 0 && Wgh.zgc.Count(g.Group) >=0)
				);
			QCRL();
		}
		/// <summary>
		/// Rebuilds the tree from widgetGroups: for each group it walks the states GetGroupStates
		/// returns for the group key and adds a state node for each state whose dTqq search over
		/// the group's widgets finds one.
		/// </summary>
		protected override void OCRK()
		{
			YHJ();
			if(Wgh.zgc.qTOt(widgetGroups))
			{
				return;
			}
			foreach(DrW.grK<int,YJv.oJ2> group in widgetGroups)
			{
				dTh.vTc groupNode= new dTh.vTc(group.Group
					,false
					);
				// The group node is added just before its first state node, so a group whose
				// states find no widget leaves no empty node.
				bool groupAdded=false;
				foreach(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state in GetGroupStates(group.Key))
				{
					YJv.oJ2 widget=Wgh.zgc.dTqq<YJv.oJ2>(
						groupNode.Widgets,
						(YJv.oJ2 w)=>GetWidgetTypeOrder(w.ActualTypeName)==GetWidgetTypeOrder(state));
					if(widget==null)
					{
						continue;
					}
					if(!groupAdded)
					{
						TH4(groupNode);
						groupAdded=true;
					}
					// The id is derived from the widget's EmsJ() and the state's position, found
					// by GT4Z, among the keys of ELP.JLl.Ah5i.
					Guid stateId=Quaratia.DocumentModel.Interaction.IxAction.GenId(widget.EmsJ(),
						Wgh.zgc.GT4Z<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(ELP.JLl.Ah5i.Keys,state));
					UTB.CTo stateNode= new UTB.CTo(state,group.Group,stateId);
					stateNode.SetParent(groupNode);
					TH4(stateNode);
				}
			}
			// After the rebuild, ids stored in treeState that y9g no longer resolves to a node are
			// removed from it.
			foreach(Guid nodeId in Wgh.zgc.ITqD<Guid>(RC6d().mhWt()))
			{
				if(y9g(nodeId)==null)
				{
					RC6d().uhmr(nodeId,false,false);
				}
			}
		}
		/// <summary>
		/// Passes this control and the expand flag, true by default, to treeState's mhmj.
		/// </summary>
		public void ktrV(bool expand=true)
		{
			RC6d().mhmj<wGb>(this,expand);
		}
		/// <summary>
		/// True when the base check is true; otherwise Client.Ma3() decides. OnKeyStroke acts on
		/// keys only while this returns false.
		/// </summary>
		public override bool oCRB()
		{
			if(!base.oCRB())
			{
				return Client.Ma3();
			}
			return true;
		}
		protected internal override void OnKeyStroke(Cvq.gv7 e)
		{
			Quaratia.Constants.AxKeys key=e.ivPu();
			switch(key)
			{
				case Quaratia.Constants.AxKeys.Back:
				case Quaratia.Constants.AxKeys.Delete:
					// Backspace and Delete both delete the selected states; while oCRB() is true,
					// false is passed to RvPa instead.
					e.RvPa(!oCRB()?DeleteSelectedStates():false);
					break;
				case Quaratia.Constants.AxKeys.Enter:
					e.RvPa(!oCRB()?EditSelectedState():false);
					break;
				// Escape acts only on a selected state node whose mCRX() is true: tC49 runs when
				// chmy() holds, LhmM otherwise, and the key counts as handled.
				case Quaratia.Constants.AxKeys.Escape:
					if(!oCRB())
					{
						UTB.CTo stateNode=GetSelectedItem() as UTB.CTo;
						if(stateNode!=null&&stateNode.mCRX())
						{
							if(stateNode.chmy())
							{
								stateNode.tC49();
							}
							else
							{
								stateNode.LhmM();
							}
							e.RvPa(true);
						}
					}
					break;
			}
			// Cut, copy and paste are matched against the shortcuts of Client.DCA6()'s commands
			// after the fixed keys; cut always reports handled, while copy and paste report what
			// Rtrc and ltrN return.
			if(!oCRB())
			{
				if(e.ivPu()==Client.DCA6().Cut.Shortcut)
				{
					utrf();
					e.RvPa(true);
				}
				else
				{
					if(e.ivPu()==Client.DCA6().Copy.Shortcut)
					{
						e.RvPa(Rtrc());
					}
					else
					{
						if(e.ivPu()==Client.DCA6().Paste.Shortcut)
						{
							e.RvPa(ltrN());
						}
					}
				}
			}
			// The base handler runs for every key, whether handled above or not.
			base.OnKeyStroke(e);
		}
		/// <summary>
		/// With more than one node selected it opens dh5k for all widgets at one state: the focused
		/// state node's, else the focused group's first state, else Normal. With one node, a state
		/// node toggles through GC4Z and a group opens dh5k at its first state. Returns false only
		/// when OCUj() fails or nothing is selected.
		/// </summary>
		private bool EditSelectedState()
		{
			if(!OCUj()||GetSelectedItem()==null)
			{
				return false;
			}
			if(Wgh.zgc.Count(nFk())>1)
			{
				Quaratia.Platform.ObjectPersistanceContext.IxStyleState state=Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal;
				UTB.CTo stateNode=GetSelectedItem() as UTB.CTo;
				if(stateNode!=null)
				{
					state=stateNode.KhBv;
				}
				else
				{
					dTh.vTc groupNode=GetSelectedItem() as dTh.vTc;
					if(groupNode!=null&&Wgh.zgc.PTqx<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(groupNode.OhBR()))
					{
						state=Wgh.zgc.First<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(groupNode.OhBR());
					}
				}
				gL3.GLV.dh5k(Client.Editor,state,widgets);
				return true;
			}
			UTB.CTo selectedState=GetSelectedItem() as UTB.CTo;
			if(selectedState!=null)
			{
				selectedState.GC4Z(!selectedState.mCRX(),false);
				return true;
			}
			dTh.vTc selectedGroup=GetSelectedItem() as dTh.vTc;
			if(selectedGroup!=null)
			{
				Quaratia.Platform.ObjectPersistanceContext.IxStyleState firstState=Wgh.zgc.First<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(selectedGroup.OhBR());
				gL3.GLV.dh5k(Client.Editor,firstState,widgets);
			}
			return true;
		}
		/// <summary>
		/// Cut is copy then delete; the order matters because Rtrc reads the styles
		/// DeleteSelectedStates removes. Rtrc's result is ignored, so the delete runs even when the
		/// copy returns false.
		/// </summary>
		public void utrf()
		{
			Rtrc();
			DeleteSelectedStates();
		}
		/// <summary>
		/// Returns false when OCUj() fails, nothing is selected, the focused item is neither a
		/// state nor a group node, or the group batch holds nothing to send.
		/// </summary>
		private bool DeleteSelectedStates()
		{
			if(!OCUj())
			{
				return false;
			}
			if(!Wgh.zgc.tTqa<tQX.ElementBase>(nFk()))
			{
				return false;
			}
			UTB.CTo stateNode=GetSelectedItem() as UTB.CTo;
			// When the focused item is a state node, all selected state nodes are removed from the
			// focused node's widgets in one edit.
			if(stateNode!=null)
			{
				global::MelsaVanLib.Edits.CommandEditBase edit=Jtre(stateNode.Widgets,Wgh.zgc.vTqL<UTB.CTo>(Wgh.zgc.ATu5<UTB.CTo>(nFk())));
				((LxTE.yxTh)(object)Client.DCA6().TriggerIxStyleEdit.Info).nWdN(edit,true);
				return true;
			}
			if(!(GetSelectedItem() is dTh.vTc))
			{
				return false;
			}
			// For group nodes each selected group adds one edit covering all its child states, and
			// the batch is submitted only when vCYT() holds.
			gcD.wce edits=new gcD.wce(System.Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
			foreach(dTh.vTc groupNode in Wgh.zgc.ATu5<dTh.vTc>(nFk()))
			{
				edits.Add(Jtre(groupNode.Widgets,Wgh.zgc.vTqL<UTB.CTo>(Wgh.zgc.ATu5<UTB.CTo>(hHF(groupNode)))));
			}
			if(edits.vCYT())
			{
				((LxTE.yxTh)(object)Client.DCA6().TriggerIxStyleEdit.Info).nWdN(edits,true);
				return true;
			}
			return false;
		}
		/// <summary>
		/// One edit that drops the given states' styles from every widget (no build holds the
		/// body).
		/// </summary>
		internal global::MelsaVanLib.Edits.CommandEditBase Jtre(IEnumerable<YJv.oJ2> stateWidgets,UTB.CTo[] states)
		{
			eh0.dht edit=new eh0.dht(stateWidgets,false,null);
			foreach(YJv.oJ2 widget in stateWidgets)
			{
				foreach(UTB.CTo state in states)
				{
					// Passes null where AddState and ltrN pass a style, once per widget and state
					// pair; two widgets and three states make six calls.
					gL8.dLa.Vh9F(widget,state.KhBv,null);
				}
			}
			return edit;
		}
		/// <summary>
		/// Puts the styles of the selected states on the clipboard, under the key ltrN reads, as
		/// one style holding them as its state styles. A group node gives all its states; each
		/// style is taken from the first widget of its node (no build holds the body).
		/// </summary>
		public bool Rtrc()
		{
			if(!Wgh.zgc.tTqa<tQX.ElementBase>(nFk()))
			{
				return false;
			}
			// State nodes come first, then the state children of each selected group, so a state
			// picked both ways is read twice and the later copy replaces the earlier one in
			// states, which is keyed by state.
			List<UTB.CTo> stateNodes=Wgh.zgc.ITqD<UTB.CTo>(Wgh.zgc.ATu5<UTB.CTo>(nFk()));
			foreach(dTh.vTc groupNode in Wgh.zgc.ATu5<dTh.vTc>(nFk()))
			{
				stateNodes.AddRange(Wgh.zgc.ATu5<UTB.CTo>(hHF(groupNode)));
			}
			wmY.fmF states=new wmY.fmF();
			foreach(UTB.CTo stateNode in stateNodes)
			{
				// The style is read from the first widget of each node only, and a state that
				// widget has no style for is skipped.
				HxxX.lxxp style=Wgh.zgc.First<YJv.oJ2>(stateNode.Widgets).W00C()[stateNode.KhBv];
				if(style!=null)
				{
					states[stateNode.KhBv]=(HxxX.lxxp)style.Copy(style.Vmsi());
				}
			}
			// The wrapper takes Vmsi() from the first selected widget and an empty name.
			HxxX.lxxp clipboardStyles=new HxxX.lxxp(Wgh.zgc.First<YJv.oJ2>(widgets).Vmsi(),"",false);
			clipboardStyles.Vm40(states);
			// The key used here is the same one ltrN passes when reading the clipboard.
			eBW.OBD.d0Ft(clipboardStyles,wxDc.FxDB.bJku(83880));
			return true;
		}
		/// <summary>
		/// Readies a style read back from the clipboard before its edits are taken: the state
		/// styles it still holds as pending go into its state collection under their own names, so
		/// that FmuK().Value lists them (no build holds the body).
		/// </summary>
		public static void KtrS(HxxX.lxxp styles)
		{
			QxdS.ExdM states=styles.FmuK();
			// Does nothing when FmuK() or its Value is null.
			if(states!=null&&states.Value!=null)
			{
				states.Value.isLL();
			}
		}
		/// <summary>
		/// Pastes the clipboard's state styles into the selection. One usable style with only state
		/// nodes selected is set as each selected state's style on its widgets; more than one
		/// applies the property edits GetEdit yields for each widget's r00O() style stack to every
		/// widget of the affected groups; any other case sends no edit but still returns true.
		/// </summary>
		public bool ltrN()
		{
			if(!OCUj())
			{
				return true;
			}
			if(!Wgh.zgc.tTqa<tQX.ElementBase>(nFk()))
			{
				return false;
			}
			// A null read ends the paste with false.
			HxxX.lxxp clipboardStyles=(HxxX.lxxp)eBW.OBD.j0Fh(Client.PCAU(),wxDc.FxDB.bJku(83880),Wgh.zgc.First<YJv.oJ2>(widgets).Vmsi());
			if(clipboardStyles==null)
			{
				return false;
			}
			KtrS(clipboardStyles);
			// Styles for which ummn or Vmm5 is true are left out; the remaining count picks the
			// branch below, so two remaining styles take the group-wide path.
			IEnumerable<HxxX.lxxp> styles=Wgh.zgc.bTuF<HxxX.lxxp>(clipboardStyles.FmuK().Value,
				(HxxX.lxxp s)=>!Xxsz.fxsm.ummn(s)&&!Xxsz.fxsm.Vmm5(s));
			int count=Wgh.zgc.Count(styles);
			gcD.wce edits=new gcD.wce(System.Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
			// Each selected state node gets its own edit, built before its widgets are changed,
			// and all of them go into one batch.
			if(count==1&&Wgh.zgc.All<tQX.ElementBase>(nFk(),(tQX.ElementBase node)=>node is UTB.CTo))
			{
				HxxX.lxxp style=Wgh.zgc.First<HxxX.lxxp>(styles);
				foreach(tQX.ElementBase node in nFk())
				{
					UTB.CTo stateNode=(UTB.CTo)node;
					eh0.dht edit=new eh0.dht(stateNode.Widgets,false,null);
					foreach(YJv.oJ2 widget in stateNode.Widgets)
					{
						gL8.dLa.Vh9F(widget,stateNode.KhBv,style);
					}
					edits.Add((global::MelsaVanLib.Edits.CommandEditBase)edit);
				}
			}
			else
			{
				if(count>1)
				{
					foreach(tQX.ElementBase node in nFk())
					{
						// A state node stands for its parent group through fhWj(), so selecting
						// one state applies the paste to all of that group's widgets.
						UTB.CTo stateNode=node as UTB.CTo;
						dTh.vTc groupNode;
						if(stateNode!=null)
						{
							groupNode=stateNode.fhWj();
						}
						else
						{
							groupNode=(dTh.vTc)node;
						}
						foreach(YJv.oJ2 widget in groupNode.Widgets)
						{
							List<dxd7.PropertyValue> widgetEdits=clipboardStyles.GetEdit<HxxX.lxxp>((nxxY.StyleStack<HxxX.lxxp>)widget.r00O());
							// Widgets for which GetEdit returns no property edits add nothing to
							// the batch.
							if(Wgh.zgc.PTqx<dxd7.PropertyValue>(widgetEdits))
							{
								edits.Add((global::MelsaVanLib.Edits.CommandEditBase)eh0.dht.jvye(widget,widgetEdits));
							}
						}
					}
				}
			}
			if(edits.vCYT())
			{
				((LxTE.yxTh)(object)Client.DCA6().TriggerIxStyleEdit.Info).nWdN(edits,true);
			}
			return true;
		}
		/// <summary>
		/// Paints node layers around the base painting: while RsoB() holds, nodes whose
		/// jhWd().QC4w() is true are drawn with true before base.OnPaint; when xFQ() has any Guid,
		/// nodes whose jhWd().JC4X() is true are drawn with false after it, over the base output.
		/// </summary>
		public override void OnPaint(rvy.pvb e)
		{
			Ix7j.jx7C g=e.uvkq();
			// The first pass collects the nodes into a list and only then draws them, so the walk
			// over cVd ends before any uhWD call.
			List<OTJ.ATN<wGb>> list= new List<OTJ.ATN<wGb>>();
			foreach(OTJ.ATN<wGb> node in Wgh.zgc.ATu5<OTJ.ATN<wGb>>(cVd))
			{
				if(RsoB()&&node.jhWd().QC4w())
				{
					list.Add( node
     );
				}
			}
			foreach(OTJ.ATN<wGb> item in list)
			{
				item.uhWD(g,true);
			}
			base.OnPaint(e);
			bool hasSelection= Wgh.zgc.tTqa<System.Guid>(xFQ());
			foreach(OTJ.ATN<wGb> node in Wgh.zgc.ATu5<OTJ.ATN<wGb>>(cVd))
			{
				if(hasSelection&&node.jhWd().JC4X())
				{
					node.uhWD(g,false);
				}
			}
		}
		/// <summary>
		/// Resets every selected node and, through ResetNode, all its descendants.
		/// </summary>
		protected override void LC2a()
		{
			foreach(tQX.ElementBase node in nFk())
			{
				ResetNode(node);
			}
		}
		/// <summary>
		/// Depth first: EHm(node, -1) runs on a node before its children, and the recursion goes as
		/// deep as the tree.
		/// </summary>
		private void ResetNode(tQX.ElementBase node)
		{
			EHm(node,-1);
			foreach(tQX.ElementBase child in node.GetChildren())
			{
				ResetNode(child);
			}
		}
		/// <summary>
		/// When no editor is attached the selection is cleared unless Host's Js2G() node is the
		/// selected node or lies inside it; a null Host or null node also clears it.
		/// </summary>
		public override void OnLostFocus(System.EventArgs e)
		{
			if(!IsEditorAttached)
			{
				GnV.JnP hostNode=Host?.Js2G();
				nQS.jQM selectedNode=q9i(GetSelectedItem());
				if(hostNode==null||(!object.ReferenceEquals(hostNode,selectedNode)&&!hostNode.IsDescendantOf(selectedNode)))
				{
					NFg(null);
				}
			}
			base.OnLostFocus(e);
		}
		
		/// <summary>
		/// Overridden with an empty body, so this step draws nothing.
		/// </summary>
		protected override void sC2z(Ix7j.jx7C g){}
		/// <summary>
		/// Menu order is edit, delete, a separator, cut, copy, paste; each entry carries one of the
		/// HVl commands hooked in HookMenuCommands, so choosing it runs the matching handler below.
		/// </summary>
		private void CreateContextMenu()
		{
			contextMenu=new yxTX.GxTp(null);
			contextMenu.aWoN(new mxTP.VxTl[]
				{new mxTP.VxTl(HVl.pWYc()
					,hVv.VV2.DT1g(wxDc.FxDB.bJku(83952))
					,null)
				,new mxTP.VxTl(HVl.qW6y()
					,hVv.VV2.DT1g(wxDc.FxDB.bJku(37800))
					,uvO.Hv0.SvH9())
				,mxTP.VxTl.PW8R
				,new mxTP.VxTl(HVl.iW6K()
					,hVv.VV2.DT1g(wxDc.FxDB.bJku(20972))
					,uvO.Hv0.cut_16)
				,new mxTP.VxTl(HVl.XW63()
					,hVv.VV2.DT1g(wxDc.FxDB.bJku(20982))
					,uvO.Hv0.copy_16)
				,new mxTP.VxTl(HVl.HW6G()
					,hVv.VV2.DT1g(wxDc.FxDB.bJku(20994))
					,uvO.Hv0.paste_16)
				}
				);
		}
		/// <summary>
		/// Each handler forwards to the same method the keyboard path uses, so the menu and the
		/// keys behave alike.
		/// </summary>
		private void HookMenuCommands()
		{
			HVl.iW6K().hWds(new EventHandler(OnCutCommand));
			HVl.XW63().hWds(new EventHandler(OnCopyCommand));
			HVl.HW6G().hWds(new EventHandler(OnPasteCommand));
			HVl.qW6y().hWds(new EventHandler(OnDeleteCommand));
			HVl.pWYc().hWds(new EventHandler(OnEditCommand));
		}
		private void OnDeleteCommand(object sender,EventArgs e)
		{
			DeleteSelectedStates();
		}
		private void OnEditCommand(object sender,EventArgs e)
		{
			EditSelectedState();
		}
		private void OnPasteCommand(object sender,EventArgs e)
		{
			ltrN();
		}
		private void OnCutCommand(object sender,EventArgs e)
		{
			utrf();
		}
		private void OnCopyCommand(object sender,EventArgs e)
		{
			Rtrc();
		}
		/// <summary>
		/// Before returning the shared menu, edit, delete, cut and paste are enabled or disabled by
		/// OCUj(); copy is left as it is, in line with Rtrc, which does not check OCUj().
		/// </summary>
		public override yxTX.GxTp xCR9(tQX.ElementBase node)
		{
			HVl.pWYc().eWdI( OCUj());
			HVl.qW6y().eWdI( OCUj());
			HVl.iW6K().eWdI( OCUj());
			HVl.HW6G().eWdI( OCUj());
			return contextMenu;
		}
		/// <summary>
		/// Finds the group node among zHS() whose Widgets contains obj, then its child state node
		/// for state; returns null when either is missing.
		/// </summary>
		public UTB.CTo Gtrj(YJv.oJ2 obj,Quaratia.Platform.ObjectPersistanceContext.IxStyleState state)
		{
			dTh.vTc vTc=Wgh.zgc.dTqq<dTh.vTc>(Wgh.zgc.ATu5<dTh.vTc>(zHS()),
				(dTh.vTc n)=>n.Widgets.Contains(obj));
			if(vTc==null)
			{
				return null;
			}
			return Wgh.zgc.dTqq<UTB.CTo>(Wgh.zgc.ATu5<UTB.CTo>(vTc.GetChildren()),
				(UTB.CTo child)=>child.KhBv==state);
		}
		/// <summary>
		/// Returns the type's rank from widgetTypeOrder, or -1 for a name it lacks;
		/// AxWidgetType.Table gives 8.
		/// </summary>
		private static int GetWidgetTypeOrder(object typeName)
		{
			int result;
			if(widgetTypeOrder.TryGetValue((string)typeName,out result))
			{
				return result;
			}
			return -1;
		}
		/// <summary>
		/// Reverses widgetTypeOrder to find the type name with this rank, then reads its states
		/// from Ytp4; for rank 7 the name is AxWidgetType.Tree. The Dictionary indexer throws
		/// KeyNotFoundException when that name has no Ytp4 entry.
		/// </summary>
		private static IEnumerable<Quaratia.Platform.ObjectPersistanceContext.IxStyleState> GetGroupStates(int groupKey)
		{
			System.Collections.Generic.KeyValuePair<string,int> keyValuePair=Wgh.zgc.First<System.Collections.Generic.KeyValuePair<string,int>>(
				widgetTypeOrder,
				(System.Collections.Generic.KeyValuePair<string,int> order)=>order.Value==groupKey);
			return wGb.Ytp4[keyValuePair.Key];
		}
		/// <summary>
		/// Turns widget flags into the states they enable, always in the order MouseOver,
		/// MouseDown, Selected, Disabled, Error, and never yields Normal; RolloverStyle with
		/// DisabledStyle yields MouseOver then Disabled. As an iterator it runs only when
		/// enumerated.
		/// </summary>
		public static IEnumerable<Quaratia.Platform.ObjectPersistanceContext.IxStyleState> ctpw(Quaratia.Platform.Controls.WidgetSpecificProps prop)
		{
			if((prop&Quaratia.Platform.Controls.WidgetSpecificProps.RolloverStyle)==Quaratia.Platform.Controls.WidgetSpecificProps.RolloverStyle)
			{
				yield return Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver;
			}
			if((prop&Quaratia.Platform.Controls.WidgetSpecificProps.MouseDownStyle)==Quaratia.Platform.Controls.WidgetSpecificProps.MouseDownStyle)
			{
				yield return Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown;
			}
			if((prop&Quaratia.Platform.Controls.WidgetSpecificProps.SelectedStyle)==Quaratia.Platform.Controls.WidgetSpecificProps.SelectedStyle)
			{
				yield return Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected;
			}
			if((prop&Quaratia.Platform.Controls.WidgetSpecificProps.DisabledStyle)==Quaratia.Platform.Controls.WidgetSpecificProps.DisabledStyle)
			{
				yield return Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled;
			}
			if((prop&Quaratia.Platform.Controls.WidgetSpecificProps.ErrorStyle)==Quaratia.Platform.Controls.WidgetSpecificProps.ErrorStyle)
			{
				yield return Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Error;
			}
		}
		/// <summary>
		/// Formats the state's description with the target's document object type name, in lower
		/// case, as its one argument. Normal has no entry in stateDescriptions, so it throws
		/// KeyNotFoundException, and target must cast to ILifeCycleItem.
		/// </summary>
		public static string atpt(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state,object target)
		{
			string arg=Quaratia.DocumentModel.Interaction.IxEvent.GetDocumentObjectTypeName((uJ0.ILifeCycleItem)target).ToLower();
			return hVv.VV2.IT1i(stateDescriptions[state],new object[]{arg});
		}
		/// <summary>
		/// Maps a widget type name to the states it supports; ytrF and GetGroupStates read it, and
		/// the static constructor creates it empty.
		/// </summary>
		public static readonly Dictionary<string,IEnumerable<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>> Ytp4;
		/// <summary>
		/// Display name for every one of the six states, Normal included; the add-button menu shows
		/// these and OnStateMenuItemSelected looks them up in reverse.
		/// </summary>
		public static readonly Dictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState,string> atpO;
		/// <summary>
		/// Description templates for the five states other than Normal, used by atpt.
		/// </summary>
		private static readonly Dictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState,string> stateDescriptions;
		/// <summary>
		/// Rank of each supported widget type, 0 through 10; ranks become group keys and
		/// GetGroupStates maps a key back to its type, so each rank must stay unique.
		/// </summary>
		private static readonly Dictionary<string,int> widgetTypeOrder;
		static wGb()
		{
			Ytp4 = new Dictionary<string, IEnumerable<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>>();
			atpO=new Dictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState,string>{
				{Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal,hVv.VV2.DT1g(wxDc.FxDB.bJku(83792))}
				,{Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver,hVv.VV2.DT1g(wxDc.FxDB.bJku(83880))}
				,{Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown,hVv.VV2.DT1g(wxDc.FxDB.bJku(64180))}
				,{Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected,hVv.VV2.DT1g(wxDc.FxDB.bJku(59294))}
				,{Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled,hVv.VV2.DT1g(wxDc.FxDB.bJku(46512))}
				,{Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Error,hVv.VV2.DT1g(wxDc.FxDB.bJku(83960))}
			};
			stateDescriptions=new Dictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState,string>{
				{Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver,hVv.VV2.DT1g(wxDc.FxDB.bJku(83916))}
				,{Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown,hVv.VV2.DT1g(wxDc.FxDB.bJku(83930))}
				,{Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected,hVv.VV2.DT1g(wxDc.FxDB.bJku(83940))}
				,{Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled,hVv.VV2.DT1g(wxDc.FxDB.bJku(46512))}
				,{Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Error,hVv.VV2.DT1g(wxDc.FxDB.bJku(83960))}
			};
			widgetTypeOrder=new Dictionary<string,int>{
				{AxWidgetType.Rectangle,0}
				,{AxWidgetType.RadioButton,1}
				,{AxWidgetType.Checkbox,2}
				,{AxWidgetType.DropListBox,3}
				,{AxWidgetType.ListBox,4}
				,{AxWidgetType.InlineFrame,5}
				,{AxWidgetType.Menu,6}
				,{AxWidgetType.Tree,7}
				,{AxWidgetType.Table,8}
				,{AxWidgetType.Layer,9}
				,{AxWidgetType.ImageMap,10}
			};
		}
	}
}
