/*
 * Editor for a SetRepeaterToDataSetActionViewModel. A toggle chooses the repeater's own data set,
 * and a row with a caption and a 200-wide list chooses another one. jM25 binds an action, or
 * deactivates the control when given null. After that, the toggle and the list write
 * SetOtherLocalDataSet, and list indexes are used directly as positions in columns.
 */
namespace xic {
    using Quaratia.Platform;
    using System;
    using System.Collections.Generic;

    public class OiB : Tto.JnPProvider {
        private Htz.utm toggleButton;
        private global::MelsaVan.Models.Grid.GridTrackSizeList columnRow;
        private Qf6.QfZ columnList;
        /// <summary>
        /// Indexed in parallel with columnList: the selected index picks an entry here, and jM25
        /// maps the current data set back to an index.
        /// </summary>
        private readonly List<CF6.oFZ> columns;
        private RepeaterDataSetActionViewModels.SetRepeaterToDataSetActionViewModel action;

        /// <summary>
        /// Starts the column list empty and builds the layout. A's twin
        /// RepeaterActions.Controls.RepeaterDataSetLinkControl (same texts at A 188846/188900,
        /// C = A - 4066) lost its constructor too; what it filled the list with is not known, so
        /// nothing adds columns here and switching the toggle off needs a filled list.
        /// </summary>
        public OiB() {
            VxDz.txDm.oWct5B();
            columns = new List<CF6.oFZ>();
            BuildLayout();
        }

        private void BuildLayout() {
            VnM.jni layout = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            layout.Margin = new global::Quaratia.RectD(10d, 0d, 10d, 0d);
            layout.zsCZ(10d);

            toggleButton = new Htz.utm("", ControlSize.Regular, true, false, false, true);
            toggleButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(184780));

            global::MelsaVan.Models.Grid.GridTrackSizeList row = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            row.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // The fixed 200 track matches the list width set below with VskV.
            row.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(200d, double.MinValue) });
            row.eshP(10d);
            columnRow = row;

            V0H.TextLabel caption = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            caption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(184834));

            Qf6.QfZ list = new Qf6.QfZ();
            list.VskV(200d);
            list.zskA(false);
            list.ys3i(true);
            columnList = list;
            columnList.Bs1I(new EventHandler<tvx.evs>(OnColumnSelected));

            // No action is bound yet, so IsToggled returns false: the toggle starts off and the
            // column row starts active.
            toggleButton.Selected = IsToggled;
            columnRow.SetActive(!toggleButton.Selected);
            toggleButton.Av6m(new EventHandler(OnToggleClicked));

            columnRow.AddControls(new GnV.JnP[] { caption, columnList });
            layout.AddControls(new GnV.JnP[] { toggleButton, columnRow });
            Content = layout;
        }

        /// <summary>
        /// The model is written first. With the toggle on, the data set becomes null and the column
        /// row is deactivated.
        /// </summary>
        private void OnToggleClicked(object a, EventArgs b) {
            IsToggled = toggleButton.Selected;
            columnRow.SetActive(!toggleButton.Selected);
        }

        public RepeaterDataSetActionViewModels.SetRepeaterToDataSetActionViewModel SM2f() {
            return action;
        }

        /// <summary>
        /// A null action deactivates the whole control. Otherwise the toggle mirrors GetSetToSelf,
        /// and the list selects the action's data set, falling back to index 0 when IndexOf returns
        /// -1.
        /// </summary>
        public void jM25(RepeaterDataSetActionViewModels.SetRepeaterToDataSetActionViewModel a) {
            action = a;

            if (SM2f() == null) {
                SetActive(false);
                return;
            }

            SetActive(true);
            toggleButton.Selected = IsToggled;

            int index = columns.IndexOf(SM2f().GetOtherLocalDataSet());
            columnList.Fsku((index != -1) ? index : 0);
        }

        /// <summary>
        /// The getter reads GetSetToSelf, but the setter only calls SetOtherLocalDataSet: null when
        /// value is true, the first column otherwise.
        /// </summary>
        private bool IsToggled {
            get {
                if (SM2f() == null) {
                    return false;
                }

                return SM2f().GetSetToSelf();
            }
            set {
                SM2f().SetOtherLocalDataSet(value ? null : columns[0]);

                // Reads the flag back from the model after the write. When it is false the list
                // shows index 0, the same entry just stored.
                if (!IsToggled) {
                    columnList.Fsku(0);
                }
            }
        }

        /// <summary>
        /// The list is taken from the sender, and its selected index is used directly as a position
        /// in columns.
        /// </summary>
        private void OnColumnSelected(object a, tvx.evs b) {
            Qf6.QfZ list = a as Qf6.QfZ;
            SM2f().SetOtherLocalDataSet(columns[list.sskJ()]);
        }
    }

}
