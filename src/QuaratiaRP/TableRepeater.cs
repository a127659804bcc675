/*
 * Table subclass that rebuilds its items from defaults plus linkable widgets only when it has no
 * host, then reselects SelectedWidget before base population.
 */
using System.Linq;     
using Quaratia;     
using Quaratia.DocumentModel.Objects;    
using Quaratia.Platform;    
namespace QuaratiaRP {     
    public class TableRepeater : Table {
        public WidgetModel SelectedWidget {
            get;
            set;
        }

        public override void PopulateControl()         
        {
            if (GetHost() == null)
            {
                ClearItems();
                AddDefaultItems();
                // The lambda keeps only widgets that RepeaterFunctions.Linkable accepts.
                AddWidgetItems(SpecialWidgets.None, Quaratia.Platform.Containers.None, Quaratia.Platform.Containers.All, obj => RepeaterFunctions.Linkable(obj));
            }
            // Runs with or without a host, so SelectedWidget is reselected either way.
            SelectItem(null, SelectedWidget);
            base.PopulateControl();
        }     
    }
}
