using System;
using System.Collections.Generic;

namespace HMfC {

	public class RMfD {
		public RMfD(string commandName,CommandModel.Command commandInfo,string locIconLabelText=null,EAkj.xAkT locIconImageValue=null,string iconLabelText=null,EAkj.xAkT iconImageValue=null) {
			visible=true; enabled=true;
			name=commandName;
			// Registers this command with its info object, so each Command info is tied to the Command
			// built around it. A null commandInfo throws here.
			info=commandInfo; commandInfo.Target=this;
			locIconLabel=locIconLabelText; locIconImage=locIconImageValue; SetIconLabel(iconLabelText); SetIconImage(iconImageValue);
		}

		public string Name {
			get=>name;
		}

		public string GetLocName()=>locName;
		public void oMf4(string value)=>locName=value;

		public CommandModel.Command Info {
			get=>info;
		}

		public Quaratia.Constants.AxKeys Shortcut {
			get { return Info.Shortcut.KeyData; }
		}

		public Quaratia.Constants.AxKeys GetAltShortcut() { return Info.DefaultShortcut.KeyData; }

		public string dMvc()=>locIconLabel;

		public EAkj.xAkT iMvy()=>locIconImage;

		public string fMvx() {
			// An empty or null own label falls back to the localized label given at construction.
			return EVXj.StringExtensions.IsNullOrEmpty(iconLabel) ? dMvc() : iconLabel;
		}

		public void SetIconLabel(string value) { iconLabel=value; }

		/// <summary>
		/// An explicit image set later takes precedence over the localized image. Setting null
		/// restores the fallback.
		/// </summary>
		public EAkj.xAkT DMvg() { return iconImage ?? iMvy(); }
		public void SetIconImage(EAkj.xAkT value) { iconImage=value; }

		bool visible;

		public bool Visible {
			get=>visible;
			// Assigning an equal value raises nothing. Handlers run only on a real change.
			set { if(visible==value) return; visible=value; visibleChanged?.Raise(this,EventArgs.Empty); }
		}

		pIyO.SimpleWeakEvent visibleChanged;

		/// <summary>
		/// The handler list is created only when the first handler is added. Raising the event with
		/// no handlers is a no-op.
		/// </summary>
		public void AddVisibleChanged(EventHandler handler) { if(visibleChanged==null) visibleChanged=new pIyO.SimpleWeakEvent(); visibleChanged.Add(handler,true); }
		public void RemoveVisibleChanged(EventHandler handler) { visibleChanged?.Remove(handler); }

		bool enabled;
		public bool VMvM()=>enabled;
		/// <summary>
		/// Same rule as Visible: no event unless the value actually changes.
		/// </summary>
		public void oMvq(bool value) { if(enabled==value) return; enabled=value; enabledChanged?.Raise(this,EventArgs.Empty); }

		pIyO.SimpleWeakEvent enabledChanged;

		public void gMvH(EventHandler handler) { if(enabledChanged==null) enabledChanged=new pIyO.SimpleWeakEvent(); enabledChanged.Add(handler,true); }
		public void uMvT(EventHandler handler) { enabledChanged?.Remove(handler); }

		/// <summary>
		/// names and infos must be object arrays. infos needs at least as many entries as names, or
		/// indexing throws. Each pair is matched by position.
		/// </summary>
		public static IEnumerable<RMfD> rMfR(object names,object infos) {
			var commands=new RMfD[((Array)names).Length];
			for(var i=0; i<((Array)names).Length; ++i) { var command=new RMfD((string)((object[])names)[i],(CommandModel.Command)((object[])infos)[i]); commands[i]=command; } return commands;
		}

		public void Fire()=>Info.Fire();
		public void AddFired(EventHandler handler)=>Info.OnFire += handler;

		public override string ToString()=>string.Format("{0} | {1}",Name,VMvM());

		readonly string name;
		string locName;
		readonly CommandModel.Command info;
		readonly string locIconLabel;
		readonly EAkj.xAkT locIconImage;
		string iconLabel;
		EAkj.xAkT iconImage;
	}
} // HMfC
