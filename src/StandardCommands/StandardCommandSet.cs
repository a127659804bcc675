/*
 * Builds and holds a fixed set of named RMfD commands for navigation, editing, formatting, layout
 * and application actions. The constructor creates each one through CreateCommand from a string id
 * and, for some, a ButtonCommand carrying a keyboard shortcut or a CheckCommand; the rest get a
 * fresh ButtonCommand with no shortcut. Each command lives in a readonly field set only in the
 * constructor, and a matching read-only property returns it, so callers get the same instance for
 * the life of the set.
 */
using Quaratia.Constants;

namespace StandardCommands;

public class StandardCommandSet
{
	/// <summary>
	/// Each property just returns its backing field; nothing is created lazily, so every command
	/// exists as soon as the constructor finishes.
	/// </summary>
	public HMfC.RMfD Default => defaultCommand;

	public HMfC.RMfD Up => upCommand;

	public HMfC.RMfD Down => downCommand;

	public HMfC.RMfD Right => rightCommand;

	public HMfC.RMfD Left => leftCommand;

	public HMfC.RMfD First => firstCommand;

	public HMfC.RMfD Last => lastCommand;

	public HMfC.RMfD Add => addCommand;

	public HMfC.RMfD Subtract => subtractCommand;

	public HMfC.RMfD Clear => clearCommand;

	public HMfC.RMfD ClearAll => clearAllCommand;

	public HMfC.RMfD PageSetup => pageSetupCommand;

	public HMfC.RMfD Redo => redoCommand;

	public HMfC.RMfD Undo => undoCommand;

	public HMfC.RMfD Cut => cutCommand;

	public HMfC.RMfD Copy => copyCommand;

	public HMfC.RMfD Paste => pasteCommand;

	public HMfC.RMfD Delete => deleteCommand;

	public HMfC.RMfD SelectAll => selectAllCommand;

	public HMfC.RMfD Bold => boldCommand;

	public HMfC.RMfD Italic => italicCommand;

	public HMfC.RMfD Underline => underlineCommand;

	public HMfC.RMfD LineSpacing => lineSpacingCommand;

	public HMfC.RMfD AlignLeft => alignLeftCommand;

	public HMfC.RMfD AlignRight => alignRightCommand;

	public HMfC.RMfD AlignJustified => alignJustifiedCommand;

	public HMfC.RMfD AlignCenter => alignCenterCommand;

	public HMfC.RMfD IncreaseIndent => increaseIndentCommand;

	public HMfC.RMfD DecreaseIndent => decreaseIndentCommand;

	public HMfC.RMfD FontColor => fontColorCommand;

	public HMfC.RMfD FontBackgroundColor => fontBackgroundColorCommand;

	public HMfC.RMfD FontBackgroundCheckerboard => fontBackgroundCheckerboardCommand;

	public HMfC.RMfD Preview => previewCommand;

	public HMfC.RMfD Publish => publishCommand;

	public HMfC.RMfD Download => downloadCommand;

	public HMfC.RMfD ProjectSettings => projectSettingsCommand;

	public HMfC.RMfD GenerateSpec => generateSpecCommand;

	public HMfC.RMfD About => aboutCommand;

	public HMfC.RMfD Help => helpCommand;

	public HMfC.RMfD Update => updateCommand;

	public HMfC.RMfD Translation => translationCommand;

	public HMfC.RMfD MasterLockMode => masterLockModeCommand;

	public HMfC.RMfD PanelAbsolute => panelAbsoluteCommand;

	public HMfC.RMfD PanelFixed => panelFixedCommand;

	public HMfC.RMfD PanelTransparent => panelTransparentCommand;

	public HMfC.RMfD PanelNormal => panelNormalCommand;

	public HMfC.RMfD WidgetVisible => widgetVisibleCommand;

	public HMfC.RMfD WidgetCollapsed => widgetCollapsedCommand;

	/// <summary>
	/// Readonly, so each field is assigned once in the constructor and cannot be replaced later; no
	/// setter offers a way to swap in a different command.
	/// </summary>
	private readonly HMfC.RMfD defaultCommand;

	private readonly HMfC.RMfD upCommand;

	private readonly HMfC.RMfD downCommand;

	private readonly HMfC.RMfD rightCommand;

	private readonly HMfC.RMfD leftCommand;

