/*
 * Lays out a labelled input field: a grid holding a name label with extras, a side panel and an
 * editor control that each subclass supplies through PFNq. The constructor sets Name before
 * calling PFNq, so subclass factories can read it, then casts the editor to wCT.FCv and keeps it
 * as textEditor. Value reads and writes that editor's AttributedString, applying njko on read and
 * Pjkh on write. Subclasses wire the editor's change event to pjkl, which raises the handlers
 * registered with Vjk6. CFNz shows the label only when the value is non-blank, the call is forced,
 * or the field is an nnm.inp.
 */
using System;
namespace Mnk
{
	[System.Diagnostics.DebuggerDisplayAttribute("{Name} {GetType().Name} {Location}, {Size}")]
	public abstract class SnA:GridDefinitions.GridDefinition
	{
		public static readonly frrZ.JrrB Pjkh;
		public static readonly frrZ.JrrB njko;
		readonly eCr.MCy nameLabel;
		readonly Qw3.kwG editor;
		readonly wCT.FCv textEditor;
		readonly GridDefinitions.GridDefinition labelExtras;
		readonly GridDefinitions.GridDefinition sidePanel;
		readonly EventHelpers.WeakEvent valueChangedHandlers=new EventHelpers.WeakEvent();
	static SnA s_current;
		protected abstract Qw3.kwG PFNq();
	/// <summary>
	/// Walks up through xYQN() until an SnA is found; a null or non-Qw3.kwG item that is not an SnA
	/// ends in an exception rather than a null result.
	/// </summary>
	public static SnA gjku(object item){
		if(item is SnA field)
			return field;
		return gjku(((Qw3.kwG)item).xYQN());
	}
		public eCr.MCy ujkR()=>nameLabel;
		public Qw3.kwG Yjk3()=>editor;
		protected wCT.FCv ljkS()=>textEditor;
		public GridDefinitions.GridDefinition kjky()=>labelExtras;
		public GridDefinitions.GridDefinition wjk4()=>sidePanel;
		public override Qw3.kwG LFYZ()=>Yjk3().LFYZ();
		public virtual bool EFNt()=>false;
		public virtual void NFNG(bool value){
		}
		public P5x.t5b Value
		{
			get
			{
				if(ljkS()==null)
					return null;
				if(ljkS().AttributedString==null)
					return null;
				// Returns a Tq1O result with njko applied, not the editor's own string, so callers
				// never hold the stored instance.
				P5x.t5b copy =ljkS().AttributedString.Tq1O();
				copy.Lqew(njko);
				return copy;
			}
			set
			{
				P5x.t5b copy;
				// Null is stored as AnnotationModel.Annotation.EmptyValue. Either value is copied and has Pjkh applied
				// before it is stored.
				if((object)value==null)
					copy=AnnotationModel.Annotation.EmptyValue;
				else
					copy=value;
				// Null and non-null input both pass through Tq1O before Pjkh is applied, so the
				// caller's object is not the one handed to the editor.
				copy=copy.Tq1O();
				copy.Lqew(Pjkh);
				ljkS().AttributedString=copy;
				// Re-evaluates label visibility after every assignment, so clearing the value can
				// hide the label.
				CFNz();
			}
		}
		
		public void Select(int start,int end){
			ljkS().Select(start,end);
		}
		public void Replace(int start,int end,string text){
			ljkS().Replace(start,end,text);
		}
		public override bool ReadOnly
		{
			get{
				return ljkS().ReadOnly;
			}
			set{
				ljkS().ReadOnly=value;
			}
		}
		
		public void Vjk6(EventHandler handler){
			// Handlers registered here are raised by pjkl with this field, not the editor, as
			// sender.
			valueChangedHandlers.Add(handler,true);
		}
		public void bjks(EventHandler handler){
			valueChangedHandlers.Remove(handler);
		}
		protected void pjkl(object sender,EventArgs e){
			valueChangedHandlers.Raise(this,e);
		}
		protected SnA(string name){
			qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fit,GridSizing.GridSize.Fit,GridSizing.GridSize.Fit});
			CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Star});
			PYL2(new NrVy.prKz(0,0,0,8));
			// Must precede PFNq, because subclass factories pass Name to their controls.
			Name=name;
			editor=PFNq();
			// PFNq's result must implement wCT.FCv, or construction fails with an
			// InvalidCastException.
			textEditor=(wCT.FCv)Yjk3();
			GridDefinitions.GridDefinition panel=new GridDefinitions.GridDefinition();
			panel.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fit});
			panel.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Fit});
			labelExtras=panel;
			panel=new GridDefinitions.GridDefinition();
			panel.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fit});
			panel.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Star});
			sidePanel=panel;
			GridDefinitions.GridDefinition labelColumn=new GridDefinitions.GridDefinition();
			labelColumn.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Star,GridSizing.GridSize.Fit});
			labelColumn.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fixed(26,double.MinValue)});
			labelColumn.eYjO(10);
			labelColumn.PYL2(new NrVy.prKz(0,0,0,hOX.TOf.Current.XqH5()));
			nameLabel=new eCr.MCy(name,hOX.TOf.Current.VqHn(),Quaratia.Platform.AxStringAlignment.Near,Quaratia.Platform.AxStringAlignment.Center,Quaratia.Platform.ControlSize.Regular,true);
			nameLabel.PYL2(new NrVy.prKz(14,0,0,0));
			nameLabel.FF7y(fraD.xraI.qESJ(57636));
			labelColumn.LYU6(new Qw3.kwG[]{ujkR(),kjky()});
			// The child order is the label column, then the side panel, then the editor.
			LYU6(new Qw3.kwG[]{labelColumn,wjk4(),Yjk3()});
		}
		public virtual void CFNz(bool force=false){
			// For example, a blank value with force false on a plain subclass gives false and
			// hides the label; passing force=true keeps it visible.
			ujkR().Visible=(force||(this is nnm.inp)||!aFR.InlineExtensions.IsBlank(Value));
		}
		internal static bool HasNoCurrent()=>s_current==null;
		internal static SnA GetCurrent()=>s_current;
	}
}
