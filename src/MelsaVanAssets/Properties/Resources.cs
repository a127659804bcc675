/*
 * Exposes a fixed catalogue of named assets through static properties. Each property passes its
 * own key string to Get, which casts the key and hands it to the single AssetManager held in
 * _manager. The manager keeps three dictionaries: raw streams registered under their names, assets
 * built from those streams on first request and then cached, and a memo of higher-density names
 * found by GetHiDpiImage. The static constructor creates and configures the manager before
 * LoadAssets runs, and C# runs a static constructor before the first access to any static member,
 * so every property and All see a ready manager. A key with no stream throws in debug builds;
 * other builds return the first cached asset.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AssetsPackaging.Core;
using AssetsPackaging.Asset;

namespace MelsaVanAssets.Properties {
    public abstract partial class Resources {
        /// <summary>
        /// C# runs this once, before the first use of any static member of Resources. The manager
        /// is built and configured in a local and only then stored, so the field does not hold a
        /// half-configured manager. If anything here throws, the type stays unusable for the rest
        /// of the process, because every later access raises TypeInitializationException.
        /// </summary>
        static Resources() {
            var manager = new AssetManager();
            // PackageName is set before the manager is stored in the field, so anything that later
            // reads it through the manager finds it filled in.
            manager.PackageName = "Quaratia.MelsaVan";
            // A static readonly field can be assigned only in an initializer or the static
            // constructor, so after this point no code in the class can replace the manager.
            _manager = manager;
            // LoadAssets comes after the assignment on purpose. If it ran first, any use of
            // _manager from within it would find null.
            LoadAssets();
        }

        /// <summary>
        /// Gets the asset by its key.
        /// </summary>
        /// <param name="key">The key of the Asset to retrieve</param>
        /// <returns>The corresponding Asset</returns>
        public static IAsset Get(object key) => _manager[(string)key];

        /// <summary>
        /// The main mechanism to interact with the asset manager
        /// </summary>
        private static readonly AssetManager _manager;

        /// <summary>
        /// Gets all assets in FileName -> Stream format
        /// </summary>
        public static SafeDictionary<string, Stream> All => _manager._streams;

        /// <summary>
        /// Looks up an asset of type <see cref="IAsset"/>.
        /// </summary>
        public static IAsset @lock { get {return Get ("lock"); } } 
        /// <summary>
        /// Every property in this catalogue has the same shape. Each read passes the literal key to
        /// Get again, and nothing is stored in the property itself. After the first successful
        /// build, repeated reads return the instance held in the manager's cache. Because the
        /// argument is a string literal, Get's cast from object to string always succeeds for these
        /// properties.
        /// </summary>
        public static IAsset about_back { get {return Get ("about_back"); } } 
        /// <summary>
        /// Keys are matched exactly as written, so about_back and about_back_9 are two separate
        /// entries. Reading one never falls back to the other, and the trailing number only makes
        /// the name different.
        /// </summary>
        public static IAsset about_back_9 { get {return Get ("about_back_9"); } } 
        public static IAsset adaptive_view { get {return Get ("adaptive_view"); } } 
        public static IAsset adaptive_views { get {return Get ("adaptive_views"); } } 
        public static IAsset add { get {return Get ("add"); } } 
        public static IAsset add_action { get {return Get ("add_action"); } } 
        public static IAsset add_action_info { get {return Get ("add_action_info"); } } 
        public static IAsset add_case { get {return Get ("add_case"); } } 
        public static IAsset add_conditions { get {return Get ("add_conditions"); } } 
        public static IAsset add_dynamic_panel_state { get {return Get ("add_dynamic_panel_state"); } } 
        public static IAsset add_event { get {return Get ("add_event"); } } 
        public static IAsset add_folder { get {return Get ("add_folder"); } } 
        public static IAsset add_font { get {return Get ("add_font"); } } 
        public static IAsset add_image { get {return Get ("add_image"); } } 
        public static IAsset add_logic { get {return Get ("add_logic"); } } 
        public static IAsset add_page { get {return Get ("add_page"); } } 
        public static IAsset add_state { get {return Get ("add_state"); } } 
        public static IAsset add_state_alt { get {return Get ("add_state_alt"); } } 
        public static IAsset add_state_editor { get {return Get ("add_state_editor"); } } 
        /// <summary>
        /// Each align_* key has a _12 companion with its own stream. GetHiDpiImage builds related
        /// names by rewriting the number after the last underscore, so a name such as
        /// align_bottom_12 has the shape that search works on. These properties call Get only and
        /// never choose a variant by themselves.
        /// </summary>
        public static IAsset align_bottom { get {return Get ("align_bottom"); } } 
        public static IAsset align_bottom_12 { get {return Get ("align_bottom_12"); } } 
        public static IAsset align_center { get {return Get ("align_center"); } } 
        public static IAsset align_center_12 { get {return Get ("align_center_12"); } } 
        public static IAsset align_left { get {return Get ("align_left"); } } 
        public static IAsset align_left_12 { get {return Get ("align_left_12"); } } 
        public static IAsset align_middle { get {return Get ("align_middle"); } } 
        public static IAsset align_middle_12 { get {return Get ("align_middle_12"); } } 
        public static IAsset align_right { get {return Get ("align_right"); } } 
        public static IAsset align_right_12 { get {return Get ("align_right_12"); } } 
        public static IAsset align_top { get {return Get ("align_top"); } } 
        public static IAsset align_top_12 { get {return Get ("align_top_12"); } } 
        public static IAsset align_widgets_bottom { get {return Get ("align_widgets_bottom"); } } 
        public static IAsset align_widgets_center { get {return Get ("align_widgets_center"); } } 
        public static IAsset align_widgets_horizontal { get {return Get ("align_widgets_horizontal"); } } 
        public static IAsset align_widgets_left { get {return Get ("align_widgets_left"); } } 
        public static IAsset align_widgets_middle { get {return Get ("align_widgets_middle"); } } 
        public static IAsset align_widgets_right { get {return Get ("align_widgets_right"); } } 
        public static IAsset align_widgets_top { get {return Get ("align_widgets_top"); } } 
        public static IAsset align_widgets_vertical { get {return Get ("align_widgets_vertical"); } } 
        public static IAsset all_states { get {return Get ("all_states"); } } 
        public static IAsset arrow_style_12 { get {return Get ("arrow_style_12"); } } 
        public static IAsset arrow_toolbar_icon { get {return Get ("arrow_toolbar_icon"); } } 
        public static IAsset arrows { get {return Get ("arrows"); } } 
        public static IAsset attach { get {return Get ("attach"); } } 
        /// <summary>
        /// Keys that share a prefix are still independent entries. If one of them has no stream,
        /// the lookup does not fall back to a shorter name with the same prefix. Debug builds throw
        /// KeyNotFoundException instead, and other builds get the manager's first cached asset.
        /// </summary>
        public static IAsset valdero { get {return Get ("valdero"); } } 
        public static IAsset valdero_16 { get {return Get ("valdero_16"); } } 
        public static IAsset valdero_error { get {return Get ("valdero_error"); } } 
        public static IAsset valdero_generating { get {return Get ("valdero_generating"); } } 
        public static IAsset valdero_success { get {return Get ("valdero_success"); } } 
        public static IAsset valdero_upload { get {return Get ("valdero_upload"); } } 
        public static IAsset quaratia { get {return Get ("quaratia"); } } 
        /// <summary>
        /// A name ending in _2x is an ordinary key here and is looked up verbatim. Get never picks
        /// between a base name and its _2x form by display scale, so the caller chooses which
        /// property to read.
        /// </summary>
        public static IAsset quaratia_2x { get {return Get ("quaratia_2x"); } } 
        public static IAsset quaratia_dark_mode { get {return Get ("quaratia_dark_mode"); } } 
        public static IAsset quaratia_dark_mode_2x { get {return Get ("quaratia_dark_mode_2x"); } } 
        public static IAsset quaratia_rp9_2x { get {return Get ("quaratia_rp9_2x"); } } 
        public static IAsset quaratia_rp9_dark_mode_2x { get {return Get ("quaratia_rp9_dark_mode_2x"); } } 
        public static IAsset quaratia_welcome_logo_2x { get {return Get ("quaratia_welcome_logo_2x"); } } 
        public static IAsset quaratia9_beta_about { get {return Get ("quaratia9_beta_about"); } } 
        public static IAsset background_bottom { get {return Get ("background_bottom"); } } 
        public static IAsset background_center { get {return Get ("background_center"); } } 
        public static IAsset background_left { get {return Get ("background_left"); } } 
        public static IAsset background_middle { get {return Get ("background_middle"); } } 
        public static IAsset background_right { get {return Get ("background_right"); } } 
        public static IAsset background_top { get {return Get ("background_top"); } } 
        public static IAsset bold { get {return Get ("bold"); } } 
        public static IAsset bolt { get {return Get ("bolt"); } } 
        public static IAsset border_thickness { get {return Get ("border_thickness"); } } 
        public static IAsset border_vis { get {return Get ("border_vis"); } } 
        public static IAsset border_vis_12 { get {return Get ("border_vis_12"); } } 
        /// <summary>
        /// borderWidth_0 through borderWidth_4 are five fixed keys, and the trailing digit is not
        /// computed from any width value. A caller that needs the key for a given width must build
        /// the string itself and call Get. Get accepts any object whose runtime type is string and
        /// throws InvalidCastException for anything else.
        /// </summary>
        public static IAsset borderWidth_0 { get {return Get ("borderWidth_0"); } } 
        public static IAsset borderWidth_1 { get {return Get ("borderWidth_1"); } } 
        public static IAsset borderWidth_2 { get {return Get ("borderWidth_2"); } } 
        public static IAsset borderWidth_3 { get {return Get ("borderWidth_3"); } } 
        public static IAsset borderWidth_4 { get {return Get ("borderWidth_4"); } } 
        public static IAsset bottom { get {return Get ("bottom"); } } 
        public static IAsset break_apart { get {return Get ("break_apart"); } } 
        public static IAsset browse { get {return Get ("browse"); } } 
        public static IAsset browse_dots { get {return Get ("browse_dots"); } } 
        public static IAsset bullet_list_12 { get {return Get ("bullet_list_12"); } } 
        public static IAsset bullets { get {return Get ("bullets"); } } 
        public static IAsset buy_now { get {return Get ("buy_now"); } } 
        public static IAsset callout_icon { get {return Get ("callout_icon"); } } 
        public static IAsset canvas_zero { get {return Get ("canvas_zero"); } } 
        public static IAsset caret { get {return Get ("caret"); } } 
        public static IAsset caret_closed { get {return Get ("caret_closed"); } } 
        public static IAsset caret_open { get {return Get ("caret_open"); } } 
        public static IAsset caret_white { get {return Get ("caret_white"); } } 
        public static IAsset case_12 { get {return Get ("case_12"); } } 
        public static IAsset center_align { get {return Get ("center_align"); } } 
        public static IAsset char_spacing { get {return Get ("char_spacing"); } } 
        public static IAsset check_icon { get {return Get ("check_icon"); } } 
        public static IAsset circle_add { get {return Get ("circle_add"); } } 
        public static IAsset close { get {return Get ("close"); } } 
        public static IAsset close_color_picker { get {return Get ("close_color_picker"); } } 
        public static IAsset close_panel { get {return Get ("close_panel"); } } 
        public static IAsset cloud { get {return Get ("cloud"); } } 
        public static IAsset cloud_download { get {return Get ("cloud_download"); } } 
        public static IAsset collapse_editor { get {return Get ("collapse_editor"); } } 
        public static IAsset color_adjust { get {return Get ("color_adjust"); } } 
        public static IAsset color_dropper { get {return Get ("color_dropper"); } } 
        /// <summary>
        /// Combine is capitalised in both the property name and the key. Neither Get nor the
        /// indexer changes case, so the stream must be registered under exactly this spelling for
        /// the lookup to hit.
        /// </summary>
        public static IAsset Combine { get {return Get ("Combine"); } } 
        public static IAsset comment { get {return Get ("comment"); } } 
        public static IAsset component_pane { get {return Get ("component_pane"); } } 
        public static IAsset condition_case_art { get {return Get ("condition_case_art"); } } 
        public static IAsset condition_case_logic { get {return Get ("condition_case_logic"); } } 
        public static IAsset condition_case_name { get {return Get ("condition_case_name"); } } 
        public static IAsset connect { get {return Get ("connect"); } } 
        public static IAsset connect_PT { get {return Get ("connect_PT"); } } 
        public static IAsset connector_reflow { get {return Get ("connector_reflow"); } } 
        public static IAsset copy_16 { get {return Get ("copy_16"); } } 
        public static IAsset copy_link { get {return Get ("copy_link"); } } 
        public static IAsset corner_bottom_left { get {return Get ("corner_bottom_left"); } } 
        public static IAsset corner_bottom_right { get {return Get ("corner_bottom_right"); } } 
        public static IAsset corner_toggle { get {return Get ("corner_toggle"); } } 
        public static IAsset corner_top_left { get {return Get ("corner_top_left"); } } 
        public static IAsset corner_top_right { get {return Get ("corner_top_right"); } } 
        public static IAsset corner_vis_12 { get {return Get ("corner_vis_12"); } } 
        public static IAsset create_left_banner_2x { get {return Get ("create_left_banner_2x"); } } 
        public static IAsset create_link_12 { get {return Get ("create_link_12"); } } 
        public static IAsset crop { get {return Get ("crop"); } } 
        public static IAsset crop_on { get {return Get ("crop_on"); } } 
        public static IAsset crop_small { get {return Get ("crop_small"); } } 
        public static IAsset curve { get {return Get ("curve"); } } 
        public static IAsset cut_16 { get {return Get ("cut_16"); } } 
        public static IAsset datagrid_add { get {return Get ("datagrid_add"); } } 
        public static IAsset datagrid_menu { get {return Get ("datagrid_menu"); } } 
        public static IAsset delete { get {return Get ("delete"); } } 
        public static IAsset delete_dynamic_panel_state { get {return Get ("delete_dynamic_panel_state"); } } 
        public static IAsset deselect_all_children { get {return Get ("deselect_all_children"); } } 
        public static IAsset disabled_alt_12 { get {return Get ("disabled_alt_12"); } } 
        public static IAsset distribute_horizontally { get {return Get ("distribute_horizontally"); } } 
        public static IAsset distribute_vertically { get {return Get ("distribute_vertically"); } } 
        public static IAsset down { get {return Get ("down"); } } 
        public static IAsset drop_list_icon { get {return Get ("drop_list_icon"); } } 
        public static IAsset duplicate { get {return Get ("duplicate"); } } 
        public static IAsset duplicate_dynamic_panel_state_alt { get {return Get ("duplicate_dynamic_panel_state_alt"); } } 
        public static IAsset dynamic_panel_icon { get {return Get ("dynamic_panel_icon"); } } 
        public static IAsset dynamic_panel_state { get {return Get ("dynamic_panel_state"); } } 
        public static IAsset edit_all_dynamic_panel_states { get {return Get ("edit_all_dynamic_panel_states"); } } 
        public static IAsset edit_dynamic_panel_state { get {return Get ("edit_dynamic_panel_state"); } } 
        public static IAsset edit_state { get {return Get ("edit_state"); } } 
        public static IAsset edit_style { get {return Get ("edit_style"); } } 
        public static IAsset email_icon_2x { get {return Get ("email_icon_2x"); } } 
        public static IAsset empty_ix_indicator { get {return Get ("empty_ix_indicator"); } } 
        public static IAsset enable_case { get {return Get ("enable_case"); } } 
        public static IAsset enter_license { get {return Get ("enter_license"); } } 
        public static IAsset error { get {return Get ("error"); } } 
        public static IAsset exclude { get {return Get ("exclude"); } } 
        public static IAsset exit { get {return Get ("exit"); } } 
        public static IAsset exit_all_states { get {return Get ("exit_all_states"); } } 
        public static IAsset expand_editor { get {return Get ("expand_editor"); } } 
        public static IAsset facebook { get {return Get ("facebook"); } } 
        public static IAsset file_copy { get {return Get ("file_copy"); } } 
        public static IAsset file_cut { get {return Get ("file_cut"); } } 
        public static IAsset file_load_alt3_folder { get {return Get ("file_load_alt3_folder"); } } 
        public static IAsset file_load_disk { get {return Get ("file_load_disk"); } } 
        public static IAsset file_new_alt { get {return Get ("file_new_alt"); } } 
        public static IAsset file_paste { get {return Get ("file_paste"); } } 
        public static IAsset file_redo { get {return Get ("file_redo"); } } 
        public static IAsset file_undo { get {return Get ("file_undo"); } } 
        public static IAsset fill_color_12 { get {return Get ("fill_color_12"); } } 
        public static IAsset fillColor_defaults { get {return Get ("fillColor_defaults"); } } 
        public static IAsset filter { get {return Get ("filter"); } } 
        public static IAsset filter_asc { get {return Get ("filter_asc"); } } 
        public static IAsset filter_dsc { get {return Get ("filter_dsc"); } } 
        public static IAsset finished_filler { get {return Get ("finished_filler"); } } 
        public static IAsset fit_height { get {return Get ("fit_height"); } } 
        public static IAsset fit_to_image { get {return Get ("fit_to_image"); } } 
        public static IAsset fit_width { get {return Get ("fit_width"); } } 
        public static IAsset fix_height { get {return Get ("fix_height"); } } 
        public static IAsset fix_width { get {return Get ("fix_width"); } } 
        public static IAsset flip_horizontal_12 { get {return Get ("flip_horizontal_12"); } } 
        public static IAsset flip_vert_12 { get {return Get ("flip_vert_12"); } } 
        public static IAsset folder { get {return Get ("folder"); } } 
        public static IAsset font_bold_12 { get {return Get ("font_bold_12"); } } 
        public static IAsset font_color_12 { get {return Get ("font_color_12"); } } 
        public static IAsset font_family_12 { get {return Get ("font_family_12"); } } 
        public static IAsset font_italic_12 { get {return Get ("font_italic_12"); } } 
        /// <summary>
        /// font_plus0, font_plus1 and font_plus2 are three literal keys, and nothing maps a number
        /// onto them. Each key needs its own stream in the manager, or reading it fails the same
        /// way any unknown key does.
        /// </summary>
        public static IAsset font_plus0 { get {return Get ("font_plus0"); } } 
        public static IAsset font_plus1 { get {return Get ("font_plus1"); } } 
        public static IAsset font_plus2 { get {return Get ("font_plus2"); } } 
        public static IAsset font_underline_12 { get {return Get ("font_underline_12"); } } 
        public static IAsset format_painter { get {return Get ("format_painter"); } } 
        public static IAsset forums { get {return Get ("forums"); } } 
        public static IAsset fx_button { get {return Get ("fx_button"); } } 
        public static IAsset gear_arrow_left { get {return Get ("gear_arrow_left"); } } 
        public static IAsset gear_arrow_right { get {return Get ("gear_arrow_right"); } } 
        public static IAsset gear_outline { get {return Get ("gear_outline"); } } 
        public static IAsset gear_settings { get {return Get ("gear_settings"); } } 
        public static IAsset general_shape { get {return Get ("general_shape"); } } 
        public static IAsset generation { get {return Get ("generation"); } } 
        public static IAsset getting_started_tour { get {return Get ("getting_started_tour"); } } 
        public static IAsset group { get {return Get ("group"); } } 
        public static IAsset hide { get {return Get ("hide"); } } 
        public static IAsset hide_dynamic_panels_unselected { get {return Get ("hide_dynamic_panels_unselected"); } } 
        public static IAsset hide_icon { get {return Get ("hide_icon"); } } 
        public static IAsset hide_layer { get {return Get ("hide_layer"); } } 
        public static IAsset hide_unused { get {return Get ("hide_unused"); } } 
        public static IAsset hint_style_12 { get {return Get ("hint_style_12"); } } 
        public static IAsset horizontal_line_icon { get {return Get ("horizontal_line_icon"); } } 
        public static IAsset hotspot { get {return Get ("hotspot"); } } 
        public static IAsset html { get {return Get ("html"); } } 
        public static IAsset image_button_icon { get {return Get ("image_button_icon"); } } 
        public static IAsset image_fill { get {return Get ("image_fill"); } } 
        public static IAsset image_holder { get {return Get ("image_holder"); } } 
        public static IAsset image_icon { get {return Get ("image_icon"); } } 
        public static IAsset images_crop_12 { get {return Get ("images_crop_12"); } } 
        public static IAsset images_fit_image { get {return Get ("images_fit_image"); } } 
        public static IAsset images_preserve_corners { get {return Get ("images_preserve_corners"); } } 
        public static IAsset images_slice_12 { get {return Get ("images_slice_12"); } } 
        public static IAsset import_csv { get {return Get ("import_csv"); } } 
        public static IAsset indent_16 { get {return Get ("indent_16"); } } 
        public static IAsset info_pointer { get {return Get ("info_pointer"); } } 
        public static IAsset inner_shadow_12 { get {return Get ("inner_shadow_12"); } } 
        public static IAsset insert_checkbox { get {return Get ("insert_checkbox"); } } 
        public static IAsset insert_custom_shape { get {return Get ("insert_custom_shape"); } } 
        public static IAsset insert_drop_menu { get {return Get ("insert_drop_menu"); } } 
        public static IAsset insert_inline_frame { get {return Get ("insert_inline_frame"); } } 
        public static IAsset insert_line { get {return Get ("insert_line"); } } 
        public static IAsset insert_list_box { get {return Get ("insert_list_box"); } } 
        public static IAsset insert_object { get {return Get ("insert_object"); } } 
        public static IAsset insert_oval { get {return Get ("insert_oval"); } } 
        public static IAsset insert_pen { get {return Get ("insert_pen"); } } 
        public static IAsset insert_radio_button { get {return Get ("insert_radio_button"); } } 
        public static IAsset insert_rect { get {return Get ("insert_rect"); } } 
        public static IAsset insert_snapshot { get {return Get ("insert_snapshot"); } } 
        public static IAsset insert_text { get {return Get ("insert_text"); } } 
        public static IAsset insert_text_area { get {return Get ("insert_text_area"); } } 
        public static IAsset insert_text_field_icon { get {return Get ("insert_text_field_icon"); } } 
        public static IAsset interactions_12 { get {return Get ("interactions_12"); } } 
        public static IAsset intersect { get {return Get ("intersect"); } } 
        public static IAsset isolate { get {return Get ("isolate"); } } 
        public static IAsset italic { get {return Get ("italic"); } } 
        public static IAsset ix_collapse { get {return Get ("ix_collapse"); } } 
        public static IAsset ix_dialog { get {return Get ("ix_dialog"); } } 
        public static IAsset ix_disabled { get {return Get ("ix_disabled"); } } 
        public static IAsset ix_enabled { get {return Get ("ix_enabled"); } } 
        public static IAsset ix_error_off { get {return Get ("ix_error_off"); } } 
        public static IAsset ix_error_on { get {return Get ("ix_error_on"); } } 
        public static IAsset ix_error_toggle { get {return Get ("ix_error_toggle"); } } 
        public static IAsset ix_expand { get {return Get ("ix_expand"); } } 
        public static IAsset ix_hide { get {return Get ("ix_hide"); } } 
        public static IAsset ix_move_down { get {return Get ("ix_move_down"); } } 
        public static IAsset ix_move_up { get {return Get ("ix_move_up"); } } 
        public static IAsset ix_pane { get {return Get ("ix_pane"); } } 
        public static IAsset ix_show { get {return Get ("ix_show"); } } 
        public static IAsset ix_style { get {return Get ("ix_style"); } } 
        public static IAsset ix_toggle { get {return Get ("ix_toggle"); } } 
        public static IAsset ix_visible_toggle { get {return Get ("ix_visible_toggle"); } } 
        public static IAsset justified_align { get {return Get ("justified_align"); } } 
        public static IAsset kabob { get {return Get ("kabob"); } } 
        public static IAsset landscape_port { get {return Get ("landscape_port"); } } 
        public static IAsset left_align { get {return Get ("left_align"); } } 
        public static IAsset left_radio { get {return Get ("left_radio"); } } 
        public static IAsset less_settings { get {return Get ("less_settings"); } } 
        public static IAsset letter_icon { get {return Get ("letter_icon"); } } 
        public static IAsset library_pane { get {return Get ("library_pane"); } } 
        public static IAsset license { get {return Get ("license"); } } 
        public static IAsset license_portal { get {return Get ("license_portal"); } } 
        public static IAsset line_pattern_12 { get {return Get ("line_pattern_12"); } } 
        public static IAsset line_spacing { get {return Get ("line_spacing"); } } 
        public static IAsset line_style { get {return Get ("line_style"); } } 
        public static IAsset line_width_12 { get {return Get ("line_width_12"); } } 
        /// <summary>
        /// linePattern_0 through linePattern_7 are eight separate keys, each read through its own
        /// property. A pattern index outside 0 to 7 has no property here, and passing such a string
        /// to Get ends in the unknown-key path.
        /// </summary>
        public static IAsset linePattern_0 { get {return Get ("linePattern_0"); } } 
        public static IAsset linePattern_1 { get {return Get ("linePattern_1"); } } 
        public static IAsset linePattern_2 { get {return Get ("linePattern_2"); } } 
        public static IAsset linePattern_3 { get {return Get ("linePattern_3"); } } 
        public static IAsset linePattern_4 { get {return Get ("linePattern_4"); } } 
        public static IAsset linePattern_5 { get {return Get ("linePattern_5"); } } 
        public static IAsset linePattern_6 { get {return Get ("linePattern_6"); } } 
        public static IAsset linePattern_7 { get {return Get ("linePattern_7"); } } 
        public static IAsset link_widgets { get {return Get ("link_widgets"); } } 
        public static IAsset linked_12 { get {return Get ("linked_12"); } } 
        public static IAsset list_box_icon { get {return Get ("list_box_icon"); } } 
        public static IAsset list_items_placeholder { get {return Get ("list_items_placeholder"); } } 
        public static IAsset lock_ratio { get {return Get ("lock_ratio"); } } 
        public static IAsset login_left_banner_2x { get {return Get ("login_left_banner_2x"); } } 
        public static IAsset main_toolbar_caret { get {return Get ("main_toolbar_caret"); } } 
        public static IAsset make_default { get {return Get ("make_default"); } } 
        public static IAsset master_breakaway { get {return Get ("master_breakaway"); } } 
        public static IAsset master_icon { get {return Get ("master_icon"); } } 
        public static IAsset master_lock { get {return Get ("master_lock"); } } 
        public static IAsset master_views { get {return Get ("master_views"); } } 
        public static IAsset menu_horizontal_icon { get {return Get ("menu_horizontal_icon"); } } 
        public static IAsset menu_vertical_icon { get {return Get ("menu_vertical_icon"); } } 
        public static IAsset middle { get {return Get ("middle"); } } 
        public static IAsset more { get {return Get ("more"); } } 
        public static IAsset more_settings { get {return Get ("more_settings"); } } 
        public static IAsset mousedown_alt_12 { get {return Get ("mousedown_alt_12"); } } 
        public static IAsset mouseover_alt_12 { get {return Get ("mouseover_alt_12"); } } 
        public static IAsset move_back { get {return Get ("move_back"); } } 
        public static IAsset move_dynamic_panel_state_down { get {return Get ("move_dynamic_panel_state_down"); } } 
        public static IAsset move_dynamic_panel_state_up { get {return Get ("move_dynamic_panel_state_up"); } } 
        public static IAsset move_forward { get {return Get ("move_forward"); } } 
        public static IAsset move_handler { get {return Get ("move_handler"); } } 
        public static IAsset multi { get {return Get ("multi"); } } 
        public static IAsset new_16 { get {return Get ("new_16"); } } 
        public static IAsset news { get {return Get ("news"); } } 
        public static IAsset nine_slice { get {return Get ("nine_slice"); } } 
        public static IAsset notes_pane { get {return Get ("notes_pane"); } } 
        public static IAsset notice_alert { get {return Get ("notice_alert"); } } 
        public static IAsset open_16 { get {return Get ("open_16"); } } 
        public static IAsset open_dialog { get {return Get ("open_dialog"); } } 
        public static IAsset open_dialog_1 { get {return Get ("open_dialog_1"); } } 
        public static IAsset open_folders { get {return Get ("open_folders"); } } 
        public static IAsset outdent_16 { get {return Get ("outdent_16"); } } 
        public static IAsset outer_shadow { get {return Get ("outer_shadow"); } } 
        public static IAsset outer_shadow_12 { get {return Get ("outer_shadow_12"); } } 
        public static IAsset outline_pane { get {return Get ("outline_pane"); } } 
        public static IAsset overflow_icon { get {return Get ("overflow_icon"); } } 
        /// <summary>
        /// page, page_bw and page_color are unrelated as far as the lookup goes. The manager builds
        /// and caches each one on its own first read, so reading page does not load the other two.
        /// </summary>
        public static IAsset page { get {return Get ("page"); } } 
        public static IAsset page_bw { get {return Get ("page_bw"); } } 
        public static IAsset page_color { get {return Get ("page_color"); } } 
        public static IAsset palette { get {return Get ("palette"); } } 
        public static IAsset palm_tree { get {return Get ("palm_tree"); } } 
        public static IAsset password_icon_2x { get {return Get ("password_icon_2x"); } } 
        public static IAsset paste_16 { get {return Get ("paste_16"); } } 
        public static IAsset pen { get {return Get ("pen"); } } 
        public static IAsset pen_on { get {return Get ("pen_on"); } } 
        public static IAsset pencil_with_knockout { get {return Get ("pencil_with_knockout"); } } 
        public static IAsset picto_arrow_1 { get {return Get ("picto_arrow_1"); } } 
        public static IAsset placeholder_icon { get {return Get ("placeholder_icon"); } } 
        public static IAsset plus_12 { get {return Get ("plus_12"); } } 
        public static IAsset point_tool { get {return Get ("point_tool"); } } 
        public static IAsset preview { get {return Get ("preview"); } } 
        public static IAsset preview_16 { get {return Get ("preview_16"); } } 
        public static IAsset print_16 { get {return Get ("print_16"); } } 
        public static IAsset profile_icon { get {return Get ("profile_icon"); } } 
        public static IAsset prop_settings { get {return Get ("prop_settings"); } } 
        public static IAsset publish { get {return Get ("publish"); } } 
        public static IAsset radio_button_icon { get {return Get ("radio_button_icon"); } } 
        public static IAsset radius { get {return Get ("radius"); } } 
        public static IAsset redo_16 { get {return Get ("redo_16"); } } 
        public static IAsset redo_tiny { get {return Get ("redo_tiny"); } } 
        public static IAsset repeater_icon { get {return Get ("repeater_icon"); } } 
        public static IAsset reset { get {return Get ("reset"); } } 
        public static IAsset right_align { get {return Get ("right_align"); } } 
        public static IAsset right_radio { get {return Get ("right_radio"); } } 
        public static IAsset rotate { get {return Get ("rotate"); } } 
        public static IAsset rotation { get {return Get ("rotation"); } } 
        public static IAsset rounded_turns { get {return Get ("rounded_turns"); } } 
        public static IAsset rp_file_icon { get {return Get ("rp_file_icon"); } } 
        public static IAsset rp_lib_file_icon { get {return Get ("rp_lib_file_icon"); } } 
        public static IAsset rp_logo { get {return Get ("rp_logo"); } } 
        public static IAsset rp_logo_75 { get {return Get ("rp_logo_75"); } } 
        public static IAsset rp_logo_tiny { get {return Get ("rp_logo_tiny"); } } 
        public static IAsset save_16 { get {return Get ("save_16"); } } 
        public static IAsset save_tiny { get {return Get ("save_tiny"); } } 
        public static IAsset scroll_both { get {return Get ("scroll_both"); } } 
        public static IAsset scroll_horizontal { get {return Get ("scroll_horizontal"); } } 
        public static IAsset scroll_vertical { get {return Get ("scroll_vertical"); } } 
        public static IAsset search { get {return Get ("search"); } } 
        public static IAsset select_all { get {return Get ("select_all"); } } 
        public static IAsset select_all_children { get {return Get ("select_all_children"); } } 
        public static IAsset select_contained { get {return Get ("select_contained"); } } 
        public static IAsset select_intersected { get {return Get ("select_intersected"); } } 
        public static IAsset select_intersected_on { get {return Get ("select_intersected_on"); } } 
        public static IAsset select_none { get {return Get ("select_none"); } } 
        public static IAsset selected_alt_12 { get {return Get ("selected_alt_12"); } } 
        public static IAsset send_bottom { get {return Get ("send_bottom"); } } 
        public static IAsset send_top { get {return Get ("send_top"); } } 
        public static IAsset settings_less { get {return Get ("settings_less"); } } 
        public static IAsset settings_more { get {return Get ("settings_more"); } } 
        public static IAsset share_cloud { get {return Get ("share_cloud"); } } 
        public static IAsset sharp_turns { get {return Get ("sharp_turns"); } } 
        public static IAsset show { get {return Get ("show"); } } 
        public static IAsset show_all_props { get {return Get ("show_all_props"); } } 
        public static IAsset show_layer { get {return Get ("show_layer"); } } 
        public static IAsset single_key_no { get {return Get ("single_key_no"); } } 
        public static IAsset single_key_yes { get {return Get ("single_key_yes"); } } 
        public static IAsset sitemap_and_masters_new_page { get {return Get ("sitemap_and_masters_new_page"); } } 
        public static IAsset sitemap_flow_icon { get {return Get ("sitemap_flow_icon"); } } 
        public static IAsset slice { get {return Get ("slice"); } } 
        public static IAsset slice_small { get {return Get ("slice_small"); } } 
        public static IAsset spec { get {return Get ("spec"); } } 
        public static IAsset straight { get {return Get ("straight"); } } 
        public static IAsset strikethrough { get {return Get ("strikethrough"); } } 
        public static IAsset style_edit { get {return Get ("style_edit"); } } 
        public static IAsset style_pane { get {return Get ("style_pane"); } } 
        public static IAsset style_update { get {return Get ("style_update"); } } 
        public static IAsset subtract { get {return Get ("subtract"); } } 
        public static IAsset sun { get {return Get ("sun"); } } 
        public static IAsset swatches { get {return Get ("swatches"); } } 
        public static IAsset table_icon { get {return Get ("table_icon"); } } 
        public static IAsset team_browse_project_history { get {return Get ("team_browse_project_history"); } } 
        public static IAsset team_check_in { get {return Get ("team_check_in"); } } 
        public static IAsset team_check_in_everything { get {return Get ("team_check_in_everything"); } } 
        public static IAsset team_check_out { get {return Get ("team_check_out"); } } 
        public static IAsset team_checkedin { get {return Get ("team_checkedin"); } } 
        public static IAsset team_checkedout { get {return Get ("team_checkedout"); } } 
        public static IAsset team_conflict { get {return Get ("team_conflict"); } } 
        public static IAsset team_externalcheckedout { get {return Get ("team_externalcheckedout"); } } 
        public static IAsset team_file_icon { get {return Get ("team_file_icon"); } } 
        public static IAsset team_get_changes_directory { get {return Get ("team_get_changes_directory"); } } 
        public static IAsset team_lib_file_icon { get {return Get ("team_lib_file_icon"); } } 
        public static IAsset team_new { get {return Get ("team_new"); } } 
        public static IAsset team_send_all_changes { get {return Get ("team_send_all_changes"); } } 
        public static IAsset team_send_changes_directory { get {return Get ("team_send_changes_directory"); } } 
        public static IAsset team_unsafe { get {return Get ("team_unsafe"); } } 
        public static IAsset text_area_icon { get {return Get ("text_area_icon"); } } 
        public static IAsset text_color { get {return Get ("text_color"); } } 
        public static IAsset text_props { get {return Get ("text_props"); } } 
        public static IAsset text_shadow { get {return Get ("text_shadow"); } } 
        public static IAsset text_shadow_12 { get {return Get ("text_shadow_12"); } } 
        public static IAsset toolbar_account_button_caret { get {return Get ("toolbar_account_button_caret"); } } 
        public static IAsset top { get {return Get ("top"); } } 
        public static IAsset top_left { get {return Get ("top_left"); } } 
        public static IAsset tour_image { get {return Get ("tour_image"); } } 
        public static IAsset training_1 { get {return Get ("training_1"); } } 
        public static IAsset training_2 { get {return Get ("training_2"); } } 
        public static IAsset training_3 { get {return Get ("training_3"); } } 
        public static IAsset training_4 { get {return Get ("training_4"); } } 
        public static IAsset transparency_checkerbox { get {return Get ("transparency_checkerbox"); } } 
        public static IAsset trash { get {return Get ("trash"); } } 
        public static IAsset tree_node_object_icon { get {return Get ("tree_node_object_icon"); } } 
        /// <summary>
        /// The tree0 and tree1 keys come in collapsed and expanded pairs. The digit belongs to the
        /// name, and because it follows no underscore, GetHiDpiName does not treat it as a scale
        /// number.
        /// </summary>
        public static IAsset tree0_collapsed { get {return Get ("tree0_collapsed"); } } 
        public static IAsset tree0_expanded { get {return Get ("tree0_expanded"); } } 
        public static IAsset tree1_collapsed { get {return Get ("tree1_collapsed"); } } 
        public static IAsset tree1_expanded { get {return Get ("tree1_expanded"); } } 
        public static IAsset turn_up { get {return Get ("turn_up"); } } 
        public static IAsset twitter { get {return Get ("twitter"); } } 
        public static IAsset underline { get {return Get ("underline"); } } 
        public static IAsset undo_16 { get {return Get ("undo_16"); } } 
        public static IAsset undo_tiny { get {return Get ("undo_tiny"); } } 
        public static IAsset ungroup { get {return Get ("ungroup"); } } 
        public static IAsset unite { get {return Get ("unite"); } } 
        public static IAsset unlink_widget { get {return Get ("unlink_widget"); } } 
        public static IAsset unlinked_12 { get {return Get ("unlinked_12"); } } 
        public static IAsset unlock { get {return Get ("unlock"); } } 
        public static IAsset unlock_ratio { get {return Get ("unlock_ratio"); } } 
        public static IAsset up { get {return Get ("up"); } } 
        public static IAsset vector_fit_height { get {return Get ("vector_fit_height"); } } 
        public static IAsset vector_fit_width { get {return Get ("vector_fit_width"); } } 
        public static IAsset vertical_line_icon { get {return Get ("vertical_line_icon"); } } 
        public static IAsset views_left { get {return Get ("views_left"); } } 
        public static IAsset views_right { get {return Get ("views_right"); } } 
        public static IAsset warning { get {return Get ("warning"); } } 
        public static IAsset welcome_9_beta { get {return Get ("welcome_9_beta"); } } 
        /// <summary>
        /// Welcome_Background and WindowResize keep their capital letters in the key. Like every
        /// other key, the exact string is what the manager's dictionaries are searched with.
        /// </summary>
        public static IAsset Welcome_Background { get {return Get ("Welcome_Background"); } } 
        public static IAsset welcome_banner_no_recent_2x { get {return Get ("welcome_banner_no_recent_2x"); } } 
        public static IAsset welcome_banner_recents_2x { get {return Get ("welcome_banner_recents_2x"); } } 
        public static IAsset welcome_logo_dark { get {return Get ("welcome_logo_dark"); } } 
        public static IAsset welcome_logo_light { get {return Get ("welcome_logo_light"); } } 
        public static IAsset welcome_prototype_example_2x { get {return Get ("welcome_prototype_example_2x"); } } 
        public static IAsset widget_hide_unnamed { get {return Get ("widget_hide_unnamed"); } } 
        public static IAsset widget_show_unnamed { get {return Get ("widget_show_unnamed"); } } 
        public static IAsset widgets_below { get {return Get ("widgets_below"); } } 
        public static IAsset widgets_right { get {return Get ("widgets_right"); } } 
        public static IAsset WindowResize { get {return Get ("WindowResize"); } } 
        /// <summary>
        /// These two names put 2x and 4x straight after other letters with no underscore before the
        /// number. The suffix that GetHiDpiName inspects, the text after the last underscore, is
        /// therefore netScaling2x rather than a bare number.
        /// </summary>
        public static IAsset wnd_netScaling2x { get {return Get ("wnd_netScaling2x"); } } 
        public static IAsset wnd_netScaling4x { get {return Get ("wnd_netScaling4x"); } } 
        /// <summary>
        /// Each wnd_size key embeds two dimensions joined by an x. These properties treat the whole
        /// string as an opaque key, and nothing here parses the numbers into sizes.
        /// </summary>
        public static IAsset wnd_size_184x40 { get {return Get ("wnd_size_184x40"); } } 
        public static IAsset wnd_size_241x59 { get {return Get ("wnd_size_241x59"); } } 
        public static IAsset wnd_size_295x80 { get {return Get ("wnd_size_295x80"); } } 
        public static IAsset wnd_size_399x137 { get {return Get ("wnd_size_399x137"); } } 
        public static IAsset wnd_size_544x200 { get {return Get ("wnd_size_544x200"); } } 
        public static IAsset wnd_size_641x284 { get {return Get ("wnd_size_641x284"); } } 
        public static IAsset wnd_size_767x359 { get {return Get ("wnd_size_767x359"); } } 
        public static IAsset wnd_size_845x400 { get {return Get ("wnd_size_845x400"); } } 
        public static IAsset wnd_size_928x158 { get {return Get ("wnd_size_928x158"); } } 
        public static IAsset wnd_size_976x450 { get {return Get ("wnd_size_976x450"); } } 
        public static IAsset wnd_size_991x283 { get {return Get ("wnd_size_991x283"); } } 
        /// <summary>
        /// The Full and Limited variants end in 1X, 2X or 4X with a capital X and no underscore
        /// before the digit. They are fixed keys like the rest and are not produced by the scaling
        /// logic in the manager.
        /// </summary>
        public static IAsset wnd_sizeFull1X { get {return Get ("wnd_sizeFull1X"); } } 
        public static IAsset wnd_sizeFull2X { get {return Get ("wnd_sizeFull2X"); } } 
        public static IAsset wnd_sizeFull4X { get {return Get ("wnd_sizeFull4X"); } } 
        public static IAsset wnd_sizeLimited1X { get {return Get ("wnd_sizeLimited1X"); } } 
        public static IAsset wnd_image_18 { get {return Get (""); } } 
        public static IAsset wnd_image_19 { get {return Get (""); } } 
        public static IAsset wnd_image_20 { get {return Get (""); } } 
        public static IAsset wnd_image_21 { get {return Get (""); } } 
        public static IAsset wnd_image_22 { get {return Get (""); } } 
        public static IAsset wnd_image_23 { get {return Get (""); } } 
        public static IAsset wnd_image_24 { get {return Get (""); } } 
        public static IAsset wnd_image_25 { get {return Get (""); } } 
        public static IAsset wnd_image_26 { get {return Get (""); } } 
        public static IAsset wnd_image_27 { get {return Get (""); } } 
        public static IAsset wnd_image_28 { get {return Get (""); } } 
        public static IAsset wnd_image_29 { get {return Get (""); } } 
        public static IAsset wnd_image_30 { get {return Get (""); } } 
        public static IAsset wnd_image_31 { get {return Get (""); } } 
        public static IAsset wnd_image_32 { get {return Get (""); } } 
        public static IAsset wnd_image_33 { get {return Get (""); } } 
        /// <summary>
        /// A property on its own only forwards a string. It works only if a stream with exactly
        /// that key is present in the manager, for example one added through AddStream. Otherwise
        /// debug builds throw and other builds return the first cached asset.
        /// </summary>
        public static IAsset zoom { get {return Get ("zoom"); } } 

        /// <summary>
        /// Loads assets from the packaged streams on first use and caches them.
        /// </summary>
        private class AssetManager : AssetSource {
            /// <summary>
            /// _assets caches each asset the indexer builds, keyed by the string used to request
            /// it. Entries are added only after a successful build, and the non-debug fallback for
            /// unknown keys returns the first entry from here.
            /// </summary>
            private readonly SafeDictionary<string, IAsset> _assets;
            /// <summary>
            /// _streams holds the raw data for every known name, and the indexer builds assets from
            /// it. It is internal so that Resources.All can return this same dictionary. AddStream
            /// writes into it, and GetStream reads from it.
            /// </summary>
            internal readonly SafeDictionary<string, Stream> _streams;
            /// <summary>
            /// _hiDpiNames memoizes GetHiDpiName per base name. The code reads a null result as not
            /// yet searched, and it stores an empty string to record that a search found no
            /// variant.
            /// </summary>
            private readonly SafeDictionary<string, string> _hiDpiNames;
            /// <summary>
            /// PackageName is a public field that the static constructor sets before the manager is
            /// stored in Resources._manager.
            /// </summary>
            public string PackageName;

            /// <summary>
            /// Lazy lookup with caching, tried in this order: reject a null or empty key, return a
            /// cached asset, build an image from a stream stored under the key, build a vector from
            /// a second stream name derived from the key, and otherwise throw or fall back. Only
            /// the two build paths write to _assets. Example: the first read of add, with a stream
            /// named add, takes the image path, names the asset add and caches it. The second read
            /// returns that same object from the cache step.
            /// </summary>
            public IAsset this[string key] {
                get {
                    // A null or empty key returns null without touching any dictionary, so callers
                    // of Get must cope with a null asset for such keys.
                    if (string.IsNullOrEmpty(key)) {
                        return null;
                    }
                    // A null result is treated as a cache miss. ContainsKey is not called first,
                    // so this relies on the dictionary's indexer yielding null for an unknown key
                    // instead of throwing, the same reliance GetHiDpiImage has on _hiDpiNames.
                    var asset = _assets[key];
                    if (asset != null) {
                        return asset;
                    }
                    // The image path is chosen when a stream exists under the key itself, because
                    // that check comes before the vector check.
                    if (_streams.ContainsKey(key)) {
                        // The stream passed to the factory is the one stored in _streams; no copy
                        // is made here before the call. The factory instance is fetched through
                        // GetInstance on every build.
                        asset = ImageAssetFactory.GetInstance().Create(_streams[key], false, true);
                    } else if (_streams.ContainsKey(key + "")) {
                        // The vector path hands the stored stream to VectorAsset.Load. It is
                        // reached only when no stream is stored under the key itself.
                        asset = VectorAsset.Load(_streams[key + ""]);
                    } else {
                        // What happens to an unknown key depends on the build. With
                        // AppEnvironment.IsDebug set, it throws KeyNotFoundException, so a
                        // misspelt key shows up at once instead of drawing some other asset.
                        if (AppEnvironment.IsDebug) {
                            throw new KeyNotFoundException("" + key);
                        }
                        // Outside debug builds, an unknown key gets whatever asset enumerates
                        // first in the cache. Nothing is cached under the unknown key, so every
                        // later read repeats both stream checks. If no asset has been built yet,
                        // Enumerable.First finds no element and throws InvalidOperationException.
                        return _assets.First().Value;
                    }
                    // Source and Name are set before the asset enters the cache. Every cached
                    // asset therefore points back to this manager and carries the exact key it was
                    // requested with.
                    asset.Source = this;
                    asset.Name = key;
                    // This is the only place the indexer caches anything. A later AddStream under
                    // the same key does not replace this entry, so the first build stays in use.
                    _assets[key] = asset;
                    return asset;
                }
            }

            /// <summary>
            /// Reports whether a name is already built or has a raw stream. GetHiDpiName uses it to
            /// accept a candidate name without building the asset.
            /// </summary>
            private bool Contains(string key) {
                if (_assets.ContainsKey(key)) {
                    return true;
                }
                return _streams.ContainsKey(key);
            }

            /// <summary>
            /// Returns a higher-density variant of name, or null when none exists. The variant name
            /// is found once per base name by GetHiDpiName and memoized. The asset itself then
            /// comes through the indexer, so it is built and cached under its own name like any
            /// other key. The memo is keyed by name alone, so a later call with a different scale
            /// reuses the name found by the first call.
            /// </summary>
            public IAsset GetHiDpiImage(string name, int scale = 2) {
                var hiDpiName = _hiDpiNames[name];
                // A null memo entry means this name has not been searched yet. The search result
                // is stored even when it is empty, so a failed search is not repeated on later
                // calls.
                if (hiDpiName == null) {
                    hiDpiName = GetHiDpiName(name, scale);
                    _hiDpiNames[name] = hiDpiName;
                }
                // An empty variant name ends the call with null. A missing variant therefore never
                // reaches the indexer, neither its debug exception nor its non-debug fallback.
                if (!StringUtils.HasValue(hiDpiName)) {
                    return null;
                }
                // Going through the indexer means a variant found here is built on first use and
                // cached in _assets under the variant name.
                return this[hiDpiName];
            }

            /// <summary>
            /// Searches for a variant name in two steps and returns an empty string when neither
            /// step finds a known asset or stream. The first candidate is made by formatting name
            /// and scale together, and it wins if Contains accepts it. Otherwise the number at the
            /// end of name is scaled: the text after the last underscore must match a pattern whose
            /// first group parses as an integer and whose second group is kept unchanged.
            /// </summary>
            private string GetHiDpiName(string name, int scale) {
                var candidate = string.Format("", name, scale);
                if (Contains(candidate)) {
                    return candidate;
                }
                // A name with no underscore gives -1, and one whose only underscore is the first
                // character gives 0. Both end the search here with an empty result.
                int separator = name.LastIndexOf('_');
                if (separator <= 0) {
                    return "";
                }
                // The suffix is everything after the last underscore. For align_bottom_12 the
                // separator is at index 12 and the length is 15, so Substring takes 15 minus 12
                // minus 1, that is 2 characters starting at index 13, giving 12.
                var suffix = name.Substring(separator + 1, name.Length - separator - 1);
                var match = new Regex("").Match(suffix);
                // When the suffix does not fit the pattern, the search stops with an empty string
                // and no candidate is tried.
                if (!match.Success) {
                    return "";
                }
                // int.Parse throws FormatException on text that is not an integer and
                // OverflowException outside the Int32 range. The first group must therefore
                // capture digits that fit.
                int baseScale = int.Parse(match.Groups[1].Value);
                // The new name keeps everything up to and including the last underscore, puts
                // baseScale times scale in place of the number, and appends the second group
                // unchanged. For align_bottom_12 at scale 2, with 12 in the first group and
                // nothing in the second, the candidate is align_bottom_24.
                candidate = name.Substring(0, separator + 1) + (baseScale * scale).ToString() + match.Groups[2].Value;
                // The scaled name is returned only when Contains finds it as a built asset or a
                // stored stream. A name assembled from the pattern is never assumed to exist.
                if (!Contains(candidate)) {
                    return "";
                }
                return candidate;
            }

            /// <summary>
            /// Stores or replaces the stream under name. It leaves _assets and _hiDpiNames alone,
            /// so an asset already built for that name, or a memoized search that found nothing,
            /// keeps its old result after the new stream arrives.
            /// </summary>
            public void AddStream(string name, MemoryStream stream) {
                _streams[name] = stream;
            }

            /// <summary>
            /// Returns the stored stream for name as it is, without resetting or wrapping it. For a
            /// name with no stream, the result is whatever the dictionary's indexer gives for a
            /// missing key.
            /// </summary>
            public Stream GetStream(string name) {
                return _streams[name];
            }

            /// <summary>
            /// All three dictionaries start empty. Until streams are added every key misses, and in
            /// non-debug builds the indexer's fallback has no first asset to return.
            /// </summary>
            public AssetManager() {
                _assets = new SafeDictionary<string, IAsset>();
                _streams = new SafeDictionary<string, Stream>();
                _hiDpiNames = new SafeDictionary<string, string>();
            }
        }
    }
}
