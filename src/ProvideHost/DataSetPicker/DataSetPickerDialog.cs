/*
 * Lets the user filter a list by typing and then choose an entry. InitializeComponent lays out a
 * one-column grid that holds a title, the search box and a header whose content is the list. Each
 * text change runs the list's search again, and choosing an item accepts the dialog.
 */
using System;
using System.Linq;

namespace ProvideHost.DataSetPicker
{
    public class DataSetPickerDialog : CNUY.lNUB
    {
        #region Private fields



        /// <summary>
        /// Search box.
        /// </summary>
        private KUQl.PUQK searchBox;



        /// <summary>
        /// Search list.
        /// </summary>
        private urKz.OrKp searchList;



        #endregion
        #region Construction

        /// <summary>
        /// Builds the content of the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            WUWq.GridDefinition propertiesLayout = new WUWq.GridDefinition();
            {
                propertiesLayout.iUWR(new iU02.GridSize[] {
                    iU02.GridSize.PUWI});

                propertiesLayout.bUWD(new iU02.GridSize[] {
                    iU02.GridSize.VUWy,
                    iU02.GridSize.VUWy,
                    iU02.GridSize.PUWI});
                propertiesLayout.pUWp(5);
            }
            WUWq.GridDefinition properties = propertiesLayout;
            // 
            // firstTitle
            // 
            nUd5.yUdP firstTitle = new nUd5.yUdP("", null,
                Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, global::Quaratia.Platform.ControlSize.Regular, true);
            {
                firstTitle.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(189766));
            }
            // 
            // searchBox
            // 
            KUQl.PUQK searchBoxControl = new KUQl.PUQK();
            this.searchBox = searchBoxControl;
            {
                this.searchBox.xUfe(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(34970)));
                this.searchBox.KO99(new BAW8.BoundingBox(20, 5, 10, 0));
            }
            // 
            // variableSectionHeader1
            // 
            YUp2.JUpJ variableSectionHeader1 = new YUp2.JUpJ();
            {
                variableSectionHeader1.NUzB(false);
                variableSectionHeader1.eOsH(global::Quaratia.Platform.BorderStyle.FixedSingle);
                variableSectionHeader1.KO99(new BAW8.BoundingBox(20, 5, 10, 0));
                variableSectionHeader1.DLlo(lLQ0.ELQe.ULf1(30244));
            }
            // 
            // sectionBody1
            // 
            this.searchList = new urKz.OrKp();
            {
                this.searchList.nO94(false);
                this.searchList.gug(false);
                this.searchList.LKH(this.OnSearchListItemChosen);
            }
            variableSectionHeader1.Content = this.searchList;
            // 
            // properties
            // 
            properties.WOFX(new XOFN.YOFg[] { firstTitle, this.searchBox, variableSectionHeader1 });
            {
                this.Content = properties;
            }
            this.searchBox.FUv8(this.OnSearchTextChanged);
        }

        #endregion
        #region Event handlers

        /// <summary>
        /// Occurs when the text changes on the search box.
        /// </summary>
        private void OnSearchTextChanged(object sender, System.EventArgs e)
        {
            while (true)
            {
                this.searchList.Search(this.MatchesSearchText, "", false);
                break;
            }
        }

        private void OnSearchListItemChosen(object sender, B148.r144 e)
        {
            while (true)
            {
                this.TNUd().Accept();
                break;
            }
        }

        #endregion
        #region Methods

        private void SelectDataSet(
            System.Guid dataSetId)
        {
            while (true)
            {
                this.searchList.arKf(dataSetId);
                break;
            }
        }

        /// <summary>
        /// Case-insensitive substring match: the search text "sal" is found in "Sales Data" once
        /// both are lowered, and an empty search box matches every item.
        /// </summary>
        private bool MatchesSearchText(fD0.rDe item)
        {
            return item.Text.ToLower().Contains(this.searchBox.Text.ToLower());
        }

        #endregion
    }
}
