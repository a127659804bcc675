/*
 * Repeater cell that shows a hand cursor while a dataset is selected and the default cursor
 * otherwise, rechecking on mouse enter and leave.
 */
using Quaratia;     
using Newtonsoft.Json;     
using Newtonsoft.Json.Serialization;     
namespace QuaratiaRP {      
    public partial class XmlRepeaterTable : OveTable<XmlRepeaterItem> {           
        public partial class XmlRepeaterCell : CellBase {               
            public override void OnMouseEnter(ControlEventInfo info) {                   
                base.OnMouseEnter(info);                   
                UpdateViewCursor();               
            }                      
            /// <summary>
            /// Leaving uses the same check as entering, so the hand cursor stays after leave while
            /// a dataset is selected.
            /// </summary>
            public override void OnMouseLeave(ControlEventInfo info) {                   
                base.OnMouseLeave(info);                   
                UpdateViewCursor();               
            }               
            /// <summary>
            /// Returns early when the cursor already matches, so UpdateView(false, false) runs only
            /// when the cursor actually changes.
            /// </summary>
            void UpdateViewCursor() {                   
                if (!DatasetSelected()) {                       
                    if (Cursor == Cursors.Default) {                           
                        return;                       
                    }                       
                    Cursor = Cursors.Default;                       
                    UpdateView(false, false);                       
                    return;                   
                }                   
                if (Cursor == Cursors.Hand) {                       
                    return;                   
                }                   
                Cursor = Cursors.Hand;               
                UpdateView(false, false);               
            }           
        }
    }
}