	private readonly HMfC.RMfD firstCommand;

	private readonly HMfC.RMfD lastCommand;

	private readonly HMfC.RMfD addCommand;

	private readonly HMfC.RMfD subtractCommand;

	private readonly HMfC.RMfD clearCommand;

	private readonly HMfC.RMfD clearAllCommand;

	private readonly HMfC.RMfD pageSetupCommand;

	private readonly HMfC.RMfD redoCommand;

	private readonly HMfC.RMfD undoCommand;

	private readonly HMfC.RMfD cutCommand;

	private readonly HMfC.RMfD copyCommand;

	private readonly HMfC.RMfD pasteCommand;

	private readonly HMfC.RMfD deleteCommand;

	private readonly HMfC.RMfD selectAllCommand;

	private readonly HMfC.RMfD boldCommand;

	private readonly HMfC.RMfD italicCommand;

	private readonly HMfC.RMfD underlineCommand;

	private readonly HMfC.RMfD lineSpacingCommand;

	private readonly HMfC.RMfD alignLeftCommand;

	private readonly HMfC.RMfD alignRightCommand;

	private readonly HMfC.RMfD alignJustifiedCommand;

	private readonly HMfC.RMfD alignCenterCommand;

	private readonly HMfC.RMfD increaseIndentCommand;

	private readonly HMfC.RMfD decreaseIndentCommand;

	private readonly HMfC.RMfD fontColorCommand;

	private readonly HMfC.RMfD fontBackgroundColorCommand;

	private readonly HMfC.RMfD fontBackgroundCheckerboardCommand;

	private readonly HMfC.RMfD previewCommand;

	private readonly HMfC.RMfD publishCommand;

	private readonly HMfC.RMfD downloadCommand;

	private readonly HMfC.RMfD projectSettingsCommand;

	private readonly HMfC.RMfD generateSpecCommand;

	private readonly HMfC.RMfD aboutCommand;

	private readonly HMfC.RMfD helpCommand;

	private readonly HMfC.RMfD updateCommand;

	private readonly HMfC.RMfD translationCommand;

	private readonly HMfC.RMfD masterLockModeCommand;

	private readonly HMfC.RMfD panelAbsoluteCommand;

	private readonly HMfC.RMfD panelFixedCommand;

	private readonly HMfC.RMfD alternateDeleteCommand;

	private readonly HMfC.RMfD panelNormalCommand;

	private readonly HMfC.RMfD widgetVisibleCommand;

	private readonly HMfC.RMfD panelTransparentCommand;

	private readonly HMfC.RMfD widgetCollapsedCommand;

	/// <summary>
	/// Differs from Delete only in case; it returns alternateDeleteCommand, whose id comes from a
	/// call in the constructor rather than a literal, and not deleteCommand.
	/// </summary>
	public HMfC.RMfD delete => alternateDeleteCommand;

