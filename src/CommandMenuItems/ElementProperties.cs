/*
 * Defines application menu items and the command types they carry. CommandMenuItem wraps one
 * command with a sort order. SubMenuItem groups child items built from a key-to-command map or
 * from a list of commands, and stores display flags and a grid size. Each command class passes a
 * fixed CommandType to CommandModel.Command. ButtonCommand and CheckCommand also take shortcuts
 * and restrict what Value accepts, while StyleEditCommand stores an apply-to-unselected flag
 * before setting its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Core;
using Quaratia.Types;

namespace CommandMenuItems {

	public class CommandMenuItem : global::Menus.MenuItem {
		/// <summary>
		/// The base gets three nulls. The location is always Application, and because the field is
		/// readonly only this constructor can set it.
		/// </summary>
		public CommandMenuItem() : base(null,null,null) {
			location=Quaratia.Platform.Component.Menus.MenuItemLocation.Application;
		}

		int order;
		public int GetOrder()=>order;
		public void SetOrder(int value)=>order=value;

		public Quaratia.Platform.Component.Menus.MenuItemLocation Location {
			get=>location;
		}

		/// <summary>
		/// text is cast to string, so a non-string argument throws InvalidCastException, while null
		/// stays null. command must be an HMfC.RMfD. When itemOrder is omitted the order is 0.
		/// </summary>
		public static CommandMenuItem Create(object text,object command,int itemOrder=0) { var item=new CommandMenuItem();
			item.Text=(string)text; item.sMQs((HMfC.RMfD)command); item.SetOrder(itemOrder); return item; }

		readonly Quaratia.Platform.Component.Menus.MenuItemLocation location;
	} // CommandMenuItem
} // CommandMenuItems
namespace SubMenuItems {

	/// <summary>
	/// Arrow, icon and text display are all switched on, and the location is Application. When
	/// items is null, no children are added.
	/// </summary>
	public sealed class SubMenuItem : global::Menus.MenuItem {
		public SubMenuItem(string text,global::Menus.MenuItem[] items=null) : base(null,null,null) { SetShowArrow(true); SetShowIcon(true); Location=Quaratia.Platform.Component.Menus.MenuItemLocation.Application; SetShowText(true); Text=text; if(items!=null) AddItems(items); }

		bool showText;
		public bool GetShowText()=>showText;
		public void SetShowText(bool value) { showText=value; }
		Quaratia.Platform.Component.Menus.MenuItemLocation location;
		public Quaratia.Platform.Component.Menus.MenuItemLocation Location { get=>location; set { location=value; }}
		bool highlighted;
		public bool GetHighlighted()=>highlighted;
		public void SetHighlighted(bool value) { highlighted=value; }
		bool showIcon;
		public bool GetShowIcon()=>showIcon;
		public void SetShowIcon(bool value) { showIcon=value; }
		bool showArrow;
		public bool GetShowArrow()=>showArrow;
		public void SetShowArrow(bool value) { showArrow=value; }
		/// <summary>
		/// Columns and rows stay 0 unless FromCommands sets them.
		/// </summary>
		int columns;
		public int GetColumns()=>columns;
		public void SetColumns(int value) { columns=value; }
		int rows;
		public int GetRows()=>rows;
		public void SetRows(int value) { rows=value; }

		/// <summary>
		/// The child items come from global::Menus.MenuItem.CreateItems, which receives the keys,
		/// command map, labels, extras and optional images unchanged.
		/// </summary>
		public static SubMenuItem FromCommandMap(object text,object keys,System.Collections.Generic.Dictionary<string,HMfC.RMfD> commandMap,object labels,object extras,EAkj.xAkT[] images=null) =>new SubMenuItem((string)text,global::Menus.MenuItem.CreateItems(keys,commandMap,labels,extras,images));
		/// <summary>
		/// The commands are passed through vMQx and then turned into an array before the
		/// constructor adds them as children. The column and row counts are applied after
		/// construction.
		/// </summary>
		public static SubMenuItem FromCommands(object text,List<HMfC.RMfD> commands,int columnCount=0,int rowCount=0) { var item=new SubMenuItem((string)text,vMQx(commands).ToArray());
			item.SetColumns(columnCount); item.SetRows(rowCount); return item; }

		ButtonCommands.ButtonCommand headerButton;
		public ButtonCommands.ButtonCommand GetHeaderButton()=>headerButton;
		public void SetHeaderButton(ButtonCommands.ButtonCommand value) { headerButton=value; }
	} // SubMenuItem
} // SubMenuItems
namespace ArgCommands {

	/// <summary>
	/// Differs from the base only by fixing CommandType.Arg.
	/// </summary>
	public class ArgCommand : CommandModel.Command {
		public ArgCommand() : base(Quaratia.Platform.Component.Commands.CommandType.Arg) {}
	} // ArgCommand
} // ArgCommands
namespace ButtonCommands {

	public class ButtonCommand : CommandModel.Command {
		public ButtonCommand(CommandModel.Shortcuts.CommandShortcut shortcut=null,CommandModel.Shortcuts.CommandShortcut altShortcut=null,params CommandModel.Shortcuts.CommandShortcut[] altShortcuts) : base(Quaratia.Platform.Component.Commands.CommandType.Button) { Shortcut=shortcut; DefaultShortcut=altShortcut;
			// A null or empty params array is skipped. Each remaining alt shortcut is appended
			// after the single altShortcut stored as DefaultShortcut. Value is set through base to true,
			// going around the override's filter.
			if(altShortcuts!=null && eVaz.mVap.yV7Q(altShortcuts)) eVaz.mVap.OVRL(altShortcuts,AddAltShortcut); base.Value=true; }

		/// <summary>
		/// Any non-Boolean value throws. A false value is ignored, so once Value is true, setting
		/// false leaves it true. Only true reaches the base setter.
		/// </summary>
		public override object Value {
			set {
				if(!(value is Boolean)) throw new InvalidOperationException(AxuOfferingsResource.State_Null_Only);
				if(!(bool)value) return;
				base.Value=value;
			}
		} // Value
		/// <summary>
		/// Callback that the constructor passes to eVaz.mVap.OVRL, so each alt shortcut is appended
		/// to AdditionalShortcuts in array order.
		/// </summary>
		void AddAltShortcut(CommandModel.Shortcuts.CommandShortcut shortcut)=>AdditionalShortcuts.Add(shortcut);
	} // ButtonCommand
} // ButtonCommands
namespace StyleEditCommands {

	public class StyleEditCommand : CommandModel.Command {
		public StyleEditCommand() : base(Quaratia.Platform.Component.Commands.CommandType.IxStyleEdit) {}

		public bool GetApplyToUnselected()=>applyToUnselected;
		public void SetApplyToUnselected(bool value) { applyToUnselected=value; }
		bool applyToUnselected;

		/// <summary>
		/// The flag is set before Value is assigned, so it already holds when the value setter
		/// runs. When the second argument is omitted, the flag becomes true.
		/// </summary>
		public void Apply(object value,bool toUnselected=true) { SetApplyToUnselected(toUnselected); Value=value; }
	}
} // StyleEditCommands
namespace CheckCommands {

	public class CheckCommand : CommandModel.Command {
		/// <summary>
		/// Value is assigned before the shortcuts, and the bool isChecked always passes the
		/// override's type check.
		/// </summary>
		public CheckCommand(Boolean isChecked=false,CommandModel.Shortcuts.CommandShortcut shortcut=null,CommandModel.Shortcuts.CommandShortcut altShortcut=null,params CommandModel.Shortcuts.CommandShortcut[] altShortcuts) : base(Quaratia.Platform.Component.Commands.CommandType.Check) { Value=isChecked; Shortcut=shortcut; DefaultShortcut=altShortcut;
			if(eVaz.mVap.yV7Q(altShortcuts)) eVaz.mVap.OVRL(altShortcuts,AddAltShortcut); }

		/// <summary>
		/// Keys are split into a modifier and a code for Shortcut. DefaultShortcut is not set by
		/// this overload.
		/// </summary>
		public CheckCommand(bool isChecked,Quaratia.Constants.AxKeys keys) : base(Quaratia.Platform.Component.Commands.CommandType.Check) { Value=isChecked; Shortcut=new CommandModel.Shortcuts.CommandShortcut(global::Quaratia.Constants.AxKeysExtensions.Modifier(keys),global::Quaratia.Constants.AxKeysExtensions.Code(keys)); }
		/// <summary>
		/// DefaultShortcut is always set, even when altKeys is AxKeys.None. When keys and altKeys are the
		/// only arguments, this overload and the two-argument one above take the same call.
		/// </summary>
		public CheckCommand(bool isChecked,Quaratia.Constants.AxKeys keys,Quaratia.Constants.AxKeys altKeys=Quaratia.Constants.AxKeys.None) : base(Quaratia.Platform.Component.Commands.CommandType.Check) { Value=isChecked; Shortcut=new CommandModel.Shortcuts.CommandShortcut(global::Quaratia.Constants.AxKeysExtensions.Modifier(keys),global::Quaratia.Constants.AxKeysExtensions.Code(keys)); DefaultShortcut=new CommandModel.Shortcuts.CommandShortcut(global::Quaratia.Constants.AxKeysExtensions.Modifier(altKeys),global::Quaratia.Constants.AxKeysExtensions.Code(altKeys)); }

		/// <summary>
		/// Unlike ButtonCommand, both true and false reach the base setter. Any non-bool value
		/// throws.
		/// </summary>
		public override object Value {
			set {
				if(!(value is bool)) throw new InvalidOperationException(AIVB.sIVi.UIVh(AxuOfferingsResource.Value_Boolean_Only));{
				base.Value=value; } }
		}

		/// <summary>
		/// The notify argument is ignored, and the base is always called with notify set to false.
		/// </summary>
		public override void Update<T>(Quaratia.DataModel.Properties.DataProperty<T> state,bool notify=true) { base.Update(state,false); }

		public void ApplyState(Quaratia.DataModel.Properties.DataProperty<bool> state) {
			// Runs its body when Value equals state.Value or when the indeterminate flag differs.
			// It then copies Indeterminate and sets value only for a definite false state, then
			// raises the change event. Fire always runs, whether or not the state changed.
			if(Equals(Value,state.Value) || Indeterminate!=state.Indeterminate) { Indeterminate=state.Indeterminate; value=!state.Indeterminate && !state.Value; Fire(EventArgs.Empty); }
			Fire();
		}

		void AddAltShortcut(CommandModel.Shortcuts.CommandShortcut shortcut)=>AdditionalShortcuts.Add(shortcut);
	} // CheckCommand
} // CheckCommands
