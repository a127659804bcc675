/*
 * Creates a long series of command objects through the TWHM, hWHt and jWHh calls and stores each
 * one in a member of jxTz; three of them go to FWfS, dWfy and uWfv instead. The order of creation
 * is driven by uW9L's state variable: each case builds one command and names the next case,
 * starting at 64 and ending when case 60 returns. Between steps the code checks oIy7 and SIyr,
 * which both read the static slot SIyR. While that slot holds null, every check sends control
 * along one fixed chain that visits each case 0 to 74 once, provided MaskHiddenObjects is still
 * null at case 73. A second variable, resumeState, records a return point that those checks jump
 * to when the slot is filled.
 */
namespace uxCs {
public partial class jxTz {
    // The obfuscator's guards around the singleton slot SIyR, which nothing assigns: oIy7() is
    // true and SIyr() null while it is empty, so uW9L builds every command.
    internal static bool oIy7() {
        return SIyR == null;
    }

    /// <summary>
    /// Returns the slot as it is, so SIyr() != null in uW9L means the same as !oIy7(). The switch
    /// uses both forms, and a maintainer tracing a branch can read them as the same test.
    /// </summary>
    internal static jxTz SIyr() {
        return SIyR;
    }

    /// <summary>
    /// Runs the state machine that builds the commands. Each pass of the loop runs one case, which
    /// creates a command, stores or hands it on, and sets state to the next case; continue goes
    /// back to the switch. The order of the case lines in the source has no effect, so changing the
    /// creation order means editing the state numbers, not moving lines.
    /// </summary>
    private void uW9L() {
        // 64 is the first case run, LimboObjects. resumeState also serves as the target of the
        // guard branches, and cases 55, 2, 39, 29, 33 and 13 reassign it just before jumping to
        // the new value.
        int resumeState = 64;
        // With an empty slot the chain begins 64, 63, 41, 10, 11, 55, 62, 2, 65, 48, 56, 27, 39,
        // 44, 45, 14, 26, 0 and then carries on past the switch.
        int state = resumeState;
        // The loop has no condition of its own; its normal exit is the return in case 60.
        while (true) {
            switch (state) {
            // break leaves the switch, not the loop, so control falls through to the RectangleMode
            // step after it. No other case reaches that line.
            case 0: break;
            // Takes only a name, with every other argument null, like cases 49, 4, 23, 21 and 66
            // around it; next comes 66.
            case 1: GlobalVariablesDialog = TWHM (wxDc.FxDB.bJku (551708), null, null, null, null, null); state = 66; continue;
            // The first key argument is several AxKeys flags joined with |, so hWHt receives one
            // combined value. The trailing array is empty here, while cases 12, 35 and 55 put
            // further combinations in it. With an empty slot, setting resumeState to 65 and
            // jumping there acts as a plain step to CenterCanvas.
            case 2: ResetZoom = hWHt (wxDc.FxDB.bJku (550668), Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control, null, null, null, null, System.Array.Empty<Quaratia.Constants.AxKeys>()); resumeState = 65; state = resumeState; continue;
            // jWHh takes a combined flag value and a separate single AxKeys value, OemPeriod here,
            // followed by two DT1g and bJku pairs and an array holding F5. Case 53 calls it the
            // same way with Oem2 and F6.
            case 3: PreviewPrototype = jWHh (wxDc.FxDB.bJku (551794), Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control, Quaratia.Constants.AxKeys.OemPeriod, hVv.VV2.DT1g (wxDc.FxDB.bJku (551830)), wxDc.FxDB.bJku (378410), hVv.VV2.DT1g (wxDc.FxDB.bJku (133496)), wxDc.FxDB.bJku (378392), new Quaratia.Constants.AxKeys[] {Quaratia.Constants.AxKeys.F5}); state = 35; continue;
            // With an empty slot oIy7() is true, so state stays 23. A filled slot sends control to
            // whatever resumeState last recorded.
            case 4: PageStyleDialog = TWHM (wxDc.FxDB.bJku (551632), null, null, null, null, null); state = 23; if (!oIy7 ()) state = resumeState; continue;
            // vxT9 gets false, no first shortcut, the single key H as its second shortcut, and no
            // extras. The third and fifth arguments repeat the same DT1g lookup, the fourth is
            // null and the sixth is an icon Name. Cases 30, 9, 38, 8, 71, 58, 54, 18, 28 and 32
            // follow the same pattern.
            case 5: ImageMapMode = TWHM (wxDc.FxDB.bJku (551476), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.H), System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (85238)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (85238)), uvO.Hv0.hotspot.Name); state = 32; continue;
            // Next comes case 69, which calls aW9z after this last toggle of the group.
            case 6: ShowBackgroundStyles = TWHM (wxDc.FxDB.bJku (553216), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 69; if (!oIy7 ()) state = resumeState; continue;
            // IT1i receives a string and an object array holding the result of dxAu.IxAq.ymZz(),
            // evaluated each time this case runs. The test runs opposite to most guards: an empty
            // slot moves on to 36 and a filled one goes to 28.
            case 7: Specification = hWHt (wxDc.FxDB.bJku (552556), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, hVv.VV2.IT1i (wxDc.FxDB.bJku (552586), new object[] {dxAu.IxAq.ymZz ()}), uvO.Hv0.spec.Name, hVv.VV2.DT1g (wxDc.FxDB.bJku (31156)), uvO.Hv0.spec.Name, System.Array.Empty<Quaratia.Constants.AxKeys>()); state = 28; if (oIy7 ()) state = 36; continue;
            case 8: RadioButtonMode = TWHM (wxDc.FxDB.bJku (551290), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (85566)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (85566)), uvO.Hv0.insert_radio_button.Name); state = 71; if (SIyr() != null) state = resumeState; continue;
            case 9: TextAreaMode = TWHM (wxDc.FxDB.bJku (551234), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (85434)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (85434)), uvO.Hv0.insert_text_area.Name); state = 38; continue;
            // @lock escapes the C# keyword so it can be used as a member of uvO.Hv0. Here it
            // supplies the icon name in both name positions, as unlock.Name does in case 11.
            case 10: LockObjects = hWHt (wxDc.FxDB.bJku (550484), Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g (wxDc.FxDB.bJku (550510)), uvO.Hv0.@lock.Name, hVv.VV2.DT1g (wxDc.FxDB.bJku (189978)), uvO.Hv0.@lock.Name, System.Array.Empty<Quaratia.Constants.AxKeys>()); state = 11; continue;
            case 11: UnlockObjects = hWHt (wxDc.FxDB.bJku (550560), Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g (wxDc.FxDB.bJku (550590)), uvO.Hv0.unlock.Name, hVv.VV2.DT1g (wxDc.FxDB.bJku (525208)), uvO.Hv0.unlock.Name, System.Array.Empty<Quaratia.Constants.AxKeys>()); state = 55; continue;
            // The trailing array holds one combination that differs from the primary one, and the
            // third argument is the only text given. Next comes case 7.
            case 12: PrototypeOnePage = hWHt (wxDc.FxDB.bJku (552452), Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g (wxDc.FxDB.bJku (552488)), null, null, null, new Quaratia.Constants.AxKeys[] {Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control}); state = 7; continue;
            // ResetView is the last step before the mask group. Setting resumeState to 73 and
            // jumping there hands control to the check on MaskHiddenObjects.
            case 13: ResetView = TWHM (wxDc.FxDB.bJku (552886), new uxTo.NxTY (null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (552908)), null, null, null); resumeState = 73; state = resumeState; continue;
            // ControlAlt with P is the first shortcut and there is no second. The fourth argument
            // is an empty string rather than null; with an empty slot the next case is 26.
            case 14: VectorEditMode = TWHM (wxDc.FxDB.bJku (550946), new ixT2.vxT9 (false, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.ControlAlt, Quaratia.Constants.AxKeys.P), (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (550984)), "", hVv.VV2.DT1g (wxDc.FxDB.bJku (551010)), uvO.Hv0.point_tool.Name); state = 26; if (!oIy7 ()) state = resumeState; continue;
            case 15: AddStateInOutline = TWHM (wxDc.FxDB.bJku (553260), null, null, null, null, null); state = 25; continue;
            // NxTY takes an F7 shortcut with AxKeys.None as its modifier, no second shortcut and
            // no extras; control then moves to ResetView.
            case 16: SpellCheck = TWHM (wxDc.FxDB.bJku (21858), new uxTo.NxTY (new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.None, Quaratia.Constants.AxKeys.F7), null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 13; continue;
            // The control is a CommandCheckbox created with false. The third and fifth arguments
            // repeat the same DT1g lookup, and the fourth and sixth repeat the same bJku string.
            case 17: PublishOptions = TWHM (wxDc.FxDB.bJku (26828), new MelsaVan.Commands.Controls.CommandCheckbox (false), hVv.VV2.DT1g (wxDc.FxDB.bJku (21894)), wxDc.FxDB.bJku (378512), hVv.VV2.DT1g (wxDc.FxDB.bJku (21894)), wxDc.FxDB.bJku (378512)); state = 16; continue;
            case 18: RepeaterMode = TWHM (wxDc.FxDB.bJku (551414), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (36644)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (36644)), uvO.Hv0.repeater_icon.Name); state = 28; if (!oIy7 ()) state = resumeState; continue;
            case 19: MaskMasters = TWHM (wxDc.FxDB.bJku (552970), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 42; continue;
            case 20: ProxySettings = TWHM (wxDc.FxDB.bJku (552198), new uxTo.NxTY (null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (552228)), "", null, null); state = 59; continue;
            // The result goes to FWfS rather than to a member, and control moves on to case 1.
            case 21: FWfS (TWHM (wxDc.FxDB.bJku (551666), null, null, null, null, null)); state = 1; if (SIyr() == null) continue; state = 1; continue;
            case 22: WebLayout = TWHM (wxDc.FxDB.bJku (21488), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 29; continue;
            // With an empty slot this leads to 21 and then into cases 1, 66 and 3.
            case 23: CustomFieldsDialog = TWHM (wxDc.FxDB.bJku (26788), null, null, null, null, null); state = 21; if (SIyr() != null) state = resumeState; continue;
            case 24: MaskRepeaters = TWHM (wxDc.FxDB.bJku (553034), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 40; continue;
            case 25:
                // The name, and the shortcut object in the next line, are held in locals so the
                // object can receive a call before TWHM is invoked.
                string deleteFavoriteFillName = wxDc.FxDB.bJku (553298);
                uxTo.NxTY deleteFavoriteFillShortcut = new uxTo.NxTY (null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
                // DeleteFavoriteFill is the only command in this method whose shortcut object gets
                // a method call, JW9k(true), before it is passed to TWHM.
                deleteFavoriteFillShortcut.JW9k (true);
                DeleteFavoriteFill = TWHM (deleteFavoriteFillName, deleteFavoriteFillShortcut, null, null, null, null);
                // Case 60 is next, so DeleteFavoriteFill is the last command built on the
                // empty-slot path.
                state = 60; continue;
            // VectorMode is the last step before case 0. With an empty slot, state 0 sends the
            // next pass to the break and so to RectangleMode.
            case 26: VectorMode = TWHM (wxDc.FxDB.bJku (21390), new ixT2.vxT9 (false, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.ControlShift, Quaratia.Constants.AxKeys.P), new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.P), System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (21210)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (551024)), uvO.Hv0.insert_pen.Name); state = 0; if (SIyr() != null) state = resumeState; continue;
            case 27: MoveToOrigin = hWHt (wxDc.FxDB.bJku (550786), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g (wxDc.FxDB.bJku (550814)), null, null, null, System.Array.Empty<Quaratia.Constants.AxKeys>()); state = 39; continue;
            case 28: InlineFrameMode = TWHM (wxDc.FxDB.bJku (551442), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (90898)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (90898)), uvO.Hv0.insert_inline_frame.Name); state = 5; continue;
            // resumeState becomes 49 and control jumps there, continuing through cases 4, 23 and
            // 21.
            case 29: PrintLayout = TWHM (wxDc.FxDB.bJku (21510), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); resumeState = 49; state = resumeState; continue;
            case 30: TextFieldMode = TWHM (wxDc.FxDB.bJku (551204), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.F), System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (85384)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (85384)), uvO.Hv0.insert_text_field_icon.Name); state = 9; if (!oIy7 ()) state = resumeState; continue;
            // The test is written the other way round from case 50: an empty slot keeps state 20,
            // while a filled one goes to case 1.
            case 31: SignOutValdeRo = TWHM (wxDc.FxDB.bJku (552144), new uxTo.NxTY (null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (552176)), "", null, null); state = 20; if (oIy7 ()) continue; state = 1; continue;
            // A filled slot goes to 39 and an empty one to 46, so on the normal path
            // StartInteraction follows ScreenshotMode.
            case 32: ScreenshotMode = TWHM (wxDc.FxDB.bJku (551504), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (180090)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (180090)), uvO.Hv0.insert_snapshot.Name); state = 39; if (SIyr() != null) continue; state = 46; continue;
            // With an empty slot, the jump through resumeState 74 leads to the step that hands its
            // command to uWfv.
            case 33: InsertImage = TWHM (wxDc.FxDB.bJku (551148), new uxTo.NxTY (null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, hVv.VV2.DT1g (wxDc.FxDB.bJku (85148)), uvO.Hv0.add_image.Name); resumeState = 74; state = resumeState; continue;
            case 34: GenerateSnapshotAsSvg = TWHM (wxDc.FxDB.bJku (552770), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (552816)), null, null, null); state = 17; continue;
            case 35: PreviewPrototypeOptions = hWHt (wxDc.FxDB.bJku (551850), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt, hVv.VV2.DT1g (wxDc.FxDB.bJku (551900)), null, null, null, new Quaratia.Constants.AxKeys[] {Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control}); state = 53; continue;
            case 36: Configurations = hWHt (wxDc.FxDB.bJku (552658), Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g (wxDc.FxDB.bJku (552690)), null, null, null, System.Array.Empty<Quaratia.Constants.AxKeys>()); state = 34; continue;
            case 37: MaskHiddenObjects = TWHM (wxDc.FxDB.bJku (552932), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 19; if (!oIy7 ()) state = resumeState; continue;
            case 38: CheckboxMode = TWHM (wxDc.FxDB.bJku (551262), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (85622)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (85622)), uvO.Hv0.insert_checkbox.Name); state = 8; continue;
            // The sixth argument is a bJku string rather than a uvO.Hv0 icon Name, as in case 44.
            // Jumping via resumeState 44 continues with PointerContainsMode.
            case 39: PointerIntersectMode = TWHM (wxDc.FxDB.bJku (21274), new ixT2.vxT9 (false, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.ControlAlt, Quaratia.Constants.AxKeys.D1), (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, hVv.VV2.DT1g (wxDc.FxDB.bJku (21102)), wxDc.FxDB.bJku (379100)); resumeState = 44; state = resumeState; continue;
            case 40: MaskHyperlinks = TWHM (wxDc.FxDB.bJku (553064), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 43; if (SIyr() != null) state = resumeState; continue;
            case 41: ChangeFont = hWHt (wxDc.FxDB.bJku (550460), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control, null, null, null, null, System.Array.Empty<Quaratia.Constants.AxKeys>()); state = 10; continue;
            // Only an empty slot reaches 24. A filled one keeps state 11, which leads into the
            // UnlockObjects step.
            case 42: MaskDynamicPanels = TWHM (wxDc.FxDB.bJku (552996), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 11; if (!oIy7 ()) continue; state = 24; continue;
            case 43: MaskImageMaps = TWHM (wxDc.FxDB.bJku (553096), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 61; if (!oIy7 ()) state = resumeState; continue;
            // With an empty slot, state becomes 45 (ConnectorMode). A filled one continues at 16.
            case 44: PointerContainsMode = TWHM (wxDc.FxDB.bJku (21318), new ixT2.vxT9 (false, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.ControlAlt, Quaratia.Constants.AxKeys.D2), (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, hVv.VV2.DT1g (wxDc.FxDB.bJku (21142)), wxDc.FxDB.bJku (379064)); state = 16; if (SIyr() != null) continue; state = 45; continue;
            case 45: ConnectorMode = TWHM (wxDc.FxDB.bJku (21360), new ixT2.vxT9 (false, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.Control, Quaratia.Constants.AxKeys.E), new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.E), System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (550850)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (550928)), uvO.Hv0.connect.Name); state = 14; continue;
            case 46: StartInteraction = TWHM (wxDc.FxDB.bJku (551536), new uxTo.NxTY (new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.ControlShift, Quaratia.Constants.AxKeys.X), new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.X), System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 70; continue;
            case 47: ShowHalo = TWHM (wxDc.FxDB.bJku (553156), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 52; continue;
            case 48: ZoomToSelection = hWHt (wxDc.FxDB.bJku (550718), Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control, null, null, null, null, System.Array.Empty<Quaratia.Constants.AxKeys>()); state = 56; if (!oIy7 ()) state = resumeState; continue;
            case 49: WidgetStyleDialog = TWHM (wxDc.FxDB.bJku (551594), null, null, null, null, null); state = 4; if (!oIy7 ()) state = resumeState; continue;
            // The DT1g lookups fill the third and fifth positions, but both name positions are
            // null. With an empty slot the next case is 31.
            case 50: SignInValdeRo = hWHt (wxDc.FxDB.bJku (552016), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g (wxDc.FxDB.bJku (552046)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (552116)), null, System.Array.Empty<Quaratia.Constants.AxKeys>()); state = 21; if (!oIy7 ()) continue; state = 31; continue;
            case 51: SignInQuaratiaOptions = TWHM (wxDc.FxDB.bJku (552340), new MelsaVan.Commands.Controls.CommandCheckbox (false), null, null, wxDc.FxDB.bJku (31266), null); state = 67; continue;
            case 52: ShowLocSizeTooltip = TWHM (wxDc.FxDB.bJku (553176), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 6; continue;
            // Uses the same jWHh argument layout as case 3, followed by case 50.
            case 53: ValdeRo = jWHh (wxDc.FxDB.bJku (551942), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control, Quaratia.Constants.AxKeys.Oem2, hVv.VV2.DT1g (wxDc.FxDB.bJku (551960)), wxDc.FxDB.bJku (73922), hVv.VV2.DT1g (wxDc.FxDB.bJku (149622)), wxDc.FxDB.bJku (379352), new Quaratia.Constants.AxKeys[] {Quaratia.Constants.AxKeys.F6}); state = 50; continue;
            case 54: DynamicPanelMode = TWHM (wxDc.FxDB.bJku (551378), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.D), System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (85162)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (85162)), uvO.Hv0.dynamic_panel_icon.Name); state = 18; continue;
            // The trailing array holds one combination that includes MacControl, next to the
            // primary combination that uses Control. resumeState 62 makes the next step ZoomList.
            case 55: InsertLink = hWHt (wxDc.FxDB.bJku (550644), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt, null, null, null, null, new Quaratia.Constants.AxKeys[] {Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Alt | Quaratia.Constants.AxKeys.MacControl}); resumeState = 62; state = resumeState; continue;
            case 56: CenterSelection = hWHt (wxDc.FxDB.bJku (550752), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control, null, null, null, null, System.Array.Empty<Quaratia.Constants.AxKeys>()); state = 27; if (SIyr() != null) state = resumeState; continue;
            case 57: LineMode = TWHM (wxDc.FxDB.bJku (551096), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.L), System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, hVv.VV2.DT1g (wxDc.FxDB.bJku (131198)), uvO.Hv0.insert_line.Name); state = 68; if (!oIy7 ()) state = resumeState; continue;
            case 58: ListBoxMode = TWHM (wxDc.FxDB.bJku (551352), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (85522)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (85522)), uvO.Hv0.insert_list_box.Name); state = 54; continue;
            case 59: ManageServers = TWHM (wxDc.FxDB.bJku (552268), new uxTo.NxTY (null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (552298)), "", null, null); state = 51; continue;
            // With an empty slot, and MaskHiddenObjects null at case 73, every case from 0 to 74
            // has run exactly once by the time this return is reached.
            case 60: return;
            case 61: ShowFootnotes = TWHM (wxDc.FxDB.bJku (553126), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 47; continue;
            // ZoomList uses a ListControl in Combo style. Its items come from qWNF passed through
            // eT4D and then vTqL, both typed to string, and qWNF is read when this case runs, so
            // its contents at that moment decide the list.
            case 62: ZoomList = TWHM (wxDc.FxDB.bJku (21254), new ListControls.ListControl (Quaratia.Platform.Component.Commands.ListStyle.Combo, Wgh.zgc.vTqL<string> (Wgh.zgc.eT4D<string> (qWNF)), 55, false, Quaratia.Platform.Component.Commands.CommandType.List), null, null, hVv.VV2.DT1g (wxDc.FxDB.bJku (21090)), wxDc.FxDB.bJku (383070)); state = 2; continue;
            case 63: Hidden = TWHM (wxDc.FxDB.bJku (56054), new uxTo.NxTY (null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 41; continue;
            // Entry case, chosen by the initial resumeState. Next comes 63.
            case 64: LimboObjects = TWHM (wxDc.FxDB.bJku (550432), new uxTo.NxTY (null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 63; continue;
            case 65: CenterCanvas = hWHt (wxDc.FxDB.bJku (550690), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control, null, null, null, null, System.Array.Empty<Quaratia.Constants.AxKeys>()); state = 48; continue;
            case 66: RaisedEventsDialog = TWHM (wxDc.FxDB.bJku (551754), null, null, null, null, null); state = 3; continue;
            case 67: Prototype = hWHt (wxDc.FxDB.bJku (552380), Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g (wxDc.FxDB.bJku (552402)), uvO.Hv0.html.Name, hVv.VV2.DT1g (wxDc.FxDB.bJku (4142)), uvO.Hv0.html.Name, new Quaratia.Constants.AxKeys[] {Quaratia.Constants.AxKeys.F8}); state = 12; continue;
            // The result goes to dWfy instead of a member; InsertImage follows.
            case 68: dWfy (TWHM (wxDc.FxDB.bJku (551116), new ixT2.vxT9 (false, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.ControlShift, Quaratia.Constants.AxKeys.T), new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.T), System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, hVv.VV2.DT1g (wxDc.FxDB.bJku (80194)), uvO.Hv0.insert_text.Name)); state = 33; continue;
            // aW9z runs after the toggle group ends. With an empty slot the next case is 15; a
            // filled one goes back to case 3.
            case 69: aW9z (); state = 15; if (SIyr () != null) state = 3; continue;
            case 70: EditNotes = TWHM (wxDc.FxDB.bJku (551572), new uxTo.NxTY (new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.ControlShift, Quaratia.Constants.AxKeys.N), new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.N), System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null); state = 6; if (SIyr() != null) continue; state = 22; continue;
            case 71: DroplistMode = TWHM (wxDc.FxDB.bJku (551324), new ixT2.vxT9 (false, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, (MelsaVan.Commands.Shortcuts.CommandShortcut) null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), hVv.VV2.DT1g (wxDc.FxDB.bJku (85480)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (85480)), uvO.Hv0.insert_drop_menu.Name); state = 58; continue;
            case 72: OvalMode = TWHM (wxDc.FxDB.bJku (551064), new ixT2.vxT9 (false, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.ControlShift, Quaratia.Constants.AxKeys.E), new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.O), System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, hVv.VV2.DT1g (wxDc.FxDB.bJku (551084)), uvO.Hv0.insert_oval.Name); state = 57; if (!oIy7 ()) state = resumeState; continue;
            case 73:
                // If MaskHiddenObjects is still null, the group starting at 37 runs and reaches
                // aW9z through case 69. Otherwise the whole group is skipped and aW9z is called in
                // the next line, so with an empty slot aW9z runs once on either path before the
                // method continues at 15.
                if (MaskHiddenObjects == null) { state = 37; continue; }
                aW9z (); state = 15; if (SIyr () != null) state = 3; continue;
            // A plain Command of CommandType.None serves as the control, and the result goes to
            // uWfv. The bJku value 551174 supplies both the name and the DT1g key for the third
            // argument.
            case 74: uWfv (TWHM (wxDc.FxDB.bJku (551174), new MelsaVan.Commands.Command (Quaratia.Platform.Component.Commands.CommandType.None), hVv.VV2.DT1g (wxDc.FxDB.bJku (551174)), null, hVv.VV2.DT1g (wxDc.FxDB.bJku (85132)), uvO.Hv0.insert_custom_shape.Name)); state = 30; continue;
            }
            // Reached only through case 0's break. After storing RectangleMode it sets state to
            // 72, and the loop resumes the chain with OvalMode and LineMode.
            RectangleMode = TWHM (wxDc.FxDB.bJku (551034), new ixT2.vxT9 (false, new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.ControlShift, Quaratia.Constants.AxKeys.B), new MelsaVan.Commands.Shortcuts.CommandShortcut (Quaratia.Constants.AxKeys.R), System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, hVv.VV2.DT1g (wxDc.FxDB.bJku (238764)), uvO.Hv0.insert_rect.Name); state = 72;
        }
    }
}
}
