using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace uvO
{
    /// <summary>
    /// The icons and images of build C, by name. The image files are not in the tree, so each one
    /// is a blank placeholder: a transparent bitmap of the size the name ends in (a name ending in
    /// _12 is 12 by 12, one ending in _2x twice the 16 of a plain icon) and 16 by 16 otherwise,
    /// made on first use and then shared.
    /// </summary>
    public static class Hv0
    {
        private static readonly Dictionary<string, ox7b.IImage> images = new Dictionary<string, ox7b.IImage>();

        private static readonly Regex SizeSuffix = new Regex(@"_(\d+)(x)?$");

        /// <summary>
        /// The packed image sets by file name. No set ships with the tree, so the table is empty.
        /// </summary>
        public static IDictionary<string, Stream> All { get; } = new Dictionary<string, Stream>();

        /// <summary>The image of that name; every call with the same name gets the same image.</summary>
        public static ox7b.IImage rvCz(string name)
        {
            lock (images)
            {
                ox7b.IImage image;
                if (!images.TryGetValue(name, out image))
                {
                    image = new txLz.OxLm(SizeOf(name));
                    images.Add(name, image);
                }
                return image;
            }
        }

        private static global::Quaratia.SizeD SizeOf(string name)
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
            return new global::Quaratia.SizeD(side, side);
        }
        public static ox7b.IImage FvH8() => rvCz(nameof(FvH8));
        public static ox7b.IImage KvH3() => rvCz(nameof(KvH3));
        public static ox7b.IImage SvH9() => rvCz(nameof(SvH9));
        public static ox7b.IImage fvH7() => rvCz(nameof(fvH7));
        public static ox7b.IImage gvHP() => rvCz(nameof(gvHP));
        public static ox7b.IImage ovHF() => rvCz(nameof(ovHF));
        public static ox7b.IImage qvHb() => rvCz(nameof(qvHb));
        public static ox7b.IImage svHO() => rvCz(nameof(svHO));
        public static ox7b.IImage wvHi() => rvCz(nameof(wvHi));
        public static ox7b.IImage xvHx() => rvCz(nameof(xvHx));

        public static ox7b.IImage adaptive_view => rvCz(nameof(adaptive_view));
        public static ox7b.IImage @add => rvCz(nameof(@add));
        public static ox7b.IImage add_action => rvCz(nameof(add_action));
        public static ox7b.IImage add_event => rvCz(nameof(add_event));
        public static ox7b.IImage add_folder => rvCz(nameof(add_folder));
        public static ox7b.IImage add_image => rvCz(nameof(add_image));
        public static ox7b.IImage add_page => rvCz(nameof(add_page));
        public static ox7b.IImage add_state => rvCz(nameof(add_state));
        public static ox7b.IImage add_state_alt => rvCz(nameof(add_state_alt));
        public static ox7b.IImage add_state_editor => rvCz(nameof(add_state_editor));
        public static ox7b.IImage align_center_12 => rvCz(nameof(align_center_12));
        public static ox7b.IImage align_left => rvCz(nameof(align_left));
        public static ox7b.IImage align_right => rvCz(nameof(align_right));
        public static ox7b.IImage align_widgets_bottom => rvCz(nameof(align_widgets_bottom));
        public static ox7b.IImage align_widgets_center => rvCz(nameof(align_widgets_center));
        public static ox7b.IImage align_widgets_horizontal => rvCz(nameof(align_widgets_horizontal));
        public static ox7b.IImage align_widgets_left => rvCz(nameof(align_widgets_left));
        public static ox7b.IImage align_widgets_middle => rvCz(nameof(align_widgets_middle));
        public static ox7b.IImage align_widgets_right => rvCz(nameof(align_widgets_right));
        public static ox7b.IImage align_widgets_top => rvCz(nameof(align_widgets_top));
        public static ox7b.IImage align_widgets_vertical => rvCz(nameof(align_widgets_vertical));
        public static ox7b.IImage all_states => rvCz(nameof(all_states));
        public static ox7b.IImage arrow_toolbar_icon => rvCz(nameof(arrow_toolbar_icon));
        public static ox7b.IImage arrows => rvCz(nameof(arrows));
        public static ox7b.IImage bold => rvCz(nameof(bold));
        public static ox7b.IImage border_thickness => rvCz(nameof(border_thickness));
        public static ox7b.IImage bottom => rvCz(nameof(bottom));
        public static ox7b.IImage browse => rvCz(nameof(browse));
        public static ox7b.IImage browse_dots => rvCz(nameof(browse_dots));
        public static ox7b.IImage bullets => rvCz(nameof(bullets));
        public static ox7b.IImage canvas_zero => rvCz(nameof(canvas_zero));
        public static ox7b.IImage caret_closed => rvCz(nameof(caret_closed));
        public static ox7b.IImage caret_open => rvCz(nameof(caret_open));
        public static ox7b.IImage case_12 => rvCz(nameof(case_12));
        public static ox7b.IImage center_align => rvCz(nameof(center_align));
        public static ox7b.IImage char_spacing => rvCz(nameof(char_spacing));
        public static ox7b.IImage close => rvCz(nameof(close));
        public static ox7b.IImage cloud => rvCz(nameof(cloud));
        public static ox7b.IImage cloud_download => rvCz(nameof(cloud_download));
        public static ox7b.IImage color_adjust => rvCz(nameof(color_adjust));
        public static ox7b.IImage color_dropper => rvCz(nameof(color_dropper));
        public static ox7b.IImage comment => rvCz(nameof(comment));
        public static ox7b.IImage component_pane => rvCz(nameof(component_pane));
        public static ox7b.IImage connect => rvCz(nameof(connect));
        public static ox7b.IImage copy_16 => rvCz(nameof(copy_16));
        public static ox7b.IImage corner_bottom_left => rvCz(nameof(corner_bottom_left));
        public static ox7b.IImage corner_bottom_right => rvCz(nameof(corner_bottom_right));
        public static ox7b.IImage corner_toggle => rvCz(nameof(corner_toggle));
        public static ox7b.IImage corner_top_left => rvCz(nameof(corner_top_left));
        public static ox7b.IImage corner_top_right => rvCz(nameof(corner_top_right));
        public static ox7b.IImage create_left_banner_2x => rvCz(nameof(create_left_banner_2x));
        public static ox7b.IImage cut_16 => rvCz(nameof(cut_16));
        public static ox7b.IImage datagrid_add => rvCz(nameof(datagrid_add));
        public static ox7b.IImage delete => rvCz(nameof(delete));
        public static ox7b.IImage deselect_all_children => rvCz(nameof(deselect_all_children));
        public static ox7b.IImage distribute_horizontally => rvCz(nameof(distribute_horizontally));
        public static ox7b.IImage down => rvCz(nameof(down));
        public static ox7b.IImage duplicate => rvCz(nameof(duplicate));
        public static ox7b.IImage duplicate_dynamic_panel_state_alt => rvCz(nameof(duplicate_dynamic_panel_state_alt));
        public static ox7b.IImage dynamic_panel_icon => rvCz(nameof(dynamic_panel_icon));
        public static ox7b.IImage dynamic_panel_state => rvCz(nameof(dynamic_panel_state));
        public static ox7b.IImage edit_all_dynamic_panel_states => rvCz(nameof(edit_all_dynamic_panel_states));
        public static ox7b.IImage edit_dynamic_panel_state => rvCz(nameof(edit_dynamic_panel_state));
        public static ox7b.IImage edit_state => rvCz(nameof(edit_state));
        public static ox7b.IImage email_icon_2x => rvCz(nameof(email_icon_2x));
        public static ox7b.IImage empty_ix_indicator => rvCz(nameof(empty_ix_indicator));
        public static ox7b.IImage exclude => rvCz(nameof(exclude));
        public static ox7b.IImage exit_all_states => rvCz(nameof(exit_all_states));
        public static ox7b.IImage fill_color_12 => rvCz(nameof(fill_color_12));
        public static ox7b.IImage filter => rvCz(nameof(filter));
        public static ox7b.IImage filter_asc => rvCz(nameof(filter_asc));
        public static ox7b.IImage filter_dsc => rvCz(nameof(filter_dsc));
        public static ox7b.IImage fit_height => rvCz(nameof(fit_height));
        public static ox7b.IImage fit_width => rvCz(nameof(fit_width));
        public static ox7b.IImage flip_horizontal_12 => rvCz(nameof(flip_horizontal_12));
        public static ox7b.IImage flip_vert_12 => rvCz(nameof(flip_vert_12));
        public static ox7b.IImage folder => rvCz(nameof(folder));
        public static ox7b.IImage font_color_12 => rvCz(nameof(font_color_12));
        public static ox7b.IImage fx_button => rvCz(nameof(fx_button));
        public static ox7b.IImage gear_outline => rvCz(nameof(gear_outline));
        public static ox7b.IImage generation => rvCz(nameof(generation));
        public static ox7b.IImage group => rvCz(nameof(group));
        public static ox7b.IImage hide => rvCz(nameof(hide));
        public static ox7b.IImage hide_layer => rvCz(nameof(hide_layer));
        public static ox7b.IImage hotspot => rvCz(nameof(hotspot));
        public static ox7b.IImage html => rvCz(nameof(html));
        public static ox7b.IImage image_fill => rvCz(nameof(image_fill));
        public static ox7b.IImage image_holder => rvCz(nameof(image_holder));
        public static ox7b.IImage indent_16 => rvCz(nameof(indent_16));
        public static ox7b.IImage insert_checkbox => rvCz(nameof(insert_checkbox));
        public static ox7b.IImage insert_custom_shape => rvCz(nameof(insert_custom_shape));
        public static ox7b.IImage insert_drop_menu => rvCz(nameof(insert_drop_menu));
        public static ox7b.IImage insert_inline_frame => rvCz(nameof(insert_inline_frame));
        public static ox7b.IImage insert_line => rvCz(nameof(insert_line));
        public static ox7b.IImage insert_list_box => rvCz(nameof(insert_list_box));
        public static ox7b.IImage insert_oval => rvCz(nameof(insert_oval));
        public static ox7b.IImage insert_pen => rvCz(nameof(insert_pen));
        public static ox7b.IImage insert_radio_button => rvCz(nameof(insert_radio_button));
        public static ox7b.IImage insert_rect => rvCz(nameof(insert_rect));
        public static ox7b.IImage insert_snapshot => rvCz(nameof(insert_snapshot));
        public static ox7b.IImage insert_text => rvCz(nameof(insert_text));
        public static ox7b.IImage insert_text_area => rvCz(nameof(insert_text_area));
        public static ox7b.IImage insert_text_field_icon => rvCz(nameof(insert_text_field_icon));
        public static ox7b.IImage interactions_12 => rvCz(nameof(interactions_12));
        public static ox7b.IImage intersect => rvCz(nameof(intersect));
        public static ox7b.IImage italic => rvCz(nameof(italic));
        public static ox7b.IImage ix_collapse => rvCz(nameof(ix_collapse));
        public static ox7b.IImage ix_disabled => rvCz(nameof(ix_disabled));
        public static ox7b.IImage ix_enabled => rvCz(nameof(ix_enabled));
        public static ox7b.IImage ix_expand => rvCz(nameof(ix_expand));
        public static ox7b.IImage ix_hide => rvCz(nameof(ix_hide));
        public static ox7b.IImage ix_move_down => rvCz(nameof(ix_move_down));
        public static ox7b.IImage ix_move_up => rvCz(nameof(ix_move_up));
        public static ox7b.IImage ix_pane => rvCz(nameof(ix_pane));
        public static ox7b.IImage ix_show => rvCz(nameof(ix_show));
        public static ox7b.IImage ix_style => rvCz(nameof(ix_style));
        public static ox7b.IImage ix_visible_toggle => rvCz(nameof(ix_visible_toggle));
        public static ox7b.IImage justified_align => rvCz(nameof(justified_align));
        public static ox7b.IImage left_align => rvCz(nameof(left_align));
        public static ox7b.IImage left_radio => rvCz(nameof(left_radio));
        public static ox7b.IImage less_settings => rvCz(nameof(less_settings));
        public static ox7b.IImage library_pane => rvCz(nameof(library_pane));
        public static ox7b.IImage license => rvCz(nameof(license));
        public static ox7b.IImage linePattern_0 => rvCz(nameof(linePattern_0));
        public static ox7b.IImage linePattern_1 => rvCz(nameof(linePattern_1));
        public static ox7b.IImage linePattern_2 => rvCz(nameof(linePattern_2));
        public static ox7b.IImage linePattern_3 => rvCz(nameof(linePattern_3));
        public static ox7b.IImage linePattern_4 => rvCz(nameof(linePattern_4));
        public static ox7b.IImage linePattern_5 => rvCz(nameof(linePattern_5));
        public static ox7b.IImage linePattern_6 => rvCz(nameof(linePattern_6));
        public static ox7b.IImage linePattern_7 => rvCz(nameof(linePattern_7));
        public static ox7b.IImage line_spacing => rvCz(nameof(line_spacing));
        public static ox7b.IImage link_widgets => rvCz(nameof(link_widgets));
        public static ox7b.IImage @lock => rvCz(nameof(@lock));
        public static ox7b.IImage lock_ratio => rvCz(nameof(lock_ratio));
        public static ox7b.IImage login_left_banner_2x => rvCz(nameof(login_left_banner_2x));
        public static ox7b.IImage main_toolbar_caret => rvCz(nameof(main_toolbar_caret));
        public static ox7b.IImage make_default => rvCz(nameof(make_default));
        public static ox7b.IImage master_breakaway => rvCz(nameof(master_breakaway));
        public static ox7b.IImage master_icon => rvCz(nameof(master_icon));
        public static ox7b.IImage master_lock => rvCz(nameof(master_lock));
        public static ox7b.IImage middle => rvCz(nameof(middle));
        public static ox7b.IImage more => rvCz(nameof(more));
        public static ox7b.IImage more_settings => rvCz(nameof(more_settings));
        public static ox7b.IImage move_back => rvCz(nameof(move_back));
        public static ox7b.IImage move_dynamic_panel_state_down => rvCz(nameof(move_dynamic_panel_state_down));
        public static ox7b.IImage move_dynamic_panel_state_up => rvCz(nameof(move_dynamic_panel_state_up));
        public static ox7b.IImage move_forward => rvCz(nameof(move_forward));
        public static ox7b.IImage new_16 => rvCz(nameof(new_16));
        public static ox7b.IImage notes_pane => rvCz(nameof(notes_pane));
        public static ox7b.IImage open_16 => rvCz(nameof(open_16));
        public static ox7b.IImage outdent_16 => rvCz(nameof(outdent_16));
        public static ox7b.IImage outer_shadow => rvCz(nameof(outer_shadow));
        public static ox7b.IImage outline_pane => rvCz(nameof(outline_pane));
        public static ox7b.IImage overflow_icon => rvCz(nameof(overflow_icon));
        public static ox7b.IImage page => rvCz(nameof(page));
        public static ox7b.IImage page_color => rvCz(nameof(page_color));
        public static ox7b.IImage palm_tree => rvCz(nameof(palm_tree));
        public static ox7b.IImage paste_16 => rvCz(nameof(paste_16));
        public static ox7b.IImage pencil_with_knockout => rvCz(nameof(pencil_with_knockout));
        public static ox7b.IImage point_tool => rvCz(nameof(point_tool));
        public static ox7b.IImage print_16 => rvCz(nameof(print_16));
        public static ox7b.IImage quaratia => rvCz(nameof(quaratia));
        public static ox7b.IImage quaratia9_beta_about => rvCz(nameof(quaratia9_beta_about));
        public static ox7b.IImage quaratia_2x => rvCz(nameof(quaratia_2x));
        public static ox7b.IImage quaratia_dark_mode => rvCz(nameof(quaratia_dark_mode));
        public static ox7b.IImage quaratia_dark_mode_2x => rvCz(nameof(quaratia_dark_mode_2x));
        public static ox7b.IImage quaratia_welcome_logo_2x => rvCz(nameof(quaratia_welcome_logo_2x));
        public static ox7b.IImage radius => rvCz(nameof(radius));
        public static ox7b.IImage redo_16 => rvCz(nameof(redo_16));
        public static ox7b.IImage remove => rvCz(nameof(remove));
        public static ox7b.IImage repeater_icon => rvCz(nameof(repeater_icon));
        public static ox7b.IImage right_align => rvCz(nameof(right_align));
        public static ox7b.IImage right_radio => rvCz(nameof(right_radio));
        public static ox7b.IImage rotate => rvCz(nameof(rotate));
        public static ox7b.IImage rotation => rvCz(nameof(rotation));
        public static ox7b.IImage rp_file_icon => rvCz(nameof(rp_file_icon));
        public static ox7b.IImage rp_lib_file_icon => rvCz(nameof(rp_lib_file_icon));
        public static ox7b.IImage rp_logo => rvCz(nameof(rp_logo));
        public static ox7b.IImage save_16 => rvCz(nameof(save_16));
        public static ox7b.IImage scroll_both => rvCz(nameof(scroll_both));
        public static ox7b.IImage scroll_horizontal => rvCz(nameof(scroll_horizontal));
        public static ox7b.IImage scroll_vertical => rvCz(nameof(scroll_vertical));
        public static ox7b.IImage search => rvCz(nameof(search));
        public static ox7b.IImage select_all => rvCz(nameof(select_all));
        public static ox7b.IImage select_all_children => rvCz(nameof(select_all_children));
        public static ox7b.IImage select_none => rvCz(nameof(select_none));
        public static ox7b.IImage send_bottom => rvCz(nameof(send_bottom));
        public static ox7b.IImage send_top => rvCz(nameof(send_top));
        public static ox7b.IImage settings_less => rvCz(nameof(settings_less));
        public static ox7b.IImage settings_more => rvCz(nameof(settings_more));
        public static ox7b.IImage show => rvCz(nameof(show));
        public static ox7b.IImage show_layer => rvCz(nameof(show_layer));
        public static ox7b.IImage single_key_no => rvCz(nameof(single_key_no));
        public static ox7b.IImage single_key_yes => rvCz(nameof(single_key_yes));
        public static ox7b.IImage sitemap_flow_icon => rvCz(nameof(sitemap_flow_icon));
        public static ox7b.IImage spec => rvCz(nameof(spec));
        public static ox7b.IImage strikethrough => rvCz(nameof(strikethrough));
        public static ox7b.IImage style_pane => rvCz(nameof(style_pane));
        public static ox7b.IImage subtract => rvCz(nameof(subtract));
        public static ox7b.IImage swatches => rvCz(nameof(swatches));
        public static ox7b.IImage team_browse_project_history => rvCz(nameof(team_browse_project_history));
        public static ox7b.IImage team_check_in => rvCz(nameof(team_check_in));
        public static ox7b.IImage team_check_in_everything => rvCz(nameof(team_check_in_everything));
        public static ox7b.IImage team_check_out => rvCz(nameof(team_check_out));
        public static ox7b.IImage team_checkedin => rvCz(nameof(team_checkedin));
        public static ox7b.IImage team_checkedout => rvCz(nameof(team_checkedout));
        public static ox7b.IImage team_conflict => rvCz(nameof(team_conflict));
        public static ox7b.IImage team_externalcheckedout => rvCz(nameof(team_externalcheckedout));
        public static ox7b.IImage team_file_icon => rvCz(nameof(team_file_icon));
        public static ox7b.IImage team_get_changes_directory => rvCz(nameof(team_get_changes_directory));
        public static ox7b.IImage team_lib_file_icon => rvCz(nameof(team_lib_file_icon));
        public static ox7b.IImage team_new => rvCz(nameof(team_new));
        public static ox7b.IImage team_send_all_changes => rvCz(nameof(team_send_all_changes));
        public static ox7b.IImage team_send_changes_directory => rvCz(nameof(team_send_changes_directory));
        public static ox7b.IImage team_unsafe => rvCz(nameof(team_unsafe));
        public static ox7b.IImage text_color => rvCz(nameof(text_color));
        public static ox7b.IImage toolbar_account_button_caret => rvCz(nameof(toolbar_account_button_caret));
        public static ox7b.IImage top => rvCz(nameof(top));
        public static ox7b.IImage transparency_checkerbox => rvCz(nameof(transparency_checkerbox));
        public static ox7b.IImage trash => rvCz(nameof(trash));
        public static ox7b.IImage tree0_collapsed => rvCz(nameof(tree0_collapsed));
        public static ox7b.IImage tree0_expanded => rvCz(nameof(tree0_expanded));
        public static ox7b.IImage tree1_collapsed => rvCz(nameof(tree1_collapsed));
        public static ox7b.IImage tree1_expanded => rvCz(nameof(tree1_expanded));
        public static ox7b.IImage turn_up => rvCz(nameof(turn_up));
        public static ox7b.IImage underline => rvCz(nameof(underline));
        public static ox7b.IImage undo_16 => rvCz(nameof(undo_16));
        public static ox7b.IImage ungroup => rvCz(nameof(ungroup));
        public static ox7b.IImage unite => rvCz(nameof(unite));
        public static ox7b.IImage unlink_widget => rvCz(nameof(unlink_widget));
        public static ox7b.IImage unlock => rvCz(nameof(unlock));
        public static ox7b.IImage unlock_ratio => rvCz(nameof(unlock_ratio));
        public static ox7b.IImage up => rvCz(nameof(up));
        public static ox7b.IImage valdero_error => rvCz(nameof(valdero_error));
        public static ox7b.IImage valdero_success => rvCz(nameof(valdero_success));
        public static ox7b.IImage valdero_upload => rvCz(nameof(valdero_upload));
        public static ox7b.IImage warning => rvCz(nameof(warning));
        public static ox7b.IImage welcome_banner_no_recent_2x => rvCz(nameof(welcome_banner_no_recent_2x));
        public static ox7b.IImage widgets_below => rvCz(nameof(widgets_below));
        public static ox7b.IImage widgets_right => rvCz(nameof(widgets_right));
        public static ox7b.IImage TableDeleteColumnIcon => rvCz(nameof(TableDeleteColumnIcon));
        public static ox7b.IImage TableDeleteRowIcon => rvCz(nameof(TableDeleteRowIcon));
        public static ox7b.IImage TableInsertColumnAfterIcon => rvCz(nameof(TableInsertColumnAfterIcon));
        public static ox7b.IImage TableInsertColumnBeforeIcon => rvCz(nameof(TableInsertColumnBeforeIcon));
        public static ox7b.IImage TableInsertRowAboveIcon => rvCz(nameof(TableInsertRowAboveIcon));
        public static ox7b.IImage TableInsertRowAfterIcon => rvCz(nameof(TableInsertRowAfterIcon));
        public static ox7b.IImage TreeDeleteIcon => rvCz(nameof(TreeDeleteIcon));
        public static ox7b.IImage TreeInsertChildIcon => rvCz(nameof(TreeInsertChildIcon));
        public static ox7b.IImage TreeInsertSiblingAfterIcon => rvCz(nameof(TreeInsertSiblingAfterIcon));
        public static ox7b.IImage TreeInsertSiblingBeforeIcon => rvCz(nameof(TreeInsertSiblingBeforeIcon));
    }
}
