/*
 * Runs a tool-box panel that lists widget libraries in a drop-down, shows the chosen library in
 * the view BjgF, and filters it through a search box that can be toggled on and off. An options
 * menu holds library commands and, in debug runs, debug submenus. SelectLibrary either shows a
 * library at once or asks LibraryManager to load it and records the request in
 * pendingDefaultLibrary or pendingLibraryName; OnLibrariesChanged and OnLibraryLoaded later
 * complete that pending selection. RefreshLibraryList rebuilds the drop-down and the
 * libraryIdsByName map that later lookups read. Other handlers download syntax definitions and
 * write them into two generated files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Quaratia.DocumentModel.Objects;

namespace Jb5
{
	public class qbF : yb0.pbQ
	{
		/// <summary>
		/// Library view. A positive SYUU() count hides the search results label, keyboard handlers
		/// move focus here, and ShowLibraries calls Bwd and Focus on it after new libraries are
		/// handed to the manager.
		/// </summary>
		public aVv.eVh BjgF;

		/// <summary>
		/// Passed with libraryContainer to VYUh once a library or the default set has been shown;
		/// while a load is pending, VYUh gets BjgF and libraryContainer instead.
		/// </summary>
		public kWb.uWV MjgS;

		private sO9.UIBase libraryContainer;

		/// <summary>
		/// Takes a formatted loading text built from the library name while BeginLoadingLibrary
		/// runs and while OnLibrariesChanged still has a pending named library.
		/// </summary>
		private eCr.MCy libraryNameLabel;

		/// <summary>
		/// Created hidden in CreateSearchBar. OnSearchToggled shows or hides it to match
		/// searchCommand, and OnLibraryViewKeyDown appends typed characters to it.
		/// </summary>
		private RC4.UCE searchTextBox;

		/// <summary>
		/// Results label built in the constructor and kept hidden until UpdateSearchResultsLabel
		/// has a non-empty query and a zero count from the view.
		/// </summary>
		protected eCr.MCy Ejg4;

		/// <summary>
		/// Maps each drop-down display name to a library id. RefreshLibraryList clears and refills
		/// it; BeginLoadingLibrary and FindLibrary look ids up by name, and SelectLibraryEntry
		/// looks a name up by id.
		/// </summary>
		private readonly sdY.xdf<string, string> libraryIdsByName;

		/// <summary>
		/// libraryCommand1, 2, 3 and 7 are enabled or disabled through fchP by BeginLoadingLibrary,
		/// UpdateLibraryCommands and OnLibrariesChanged as the shown library changes.
		/// </summary>
		private readonly DrkD.irkI libraryCommand1;

		private readonly DrkD.irkI libraryCommand2;

		private readonly DrkD.irkI libraryCommand3;

		/// <summary>
		/// This command and the tools, view and debug-menu commands that follow appear only in the
		/// options menu entries that BuildMenus adds when debug settings request a debug run.
		/// </summary>
		private readonly DrkD.irkI debugCommand;

		private readonly DrkD.irkI toolsDebugCommand1;

		private readonly DrkD.irkI toolsDebugCommand2;

		private readonly DrkD.irkI toolsDebugCommand3;

		private readonly DrkD.irkI toolsDebugCommand4;

		private readonly DrkD.irkI toolsDebugCommand5;

		private readonly DrkD.irkI toolsDebugCommand6;

		private readonly DrkD.irkI viewDebugCommand1;

		private readonly DrkD.irkI viewDebugCommand2;

		private readonly DrkD.irkI viewDebugCommand3;

		private readonly DrkD.irkI viewDebugCommand4;

		private readonly DrkD.irkI viewDebugCommand5;

		private readonly DrkD.irkI viewDebugCommand6;

		private readonly DrkD.irkI viewDebugCommand7;

		private readonly DrkD.irkI viewDebugCommand8;

		private readonly DrkD.irkI viewDebugCommand9;

		private readonly DrkD.irkI viewDebugCommand10;

		private readonly DrkD.irkI viewDebugCommand11;

		private readonly DrkD.irkI viewDebugCommand12;

		private readonly DrkD.irkI debugMenuCommand4;

		private readonly DrkD.irkI debugMenuCommand1;

		private readonly DrkD.irkI debugMenuCommand2;

		private readonly DrkD.irkI debugMenuCommand3;

		private readonly DrkD.irkI debugMenuCommand5;

		private readonly DrkD.irkI debugMenuCommand6;

		private readonly DrkD.irkI debugMenuCommand11;

		private readonly DrkD.irkI debugMenuCommand12;

		private readonly DrkD.irkI debugMenuCommand8;

		private readonly DrkD.irkI debugMenuCommand9;

		private readonly DrkD.irkI debugMenuCommand10;

		private readonly DrkD.irkI debugMenuCommand7;

		private readonly DrkD.irkI debugMenuCommand13;

		private readonly DrkD.irkI debugMenuCommand14;

		/// <summary>
		/// Toggle commands for the help mode. BuildMenus checks exactly one of them from the stored
		/// mode, and ToggleHelpMode unchecks the other two whenever one is turned on.
		/// </summary>
		private readonly DrkD.irkI helpCommand1;

		private readonly DrkD.irkI helpCommand2;

		private readonly DrkD.irkI helpCommand3;

		private readonly DrkD.irkI debugMenuCommand15;

		private readonly DrkD.irkI debugMenuCommand16;

		private readonly DrkD.irkI libraryCommand4;

		private readonly DrkD.irkI libraryCommand6;

		private readonly DrkD.irkI libraryCommand7;

		/// <summary>
		/// Its Info, a Vrhe.srhr, holds the selector menu; its Name is also the key that the
		/// CurrentLibraryName setter uses to find the menu item whose text shows the current
		/// library.
		/// </summary>
		private readonly DrkD.irkI librarySelectorCommand;

		/// <summary>
		/// Its Info, a Vrhe.srhr, holds the options menu built in BuildMenus; OnMoreButtonClicked
		/// reads that menu back through fcBi.
		/// </summary>
		private readonly DrkD.irkI libraryOptionsCommand;

		/// <summary>
		/// Toggle whose boxed bool Value is the search-on state read by IsSearchActive and
		/// OnSearchToggled.
		/// </summary>
		private readonly DrkD.irkI searchCommand;

		private readonly DrkD.irkI libraryCommand5;

		private bx0.PxQ libraryDropDown;

		private yb0.pbQ.SZ6 searchToggle;

		private sWC.MWO moreButton;

		/// <summary>
		/// Re-entrancy flag for OnLibrarySelected, so selection changes made while one selection is
		/// being handled are ignored; SuppressSelectionHandling sets and restores it.
		/// </summary>
		private bool isHandlingSelection;

		/// <summary>
		/// Set when the default library was requested while LibraryManager.JjYs() was false;
		/// OnLibrariesChanged then shows the default set and ShowDefaultLibrary clears it.
		/// </summary>
		private bool pendingDefaultLibrary;

		/// <summary>
		/// Name of a library requested but not yet found. OnLibraryLoaded compares each loaded
		/// library with it, and LoadLibrary or SelectLibrary clears it.
		/// </summary>
		private string pendingLibraryName;

		/// <summary>
		/// Search text kept while the search box is hidden, so that turning search back on restores
		/// it.
		/// </summary>
		private string savedSearchText;

		/// <summary>
		/// Starts at 25, is set to 50 by OnArmFakeError, and is counted down by OnFakeErrorCheck,
		/// which shows a message box once the value it reads is no longer positive.
		/// </summary>
		private int fakeErrorCountdown;

		/// <summary>
		/// Static syntax-generation settings filled by the static constructor and read by
		/// WriteSyntaxFile and ApplySyntaxAlias.
		/// </summary>
		private static readonly string syntaxPrefix;

		private static readonly Regex syntaxRegex;

		private static readonly Regex syntaxBlockRegex;

		private static readonly string[] syntaxKeywords;

		private static readonly Dictionary<string, string> syntaxAliases;

		/// <summary>
		/// Object that loads, searches and tracks libraries for this panel; Dispose releases it.
		/// </summary>
		private Abw.NbW LibraryManager { get; set; }

		/// <summary>
		/// Places the panel in the interface-control tool-box context.
		/// </summary>
		public override Quaratia.Platform.ToolBoxContext GFvb()
		{
			return Quaratia.Platform.ToolBoxContext.InterfaceControl;
		}

		/// <summary>
		/// Title text, passed through DfF.nf1.i2JE like the other user-facing strings in this
		/// class.
		/// </summary>
		public override string LFm2()
		{
			return DfF.nf1.i2JE(fraD.xraI.qESJ(4154));
		}

		public override string FFvi()
		{
			return fraD.xraI.qESJ(7782);
		}

		public override int jFvs()
		{
			return 500;
		}

		/// <summary>
		/// Releases the library manager before the base class disposes the panel.
		/// </summary>
		public override void Dispose()
		{
			LibraryManager.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Subscribes to the client's DocumentChanged so that OnDocumentChanged can give the
		/// manager the current design document after each change.
		/// </summary>
		public override void RFvU()
		{
			Client.MF3x().DocumentChanged += OnDocumentChanged;
		}

		/// <summary>
		/// Shows a sentence naming the selected library and the query only when the query is
		/// non-empty and the view reports a count of zero; every other case hides the label.
		/// </summary>
		private void UpdateSearchResultsLabel(string query)
		{
			bool isEmptyQuery = hUM.aUs.D2qK(query);
			// The non-short-circuit | evaluates both sides; an empty query hides the label
			// whatever the count, and a count of 3 hides it whatever the query.
			if (BjgF.SYUU() > 0 | isEmptyQuery)
			{
				Ejg4.Visible = false;
				return;
			}
			if (BjgF.SYUU() != 0)
			{
				return;
			}
			string libraryText = libraryDropDown.XY5c();
			// Regex.Escape makes the fixed text match literally, ignoring case; when the library
			// name lacks it, a second fixed text is appended to the name.
			if (!Regex.IsMatch(libraryText, Regex.Escape(fraD.xraI.qESJ(37816)), RegexOptions.IgnoreCase))
			{
				libraryText += fraD.xraI.qESJ(37832);
			}
			// Three runs: localized text around the library name in the medium colour, the query
			// itself in the UnWP variant of the font and the primary colour, and a closing
			// localized text, all centred.
			Ejg4.AttributedString = new P5x.t5b((IEnumerable<H5N.B5e>)new H5N.B5e[1]
			{
				new H5N.B5e((IEnumerable<zFC.InlineElement>)new U5V.I5K[3]
				{
					new U5V.I5K(DfF.nf1.i2JE(fraD.xraI.qESJ(37852) + libraryText + fraD.xraI.qESJ(37884)), null)
					{
						Typeface = Ejg4.Font.Dnw7(),
						Color = hOX.TOf.Uqam().MediumTextColor
					},
					new U5V.I5K(query ?? "", null)
					{
						Typeface = Ejg4.Font.UnWP().Dnw7(),
						Color = hOX.TOf.Uqam().PrimaryTextColor
					},
					new U5V.I5K(DfF.nf1.i2JE(fraD.xraI.qESJ(37912)), null)
					{
						Typeface = Ejg4.Font.Dnw7(),
						Color = hOX.TOf.Uqam().MediumTextColor
					}
				}, Quaratia.Platform.AxStringAlignment.Center, 0.0, default(zalrevo.TextIndent))
			});
			Ejg4.Visible = true;
		}

		/// <summary>
		/// Builds the hidden search box with its text-changed and key-down handlers, wraps it in
		/// searchToggle bound to searchCommand, adds the more button, and lays both out through
		/// Gze.
		/// </summary>
		private GridDefinitions.GridDefinition CreateSearchBar()
		{
			searchTextBox = new RC4.UCE(false, true);
			searchTextBox.Xq8y(Quaratia.Platform.ControlSize.Regular);
			searchTextBox.Visible = false;
			searchTextBox.wqCV(false);
			searchTextBox.uq8N(OnSearchTextChanged);
			searchTextBox.kYKG(OnSearchKeyDown);
			searchTextBox.oYo8(RzE);
			searchToggle = new yb0.pbQ.SZ6(searchTextBox, searchCommand);
			searchToggle.bOLq.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37150));
			// Button that opens the options menu through OnMoreButtonClicked.
			moreButton = new UbZ.ubB
			{
				Image = t7O.c77.kabob,
				ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37918))
			};
			moreButton.eYmH(OnMoreButtonClicked);
			return Gze(searchToggle, new Qw3.kwG[1]
			{
				moreButton
			});
		}

		/// <summary>
		/// Opens the options menu stored on libraryOptionsCommand's Info, the same menu object
		/// BuildMenus assigned through VcB3.
		/// </summary>
		private void OnMoreButtonClicked(object sender, P57.H55 e)
		{
			moreButton.RYUM(((Vrhe.srhr)libraryOptionsCommand.Info).fcBi());
		}

		/// <summary>
		/// Passes the path to the manager, rebuilds the list, then selects a library: the one named
		/// by the path when a path is given, otherwise the remembered current library, then ijYB,
		/// then the default KjYX.
		/// </summary>
		public void xjON(string libraryPath = null)
		{
			LibraryManager.rjqw(libraryPath);
			// The list is rebuilt before selecting because SelectLibrary reaches FindLibrary,
			// which reads libraryIdsByName.
			RefreshLibraryList();
			if (libraryPath != null)
			{
				SelectLibrary(GAS.FAn.JjXf(libraryPath));
				return;
			}
			if (SelectLibrary(B76.u7H.CurrentLibraryName))
			{
				return;
			}
			if (SelectLibrary(Abw.NbW.ijYB))
			{
				return;
			}
			SelectLibrary(Abw.NbW.KjYX);
		}

		/// <summary>
		/// Unboxes searchCommand's Value; a value that is not a bool makes the cast throw.
		/// </summary>
		private bool IsSearchActive => (bool)searchCommand.Info.Value;

		/// <summary>
		/// Searches only while search is on and passes the text trimmed, but the label always
		/// receives the untrimmed text.
		/// </summary>
		private void OnSearchTextChanged(object sender, EventArgs e)
		{
			string text = searchTextBox.Text;
			if (IsSearchActive)
			{
				LibraryManager.tjYS().Search(text.Trim());
			}
			UpdateSearchResultsLabel(text);
		}

		/// <summary>
		/// Tab gives focus to the view, Escape turns search off before focusing the view, and Down
		/// calls Bwd on the view before focusing it; each of these and the combined key value are
		/// marked with CqFz(true).
		/// </summary>
		private void OnSearchKeyDown(object sender, P7V.y7K e)
		{
			switch (e.sqFb())
			{
			case Quaratia.Constants.AxKeys.Tab:
				BjgF.Focus();
				e.CqFz(true);
				break;
			case Quaratia.Constants.AxKeys.Escape:
				searchToggle.bOLq.lYka(false);
				BjgF.Focus();
				e.CqFz(true);
				break;
			case Quaratia.Constants.AxKeys.Down:
				BjgF.Bwd();
				BjgF.Focus();
				e.CqFz(true);
				break;
			case Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Cancel:
				e.CqFz(true);
				break;
			}
		}

		/// <summary>
		/// Keys pressed in the view. Navigation keys are handled in the switch; afterwards any
		/// printable key without Control or Alt turns search on if needed and is typed into the
		/// search box.
		/// </summary>
		private void OnLibraryViewKeyDown(object sender, P7V.y7K e)
		{
			// Returns at once for a key that sqFt() reports as already handled.
			if (e.sqFt())
			{
				return;
			}
			switch (e.sqFb())
			{
			case Quaratia.Constants.AxKeys.Up:
				if (IsSearchActive)
				{
					// Up leaves the view for the search box only while search is on and the view's
					// offset is at the top (Y equals 0).
					irxv.srxh offset = BjgF.Host.yFxh();
					if (offset.Y == 0.0)
					{
						searchTextBox.Focus();
						e.CqFz(true);
					}
				}
				break;
			case Quaratia.Constants.AxKeys.Tab:
				e.CqFz(true);
				break;
			case Quaratia.Constants.AxKeys.Escape:
				// Escape is handled the same way as in the search box, turning search off and
				// focusing the view.
				OnSearchKeyDown(sender, e);
				break;
			case Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Cancel:
				if (IsSearchActive)
				{
					searchTextBox.Focus();
				}
				e.CqFz(true);
				break;
			}
			// Tested again after the switch, so branches that marked the key with CqFz(true) do
			// not also send it to the search box.
			if (e.sqFt())
			{
				return;
			}
			if (Dix.KeyExtensions.HasControl(B7o.O78.jq5V().TFR2()) || Dix.KeyExtensions.HasAlt(B7o.O78.jq5V().TFR2()))
			{
				return;
			}
			char c = e.XqFC();
			// Space fails all three tests (it is neither letter, digit, symbol nor punctuation),
			// so it scrolls or acts in the view instead of starting a search.
			if (!char.IsLetterOrDigit(c) && !char.IsSymbol(c) && !char.IsPunctuation(c))
			{
				return;
			}
			// Clearing savedSearchText before turning search on means that when OnSearchToggled
			// restores the saved text the box starts empty, and the typed character becomes the
			// whole query.
			if (!IsSearchActive)
			{
				savedSearchText = "";
				searchToggle.bOLq.lYka(true);
			}
			string text = e.rqFX();
			// Text is appended, so a second keystroke while the view has focus extends the query
			// rather than replacing it.
			searchTextBox.Text = searchTextBox.Text + text;
			searchTextBox.Focus();
			e.CqFz(true);
		}

		/// <summary>
		/// Rebuilds the drop-down and libraryIdsByName from the manager's list of (id, name) pairs,
		/// keeping the text that was shown before.
		/// </summary>
		private void RefreshLibraryList()
		{
			libraryIdsByName.Clear();
			List<(string, string)> list = FHt.jHD.c2ed(FHt.jHD.u2Et<(string, string), string>(LibraryManager.kjqx(), library => library.Item2));
			// The disposable from cYUy(true) scopes the rebuild and is released in the finally
			// block even if filling the list throws.
			IDisposable disposable = libraryDropDown.cYUy(true);
			try
			{
				string text = libraryDropDown.Text;
				libraryDropDown.EYSk();
				libraryDropDown.DYSt(null);
				// The fixed names from Abw.NbW.vjYC are added first and seed usedNames, so no
				// library entry can reuse one of them.
				libraryDropDown.cYS6(FHt.jHD.Select<string, Kxm.ShortcutItem>(Abw.NbW.vjYC, name => new Kxm.ShortcutItem(name)));
				List<string> usedNames = new List<string>(Abw.NbW.vjYC);
				foreach ((string, string) item in list)
				{
					string displayName = item.Item2;
					// An entry is added to the drop-down when it has no id or when Wjqz rejects
					// its id.
					if (item.Item1 == null || !Abw.NbW.Wjqz(item.Item1))
					{
						// A repeated name is made unique through QqwV against usedNames; for
						// example, a second library named like an earlier one gets a name not yet
						// in usedNames.
						if (usedNames.Contains(item.Item2))
						{
							displayName = hOX.TOf.QqwV(item.Item2, usedNames, false, true);
						}
						usedNames.Add(displayName);
						Abw.NbW.CZ3 info = null;
						if (item.Item1 != null)
						{
							info = LibraryManager.ijqQ(item.Item1);
						}
						libraryDropDown.Wj1a(displayName, item.Item1, info);
					}
					// Ids are recorded even for entries left out of the drop-down, under their
					// unchanged name; entries without an id are never recorded.
					if (item.Item1 != null)
					{
						libraryIdsByName[displayName] = item.Item1;
					}
				}
				libraryDropDown.dj1V();
				// Restores the earlier text only if there was one, so an empty drop-down keeps the
				// selection dj1V leaves.
				if (!hUM.aUs.D2qK(text))
				{
					libraryDropDown.hY5I(text);
				}
			}
			finally
			{
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		/// <summary>
		/// Counts live weakly referenced objects from VXn.XXx.e2dc by runtime type name; references
		/// whose target is gone yield null before O2EL is applied.
		/// </summary>
		private static void CountRetainedObjects(object sender, object e)
		{
			Dictionary<string, int> dictionary = new Dictionary<string, int>();
			IEnumerable<object> retained = FHt.jHD.O2EL<object>(FHt.jHD.Select<WeakReference<object>, object>(VXn.XXx.e2dc, weak => weak.TryGetTarget(out object target) ? target : null));
			foreach (object item in retained)
			{
				string key = item.GetType().ToString();
				int value;
				// The first object of a type stores 1 and each further one adds 1, so three live
				// objects of one type end at 3.
				dictionary[key] = ((!dictionary.TryGetValue(key, out value)) ? 1 : (value + 1));
			}
		}

		private static void CollectGarbage(object sender, object e)
		{
			MemoryManagement.MemoryCollector.ForceCollect();
		}

		/// <summary>
		/// Builds the options menu with its library commands and separators, adds debug, view,
		/// tools and help submenus only when debug settings request a debug run, then registers the
		/// selector menu and a single-item owner menu bound to librarySelectorCommand.
		/// </summary>
		private void BuildMenus()
		{
			Vrk8.mrka librarySelectorMenu = new Vrk8.mrka(null)
			{
				Name = fraD.xraI.qESJ(37962)
			};
			Vrk8.mrka libraryOptionsMenu = new Vrk8.mrka(null)
			{
				Name = fraD.xraI.qESJ(37994)
			};
			libraryOptionsMenu.lcQQ(new urkG.hrkq(libraryCommand4, DfF.nf1.i2JE(fraD.xraI.qESJ(38038)), null));
			libraryOptionsMenu.lcQQ(new urkG.hrkq(libraryCommand5, DfF.nf1.i2JE(fraD.xraI.qESJ(38078)), null));
			libraryOptionsMenu.lcQQ(new urkG.hrkq(libraryCommand6, DfF.nf1.i2JE(fraD.xraI.qESJ(38122)), null));
			libraryOptionsMenu.lcQQ(new urkG.hrkq(libraryCommand1, DfF.nf1.i2JE(fraD.xraI.qESJ(38160)), null));
			libraryOptionsMenu.lcQQ(urkG.hrkq.ycLs);
			libraryOptionsMenu.lcQQ(new urkG.hrkq(libraryCommand3, DfF.nf1.i2JE(fraD.xraI.qESJ(38190)), null));
			// Everything inside this block exists only in debug runs, so its commands never appear
			// otherwise.
			if (OXk.DebugSettings.RunDebug)
			{
				libraryOptionsMenu.lcQQ(new urkG.hrkq(debugCommand, fraD.xraI.qESJ(38224), null));
				urkG.hrkq debugMenu = new urkG.hrkq(null, fraD.xraI.qESJ(38286), null);
				debugMenu.dcLr(new urkG.hrkq[]
				{
					new urkG.hrkq(debugMenuCommand1, fraD.xraI.qESJ(38320), null),
					urkG.hrkq.ycLs,
					new urkG.hrkq(debugMenuCommand2, fraD.xraI.qESJ(38386), null),
					new urkG.hrkq(debugMenuCommand3, fraD.xraI.qESJ(38438), null),
					urkG.hrkq.ycLs,
					new urkG.hrkq(debugMenuCommand4, fraD.xraI.qESJ(38506), null),
					new urkG.hrkq(debugMenuCommand5, fraD.xraI.qESJ(38564), null),
					new urkG.hrkq(debugMenuCommand6, fraD.xraI.qESJ(38626), null),
					new urkG.hrkq(debugMenuCommand7, fraD.xraI.qESJ(38666), null),
					urkG.hrkq.ycLs,
					new urkG.hrkq(debugMenuCommand8, fraD.xraI.qESJ(38722), null),
					new urkG.hrkq(debugMenuCommand9, fraD.xraI.qESJ(38764), null),
					new urkG.hrkq(debugMenuCommand10, fraD.xraI.qESJ(38824), null),
					urkG.hrkq.ycLs,
					new urkG.hrkq(debugMenuCommand11, fraD.xraI.qESJ(38868), null),
					new urkG.hrkq(debugMenuCommand12, fraD.xraI.qESJ(38916), null),
					urkG.hrkq.ycLs,
					new urkG.hrkq(debugMenuCommand13, fraD.xraI.qESJ(38980), null),
					new urkG.hrkq(debugMenuCommand14, fraD.xraI.qESJ(39030), null),
					urkG.hrkq.ycLs,
					new urkG.hrkq(debugMenuCommand15, fraD.xraI.qESJ(39082), null),
					new urkG.hrkq(debugMenuCommand16, fraD.xraI.qESJ(39154), null)
				});
				libraryOptionsMenu.lcQQ(debugMenu);
				urkG.hrkq viewDebugMenu = new urkG.hrkq(null, fraD.xraI.qESJ(39232), null);
				viewDebugMenu.dcLr(new urkG.hrkq[]
				{
					new urkG.hrkq(viewDebugCommand1, fraD.xraI.qESJ(39270), null),
					new urkG.hrkq(viewDebugCommand2, fraD.xraI.qESJ(39314), null),
					urkG.hrkq.ycLs,
					new urkG.hrkq(viewDebugCommand3, fraD.xraI.qESJ(39364), null),
					new urkG.hrkq(viewDebugCommand4, fraD.xraI.qESJ(39408), null),
					urkG.hrkq.ycLs,
					new urkG.hrkq(viewDebugCommand5, fraD.xraI.qESJ(39458), null),
					new urkG.hrkq(viewDebugCommand6, fraD.xraI.qESJ(39504), null),
					new urkG.hrkq(viewDebugCommand7, fraD.xraI.qESJ(39556), null),
					new urkG.hrkq(viewDebugCommand8, fraD.xraI.qESJ(39616), null),
					new urkG.hrkq(viewDebugCommand9, fraD.xraI.qESJ(39688), null),
					urkG.hrkq.ycLs,
					new urkG.hrkq(viewDebugCommand10, fraD.xraI.qESJ(39740), null),
					new urkG.hrkq(viewDebugCommand11, fraD.xraI.qESJ(39812), null),
					new urkG.hrkq(viewDebugCommand12, fraD.xraI.qESJ(39872), null)
				});
				libraryOptionsMenu.lcQQ(viewDebugMenu);
				urkG.hrkq toolsDebugMenu = new urkG.hrkq(null, fraD.xraI.qESJ(39924), null);
				toolsDebugMenu.dcLr(new urkG.hrkq[]
				{
					new urkG.hrkq(toolsDebugCommand1, fraD.xraI.qESJ(39966), null),
					new urkG.hrkq(toolsDebugCommand2, fraD.xraI.qESJ(40038), null),
					new urkG.hrkq(toolsDebugCommand3, fraD.xraI.qESJ(40100), null),
					urkG.hrkq.ycLs,
					new urkG.hrkq(toolsDebugCommand4, fraD.xraI.qESJ(40190), null),
					new urkG.hrkq(toolsDebugCommand5, fraD.xraI.qESJ(40264), null),
					new urkG.hrkq(toolsDebugCommand6, fraD.xraI.qESJ(40344), null)
				});
				libraryOptionsMenu.lcQQ(toolsDebugMenu);
				// The stored help mode chooses the checked help command: two fixed values select
				// the first or second command, and any other value checks the third.
				string helpMode = Dwz.fwl.PYWy();
				if (helpMode == fraD.xraI.qESJ(40388))
				{
					helpCommand1.Info.jcoi((object)true);
				}
				else if (helpMode == fraD.xraI.qESJ(40438))
				{
					helpCommand2.Info.jcoi((object)true);
				}
				else
				{
					helpCommand3.Info.jcoi((object)true);
				}
				urkG.hrkq helpMenu = new urkG.hrkq(null, fraD.xraI.qESJ(40496), null);
				helpMenu.dcLr(new urkG.hrkq[]
				{
					new urkG.hrkq(helpCommand1, fraD.xraI.qESJ(40552), null),
					new urkG.hrkq(helpCommand2, fraD.xraI.qESJ(40672), null),
					new urkG.hrkq(helpCommand3, fraD.xraI.qESJ(40806) + Dwz.fwl.NYWL() + fraD.xraI.qESJ(40826) + Dwz.fwl.iYWo() + fraD.xraI.qESJ(40826) + Dwz.fwl.hYW9(), null)
				});
				libraryOptionsMenu.lcQQ(helpMenu);
			}
			// The selector menu is registered and attached to its command before the owner menu
			// that uses the command is built.
			EFY6().scUP(librarySelectorMenu);
			((Vrhe.srhr)librarySelectorCommand.Info).VcB3(librarySelectorMenu);
			((Vrhe.srhr)libraryOptionsCommand.Info).VcB3(libraryOptionsMenu);
			// The text given here is only the starting label; the CurrentLibraryName setter later
			// finds an item through EFY6().McU9 with librarySelectorCommand.Name and replaces its
			// Text.
			urkG.hrkq selectorItem = new urkG.hrkq(null, null, null)
			{
				Text = DfF.nf1.i2JE(fraD.xraI.qESJ(40834))
			};
			selectorItem.ScQN(librarySelectorCommand);
			urkG.hrkq[] selectorItems = FHt.jHD.r2eW<urkG.hrkq>(selectorItem);
			irkX.erkf selectorMenu = new irkX.erkf(DfF.nf1.i2JE(fraD.xraI.qESJ(40866)), selectorItems)
			{
				Location = Quaratia.Platform.Component.Menus.MenuItemLocation.Owner
			};
			// Flags configuring the owner menu; their meaning belongs to irkX.erkf.
			selectorMenu.vcLN(true);
			selectorMenu.VcL8(false);
			selectorMenu.vchr(false);
			selectorMenu.fcLp(false);
			EFY6().ncUZ(selectorMenu);
		}

		/// <summary>
		/// Gives the manager the current design document and, when that document is a widget
		/// library, selects ijYB with checkForUpdates set.
		/// </summary>
		private void OnDocumentChanged(object sender, C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
		{
			LibraryManager.FjYl(Client.bF35());
			if (RzR() == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
			{
				SelectLibrary(Abw.NbW.ijYB, true);
			}
		}

		/// <summary>
		/// Sets isHandlingSelection and returns a disposable that restores its earlier value;
		/// nested calls unwind correctly, e.g. false→true, inner true→true, inner dispose leaves
		/// true, outer dispose restores false.
		/// </summary>
		private IDisposable SuppressSelectionHandling()
		{
			bool oldVal = isHandlingSelection;
			isHandlingSelection = true;
			return new Disposal.DisposableAction(() =>
			{
				isHandlingSelection = oldVal;
			}, null);
		}

		/// <summary>
		/// Handles a drop-down choice. Inactive items are selected by caption; active items are
		/// first resolved to a file and type if needed, then registered with the manager, and the
		/// list is rebuilt before selecting.
		/// </summary>
		private void OnLibrarySelected(object sender, B5z.g5l e)
		{
			if (isHandlingSelection)
			{
				return;
			}
			// From here on the guard is set, so drop-down changes made by SelectLibrary or
			// RefreshLibraryList do not re-enter this handler.
			IDisposable disposable = SuppressSelectionHandling();
			try
			{
				if (!(e.GqF3() is Kxm.ShortcutItem item))
				{
					return;
				}
				if (item.Disabled)
				{
					return;
				}
				if (!item.GetIsActive())
				{
					// An update check is requested only for items that are neither shared nor
					// flagged hj1K.
					SelectLibrary(item.Caption, !item.IsShared && !item.hj1K);
					return;
				}
				Quaratia.User nN = item.GetUser();
				// An Unknown file type is resolved through the shortcut exchange lookup, which
				// also supplies the file path stored on the item.
				if (item.FileType == Quaratia.Platform.ShortcutFileType.Unknown)
				{
					(string, Quaratia.Platform.ShortcutFileType) tuple = MwC.ShortcutDownloader.LookupShortcutExchange(nN, item.Location, out string error);
					string item2 = tuple.Item1;
					Quaratia.Platform.ShortcutFileType item3 = tuple.Item2;
					// A non-empty error is shown to the user and nothing is registered.
					if (hUM.aUs.Y2qf(error))
					{
						B7o.O78.bq5P(error);
						return;
					}
					// Only Lib and TeamLib types are accepted; any other type shows a message
					// built from the item's location and stops.
					if (item3 != Quaratia.Platform.ShortcutFileType.Lib && item3 != Quaratia.Platform.ShortcutFileType.TeamLib)
					{
						B7o.O78.bq5P(global::Quaratia.International.MessageText.GetLicenseTrackMessage(item.Location));
						return;
					}
					item.FileType = item3;
					item.FilePath = item2;
				}
				// The manager registers the item under a key made of the user's host, a fixed
				// separator and the location.
				LibraryManager.HjYj(nN.Host + fraD.xraI.qESJ(29808) + item.Location, item.Caption, item.FileType, item.Location, item.UserId, false, false, false);
				// Rebuilt before SelectLibrary so that libraryIdsByName already contains the new
				// entry.
				RefreshLibraryList();
				SelectLibrary(item.Caption);
			}
			finally
			{
				disposable?.Dispose();
			}
		}

		/// <summary>
		/// Write-only. It updates the selector menu item's text and then calls ozg with
		/// EventArgs.Empty.
		/// </summary>
		private string CurrentLibraryName
		{
			set
			{
				EFY6().McU9(librarySelectorCommand.Name).Text = value;
				ozg(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Chooses how to show a library: the default name KjYX is shown at once or marked pending,
		/// a library FindLibrary returns is loaded, and any other name is marked pending and
		/// requested. Returns true on every path.
		/// </summary>
		private bool SelectLibrary(string libraryName, bool checkForUpdates = false)
		{
			// Pending state is cleared first, so a newer request always replaces an older one that
			// has not finished.
			pendingDefaultLibrary = false;
			pendingLibraryName = null;
			libraryDropDown.hY5I(libraryName);
			if (Abw.NbW.KjYX == libraryName)
			{
				// When JjYs() is false the default set is marked pending and finished later by
				// OnLibrariesChanged.
				if (!LibraryManager.JjYs())
				{
					pendingDefaultLibrary = true;
					BeginLoadingLibrary(libraryName);
				}
				else
				{
					ShowDefaultLibrary(true);
				}
				return true;
			}
			GAS.FAn library = FindLibrary(libraryName, out _);
			if (library != null)
			{
				LoadLibrary(libraryName, library, checkForUpdates);
				return true;
			}
			pendingLibraryName = libraryName;
			BeginLoadingLibrary(libraryName);
			return true;
		}

		/// <summary>
		/// Shows the loading state for a library: label, disabled commands and current name. Unless
		/// JjYs() is true, it then asks the manager to load it by id or by name.
		/// </summary>
		private void BeginLoadingLibrary(string libraryName)
		{
			bool flag = LibraryManager.JjYs();
			// One format string is used when JjYs() is true and another when it is false;
			// OnLibrariesChanged reuses the first one for a pending name.
			libraryNameLabel.Text = flag ? DfF.nf1.K2JI(fraD.xraI.qESJ(40920), libraryName) : DfF.nf1.K2JI(fraD.xraI.qESJ(40894), libraryName);
			VYUh(BjgF, libraryContainer);
			libraryCommand7.fchP(false);
			libraryCommand1.fchP(false);
			libraryCommand2.fchP(false);
			// Command 3 stays enabled only while JjYs() is true; commands 7, 1 and 2 are always
			// disabled during loading.
			libraryCommand3.fchP(flag);
			CurrentLibraryName = libraryName;
			// With JjYs() true, both pending markers are cleared and no load is requested, so
			// nothing later completes this selection.
			if (flag)
			{
				pendingDefaultLibrary = false;
				pendingLibraryName = null;
				return;
			}
			string value;
			// A name found in libraryIdsByName is loaded by id through GjYi; any other name goes
			// to IjYR.
			if (libraryIdsByName.TryGetValue(libraryName, out value))
			{
				LibraryManager.GjYi(value);
			}
			else
			{
				LibraryManager.IjYR(libraryName);
			}
		}

		/// <summary>
		/// Shows a single library, stores its name both on the selector item and in B76.u7H (which
		/// xjON reads back), updates the commands, and clears the pending name.
		/// </summary>
		private void LoadLibrary(string libraryName, GAS.FAn lib, bool checkForUpdates = false)
		{
			ShowLibraries(FHt.jHD.r2eW<GAS.FAn>(lib), checkForUpdates);
			BjgF.gw6(false);
			CurrentLibraryName = libraryName;
			B76.u7H.CurrentLibraryName = libraryName;
			UpdateLibraryCommands(lib);
			pendingLibraryName = null;
			VYUh(libraryContainer, MjgS);
		}

		/// <summary>
		/// Shows every library from WjY9 under the default name and clears the pending-default
		/// marker.
		/// </summary>
		private void ShowDefaultLibrary(bool checkForUpdates = false)
		{
			string currentLibraryName = Abw.NbW.KjYX;
			BjgF.gw6(true);
			ShowLibraries(LibraryManager.WjY9(), checkForUpdates);
			CurrentLibraryName = currentLibraryName;
			B76.u7H.CurrentLibraryName = currentLibraryName;
			UpdateLibraryCommands();
			pendingDefaultLibrary = false;
			VYUh(libraryContainer, MjgS);
		}

		/// <summary>
		/// Enables library commands for the current library. Under the default name commands 1, 2,
		/// 3 and 7 are all disabled; otherwise they follow the given library or the first one the
		/// view shows.
		/// </summary>
		private void UpdateLibraryCommands(GAS.FAn library = null)
		{
			if (Abw.NbW.KjYX == B76.u7H.CurrentLibraryName)
			{
				libraryCommand7.fchP(false);
				libraryCommand1.fchP(false);
				libraryCommand2.fchP(false);
				libraryCommand3.fchP(false);
			}
			else
			{
				GAS.FAn fAn = library ?? FHt.jHD.First<GAS.FAn>(LibraryManager.tjYS().KjUI());
				// Commands 1 and 3 need JjYs() to be true; e.g. with JjYs() false and HjBG true,
				// commands 1 and 3 are off while command 7 is on.
				if (LibraryManager.JjYs())
				{
					libraryCommand1.fchP(fAn.HjBG());
					libraryCommand3.fchP(fAn.HjBG() || fAn.fjXt() || fAn.mjBr());
				}
				else
				{
					libraryCommand1.fchP(false);
					libraryCommand3.fchP(false);
				}
				libraryCommand7.fchP(fAn.HjBG());
				// Command 2 is on only when both ajBg and fjXt are false.
				libraryCommand2.fchP(!fAn.ajBg() && !fAn.fjXt());
			}
			// The label is refreshed because the command state can follow a change of library.
			string text = searchTextBox.Text;
			UpdateSearchResultsLabel(text);
		}

		/// <summary>
		/// Completes a pending request after the manager's libraries change, and always rebuilds
		/// the list afterwards unless the client is closed.
		/// </summary>
		private void OnLibrariesChanged(object sender, EventArgs e)
		{
			// For a closed client the manager's gjqs is called, if a manager is set, and nothing
			// else runs.
			if (Client.IsClosed)
			{
				Abw.NbW nbW = LibraryManager;
				if (nbW != null)
				{
					nbW.gjqs();
				}
				return;
			}
			if (pendingDefaultLibrary)
			{
				ShowDefaultLibrary();
			}
			else if (string.IsNullOrEmpty(pendingLibraryName))
			{
				UpdateLibraryCommands();
			}
			else
			{
				// A named library is still pending: the label shows the pending name, command 1 is
				// off and command 3 is on.
				libraryNameLabel.Text = DfF.nf1.K2JI(fraD.xraI.qESJ(40920), pendingLibraryName);
				libraryCommand1.fchP(false);
				libraryCommand3.fchP(true);
			}
			RefreshLibraryList();
		}

		/// <summary>
		/// Loads a newly loaded library when it is the pending one, or when it is already the
		/// drop-down's current text; the list is rebuilt on every path.
		/// </summary>
		private void OnLibraryLoaded(object sender, wb2.ItemEventArgs e)
		{
			if (Client.IsClosed)
			{
				return;
			}
			GAS.FAn library = e.Item;
			if (!string.IsNullOrEmpty(pendingLibraryName) && library.Name == pendingLibraryName)
			{
				libraryDropDown.hY5I(pendingLibraryName);
				LoadLibrary(pendingLibraryName, library);
			}
			else if (FHt.jHD.D21i<string>(libraryDropDown.EYyK(), library.Name))
			{
				if (libraryDropDown.Text == library.Name)
				{
					LoadLibrary(library.Name, library);
				}
			}
			else
			{
				RefreshLibraryList();
			}
			RefreshLibraryList();
		}

		/// <summary>
		/// Rebuilds the list while keeping the selection near where it was. If the old text is
		/// gone, the item just above the old position is chosen, and an out-of-range index falls
		/// back to 0.
		/// </summary>
		private void OnLibraryListChanged(object sender, EventArgs e)
		{
			string text = libraryDropDown.Text;
			int num = libraryDropDown.sYSN();
			RefreshLibraryList();
			int num2 = FHt.jHD.O21y<string>(libraryDropDown.EYyK(), text);
			if (!libraryDropDown.aj1M(text))
			{
				// Example: old index 3 whose text disappeared gives 2; if only two items remain, 2
				// is out of range and item 0 is selected.
				num2 = num - 1;
			}
			libraryDropDown.fYS0((num2 < 0 || num2 >= FHt.jHD.Count(libraryDropDown.Items)) ? 0 : num2);
		}

		/// <summary>
		/// Looks the library up by its recorded id when the map yields one, otherwise by name;
		/// found is passed through from the manager.
		/// </summary>
		private GAS.FAn FindLibrary(string libraryName, out bool found)
		{
			string libraryId = libraryIdsByName[libraryName];
			if (libraryId != null)
			{
				return LibraryManager.fjqU(libraryId, out found);
			}
			return LibraryManager.ejq9(libraryName, out found);
		}

		private void OnReloadLibraries(object sender, EventArgs e)
		{
			LibraryManager.zjYY();
		}

		/// <summary>
		/// Upper-cases the first character and the character after each hyphen, turning each hyphen
		/// into a space; other characters are kept as they are. Example: "my-lib-x" becomes "My Lib
		/// X".
		/// </summary>
		private string ToTitleCase(string text)
		{
			char[] array = new char[text.Length];
			for (int i = 0; i < text.Length; i++)
			{
				if (i == 0)
				{
					array[i] = char.ToUpper(text[i]);
				}
				else if (text[i] == '-')
				{
					array[i] = ' ';
					// A trailing hyphen becomes a space with nothing after it, so "a-" gives "A ".
					// A leading hyphen is handled by the i == 0 branch and stays a hyphen.
					if (i + 1 < text.Length)
					{
						array[i + 1] = char.ToUpper(text[i + 1]);
						// The character after the hyphen is written here, so the index skips it.
						i++;
					}
				}
				else
				{
					array[i] = text[i];
				}
			}
			return new string(array);
		}

		/// <summary>
		/// Builds a widget library document from a fixed folder: packages of one fixed kind are
		/// removed, then each file with a fixed extension becomes a page whose text objects come
		/// from that file, and the document is saved to a fixed path and closed.
		/// </summary>
		private void BuildRichTextTestLibrary(object sender, EventArgs e)
		{
			gD8.eDa document = new gD8.eDa();
			CRD.DesignDocument.CreateNew(document, Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary, null);
			CRD.DesignDocument data = document.agK7();
			// Packages are enumerated through c2ed before the loop body removes them from data and
			// from the sitemap.
			foreach (MzC.xzO item in FHt.jHD.c2ed<MzC.xzO>(data.qnOK()))
			{
				if (item.fnrt() == fraD.xraI.qESJ(13500))
				{
					data.bnOf(item.PackageId);
					s9X.g9f package = data.Sitemap.TgJU(item.PackageId);
					data.Sitemap.SgJZ(package);
				}
			}
			// index counts only matching files, so pages are placed one after another in the
			// sitemap with no gaps.
			int index = 0;
			FileInfo[] files = new DirectoryInfo(fraD.xraI.qESJ(42116)).GetFiles();
			for (int i = 0; i < files.Length; i++)
			{
				FileInfo fileInfo = files[i];
				string name = fileInfo.Name;
				if (fileInfo.Extension != fraD.xraI.qESJ(2606))
				{
					continue;
				}
				Guid guid = Guid.NewGuid();
				s9X.g9f node = data.Sitemap.SgJf(null, data.Sitemap.Tree, index, guid);
				data.Sitemap.dFZx(node, name);
				K95.f9F page = new K95.f9F((mryS.bryn)data, Client.HF3S());
				// The page takes the same Guid as its sitemap node, tying the two together.
				page.Jnjw(guid);
				List<TextRectObject> items = uBJ.YBo.PO4O(fileInfo.FullName, page);
				page.Diagram.DiagramObjects.bgYX(items);
				document.Kghz(page, page.GgRU());
				index++;
			}
			document.SaveAs(fraD.xraI.qESJ(42200), out _);
			document.Close();
		}

		/// <summary>
		/// Unloads the last library the view shows, unless ajBg() is true for it.
		/// </summary>
		private void OnUnloadLibrary(object sender, EventArgs e)
		{
			GAS.FAn fAn = FHt.jHD.Q2eO<GAS.FAn>(LibraryManager.tjYS().KjUI());
			if (fAn != null && !fAn.ajBg())
			{
				LibraryManager.UnloadLibrary(fAn);
			}
		}

		/// <summary>
		/// Only a first library of type uAV.uAK has a path (cjXD) to open; any other type does
		/// nothing.
		/// </summary>
		private void OnEditLibraryExternally(object sender, EventArgs e)
		{
			uAV.uAK uAK2 = FHt.jHD.First<GAS.FAn>(LibraryManager.tjYS().KjUI()) as uAV.uAK;
			if (uAK2 != null)
			{
				OpenLibraryExternally(uAK2.cjXD());
			}
		}

		/// <summary>
		/// Reveals the file of the first shown library unless fjXt() is true; any exception is
		/// shown to the user as a message.
		/// </summary>
		private void OnRevealLibraryFile(object sender, EventArgs e)
		{
			GAS.FAn fAn = FHt.jHD.First<GAS.FAn>(LibraryManager.tjYS().KjUI());
			if (!fAn.fjXt())
			{
				try
				{
					Abw.NbW.CZ3 cZ3 = ybO.jb7.Ljqd(fAn, LibraryManager);
					B7o.O78.jq5V().TF7K(cZ3.qOhj);
				}
				catch (Exception ex)
				{
					B7o.O78.bq5P(ex.Message);
				}
			}
		}

		/// <summary>
		/// When cFAh() is false, starts the executable from vFsR with the path wrapped in fixed
		/// text; otherwise the client's XFYG opens the path.
		/// </summary>
		private void OpenLibraryExternally(string libraryPath)
		{
			if (!B7o.O78.Information.cFAh())
			{
				ProcessStartInfo startInfo = new ProcessStartInfo();
				startInfo.Arguments = fraD.xraI.qESJ(37912) + libraryPath + fraD.xraI.qESJ(42320);
				startInfo.FileName = B7o.O78.Dq5B().vFsR();
				// With UseShellExecute false, FileName must name an executable, which is why it
				// comes from vFsR.
				startInfo.UseShellExecute = false;
				Process.Start(startInfo);
			}
			else
			{
				Client.mF3E().XFYG(libraryPath);
			}
		}

		/// <summary>
		/// Hands libraries to the manager only when they differ from the set the view already
		/// shows, attaching the current design document to each first; the same set leaves the view
		/// untouched.
		/// </summary>
		private void ShowLibraries(IEnumerable<GAS.FAn> libraries, bool checkForUpdates)
		{
			libraries = FHt.jHD.c2ed<GAS.FAn>(libraries);
			if (!FHt.jHD.y2e4<GAS.FAn>(libraries, LibraryManager.tjYS().KjUI(), true))
			{
				FHt.jHD.y21F<GAS.FAn>(libraries, AttachDesignDocument);
				LibraryManager.gjYg(libraries, checkForUpdates);
				BjgF.Bwd();
				BjgF.Focus();
			}
		}

		/// <summary>
		/// Creates a new widget library document titled with name, which must be a string or null.
		/// Of the packages of a fixed kind it keeps only the one under the sitemap's last top-level
		/// node and renames it; e.g. with three such packages, two are removed.
		/// </summary>
		public static gD8.eDa nj2y(object name)
		{
			gD8.eDa document = new gD8.eDa();
			CRD.DesignDocument.CreateNew(document, Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary, (string)name);
			CRD.DesignDocument data = document.agK7();
			s9X.g9f lastNode = FHt.jHD.Q2eO<s9X.g9f>(data.Sitemap.Tree.Children);
			Guid keptPackageId = (lastNode == null) ? Guid.Empty : data.Sitemap.bFit(lastNode);
			foreach (MzC.xzO item in FHt.jHD.c2ed<MzC.xzO>(data.qnOK()))
			{
				if (item.fnrt() == fraD.xraI.qESJ(13500))
				{
					if (item.PackageId != keptPackageId)
					{
						data.bnOf(item.PackageId);
						s9X.g9f package = data.Sitemap.TgJU(item.PackageId);
						data.Sitemap.SgJZ(package);
					}
					else
					{
						item.inj7(DfF.nf1.i2JE(fraD.xraI.qESJ(14008)));
					}
				}
			}
			return document;
		}

		/// <summary>
		/// Copies in 4096-byte chunks until Read returns 0, writing only the bytes each read
		/// returned; 10000 bytes are written as 4096, 4096 and 1808.
		/// </summary>
		private void CopyStream(Stream source, Stream destination)
		{
			byte[] array = new byte[4096];
			for (int num = source.Read(array, 0, array.Length); num > 0; num = source.Read(array, 0, array.Length))
			{
				destination.Write(array, 0, num);
			}
		}

		/// <summary>
		/// Shows the box and restores the saved text when search turns on; when it turns off it
		/// saves the text first, then hides and clears it and clears the manager's search.
		/// </summary>
		private void OnSearchToggled(object sender, EventArgs e)
		{
			if ((bool)searchCommand.Info.Value)
			{
				searchTextBox.BYLA(searchTextBox.xYQN().xYLk());
				searchTextBox.Visible = true;
				searchTextBox.Text = savedSearchText;
				searchTextBox.Focus();
			}
			else
			{
				savedSearchText = searchTextBox.Text;
				searchTextBox.Visible = false;
				// Clearing the box does not lose the query, because it was copied to
				// savedSearchText just before.
				searchTextBox.Text = "";
				LibraryManager.tjYS().Search("");
				BjgF.Focus();
			}
			BjgF.WYUT(false, false);
		}

		/// <summary>
		/// Asks for a file with a fixed filter and runs the testing suite on it only when the
		/// dialog returns OK.
		/// </summary>
		private void OnRunTestingSuiteFromFile(object sender, EventArgs e)
		{
			Wrhm.Brhp brhp = new Wrhm.Brhp();
			brhp.Title = fraD.xraI.qESJ(42340);
			brhp.gcbb(new string[]
			{
				DfF.nf1.i2JE(fraD.xraI.qESJ(23112)),
				Gfg.FileHelper.y2Rb
			});
			if (l50.i5Q.OK(brhp.ucbC()))
			{
				Client.DebugRunTestingSuite(brhp.FileName);
			}
		}

		private void OnRunTestingSuiteOnCurrentFile(object sender, EventArgs e)
		{
			Client.DebugRunTestingSuite(Client.MF3x().FileName);
		}

		private void OnRunDefaultTestingSuite(object sender, EventArgs e)
		{
			Client.DebugRunTestingSuite(fraD.xraI.qESJ(14340));
		}

		/// <summary>
		/// Throws an exception with a fixed message on purpose.
		/// </summary>
		private void OnTestCrash(object sender, EventArgs e)
		{
			throw new Exception(fraD.xraI.qESJ(42438));
		}

		private void OnClientDebugAction(object sender, EventArgs e)
		{
			((INV.hNK)Client.mF3E()).bk0();
		}

		/// <summary>
		/// Repeats 20 times: creates a standard client, forces a collection, and closes every
		/// client that was not present before, calling tF7k before the first round and after each
		/// round.
		/// </summary>
		private void RunClientLeakTest(object sender, EventArgs e)
		{
			B7o.O78.jq5V().tF7k();
			for (int i = 0; i < 20; i++)
			{
				using (B7o.O78.jq5V().uF7Y(Quaratia.GarbageCollection.GCLevel.Normal))
				{
					// The client list is copied before the new client is created, so only clients
					// opened in this round are closed.
					var startClients = FHt.jHD.I2eH<doC.coO>(xeq.peu.AYg().Clients);
					Client.hFYu(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, false);
					MemoryManagement.MemoryCollector.ForceCollect();
					foreach (doC.coO item in FHt.jHD.G2Em<doC.coO>(xeq.peu.AYg().Clients, x => !startClients.Contains(x)))
					{
						item.CloseClient();
					}
				}
				MemoryManagement.MemoryCollector.ForceCollect();
				B7o.O78.jq5V().tF7k();
			}
		}

		/// <summary>
		/// Uses the folder from debug settings; when that is empty it asks for a file and takes its
		/// folder, and a cancelled dialog leaves the text empty so nothing runs.
		/// </summary>
		private void OnRunTestingSuiteFromFolder(object sender, EventArgs e)
		{
			string text = OXk.DebugSettings.s2ke();
			if (hUM.aUs.D2qK(text))
			{
				Wrhm.Brhp brhp = new Wrhm.Brhp();
				brhp.Title = fraD.xraI.qESJ(42502);
				brhp.gcbb(new string[]
				{
					DfF.nf1.i2JE(fraD.xraI.qESJ(23112)),
					Gfg.FileHelper.y2Rb
				});
				if (l50.i5Q.OK(brhp.ucbC()))
				{
					text = Gfg.FileHelper.Folder(brhp.FileName);
				}
			}
			if (!hUM.aUs.D2qK(text))
			{
				Client.DebugRunTestingSuite(text);
			}
		}

		private void OnDebugLibraryView(object sender, EventArgs e)
		{
			Client.vFKH(BjgF);
		}

		private void OnArmFakeError(object sender, EventArgs e)
		{
			fakeErrorCountdown = 50;
			OnFakeErrorCountdownChanged();
		}

		private void OnClockDebug1(object sender, EventArgs e)
		{
			arKb.wrKV.enx8();
		}

		/// <summary>
		/// Parses the entered text with DateTime.Parse, which throws on text it cannot read;
		/// ToUniversalTime treats an unspecified kind as local time.
		/// </summary>
		private void OnSetClockTime(object sender, EventArgs e)
		{
			a4b.g4V g4V2 = new a4b.g4V(fraD.xraI.qESJ(42624), "");
			if (g4V2.J7Nn() == Quaratia.Platform.AxDialogResult.OK)
			{
				DateTime d = DateTime.Parse(g4V2.h78g().Text);
				arKb.wrKV.bnxb(d.ToUniversalTime());
			}
		}

		private void OnClockDebug2(object sender, EventArgs e)
		{
			arKb.wrKV.knxC();
		}

		private void OnFakeErrorCountdownChanged()
		{
		}

		/// <summary>
		/// sender must be a GgT.Egv or the cast throws. Text containing either of two fixed markers
		/// throws; otherwise the countdown is decremented on each call.
		/// </summary>
		private void OnFakeErrorCheck(object sender, EventArgs e)
		{
			GgT.Egv source = (GgT.Egv)sender;
			B7o.O78.jq5V().NFIW();
			string text = source.kjDs();
			if (text.Contains(fraD.xraI.qESJ(42686)) || text.Contains(fraD.xraI.qESJ(13144)))
			{
				throw new Exception(fraD.xraI.qESJ(42702));
			}
			// The value is read before decrementing: with 1, the change callback runs and the
			// field becomes 0; on the next call 0 is read, the message box is shown and the field
			// becomes -1, and every later call shows it again.
			int remaining = fakeErrorCountdown;
			fakeErrorCountdown = remaining - 1;
			if (remaining > 0)
			{
				OnFakeErrorCountdownChanged();
			}
			else
			{
				B7o.O78.jq5V().kFRq(fraD.xraI.qESJ(42758), fraD.xraI.qESJ(42842), Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.None);
			}
		}

		/// <summary>
		/// Gathers object statistics for the current page, falling back to TngZ when sFYo() is not
		/// an SzW.rz2 page, and shows them in a message with 31 formatted values.
		/// </summary>
		private void ShowDiagramStatistics(object sender, EventArgs e)
		{
			SzW.rz2 diagramPage = Client.sFYo() as SzW.rz2 ?? Client.sFYo().TngZ();
			E92.f9C page = (E92.f9C)(object)diagramPage;
			if (diagramPage != null)
			{
				List<FRF.sR1> objects = FHt.jHD.c2ed<FRF.sR1>(CRj.LogicExtensions.Flattened(page.Diagram.DiagramObjects, false, true, true, true, false, false, null));
				List<InlineLink> inlineLinks = FHt.jHD.c2ed<InlineLink>(FHt.jHD.D2EN<FRF.sR1, InlineLink>(objects, obj => obj.InlineLinks, false));
				List<DynamicPanel> panels = FHt.jHD.c2ed<DynamicPanel>(FHt.jHD.S2Eh<DynamicPanel>(objects));
				List<global::Quaratia.Diagram.Interface.PanelState> panelStates = FHt.jHD.c2ed<global::Quaratia.Diagram.Interface.PanelState>(FHt.jHD.D2EN<DynamicPanel, global::Quaratia.Diagram.Interface.PanelState>(panels, panel => panel.PanelStates, false));
				List<ReferenceDiagramObject> references = FHt.jHD.c2ed<ReferenceDiagramObject>(FHt.jHD.S2Eh<ReferenceDiagramObject>(objects));
				List<FRF.sR1> referencedObjects = FHt.jHD.c2ed<FRF.sR1>(FHt.jHD.D2EN<ReferenceDiagramObject, FRF.sR1>(references, rdo => CRj.LogicExtensions.Flattened(rdo.DiagramObjects, false, true, false, true, false, false, null), false));
				List<Layer> layers = FHt.jHD.c2ed<Layer>(FHt.jHD.S2Eh<Layer>(objects));
				IEnumerable<FRF.sR1> layerMembers = CRj.LogicExtensions.ExpandLayers(layers, true);
				List<ImageBox> imageBoxes = FHt.jHD.c2ed<ImageBox>(FHt.jHD.S2Eh<ImageBox>(objects));
				// Only images for which PYCR() is true add their DYCB() size; e.g. image boxes of
				// 10 and 20 plus one frame image of 5 give 35 before repeater assets are added.
				long imageBoxBytes = FHt.jHD.M21O<ImageBox>(FHt.jHD.G2Em<ImageBox>(imageBoxes, box => box.Image.PYCR()), box => box.Image.DYCB());
				long totalImageBytes = imageBoxBytes;
				totalImageBytes += FHt.jHD.M21O<InlineFrame>(FHt.jHD.G2Em<InlineFrame>(FHt.jHD.S2Eh<InlineFrame>(objects), frame => frame.CustomImage.PYCR()), frame => frame.CustomImage.DYCB());
				int repeaterRowTotal = 0;
				int repeaterColumnTotal = 0;
				long repeaterImageBytes = 0L;
				List<Repeater> repeaters = FHt.jHD.c2ed<Repeater>(FHt.jHD.S2Eh<Repeater>(objects));
				// Repeater row and column totals and asset sizes are summed over every repeater's
				// data.
				foreach (OR9.TRR data in FHt.jHD.Select<Repeater, OR9.TRR>(repeaters, rep => rep.Data))
				{
					repeaterImageBytes += FHt.jHD.M21O<Yl3.ImageAsset>(FHt.jHD.G2Em<Yl3.ImageAsset>(data.i2Cc(), imgRef => imgRef.HasSource()), imgRef => imgRef.GetDataSize());
					repeaterRowTotal += data.K2C4();
					repeaterColumnTotal += data.I2CZ();
				}
				totalImageBytes += repeaterImageBytes;
				List<Table> tables = FHt.jHD.c2ed<Table>(FHt.jHD.S2Eh<Table>(objects));
				int tableRows = FHt.jHD.a21G<Table>(tables, table => table.Rows);
				int tableColumns = FHt.jHD.a21G<Table>(tables, table => table.Columns);
				int tableCells = FHt.jHD.a21G<Table>(tables, table => FHt.jHD.Count(table.AllTableCells));
				List<TreeNodeObject> trees = FHt.jHD.c2ed<TreeNodeObject>(FHt.jHD.S2Eh<TreeNodeObject>(objects));
				int treeNodes = FHt.jHD.a21G<TreeNodeObject>(trees, tree => FHt.jHD.Count(tree.Descendants));
				List<MenuObject> menus = FHt.jHD.c2ed<MenuObject>(FHt.jHD.S2Eh<MenuObject>(objects));
				int subMenus = FHt.jHD.Count(FHt.jHD.D2EN<MenuObject, MenuObject>(menus, menu => menu.SubMenuObjectsRecursive, false));
				int menuItems = FHt.jHD.Count(FHt.jHD.D2EN<MenuObject, TableCell>(menus, menu => menu.ItemsRecursive, false));
				DrxM.prxs allObjects = page.Diagram.DiagramObjects.YgnU();
				// The first value counts inline links together with the flattened objects.
				B7o.O78.oq5W(string.Format(fraD.xraI.qESJ(42864), new object[]
				{
					objects.Count + inlineLinks.Count,
					FHt.jHD.Count(FHt.jHD.S2Eh<VectorShape>(objects)),
					imageBoxes.Count,
					hUM.aUs.T2qt(imageBoxBytes, true),
					FHt.jHD.Count(FHt.jHD.S2Eh<ImageMapRegion>(objects)),
					FHt.jHD.Count(FHt.jHD.S2Eh<PlainTextObject>(objects)),
					FHt.jHD.Count(FHt.jHD.S2Eh<RadioButton>(objects)),
					FHt.jHD.Count(FHt.jHD.S2Eh<Checkbox>(objects)),
					inlineLinks.Count,
					panels.Count,
					panelStates.Count,
					references.Count,
					referencedObjects.Count,
					repeaters.Count,
					repeaterRowTotal,
					repeaterColumnTotal,
					hUM.aUs.T2qt(repeaterImageBytes, true),
					layers.Count,
					FHt.jHD.Count(layerMembers),
					FHt.jHD.Count(FHt.jHD.S2Eh<Screenshot>(objects)),
					tables.Count,
					tableRows,
					tableColumns,
					tableCells,
					trees.Count,
					treeNodes,
					menus.Count,
					subMenus,
					menuItems,
					hUM.aUs.T2qt(totalImageBytes, true),
					allObjects
				}), string.Format(fraD.xraI.qESJ(44214), xiV.HiK.c2mf));
			}
		}

		/// <summary>
		/// Sorts both version lists in place in the document settings before joining them into the
		/// dialog text.
		/// </summary>
		private void OnShowVersionHistory(object sender, EventArgs e)
		{
			Client.DocumentSettings.FileVersionHistory.Sort();
			Client.DocumentSettings.AssemblyVersionHistory.Sort();
			new a4b.g4V(fraD.xraI.qESJ(44254) + FHt.jHD.F21b<Platform.Versioning.VersionNumber>(Client.DocumentSettings.FileVersionHistory, true) + fraD.xraI.qESJ(44286) + FHt.jHD.F21b<Platform.Versioning.VersionNumber>(Client.DocumentSettings.AssemblyVersionHistory, true), fraD.xraI.qESJ(44330)).J7Nn();
		}

		private void OnViewDebugCommand3Toggled(object sender, EventArgs e)
		{
			OXk.DebugSettings.J2kY((bool)viewDebugCommand3.Info.Value);
		}

		private void OnViewDebugCommand4Toggled(object sender, EventArgs e)
		{
			OXk.DebugSettings.L2AQ = (bool)viewDebugCommand4.Info.Value;
		}

		private void OnMemoryReport(object sender, EventArgs e)
		{
			if (B7o.O78.HqyR())
			{
				B7o.O78.jq5V().tF7k();
			}
			B7o.O78.oq5W(Rf4.Logger.MemoryUsage(true), fraD.xraI.qESJ(44364));
		}

		private static void ShowDebugWindow(object sender, object e)
		{
			B7o.O78.jq5V().bFRa();
		}

		/// <summary>
		/// N2AA is set to false while the dialog is open and set to true afterwards, whatever it
		/// was before.
		/// </summary>
		private static void ShowProfilingResults(object sender, object e)
		{
			OXk.DebugSettings.N2AA = false;
			new a4b.g4V(string.Format(fraD.xraI.qESJ(44392), new object[]
			{
				qreK.PropertyValue.CopyCount,
				qreK.PropertyValue.CreateCount,
				FHt.jHD.i21N(FHt.jHD.B21A(FHt.jHD.M2e9(qreK.PropertyValue.CopyCountByName))),
				FHt.jHD.i21N(FHt.jHD.B21A(FHt.jHD.M2e9(qreK.PropertyValue.CopyCountBySource))),
				FHt.jHD.i21N(FHt.jHD.B21A(FHt.jHD.M2e9(qreK.PropertyValue.CreateCountByName))),
				FHt.jHD.i21N(FHt.jHD.B21A(FHt.jHD.M2e9(qreK.PropertyValue.CreateCountBySource)))
			}), fraD.xraI.qESJ(44758)).J7Nn();
			OXk.DebugSettings.N2AA = true;
		}

		/// <summary>
		/// Zeroes the counters and empties the four per-name and per-source tables read by
		/// ShowProfilingResults.
		/// </summary>
		private static void ResetProfilingResults(object sender, object e)
		{
			qreK.PropertyValue.CopyCount = 0L;
			qreK.PropertyValue.CreateCount = 0L;
			qreK.PropertyValue.CopyCountByName.Clear();
			qreK.PropertyValue.CopyCountBySource.Clear();
			qreK.PropertyValue.CreateCountByName.Clear();
			qreK.PropertyValue.CreateCountBySource.Clear();
		}

		/// <summary>
		/// Times the page lookup between eq5M and sq5H; the result is discarded because only the
		/// timing is wanted.
		/// </summary>
		private void OnTimedPageLookup(object sender, EventArgs e)
		{
			B7o.O78.eq5M();
			IDisposable disposable = B7o.O78.Time("", true, Array.Empty<object>());
			try
			{
				_ = Client.sFYo() as SzW.rz2 ?? Client.sFYo().TngZ();
			}
			finally
			{
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			B7o.O78.sq5H();
		}

		private void OnViewDebugCommand10Toggled(object sender, EventArgs e)
		{
			OXk.DebugSettings.O2A6 = (bool)viewDebugCommand10.Info.Value;
		}

		private void OnViewDebugCommand11Toggled(object sender, EventArgs e)
		{
			OXk.DebugSettings.c2As = (bool)viewDebugCommand11.Info.Value;
		}

		private void OnViewDebugCommand12Toggled(object sender, EventArgs e)
		{
			OXk.DebugSettings.S2Ax = (bool)viewDebugCommand12.Info.Value;
		}

		private void OnRunDiagnostics(object sender, EventArgs e)
		{
			new Vga.NgZ(Client).wjH8();
		}

		private void OnReloadLocalization(object sender, EventArgs e)
		{
			DfF.nf1.H2Jc();
			DfF.nf1.b2JO();
		}

		private void OnShowDebugDialog(object sender, EventArgs e)
		{
			new sEi.hEX(true).J7Nn();
		}

		private void OnHelpCommand1(object sender, EventArgs e)
		{
			ToggleHelpMode(helpCommand1, fraD.xraI.qESJ(40388));
		}

		private void OnHelpCommand2(object sender, EventArgs e)
		{
			ToggleHelpMode(helpCommand2, fraD.xraI.qESJ(40438));
		}

		private void OnHelpCommand3(object sender, EventArgs e)
		{
			ToggleHelpMode(helpCommand3, Dwz.fwl.NYWL());
		}

		/// <summary>
		/// Keeps exactly one help mode checked. A newly checked command stores its mode, unchecks
		/// the other two and shows a 300-wide popup at the search toggle; unchecking the checked
		/// one checks it again and re-applies its mode.
		/// </summary>
		private void ToggleHelpMode(DrkD.irkI command, string mode)
		{
			if ((bool)command.Info.Value)
			{
				Dwz.fwl.GYWJ(mode);
				FHt.jHD.y21F<DrkD.irkI>(FHt.jHD.G2Em<DrkD.irkI>(new DrkD.irkI[3]
				{
					helpCommand1,
					helpCommand2,
					helpCommand3
				}, cmd => !ReferenceEquals(cmd, command)), cmd => cmd.Info.jcoi((object)false));
				new dC8.FCa(fraD.xraI.qESJ(44816), fraD.xraI.qESJ(44850) + Dwz.fwl.PYWy() + fraD.xraI.qESJ(44874) + Dwz.fwl.MYWd() + fraD.xraI.qESJ(44906) + Dwz.fwl.hYW9() + fraD.xraI.qESJ(44934) + Dwz.fwl.aYWA() + fraD.xraI.qESJ(44960), 300.0, Quaratia.Platform.WindowlessControls.PopupShape.Normal).Show(searchToggle.bOLq.HYUR(searchToggle.bOLq.Location));
			}
			else
			{
				command.Info.jcoi((object)true);
				Dwz.fwl.GYWJ(mode);
			}
		}

		private void OnDebugMenuCommand11Toggled(object sender, EventArgs e)
		{
			Ni9.ViR.q2oM = (bool)debugMenuCommand11.Info.Value;
		}

		private void OnDebugMenuCommand12Toggled(object sender, EventArgs e)
		{
			OXk.DebugSettings.l2Ar((bool)debugMenuCommand12.Info.Value);
		}

		private void OnAddLibrary(object sender, EventArgs e)
		{
			BrowseForLibraries();
		}

		/// <summary>
		/// Finds the display name recorded for the library's id, falling back to ejXC() when no
		/// name maps to that id.
		/// </summary>
		private void SelectLibraryEntry(GAS.FAn library)
		{
			string displayName = libraryIdsByName.GetKeyFromValue(library.zjXH()) ?? library.ejXC();
			SelectLibraryItem(displayName);
		}

		/// <summary>
		/// Selects the drop-down item whose caption matches. When none matches and nothing is
		/// selected, item 0 is selected instead.
		/// </summary>
		private void SelectLibraryItem(string displayName)
		{
			int index = FHt.jHD.l2eg<Kxm.ShortcutItem>(libraryDropDown.Hj1w(), item => item.Caption == displayName);
			if (index < 0)
			{
				if (libraryDropDown.sYSN() < 0)
				{
					libraryDropDown.fYS0(0);
				}
				return;
			}
			// hj1K on the matching item is set through a DisposableAction scope that surrounds
			// setting the drop-down text and is released in the finally block.
			IDisposable disposable = Disposal.DisposableAction.Set(value =>
			{
				((Kxm.ShortcutItem)FHt.jHD.S21S<Qw3.kwG>(libraryDropDown.Items, index)).hj1K = value;
			}, false);
			try
			{
				libraryDropDown.hY5I(displayName);
			}
			finally
			{
				disposable?.Dispose();
			}
		}

		/// <summary>
		/// Registers a chosen folder under its last path segment, then rebuilds the list before
		/// selecting that name.
		/// </summary>
		private void OnAddLibraryFolder(object sender, EventArgs e)
		{
			zrh0.VrhQ vrhQ = new zrh0.VrhQ();
			vrhQ.Description = DfF.nf1.i2JE(fraD.xraI.qESJ(44968));
			if (vrhQ.ucbC() == Quaratia.Platform.AxDialogResult.OK)
			{
				string name = new DirectoryInfo(vrhQ.WcNP()).Name;
				LibraryManager.HjYj(vrhQ.WcNP(), name, (Quaratia.Platform.ShortcutFileType)(-1), null, default(Guid), true, false, false);
				RefreshLibraryList();
				SelectLibrary(name);
			}
		}

		private void OnShowLibraryHelp(object sender, EventArgs e)
		{
			B7o.O78.jq5V().HF7B(Sf7.Kf5.H2Jp);
		}

		/// <summary>
		/// Asks for library files and adds every path the dialog returns through Cjg2, only when
		/// the dialog result is OK.
		/// </summary>
		private void BrowseForLibraries()
		{
			Wrhm.Brhp brhp = new Wrhm.Brhp();
			brhp.JcNJ(true);
			brhp.gcbb(new string[2]
			{
				DfF.nf1.i2JE(fraD.xraI.qESJ(23152)),
				Gfg.FileHelper.J2R0
			});
			if (B7o.O78.jq5V().oFRz(brhp) == Quaratia.Platform.AxDialogResult.OK)
			{
				foreach (string item in brhp.scNd())
				{
					Cjg2(item);
				}
			}
		}

		/// <summary>
		/// Registers a library file under its file name without extension, e.g. "libs/icons.lib" is
		/// registered as "icons", and rebuilds the list before selecting so that libraryIdsByName
		/// knows the name.
		/// </summary>
		public void Cjg2(string libraryPath, bool option = false)
		{
			string text = Path.GetFileNameWithoutExtension(libraryPath);
			LibraryManager.HjYj(libraryPath, text, (Quaratia.Platform.ShortcutFileType)(-1), null, default(Guid), false, false, false);
			RefreshLibraryList();
			SelectLibrary(text);
		}

		public bool Sjgg(string libraryName)
		{
			return LibraryManager.ojY7(libraryName);
		}

		/// <summary>
		/// The replacement file is written first from the downloaded pairs, and the syntax file
		/// then reuses the same pairs and syntax names.
		/// </summary>
		private void OnGenerateSyntaxFiles(object sender, EventArgs e)
		{
			(Dictionary<string, string> replacementParameters, List<string> syntaxes) tuple = DownloadSyntaxDefinitions();
			WriteReplacementFile(tuple.replacementParameters);
			WriteSyntaxFile(tuple.replacementParameters, tuple.syntaxes);
		}

		/// <summary>
		/// Downloads a listing, reads syntax names and their entries from it line by line, and
		/// downloads one text per entry. Returns the texts keyed by syntax name plus suffixes, and
		/// the list of syntax names.
		/// </summary>
		private static (Dictionary<string, string> replacementParameters, List<string> syntaxes) DownloadSyntaxDefinitions()
		{
			string text = fraD.xraI.qESJ(45120);
			string text2 = fraD.xraI.qESJ(45134);
			string text3 = fraD.xraI.qESJ(45216) + text + fraD.xraI.qESJ(45326) + text2;
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			List<string> list = new List<string>();
			// Maps three-character prefixes of an entry to a suffix that is added to that entry's
			// key.
			Dictionary<string, string> dictionary2 = new Dictionary<string, string>
			{
				{ fraD.xraI.qESJ(45340), fraD.xraI.qESJ(45350) },
				{ fraD.xraI.qESJ(45362), fraD.xraI.qESJ(45372) },
				{ fraD.xraI.qESJ(45396), fraD.xraI.qESJ(45406) },
				{ fraD.xraI.qESJ(45420), fraD.xraI.qESJ(45430) },
				{ fraD.xraI.qESJ(45446), fraD.xraI.qESJ(45456) },
				{ fraD.xraI.qESJ(45476), fraD.xraI.qESJ(45486) },
				{ fraD.xraI.qESJ(45498), fraD.xraI.qESJ(45508) },
				{ fraD.xraI.qESJ(45530), fraD.xraI.qESJ(45540) }
			};
			using System.Net.WebClient webClient = new System.Net.WebClient();
			string text4 = webClient.DownloadString(text3);
			string text5 = text4.Substring(text4.IndexOf(fraD.xraI.qESJ(45554)));
			string text6 = text5.Substring(text5.IndexOf(fraD.xraI.qESJ(45554)));
			string text7 = "";
			string[] array = text6.Split(new[] { '\n' }, StringSplitOptions.None);
			for (int i = 0; i < array.Length; i++)
			{
				string text8 = array[i];
				// A line with this marker sets the current syntax name from the quoted text after
				// the first colon; entries that follow belong to it.
				if (text8.Contains(fraD.xraI.qESJ(45560)))
				{
					string text9 = text8.Substring(text8.IndexOf(':'));
					text7 = text9.Substring(text9.IndexOf('"'), text9.LastIndexOf('"') - text9.IndexOf('"')).Replace(fraD.xraI.qESJ(3172), "");
					list.Add(text7.Replace(fraD.xraI.qESJ(37912), ""));
				}
				if (!text8.Contains(fraD.xraI.qESJ(45582)))
				{
					continue;
				}
				// Entry lines are read until the end marker; the listing must contain that marker
				// after each block or array[++i] runs past the end.
				while (!text8.Contains(fraD.xraI.qESJ(45786)))
				{
					if (text8.Contains(fraD.xraI.qESJ(45608)))
					{
						text8 = array[++i];
						continue;
					}
					string text10 = hUM.aUs.q2q9(text8).Replace(fraD.xraI.qESJ(3172), "").Replace(fraD.xraI.qESJ(37912), "");
					// Spaces in the syntax name become '+' in the entry's request address.
					string url = fraD.xraI.qESJ(45614) + text7.Replace(fraD.xraI.qESJ(37912), "").Replace(' ', '+') + fraD.xraI.qESJ(162) + text10 + fraD.xraI.qESJ(37912);
					string text11 = webClient.DownloadString(url.Replace(fraD.xraI.qESJ(37912), ""));
					string text12 = "";
					// An entry shorter than three characters makes Substring throw; a longer entry
					// contributes its first three characters as the prefix key.
					string key = text10.Substring(0, 3);
					if (dictionary2.ContainsKey(key))
					{
						text12 = text12 + fraD.xraI.qESJ(3272) + dictionary2[key];
					}
					if (text10.Contains(fraD.xraI.qESJ(45700)))
					{
						text12 += fraD.xraI.qESJ(45716);
					}
					string old = fraD.xraI.qESJ(45734) + text7.Substring(1);
					// The suffix is inserted after a marker inside the downloaded text before the
					// next suffix is added, so that later suffix changes only the key.
					text11 = text11.Replace(old, old + text12);
					if (text10.Contains(fraD.xraI.qESJ(40988)))
					{
						text12 += fraD.xraI.qESJ(45766);
					}
					// Add throws if two entries produce the same key; the text is stored without
					// trailing newlines.
					dictionary.Add(text7 + text12 + fraD.xraI.qESJ(37912), text11.TrimEnd('\n'));
					text8 = array[++i];
				}
			}
			return (replacementParameters: dictionary, syntaxes: list);
		}

		/// <summary>
		/// Writes a header stamped with the current time, a fixed opening, one line per key and
		/// text pair, and fixed closing lines.
		/// </summary>
		private static void WriteReplacementFile(Dictionary<string, string> replacementParameters)
		{
			using StreamWriter streamWriter = new StreamWriter(fraD.xraI.qESJ(45792));
			streamWriter.WriteLine(string.Format(fraD.xraI.qESJ(45898), DateTime.Now));
			streamWriter.WriteLine(fraD.xraI.qESJ(45938));
			streamWriter.WriteLine(fraD.xraI.qESJ(46010));
			streamWriter.WriteLine(fraD.xraI.qESJ(46074));
			streamWriter.WriteLine(fraD.xraI.qESJ(46130));
			foreach (KeyValuePair<string, string> item in replacementParameters)
			{
				streamWriter.WriteLine(fraD.xraI.qESJ(45554) + item.Key + fraD.xraI.qESJ(46322) + item.Value + fraD.xraI.qESJ(46334));
			}
			streamWriter.WriteLine(fraD.xraI.qESJ(46344));
			streamWriter.WriteLine(fraD.xraI.qESJ(46354));
			streamWriter.WriteLine(fraD.xraI.qESJ(46354));
		}

		/// <summary>
		/// Writes the same header, the key and text pairs whose key contains a name from
		/// orKY.DrKi.xnwU (rewritten through ApplySyntaxAlias, skipping null results), and then one
		/// line per syntax name.
		/// </summary>
		private static void WriteSyntaxFile(Dictionary<string, string> replacementParameters, List<string> syntaxes)
		{
			using StreamWriter streamWriter = new StreamWriter(fraD.xraI.qESJ(46360));
			streamWriter.WriteLine(string.Format(fraD.xraI.qESJ(45898), DateTime.Now));
			streamWriter.WriteLine(fraD.xraI.qESJ(45938));
			streamWriter.WriteLine(fraD.xraI.qESJ(46460));
			streamWriter.WriteLine(fraD.xraI.qESJ(46534));
			streamWriter.WriteLine(fraD.xraI.qESJ(46604) + syntaxPrefix + fraD.xraI.qESJ(46694));
			// The filter is lazy and runs while the foreach below enumerates it.
			IEnumerable<KeyValuePair<string, string>> enumerable = FHt.jHD.G2Em<KeyValuePair<string, string>>(replacementParameters, pair => FHt.jHD.b2eI<string>(orKY.DrKi.xnwU, gFont => pair.Key.Contains(gFont)));
			streamWriter.WriteLine(fraD.xraI.qESJ(46704));
			streamWriter.WriteLine(fraD.xraI.qESJ(47236));
			foreach (KeyValuePair<string, string> item in enumerable)
			{
				string text = ApplySyntaxAlias(item.Key.Replace(fraD.xraI.qESJ(37912), ""), item.Value);
				if (text != null)
				{
					streamWriter.WriteLine(fraD.xraI.qESJ(45554) + item.Key + fraD.xraI.qESJ(46322) + text + fraD.xraI.qESJ(46334));
				}
			}
			streamWriter.WriteLine(fraD.xraI.qESJ(46344));
			streamWriter.WriteLine(fraD.xraI.qESJ(47432));
			foreach (string item2 in syntaxes)
			{
				streamWriter.WriteLine(fraD.xraI.qESJ(37912) + item2 + fraD.xraI.qESJ(47580));
			}
			streamWriter.WriteLine(fraD.xraI.qESJ(46344));
			streamWriter.WriteLine(fraD.xraI.qESJ(46354));
			streamWriter.WriteLine(fraD.xraI.qESJ(46354));
		}

		/// <summary>
		/// Returns null, so the caller skips the entry, for any key containing a name from
		/// syntaxKeywords; otherwise replaces every syntaxBlockRegex match in value with a
		/// reference built from the prefix and an alias.
		/// </summary>
		private static string ApplySyntaxAlias(string key, string value)
		{
			if (FHt.jHD.b2eI<string>(syntaxKeywords, key.Contains))
			{
				return null;
			}
			// syntaxRegex scans right to left. When it does not match, the group text is empty
			// (GroupCollection returns an empty, unsuccessful group), so the name falls back to
			// the key-based text2.
			Match match = syntaxRegex.Match(value);
			int index = FHt.jHD.R21p(match.Groups);
			string text = match.Groups[index].ToString();
			if (text.Contains(fraD.xraI.qESJ(47590)))
			{
				text = text.Replace(fraD.xraI.qESJ(45350), fraD.xraI.qESJ(47602));
			}
			string text2 = key.Replace(fraD.xraI.qESJ(3272), fraD.xraI.qESJ(19750));
			string name = hUM.aUs.D2qK(text) ? text2 : text;
			// A name found in syntaxAliases is replaced by its alias; any other name is used as
			// is.
			string alias = FHt.jHD.G21f<string, string>(syntaxAliases, name, null) ?? name;
			string replacement = fraD.xraI.qESJ(47622) + syntaxPrefix + fraD.xraI.qESJ(29808) + alias + fraD.xraI.qESJ(47636);
			// The replacement goes through Regex substitution, so a '$' in the alias would be read
			// as a group reference.
			return syntaxBlockRegex.Replace(value, replacement);
		}

		/// <summary>
		/// Builds the hidden results label, the name map and every command, then sets the starting
		/// search text and countdown. Action items use EditCommand, toggles use Srkc, and the
		/// selector and options commands get empty srhr infos that BuildMenus fills.
		/// </summary>
		public qbF()
		{
			eCr.MCy resultsLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			resultsLabel.fqBU(Quaratia.Platform.ControlSize.Small);
			resultsLabel.Font = B7o.O78.cq50().EqHg();
			resultsLabel.PYL2(Pz9);
			resultsLabel.FF7y(fraD.xraI.qESJ(32452));
			resultsLabel.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
			resultsLabel.Visible = false;
			Ejg4 = resultsLabel;
			libraryIdsByName = new sdY.xdf<string, string>();
			libraryCommand1 = new DrkD.irkI(fraD.xraI.qESJ(47654), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			libraryCommand2 = new DrkD.irkI(fraD.xraI.qESJ(47680), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			libraryCommand3 = new DrkD.irkI(fraD.xraI.qESJ(47706), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugCommand = new DrkD.irkI(fraD.xraI.qESJ(47736), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			toolsDebugCommand1 = new DrkD.irkI(fraD.xraI.qESJ(47786), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			toolsDebugCommand2 = new DrkD.irkI(fraD.xraI.qESJ(47844), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			toolsDebugCommand3 = new DrkD.irkI(fraD.xraI.qESJ(47844), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			toolsDebugCommand4 = new DrkD.irkI(fraD.xraI.qESJ(47886), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			toolsDebugCommand5 = new DrkD.irkI(fraD.xraI.qESJ(47938), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			toolsDebugCommand6 = new DrkD.irkI(fraD.xraI.qESJ(48008), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand1 = new DrkD.irkI(fraD.xraI.qESJ(48044), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand2 = new DrkD.irkI(fraD.xraI.qESJ(48080), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand3 = new DrkD.irkI(fraD.xraI.qESJ(48122), new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand4 = new DrkD.irkI(fraD.xraI.qESJ(48122), new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand5 = new DrkD.irkI(fraD.xraI.qESJ(48158), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand6 = new DrkD.irkI(fraD.xraI.qESJ(48194), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand7 = new DrkD.irkI(fraD.xraI.qESJ(48230), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand8 = new DrkD.irkI(fraD.xraI.qESJ(48264), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand9 = new DrkD.irkI(fraD.xraI.qESJ(48308), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand10 = new DrkD.irkI(fraD.xraI.qESJ(48350), new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand11 = new DrkD.irkI(fraD.xraI.qESJ(48350), new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			viewDebugCommand12 = new DrkD.irkI(fraD.xraI.qESJ(48412), new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand4 = new DrkD.irkI(fraD.xraI.qESJ(48456), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand1 = new DrkD.irkI(fraD.xraI.qESJ(48488), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand2 = new DrkD.irkI(fraD.xraI.qESJ(48532), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand3 = new DrkD.irkI(fraD.xraI.qESJ(48572), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand5 = new DrkD.irkI(fraD.xraI.qESJ(48626), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand6 = new DrkD.irkI(fraD.xraI.qESJ(48670), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			// This toggle starts from Ni9.ViR.q2oM, the flag OnDebugMenuCommand11Toggled writes
			// back; every other toggle starts false.
			debugMenuCommand11 = new DrkD.irkI(fraD.xraI.qESJ(48694), new Prk1.Srkc(Ni9.ViR.q2oM, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand12 = new DrkD.irkI(fraD.xraI.qESJ(48732), new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand8 = new DrkD.irkI(fraD.xraI.qESJ(48776), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand9 = new DrkD.irkI(fraD.xraI.qESJ(48810), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand10 = new DrkD.irkI(fraD.xraI.qESJ(48852), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand7 = new DrkD.irkI(fraD.xraI.qESJ(48888), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand13 = new DrkD.irkI(fraD.xraI.qESJ(48936), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand14 = new DrkD.irkI(fraD.xraI.qESJ(48978), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			helpCommand1 = new DrkD.irkI(fraD.xraI.qESJ(49022), new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			helpCommand2 = new DrkD.irkI(fraD.xraI.qESJ(49064), new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			helpCommand3 = new DrkD.irkI(fraD.xraI.qESJ(49102), new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand15 = new DrkD.irkI(fraD.xraI.qESJ(49148), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			debugMenuCommand16 = new DrkD.irkI(fraD.xraI.qESJ(49168), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			libraryCommand4 = new DrkD.irkI(fraD.xraI.qESJ(49208), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			libraryCommand6 = new DrkD.irkI(fraD.xraI.qESJ(49234), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			libraryCommand7 = new DrkD.irkI(fraD.xraI.qESJ(49278), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			librarySelectorCommand = new DrkD.irkI(fraD.xraI.qESJ(49304), new Vrhe.srhr(), null, null, null, null);
			libraryOptionsCommand = new DrkD.irkI(fraD.xraI.qESJ(49334), new Vrhe.srhr(), null, null, null, null);
			// Search starts off, so the box created in CreateSearchBar stays hidden until the
			// toggle turns on.
			searchCommand = new DrkD.irkI(fraD.xraI.qESJ(49366), new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			libraryCommand5 = new DrkD.irkI(fraD.xraI.qESJ(49396), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
			savedSearchText = "";
			fakeErrorCountdown = 25;
		}

		static qbF()
		{
			syntaxPrefix = fraD.xraI.qESJ(49430);
			// RightToLeft makes Match look for the match closest to the end of the input.
			syntaxRegex = new Regex(fraD.xraI.qESJ(49456), RegexOptions.RightToLeft);
			syntaxBlockRegex = new Regex(fraD.xraI.qESJ(49500));
			syntaxKeywords = new string[7]
			{
				fraD.xraI.qESJ(49538),
				fraD.xraI.qESJ(49562),
				fraD.xraI.qESJ(49584),
				fraD.xraI.qESJ(49606),
				fraD.xraI.qESJ(49624),
				fraD.xraI.qESJ(49636),
				fraD.xraI.qESJ(49648)
			};
			// Six names all map to the same alias target.
			syntaxAliases = new Dictionary<string, string>
			{
				{
					fraD.xraI.qESJ(49660),
					fraD.xraI.qESJ(49698)
				},
				{
					fraD.xraI.qESJ(49744),
					fraD.xraI.qESJ(49698)
				},
				{
					fraD.xraI.qESJ(49772),
					fraD.xraI.qESJ(49698)
				},
				{
					fraD.xraI.qESJ(49804),
					fraD.xraI.qESJ(49698)
				},
				{
					fraD.xraI.qESJ(49834),
					fraD.xraI.qESJ(49698)
				},
				{
					fraD.xraI.qESJ(49868),
					fraD.xraI.qESJ(49698)
				}
			};
		}

		/// <summary>
		/// Used by ShowLibraries on each library before they are handed to the manager.
		/// </summary>
		private void AttachDesignDocument(GAS.FAn library)
		{
			library.DesignDocument = Client.bF35();
		}
	}
}
