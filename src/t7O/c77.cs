using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace t7O
{
    /// <summary>
    /// The icons and images of build B, by name. The image files are not in the tree, so each one
    /// is a blank placeholder: a transparent bitmap of the size the name ends in (a name ending in
    /// _12 is 12 by 12, one ending in _2x twice the 16 of a plain icon) and 16 by 16 otherwise,
    /// made on first use and then shared.
    /// </summary>
    public static class c77
    {
        private static readonly Dictionary<string, BrbP.Jrb4> images = new Dictionary<string, BrbP.Jrb4>();

        private static readonly Regex SizeSuffix = new Regex(@"_(\d+)(x)?$");

        /// <summary>The image of that name; every call with the same name gets the same image.</summary>
        public static BrbP.Jrb4 hq9P(string name)
        {
            lock (images)
            {
                BrbP.Jrb4 image;
                if (!images.TryGetValue(name, out image))
                {
                    image = new HrTj.VrTw(SizeOf(name));
                    image.Name = name;
                    images.Add(name, image);
                }
                return image;
            }
        }

        private static xrnm.wrnp SizeOf(string name)
        {
            Match match = SizeSuffix.Match(name);
            double side = 16d;
            if (match.Success)
            {
                // A small trailing number (linePattern_3) is an index, not a size.
                int value = int.Parse(match.Groups[1].Value);
                if (match.Groups[2].Success)
                {
                    side = 16d * value;
                }
                else if (value >= 8)
                {
                    side = value;
                }
            }
            return new xrnm.wrnp(side, side);
        }
        public static BrbP.Jrb4 AqKz() => hq9P(nameof(AqKz));
        public static BrbP.Jrb4 BqfR() => hq9P(nameof(BqfR));
        public static BrbP.Jrb4 Lqfj() => hq9P(nameof(Lqfj));
        public static BrbP.Jrb4 PqfQ() => hq9P(nameof(PqfQ));
        public static BrbP.Jrb4 Sqfk() => hq9P(nameof(Sqfk));
        public static BrbP.Jrb4 Sqfx() => hq9P(nameof(Sqfx));
        public static BrbP.Jrb4 TqfG() => hq9P(nameof(TqfG));
        public static BrbP.Jrb4 Vqfq() => hq9P(nameof(Vqfq));
        public static BrbP.Jrb4 YqfS() => hq9P(nameof(YqfS));
        public static BrbP.Jrb4 Yqfm() => hq9P(nameof(Yqfm));
        public static BrbP.Jrb4 kqf4() => hq9P(nameof(kqf4));
        public static BrbP.Jrb4 kqfh() => hq9P(nameof(kqfh));
        public static BrbP.Jrb4 mqfy() => hq9P(nameof(mqfy));
        public static BrbP.Jrb4 nqf6() => hq9P(nameof(nqf6));
        public static BrbP.Jrb4 oqf2() => hq9P(nameof(oqf2));
        public static BrbP.Jrb4 yqf3() => hq9P(nameof(yqf3));

        public static BrbP.Jrb4 @add => hq9P(nameof(@add));
        public static BrbP.Jrb4 add_action => hq9P(nameof(add_action));
        public static BrbP.Jrb4 add_event => hq9P(nameof(add_event));
        public static BrbP.Jrb4 add_folder => hq9P(nameof(add_folder));
        public static BrbP.Jrb4 add_state => hq9P(nameof(add_state));
        public static BrbP.Jrb4 add_state_alt => hq9P(nameof(add_state_alt));
        public static BrbP.Jrb4 add_state_editor => hq9P(nameof(add_state_editor));
        public static BrbP.Jrb4 align_left => hq9P(nameof(align_left));
        public static BrbP.Jrb4 all_states => hq9P(nameof(all_states));
        public static BrbP.Jrb4 arrows => hq9P(nameof(arrows));
        public static BrbP.Jrb4 bold => hq9P(nameof(bold));
        public static BrbP.Jrb4 border_thickness => hq9P(nameof(border_thickness));
        public static BrbP.Jrb4 browse => hq9P(nameof(browse));
        public static BrbP.Jrb4 bullets => hq9P(nameof(bullets));
        public static BrbP.Jrb4 canvas_zero => hq9P(nameof(canvas_zero));
        public static BrbP.Jrb4 caret_closed => hq9P(nameof(caret_closed));
        public static BrbP.Jrb4 caret_open => hq9P(nameof(caret_open));
        public static BrbP.Jrb4 case_12 => hq9P(nameof(case_12));
        public static BrbP.Jrb4 check_icon => hq9P(nameof(check_icon));
        public static BrbP.Jrb4 close => hq9P(nameof(close));
        public static BrbP.Jrb4 cloud => hq9P(nameof(cloud));
        public static BrbP.Jrb4 cloud_download => hq9P(nameof(cloud_download));
        public static BrbP.Jrb4 collapse_editor => hq9P(nameof(collapse_editor));
        public static BrbP.Jrb4 color_adjust => hq9P(nameof(color_adjust));
        public static BrbP.Jrb4 component_pane => hq9P(nameof(component_pane));
        public static BrbP.Jrb4 condition_case_art => hq9P(nameof(condition_case_art));
        public static BrbP.Jrb4 condition_case_logic => hq9P(nameof(condition_case_logic));
        public static BrbP.Jrb4 copy_16 => hq9P(nameof(copy_16));
        public static BrbP.Jrb4 corner_toggle => hq9P(nameof(corner_toggle));
        public static BrbP.Jrb4 create_left_banner_2x => hq9P(nameof(create_left_banner_2x));
        public static BrbP.Jrb4 cut_16 => hq9P(nameof(cut_16));
        public static BrbP.Jrb4 datagrid_add_dark => hq9P(nameof(datagrid_add_dark));
        public static BrbP.Jrb4 datagrid_add_light => hq9P(nameof(datagrid_add_light));
        public static BrbP.Jrb4 datagrid_menu_dark => hq9P(nameof(datagrid_menu_dark));
        public static BrbP.Jrb4 datagrid_menu_light => hq9P(nameof(datagrid_menu_light));
        public static BrbP.Jrb4 delete => hq9P(nameof(delete));
        public static BrbP.Jrb4 deselect_all_children => hq9P(nameof(deselect_all_children));
        public static BrbP.Jrb4 distribute_horizontally => hq9P(nameof(distribute_horizontally));
        public static BrbP.Jrb4 down => hq9P(nameof(down));
        public static BrbP.Jrb4 drop_list_icon => hq9P(nameof(drop_list_icon));
        public static BrbP.Jrb4 duplicate => hq9P(nameof(duplicate));
        public static BrbP.Jrb4 duplicate_dynamic_panel_state_alt => hq9P(nameof(duplicate_dynamic_panel_state_alt));
        public static BrbP.Jrb4 dynamic_panel_icon => hq9P(nameof(dynamic_panel_icon));
        public static BrbP.Jrb4 dynamic_panel_state => hq9P(nameof(dynamic_panel_state));
        public static BrbP.Jrb4 edit_all_dynamic_panel_states => hq9P(nameof(edit_all_dynamic_panel_states));
        public static BrbP.Jrb4 edit_state => hq9P(nameof(edit_state));
        public static BrbP.Jrb4 empty_ix_indicator => hq9P(nameof(empty_ix_indicator));
        public static BrbP.Jrb4 exclude => hq9P(nameof(exclude));
        public static BrbP.Jrb4 exit => hq9P(nameof(exit));
        public static BrbP.Jrb4 exit_all_states => hq9P(nameof(exit_all_states));
        public static BrbP.Jrb4 expand_editor => hq9P(nameof(expand_editor));
        public static BrbP.Jrb4 file_copy => hq9P(nameof(file_copy));
        public static BrbP.Jrb4 fill_color_12 => hq9P(nameof(fill_color_12));
        public static BrbP.Jrb4 filter => hq9P(nameof(filter));
        public static BrbP.Jrb4 finished_filler => hq9P(nameof(finished_filler));
        public static BrbP.Jrb4 fix_height => hq9P(nameof(fix_height));
        public static BrbP.Jrb4 fix_width => hq9P(nameof(fix_width));
        public static BrbP.Jrb4 flip_horizontal_12 => hq9P(nameof(flip_horizontal_12));
        public static BrbP.Jrb4 flip_vert_12 => hq9P(nameof(flip_vert_12));
        public static BrbP.Jrb4 folder => hq9P(nameof(folder));
        public static BrbP.Jrb4 fx_button => hq9P(nameof(fx_button));
        public static BrbP.Jrb4 gear_outline => hq9P(nameof(gear_outline));
        public static BrbP.Jrb4 hide => hq9P(nameof(hide));
        public static BrbP.Jrb4 hide_layer => hq9P(nameof(hide_layer));
        public static BrbP.Jrb4 horizontal_line_icon => hq9P(nameof(horizontal_line_icon));
        public static BrbP.Jrb4 hotspot => hq9P(nameof(hotspot));
        public static BrbP.Jrb4 image_holder => hq9P(nameof(image_holder));
        public static BrbP.Jrb4 image_icon => hq9P(nameof(image_icon));
        public static BrbP.Jrb4 indent_16 => hq9P(nameof(indent_16));
        public static BrbP.Jrb4 info_pointer => hq9P(nameof(info_pointer));
        public static BrbP.Jrb4 interactions_12 => hq9P(nameof(interactions_12));
        public static BrbP.Jrb4 intersect => hq9P(nameof(intersect));
        public static BrbP.Jrb4 italic => hq9P(nameof(italic));
        public static BrbP.Jrb4 ix_collapse => hq9P(nameof(ix_collapse));
        public static BrbP.Jrb4 ix_disabled => hq9P(nameof(ix_disabled));
        public static BrbP.Jrb4 ix_enabled => hq9P(nameof(ix_enabled));
        public static BrbP.Jrb4 ix_expand => hq9P(nameof(ix_expand));
        public static BrbP.Jrb4 ix_pane => hq9P(nameof(ix_pane));
        public static BrbP.Jrb4 ix_visible_toggle => hq9P(nameof(ix_visible_toggle));
        public static BrbP.Jrb4 kabob => hq9P(nameof(kabob));
        public static BrbP.Jrb4 less_settings => hq9P(nameof(less_settings));
        public static BrbP.Jrb4 letter_icon => hq9P(nameof(letter_icon));
        public static BrbP.Jrb4 library_pane => hq9P(nameof(library_pane));
        public static BrbP.Jrb4 license => hq9P(nameof(license));
        public static BrbP.Jrb4 linePattern_0 => hq9P(nameof(linePattern_0));
        public static BrbP.Jrb4 linePattern_1 => hq9P(nameof(linePattern_1));
        public static BrbP.Jrb4 linePattern_2 => hq9P(nameof(linePattern_2));
        public static BrbP.Jrb4 linePattern_3 => hq9P(nameof(linePattern_3));
        public static BrbP.Jrb4 linePattern_4 => hq9P(nameof(linePattern_4));
        public static BrbP.Jrb4 linePattern_5 => hq9P(nameof(linePattern_5));
        public static BrbP.Jrb4 linePattern_6 => hq9P(nameof(linePattern_6));
        public static BrbP.Jrb4 linePattern_7 => hq9P(nameof(linePattern_7));
        public static BrbP.Jrb4 link_widgets => hq9P(nameof(link_widgets));
        public static BrbP.Jrb4 list_items_placeholder => hq9P(nameof(list_items_placeholder));
        public static BrbP.Jrb4 lock_ratio => hq9P(nameof(lock_ratio));
        public static BrbP.Jrb4 login_left_banner_2x => hq9P(nameof(login_left_banner_2x));
        public static BrbP.Jrb4 main_toolbar_caret => hq9P(nameof(main_toolbar_caret));
        public static BrbP.Jrb4 make_default => hq9P(nameof(make_default));
        public static BrbP.Jrb4 master_breakaway => hq9P(nameof(master_breakaway));
        public static BrbP.Jrb4 master_icon => hq9P(nameof(master_icon));
        public static BrbP.Jrb4 master_lock => hq9P(nameof(master_lock));
        public static BrbP.Jrb4 menu_horizontal_icon => hq9P(nameof(menu_horizontal_icon));
        public static BrbP.Jrb4 menu_vertical_icon => hq9P(nameof(menu_vertical_icon));
        public static BrbP.Jrb4 more => hq9P(nameof(more));
        public static BrbP.Jrb4 more_settings => hq9P(nameof(more_settings));
        public static BrbP.Jrb4 move_dynamic_panel_state_down => hq9P(nameof(move_dynamic_panel_state_down));
        public static BrbP.Jrb4 move_dynamic_panel_state_up => hq9P(nameof(move_dynamic_panel_state_up));
        public static BrbP.Jrb4 move_handler => hq9P(nameof(move_handler));
        public static BrbP.Jrb4 multi => hq9P(nameof(multi));
        public static BrbP.Jrb4 new_16 => hq9P(nameof(new_16));
        public static BrbP.Jrb4 notes_pane => hq9P(nameof(notes_pane));
        public static BrbP.Jrb4 open_16 => hq9P(nameof(open_16));
        public static BrbP.Jrb4 outdent_16 => hq9P(nameof(outdent_16));
        public static BrbP.Jrb4 outline_pane => hq9P(nameof(outline_pane));
        public static BrbP.Jrb4 overflow_icon => hq9P(nameof(overflow_icon));
        public static BrbP.Jrb4 page => hq9P(nameof(page));
        public static BrbP.Jrb4 page_color => hq9P(nameof(page_color));
        public static BrbP.Jrb4 paste_16 => hq9P(nameof(paste_16));
        public static BrbP.Jrb4 pencil_with_knockout => hq9P(nameof(pencil_with_knockout));
        public static BrbP.Jrb4 placeholder_icon => hq9P(nameof(placeholder_icon));
        public static BrbP.Jrb4 print_16 => hq9P(nameof(print_16));
        public static BrbP.Jrb4 quaratia => hq9P(nameof(quaratia));
        public static BrbP.Jrb4 quaratia_dark_mode => hq9P(nameof(quaratia_dark_mode));
        public static BrbP.Jrb4 radio_button_icon => hq9P(nameof(radio_button_icon));
        public static BrbP.Jrb4 redo_16 => hq9P(nameof(redo_16));
        public static BrbP.Jrb4 repeater_icon => hq9P(nameof(repeater_icon));
        public static BrbP.Jrb4 reset => hq9P(nameof(reset));
        public static BrbP.Jrb4 rotate => hq9P(nameof(rotate));
        public static BrbP.Jrb4 rp_logo => hq9P(nameof(rp_logo));
        public static BrbP.Jrb4 save_16 => hq9P(nameof(save_16));
        public static BrbP.Jrb4 scroll_both => hq9P(nameof(scroll_both));
        public static BrbP.Jrb4 scroll_horizontal => hq9P(nameof(scroll_horizontal));
        public static BrbP.Jrb4 scroll_vertical => hq9P(nameof(scroll_vertical));
        public static BrbP.Jrb4 search => hq9P(nameof(search));
        public static BrbP.Jrb4 select_all => hq9P(nameof(select_all));
        public static BrbP.Jrb4 select_all_children => hq9P(nameof(select_all_children));
        public static BrbP.Jrb4 select_none => hq9P(nameof(select_none));
        public static BrbP.Jrb4 settings_less => hq9P(nameof(settings_less));
        public static BrbP.Jrb4 settings_more => hq9P(nameof(settings_more));
        public static BrbP.Jrb4 show => hq9P(nameof(show));
        public static BrbP.Jrb4 show_layer => hq9P(nameof(show_layer));
        public static BrbP.Jrb4 single_key_no => hq9P(nameof(single_key_no));
        public static BrbP.Jrb4 single_key_yes => hq9P(nameof(single_key_yes));
        public static BrbP.Jrb4 sitemap_flow_icon => hq9P(nameof(sitemap_flow_icon));
        public static BrbP.Jrb4 style_pane => hq9P(nameof(style_pane));
        public static BrbP.Jrb4 subtract => hq9P(nameof(subtract));
        public static BrbP.Jrb4 swatches => hq9P(nameof(swatches));
        public static BrbP.Jrb4 table_icon => hq9P(nameof(table_icon));
        public static BrbP.Jrb4 team_browse_project_history => hq9P(nameof(team_browse_project_history));
        public static BrbP.Jrb4 team_checkedin => hq9P(nameof(team_checkedin));
        public static BrbP.Jrb4 team_check_in => hq9P(nameof(team_check_in));
        public static BrbP.Jrb4 team_check_in_everything => hq9P(nameof(team_check_in_everything));
        public static BrbP.Jrb4 team_check_out => hq9P(nameof(team_check_out));
        public static BrbP.Jrb4 team_checkedout => hq9P(nameof(team_checkedout));
        public static BrbP.Jrb4 team_conflict => hq9P(nameof(team_conflict));
        public static BrbP.Jrb4 team_externalcheckedout => hq9P(nameof(team_externalcheckedout));
        public static BrbP.Jrb4 team_get_changes_directory => hq9P(nameof(team_get_changes_directory));
        public static BrbP.Jrb4 team_new => hq9P(nameof(team_new));
        public static BrbP.Jrb4 team_send_all_changes => hq9P(nameof(team_send_all_changes));
        public static BrbP.Jrb4 team_send_changes_directory => hq9P(nameof(team_send_changes_directory));
        public static BrbP.Jrb4 team_unsafe => hq9P(nameof(team_unsafe));
        public static BrbP.Jrb4 text_area_icon => hq9P(nameof(text_area_icon));
        public static BrbP.Jrb4 text_color => hq9P(nameof(text_color));
        public static BrbP.Jrb4 toolbar_account_button_caret => hq9P(nameof(toolbar_account_button_caret));
        public static BrbP.Jrb4 transparency_checkerbox => hq9P(nameof(transparency_checkerbox));
        public static BrbP.Jrb4 trash => hq9P(nameof(trash));
        public static BrbP.Jrb4 tree0_collapsed => hq9P(nameof(tree0_collapsed));
        public static BrbP.Jrb4 tree0_expanded => hq9P(nameof(tree0_expanded));
        public static BrbP.Jrb4 tree1_collapsed => hq9P(nameof(tree1_collapsed));
        public static BrbP.Jrb4 tree1_expanded => hq9P(nameof(tree1_expanded));
        public static BrbP.Jrb4 tree_node_object_icon => hq9P(nameof(tree_node_object_icon));
        public static BrbP.Jrb4 turn_up => hq9P(nameof(turn_up));
        public static BrbP.Jrb4 underline => hq9P(nameof(underline));
        public static BrbP.Jrb4 undo_16 => hq9P(nameof(undo_16));
        public static BrbP.Jrb4 unite => hq9P(nameof(unite));
        public static BrbP.Jrb4 unlink_widget_dark => hq9P(nameof(unlink_widget_dark));
        public static BrbP.Jrb4 unlink_widget_light => hq9P(nameof(unlink_widget_light));
        public static BrbP.Jrb4 unlock_ratio => hq9P(nameof(unlock_ratio));
        public static BrbP.Jrb4 up => hq9P(nameof(up));
        public static BrbP.Jrb4 valdero_error => hq9P(nameof(valdero_error));
        public static BrbP.Jrb4 valdero_success => hq9P(nameof(valdero_success));
        public static BrbP.Jrb4 valdero_upload => hq9P(nameof(valdero_upload));
        public static BrbP.Jrb4 vertical_line_icon => hq9P(nameof(vertical_line_icon));
        public static BrbP.Jrb4 widgets_below => hq9P(nameof(widgets_below));
        public static BrbP.Jrb4 widgets_right => hq9P(nameof(widgets_right));
    }
}
