/*
 * Adds the per-item data a repeater needs on top of the shared rendering context: sequences of
 * values, states, brushes and widgets, plus paging and editing settings. Every setter is
 * protected, so only a subclass can fill these in, while any holder of the object can read them.
 * Because the inherited Clone is a memberwise copy, a clone refers to the same sequence objects as
 * its source.
 */
namespace Repeaters {
    public abstract class RepeaterContextValueProperties: Rendering.RepeaterContextProperties {
        
        /// <summary>
        /// The four sequences are typed as IEnumerable, so readers can only enumerate them, and
        /// each stays null until a subclass assigns it; nothing here turns a lazily built sequence
        /// into a stored list.
        /// </summary>
        private System.Collections.Generic.IEnumerable<double> localData;
        
        public System.Collections.Generic.IEnumerable<double> LocalData {
            get {
                return this.localData;
            }
            protected set {
                this.localData = value;
            }
        }
        
        private System.Collections.Generic.IEnumerable<Quaratia.Platform.ControlState> localStates;
        
        public System.Collections.Generic.IEnumerable<Quaratia.Platform.ControlState> LocalStates {
            get {
                return this.localStates;
            }
            protected set {
                this.localStates = value;
            }
        }
        
        private System.Collections.Generic.IEnumerable<uABq.BrushBase> localLayout;
        
        public System.Collections.Generic.IEnumerable<uABq.BrushBase> LocalLayout {
            get {
                return this.localLayout;
            }
            protected set {
                this.localLayout = value;
            }
        }
        
        private System.Collections.Generic.IEnumerable<AxShape.AxLinePen> widgets;
        
        public System.Collections.Generic.IEnumerable<AxShape.AxLinePen> Widgets {
            get {
                return this.widgets;
            }
            protected set {
                this.widgets = value;
            }
        }
        
        /// <summary>
        /// ItemsPerPage and Start are stored without range checks, so zero or negative values are
        /// kept as set; both read as 0 until a subclass assigns them.
        /// </summary>
        private int itemsPerPage;
        
        public int ItemsPerPage {
            get {
                return this.itemsPerPage;
            }
            protected set {
                this.itemsPerPage = value;
            }
        }
        
        private int start;
        
        public int Start {
            get {
                return this.start;
            }
            protected set {
                this.start = value;
            }
        }
        
        private bool editItems;
        
        public bool EditItems {
            get {
                return this.editItems;
            }
            protected set {
                this.editItems = value;
            }
        }
        
        private bool editCurrentItem;
        
        public bool EditCurrentItem {
            get {
                return this.editCurrentItem;
            }
            protected set {
                this.editCurrentItem = value;
            }
        }
        
        private KABK.fABu placementType;
        
        public KABK.fABu PlacementType {
            get {
                return this.placementType;
            }
            protected set {
                this.placementType = value;
            }
        }
        
        private bool editAllAdaptive;
        
        public bool EditAllAdaptive {
            get {
                return this.editAllAdaptive;
            }
            protected set {
                this.editAllAdaptive = value;
            }
        }
        
        /// <summary>
        /// Protected, so instances exist only as part of a subclass, which is then responsible for
        /// assigning the protected-set members.
        /// </summary>
        protected RepeaterContextValueProperties() {
        }
    }
}
