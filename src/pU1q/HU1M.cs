using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace pU1q
{
    /// <summary>
    /// The icons and images of build A, by name. The image files are not in the tree, so each one
    /// is a blank placeholder: an empty image of the size the name ends in (a name ending in _12 is
    /// 12 by 12, one ending in _2x twice the 16 of a plain icon) and 16 by 16 otherwise, made
    /// through the image services on first use and then shared. Build C's twin is uvO.Hv0.
    /// </summary>
    public static class HU1M
    {
        private static readonly Dictionary<string, EAkj.xAkT> images = new Dictionary<string, EAkj.xAkT>();

        private static readonly Regex SizeSuffix = new Regex(@"_(\d+)(x)?$");

        /// <summary>
        /// The packed image sets by file name. No set ships with the tree, so the table is empty.
        /// </summary>
        public static IDictionary<string, Stream> All { get; } = new Dictionary<string, Stream>();

        /// <summary>The image of that name; every call with the same name gets the same image.</summary>
        public static EAkj.xAkT DU1L(string name)
        {
            lock (images)
            {
                EAkj.xAkT image;
                if (!images.TryGetValue(name, out image))
                {
                    xAkU.PAk1 graphics;
                    image = B12G.C123.D1px().QFND(SizeOf(name), Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out graphics, false, true);
                    // Nothing is drawn, so the graphics is released at once and the image stays
                    // empty.
                    graphics.Dispose();
                    images.Add(name, image);
                }
                return image;
            }
        }

        private static global::Geometry.Size2D SizeOf(string name)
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
            return new global::Geometry.Size2D(side, side);
        }
        public static EAkj.xAkT BUFJ() => DU1L(nameof(BUFJ));
        public static EAkj.xAkT CUs1() => DU1L(nameof(CUs1));
        public static EAkj.xAkT FUFu() => DU1L(nameof(FUFu));
        public static EAkj.xAkT HUF4() => DU1L(nameof(HUF4));
        public static EAkj.xAkT HUsI() => DU1L(nameof(HUsI));
        public static EAkj.xAkT NUsg() => DU1L(nameof(NUsg));
        public static EAkj.xAkT VUsM() => DU1L(nameof(VUsM));
        public static EAkj.xAkT aUFP() => DU1L(nameof(aUFP));
        public static EAkj.xAkT jUsx() => DU1L(nameof(jUsx));
        public static EAkj.xAkT lUFp() => DU1L(nameof(lUFp));
        public static EAkj.xAkT qUFZ() => DU1L(nameof(qUFZ));
        public static EAkj.xAkT sUsO() => DU1L(nameof(sUsO));
        public static EAkj.xAkT zUsc() => DU1L(nameof(zUsc));

        public static EAkj.xAkT @add => DU1L(nameof(@add));
        public static EAkj.xAkT add_action => DU1L(nameof(add_action));
        public static EAkj.xAkT add_event => DU1L(nameof(add_event));
        public static EAkj.xAkT add_folder => DU1L(nameof(add_folder));
        public static EAkj.xAkT add_state => DU1L(nameof(add_state));
        public static EAkj.xAkT align_center_12 => DU1L(nameof(align_center_12));
        public static EAkj.xAkT align_left => DU1L(nameof(align_left));
        public static EAkj.xAkT align_right => DU1L(nameof(align_right));
        public static EAkj.xAkT align_widgets_bottom => DU1L(nameof(align_widgets_bottom));
        public static EAkj.xAkT align_widgets_center => DU1L(nameof(align_widgets_center));
        public static EAkj.xAkT align_widgets_horizontal => DU1L(nameof(align_widgets_horizontal));
        public static EAkj.xAkT align_widgets_left => DU1L(nameof(align_widgets_left));
        public static EAkj.xAkT align_widgets_middle => DU1L(nameof(align_widgets_middle));
        public static EAkj.xAkT align_widgets_right => DU1L(nameof(align_widgets_right));
        public static EAkj.xAkT align_widgets_top => DU1L(nameof(align_widgets_top));
        public static EAkj.xAkT align_widgets_vertical => DU1L(nameof(align_widgets_vertical));
        public static EAkj.xAkT arrow_toolbar_icon => DU1L(nameof(arrow_toolbar_icon));
        public static EAkj.xAkT arrows => DU1L(nameof(arrows));
        public static EAkj.xAkT bold => DU1L(nameof(bold));
        public static EAkj.xAkT border_thickness => DU1L(nameof(border_thickness));
        public static EAkj.xAkT bottom => DU1L(nameof(bottom));
        public static EAkj.xAkT browse => DU1L(nameof(browse));
        public static EAkj.xAkT bullets => DU1L(nameof(bullets));
        public static EAkj.xAkT callout_icon => DU1L(nameof(callout_icon));
        public static EAkj.xAkT canvas_zero => DU1L(nameof(canvas_zero));
        public static EAkj.xAkT caret_closed => DU1L(nameof(caret_closed));
        public static EAkj.xAkT caret_open => DU1L(nameof(caret_open));
        public static EAkj.xAkT case_12 => DU1L(nameof(case_12));
        public static EAkj.xAkT center_align => DU1L(nameof(center_align));
        public static EAkj.xAkT check_icon => DU1L(nameof(check_icon));
        public static EAkj.xAkT close => DU1L(nameof(close));
        public static EAkj.xAkT close_panel => DU1L(nameof(close_panel));
        public static EAkj.xAkT cloud => DU1L(nameof(cloud));
        public static EAkj.xAkT cloud_download => DU1L(nameof(cloud_download));
        public static EAkj.xAkT color_dropper => DU1L(nameof(color_dropper));
        public static EAkj.xAkT comment => DU1L(nameof(comment));
        public static EAkj.xAkT component_pane => DU1L(nameof(component_pane));
        public static EAkj.xAkT copy_16 => DU1L(nameof(copy_16));
        public static EAkj.xAkT corner_bottom_left => DU1L(nameof(corner_bottom_left));
        public static EAkj.xAkT corner_bottom_right => DU1L(nameof(corner_bottom_right));
        public static EAkj.xAkT corner_toggle => DU1L(nameof(corner_toggle));
        public static EAkj.xAkT corner_top_left => DU1L(nameof(corner_top_left));
        public static EAkj.xAkT corner_top_right => DU1L(nameof(corner_top_right));
        public static EAkj.xAkT create_left_banner_2x => DU1L(nameof(create_left_banner_2x));
        public static EAkj.xAkT cut_16 => DU1L(nameof(cut_16));
        public static EAkj.xAkT datagrid_add => DU1L(nameof(datagrid_add));
        public static EAkj.xAkT datagrid_menu => DU1L(nameof(datagrid_menu));
        public static EAkj.xAkT delete => DU1L(nameof(delete));
        public static EAkj.xAkT deselect_all_children => DU1L(nameof(deselect_all_children));
        public static EAkj.xAkT down => DU1L(nameof(down));
        public static EAkj.xAkT drop_list_icon => DU1L(nameof(drop_list_icon));
        public static EAkj.xAkT duplicate => DU1L(nameof(duplicate));
        public static EAkj.xAkT dynamic_panel_icon => DU1L(nameof(dynamic_panel_icon));
        public static EAkj.xAkT dynamic_panel_state => DU1L(nameof(dynamic_panel_state));
        public static EAkj.xAkT edit_all_dynamic_panel_states => DU1L(nameof(edit_all_dynamic_panel_states));
        public static EAkj.xAkT edit_state => DU1L(nameof(edit_state));
        public static EAkj.xAkT email_icon_2x => DU1L(nameof(email_icon_2x));
        public static EAkj.xAkT empty_ix_indicator => DU1L(nameof(empty_ix_indicator));
        public static EAkj.xAkT exclude => DU1L(nameof(exclude));
        public static EAkj.xAkT exit => DU1L(nameof(exit));
        public static EAkj.xAkT fill_color_12 => DU1L(nameof(fill_color_12));
        public static EAkj.xAkT filter_asc => DU1L(nameof(filter_asc));
        public static EAkj.xAkT filter_dsc => DU1L(nameof(filter_dsc));
        public static EAkj.xAkT fit_height => DU1L(nameof(fit_height));
        public static EAkj.xAkT fit_width => DU1L(nameof(fit_width));
        public static EAkj.xAkT flip_horizontal_12 => DU1L(nameof(flip_horizontal_12));
        public static EAkj.xAkT flip_vert_12 => DU1L(nameof(flip_vert_12));
        public static EAkj.xAkT folder => DU1L(nameof(folder));
        public static EAkj.xAkT font_color_12 => DU1L(nameof(font_color_12));
        public static EAkj.xAkT fx_button => DU1L(nameof(fx_button));
        public static EAkj.xAkT gear_arrow_left => DU1L(nameof(gear_arrow_left));
        public static EAkj.xAkT gear_arrow_right => DU1L(nameof(gear_arrow_right));
        public static EAkj.xAkT generation => DU1L(nameof(generation));
        public static EAkj.xAkT group => DU1L(nameof(group));
        public static EAkj.xAkT hide => DU1L(nameof(hide));
        public static EAkj.xAkT hide_layer => DU1L(nameof(hide_layer));
        public static EAkj.xAkT horizontal_line_icon => DU1L(nameof(horizontal_line_icon));
        public static EAkj.xAkT hotspot => DU1L(nameof(hotspot));
        public static EAkj.xAkT image_fill => DU1L(nameof(image_fill));
        public static EAkj.xAkT image_holder => DU1L(nameof(image_holder));
        public static EAkj.xAkT image_icon => DU1L(nameof(image_icon));
        public static EAkj.xAkT indent_16 => DU1L(nameof(indent_16));
        public static EAkj.xAkT interactions_12 => DU1L(nameof(interactions_12));
        public static EAkj.xAkT intersect => DU1L(nameof(intersect));
        public static EAkj.xAkT italic => DU1L(nameof(italic));
        public static EAkj.xAkT ix_collapse => DU1L(nameof(ix_collapse));
        public static EAkj.xAkT ix_disabled => DU1L(nameof(ix_disabled));
        public static EAkj.xAkT ix_enabled => DU1L(nameof(ix_enabled));
        public static EAkj.xAkT ix_expand => DU1L(nameof(ix_expand));
        public static EAkj.xAkT ix_hide => DU1L(nameof(ix_hide));
        public static EAkj.xAkT ix_pane => DU1L(nameof(ix_pane));
        public static EAkj.xAkT ix_show => DU1L(nameof(ix_show));
        public static EAkj.xAkT ix_style => DU1L(nameof(ix_style));
        public static EAkj.xAkT ix_visible_toggle => DU1L(nameof(ix_visible_toggle));
        public static EAkj.xAkT justified_align => DU1L(nameof(justified_align));
        public static EAkj.xAkT left_align => DU1L(nameof(left_align));
        public static EAkj.xAkT letter_icon => DU1L(nameof(letter_icon));
        public static EAkj.xAkT library_pane => DU1L(nameof(library_pane));
        public static EAkj.xAkT linePattern_0 => DU1L(nameof(linePattern_0));
        public static EAkj.xAkT linePattern_1 => DU1L(nameof(linePattern_1));
        public static EAkj.xAkT linePattern_2 => DU1L(nameof(linePattern_2));
        public static EAkj.xAkT linePattern_3 => DU1L(nameof(linePattern_3));
        public static EAkj.xAkT linePattern_4 => DU1L(nameof(linePattern_4));
        public static EAkj.xAkT linePattern_5 => DU1L(nameof(linePattern_5));
        public static EAkj.xAkT linePattern_6 => DU1L(nameof(linePattern_6));
        public static EAkj.xAkT linePattern_7 => DU1L(nameof(linePattern_7));
        public static EAkj.xAkT line_spacing => DU1L(nameof(line_spacing));
        public static EAkj.xAkT list_items_placeholder => DU1L(nameof(list_items_placeholder));
        public static EAkj.xAkT lock_ratio => DU1L(nameof(lock_ratio));
        public static EAkj.xAkT login_left_banner_2x => DU1L(nameof(login_left_banner_2x));
        public static EAkj.xAkT make_default => DU1L(nameof(make_default));
        public static EAkj.xAkT master_breakaway => DU1L(nameof(master_breakaway));
        public static EAkj.xAkT master_icon => DU1L(nameof(master_icon));
        public static EAkj.xAkT master_lock => DU1L(nameof(master_lock));
        public static EAkj.xAkT menu_horizontal_icon => DU1L(nameof(menu_horizontal_icon));
        public static EAkj.xAkT menu_vertical_icon => DU1L(nameof(menu_vertical_icon));
        public static EAkj.xAkT middle => DU1L(nameof(middle));
        public static EAkj.xAkT more => DU1L(nameof(more));
        public static EAkj.xAkT move_back => DU1L(nameof(move_back));
        public static EAkj.xAkT move_dynamic_panel_state_down => DU1L(nameof(move_dynamic_panel_state_down));
        public static EAkj.xAkT move_dynamic_panel_state_up => DU1L(nameof(move_dynamic_panel_state_up));
        public static EAkj.xAkT move_forward => DU1L(nameof(move_forward));
        public static EAkj.xAkT multi => DU1L(nameof(multi));
        public static EAkj.xAkT new_16 => DU1L(nameof(new_16));
        public static EAkj.xAkT notes_pane => DU1L(nameof(notes_pane));
        public static EAkj.xAkT open_16 => DU1L(nameof(open_16));
        public static EAkj.xAkT outdent_16 => DU1L(nameof(outdent_16));
        public static EAkj.xAkT outer_shadow => DU1L(nameof(outer_shadow));
        public static EAkj.xAkT outline_pane => DU1L(nameof(outline_pane));
        public static EAkj.xAkT overflow_icon => DU1L(nameof(overflow_icon));
        public static EAkj.xAkT page => DU1L(nameof(page));
        public static EAkj.xAkT palm_tree => DU1L(nameof(palm_tree));
        public static EAkj.xAkT password_icon_2x => DU1L(nameof(password_icon_2x));
        public static EAkj.xAkT paste_16 => DU1L(nameof(paste_16));
        public static EAkj.xAkT pencil_with_knockout => DU1L(nameof(pencil_with_knockout));
        public static EAkj.xAkT placeholder_icon => DU1L(nameof(placeholder_icon));
        public static EAkj.xAkT print_16 => DU1L(nameof(print_16));
        public static EAkj.xAkT quaratia => DU1L(nameof(quaratia));
        public static EAkj.xAkT quaratia9_beta_about => DU1L(nameof(quaratia9_beta_about));
        public static EAkj.xAkT quaratia_2x => DU1L(nameof(quaratia_2x));
        public static EAkj.xAkT quaratia_dark_mode => DU1L(nameof(quaratia_dark_mode));
        public static EAkj.xAkT quaratia_dark_mode_2x => DU1L(nameof(quaratia_dark_mode_2x));
        public static EAkj.xAkT radio_button_icon => DU1L(nameof(radio_button_icon));
        public static EAkj.xAkT radius => DU1L(nameof(radius));
        public static EAkj.xAkT redo_16 => DU1L(nameof(redo_16));
        public static EAkj.xAkT repeater_icon => DU1L(nameof(repeater_icon));
        public static EAkj.xAkT right_align => DU1L(nameof(right_align));
        public static EAkj.xAkT rotation => DU1L(nameof(rotation));
        public static EAkj.xAkT rp_logo => DU1L(nameof(rp_logo));
        public static EAkj.xAkT save_16 => DU1L(nameof(save_16));
        public static EAkj.xAkT scroll_both => DU1L(nameof(scroll_both));
        public static EAkj.xAkT scroll_horizontal => DU1L(nameof(scroll_horizontal));
        public static EAkj.xAkT scroll_vertical => DU1L(nameof(scroll_vertical));
        public static EAkj.xAkT search => DU1L(nameof(search));
        public static EAkj.xAkT select_all => DU1L(nameof(select_all));
        public static EAkj.xAkT select_all_children => DU1L(nameof(select_all_children));
        public static EAkj.xAkT select_none => DU1L(nameof(select_none));
        public static EAkj.xAkT send_bottom => DU1L(nameof(send_bottom));
        public static EAkj.xAkT send_top => DU1L(nameof(send_top));
        public static EAkj.xAkT settings_less => DU1L(nameof(settings_less));
        public static EAkj.xAkT settings_more => DU1L(nameof(settings_more));
        public static EAkj.xAkT show => DU1L(nameof(show));
        public static EAkj.xAkT show_layer => DU1L(nameof(show_layer));
        public static EAkj.xAkT sitemap_flow_icon => DU1L(nameof(sitemap_flow_icon));
        public static EAkj.xAkT strikethrough => DU1L(nameof(strikethrough));
        public static EAkj.xAkT style_pane => DU1L(nameof(style_pane));
        public static EAkj.xAkT subtract => DU1L(nameof(subtract));
        public static EAkj.xAkT swatches => DU1L(nameof(swatches));
        public static EAkj.xAkT table_icon => DU1L(nameof(table_icon));
        public static EAkj.xAkT team_browse_project_history => DU1L(nameof(team_browse_project_history));
        public static EAkj.xAkT team_check_in => DU1L(nameof(team_check_in));
        public static EAkj.xAkT team_check_in_everything => DU1L(nameof(team_check_in_everything));
        public static EAkj.xAkT team_check_out => DU1L(nameof(team_check_out));
        public static EAkj.xAkT team_checkedin => DU1L(nameof(team_checkedin));
        public static EAkj.xAkT team_checkedout => DU1L(nameof(team_checkedout));
        public static EAkj.xAkT team_conflict => DU1L(nameof(team_conflict));
        public static EAkj.xAkT team_externalcheckedout => DU1L(nameof(team_externalcheckedout));
        public static EAkj.xAkT team_get_changes_directory => DU1L(nameof(team_get_changes_directory));
        public static EAkj.xAkT team_new => DU1L(nameof(team_new));
        public static EAkj.xAkT team_send_all_changes => DU1L(nameof(team_send_all_changes));
        public static EAkj.xAkT team_send_changes_directory => DU1L(nameof(team_send_changes_directory));
        public static EAkj.xAkT team_unsafe => DU1L(nameof(team_unsafe));
        public static EAkj.xAkT text_area_icon => DU1L(nameof(text_area_icon));
        public static EAkj.xAkT text_color => DU1L(nameof(text_color));
        public static EAkj.xAkT toolbar_account_button_caret => DU1L(nameof(toolbar_account_button_caret));
        public static EAkj.xAkT top => DU1L(nameof(top));
        public static EAkj.xAkT trash => DU1L(nameof(trash));
        public static EAkj.xAkT tree0_collapsed => DU1L(nameof(tree0_collapsed));
        public static EAkj.xAkT tree0_expanded => DU1L(nameof(tree0_expanded));
        public static EAkj.xAkT tree1_collapsed => DU1L(nameof(tree1_collapsed));
        public static EAkj.xAkT tree1_expanded => DU1L(nameof(tree1_expanded));
        public static EAkj.xAkT tree_node_object_icon => DU1L(nameof(tree_node_object_icon));
        public static EAkj.xAkT underline => DU1L(nameof(underline));
        public static EAkj.xAkT undo_16 => DU1L(nameof(undo_16));
        public static EAkj.xAkT ungroup => DU1L(nameof(ungroup));
        public static EAkj.xAkT unite => DU1L(nameof(unite));
        public static EAkj.xAkT unlink_widget => DU1L(nameof(unlink_widget));
        public static EAkj.xAkT unlock_ratio => DU1L(nameof(unlock_ratio));
        public static EAkj.xAkT up => DU1L(nameof(up));
        public static EAkj.xAkT valdero_error => DU1L(nameof(valdero_error));
        public static EAkj.xAkT valdero_success => DU1L(nameof(valdero_success));
        public static EAkj.xAkT valdero_upload => DU1L(nameof(valdero_upload));
        public static EAkj.xAkT vertical_line_icon => DU1L(nameof(vertical_line_icon));
        public static EAkj.xAkT widgets_below => DU1L(nameof(widgets_below));
        public static EAkj.xAkT widgets_right => DU1L(nameof(widgets_right));
    }
}