	/// <summary>
	/// Calls MTTr before any command exists, then builds every command through CreateCommand and
	/// assigns it to its readonly field.
	/// </summary>
	public StandardCommandSet()
	{
		dLvA.DLvO.MTTr();
		// No state argument, so CreateCommand supplies a new ButtonCommand(null, null); the same
		// happens for every later call that passes only an id.
		defaultCommand = CreateCommand("default");
		// The four arrow commands carry Control plus the matching arrow key as the shortcut inside
		// their ButtonCommand, for example Control+Up for up.
		upCommand = CreateCommand("up", new ButtonCommands.ButtonCommand(new CommandModel.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.Up)));
		downCommand = CreateCommand("down", new ButtonCommands.ButtonCommand(new CommandModel.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.Down)));
		rightCommand = CreateCommand("right", new ButtonCommands.ButtonCommand(new CommandModel.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.Right)));
		leftCommand = CreateCommand("left", new ButtonCommands.ButtonCommand(new CommandModel.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.Left)));
		firstCommand = CreateCommand("first");
		lastCommand = CreateCommand("last");
		// add is bound to Control+Enter, while paste below uses ControlShift+Enter, so the two
		// share the Enter key and differ only by Shift.
		addCommand = CreateCommand("add", new ButtonCommands.ButtonCommand(new CommandModel.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.Enter)));
		subtractCommand = CreateCommand("subtract");
		clearCommand = CreateCommand("clear");
		clearAllCommand = CreateCommand("clearAll");
		// pageSetup gets a CheckCommand built with false and two null shortcuts instead of a
		// ButtonCommand, so it has no key binding.
		pageSetupCommand = CreateCommand("pageSetup", new CheckCommands.CheckCommand(false, (CommandModel.Shortcuts.CommandShortcut)null, (CommandModel.Shortcuts.CommandShortcut)null));
		redoCommand = CreateCommand("redo");
		undoCommand = CreateCommand("undo");
		cutCommand = CreateCommand("cut");
		copyCommand = CreateCommand("copy");
		pasteCommand = CreateCommand("paste", new ButtonCommands.ButtonCommand(new CommandModel.Shortcuts.CommandShortcut(AxKeys.ControlShift, AxKeys.Enter)));
		deleteCommand = CreateCommand("delete");
		selectAllCommand = CreateCommand("selectAll");
		boldCommand = CreateCommand("bold");
		italicCommand = CreateCommand("italic");
		underlineCommand = CreateCommand("underline");
		// Ids are passed exactly as written; these formatting ids are all lower case while
		// fontColor and others use mixed case, so changing the case changes the id given to RMfD.
		lineSpacingCommand = CreateCommand("linespacing");
		alignLeftCommand = CreateCommand("alignleft");
		alignRightCommand = CreateCommand("alignright");
		alignJustifiedCommand = CreateCommand("alignjustified");
		alignCenterCommand = CreateCommand("aligncenter");
		increaseIndentCommand = CreateCommand("increaseindent");
		decreaseIndentCommand = CreateCommand("decreaseindent");
		fontColorCommand = CreateCommand("fontColor");
		fontBackgroundColorCommand = CreateCommand("fontBackgroundColor");
		fontBackgroundCheckerboardCommand = CreateCommand("fontBackgroundCheckerboard");
		// preview, publish and download use the same CheckCommand form as pageSetup; each call
		// builds its own instance, so their states are separate objects.
		previewCommand = CreateCommand("preview", new CheckCommands.CheckCommand(false, (CommandModel.Shortcuts.CommandShortcut)null, (CommandModel.Shortcuts.CommandShortcut)null));
		publishCommand = CreateCommand("publish", new CheckCommands.CheckCommand(false, (CommandModel.Shortcuts.CommandShortcut)null, (CommandModel.Shortcuts.CommandShortcut)null));
		downloadCommand = CreateCommand("download", new CheckCommands.CheckCommand(false, (CommandModel.Shortcuts.CommandShortcut)null, (CommandModel.Shortcuts.CommandShortcut)null));
		projectSettingsCommand = CreateCommand("projectSettings");
		generateSpecCommand = CreateCommand("generateSpec");
		aboutCommand = CreateCommand("about");
		helpCommand = CreateCommand("help");
		updateCommand = CreateCommand("update");
		translationCommand = CreateCommand("translation");
		masterLockModeCommand = CreateCommand("masterLockMode");
		panelAbsoluteCommand = CreateCommand("panelAbsolute");
		panelFixedCommand = CreateCommand("panelFixed");
		// The id is the string returned by ULf1 for the given number, not a literal; this command
		// is reachable only through the lower-case delete property.
		alternateDeleteCommand = CreateCommand(lLQ0.ELQe.ULf1(544922));
		panelTransparentCommand = CreateCommand("panelTransparent");
		panelNormalCommand = CreateCommand("panelNormal");
		widgetVisibleCommand = CreateCommand("widgetVisible");
		widgetCollapsedCommand = CreateCommand("widgetCollapsed");
	}

	/// <summary>
	/// Builds a command from an id and an optional state. With no state, it gets a new ButtonCommand with
	/// two null arguments, so no command is ever left with a null state and no two commands share a
	/// default one. The other four constructor arguments are always null.
	/// </summary>
	private HMfC.RMfD CreateCommand(string id, CommandModel.Command state = null)
	{
		// A caller-supplied state is used as is and only null triggers the fallback, so
		// CreateCommand("cut") gets a fresh ButtonCommand while CreateCommand("add", b) keeps b.
		CommandModel.Command handler = state ?? new ButtonCommands.ButtonCommand(null, null);
		// Only the id and handler carry values; the new RMfD goes straight back to the
		// constructor, which stores it in a readonly field.
		return new HMfC.RMfD(id, handler, null, null, null, null);
	}
}
