/*
 * Holds the per-render settings for a repeater control as a set of get/set properties with no
 * validation, so every value, including null, is stored as given and read back unchanged. Fields
 * start at their type's default value, such as false for the flags and null for Text, until a
 * caller assigns them. Clone gives a shallow memberwise copy, so a caller can derive a variant of
 * one context without altering the source, as long as it replaces shared referenced objects rather
 * than mutating them.
 */
using System;

namespace Rendering {
    /// <summary>
    /// Implements ICloneable so instances can be copied through the non-generic interface;
    /// subclasses inherit Clone and need no override for their own fields to be copied.
    /// </summary>
    public class RepeaterContextProperties: ICloneable {
        
        private Quaratia.Platform.ControlType controlType;
        
        public Quaratia.Platform.ControlType ControlType {
            get {
                return this.controlType;
            }
            set {
                this.controlType = value;
            }
        }
        
        private Quaratia.Platform.ControlState state;
        
        public Quaratia.Platform.ControlState State {
            get {
                return this.state;
            }
            set {
                this.state = value;
            }
        }
        
        private Quaratia.Platform.ControlContext context;
        
        public Quaratia.Platform.ControlContext Context {
            get {
                return this.context;
            }
            set {
                this.context = value;
            }
        }
        
        private Quaratia.Platform.ControlSize size;
        
        public Quaratia.Platform.ControlSize Size {
            get {
                return this.size;
            }
            set {
                this.size = value;
            }
        }
        
        private eAhI.tAhV agent;
        
        public eAhI.tAhV Agent {
            get {
                return this.agent;
            }
            set {
                this.agent = value;
            }
        }
        
        private global::Geometry.Rect instanceClass;
        
        public global::Geometry.Rect InstanceClass {
            get {
                return this.instanceClass;
            }
            set {
                this.instanceClass = value;
            }
        }
        
        private uABq.BrushBase layout;
        
        public uABq.BrushBase Layout {
            get {
                return this.layout;
            }
            set {
                this.layout = value;
            }
        }
        
        private string text;
        
        public string Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
            }
        }
        
        /// <summary>
        /// Kept separately from Text; nothing here keeps the two in step, so setting one leaves the
        /// other as it was.
        /// </summary>
        private T1Db.CompositeTextSpan renderString;
        
        public T1Db.CompositeTextSpan RenderString {
            get {
                return this.renderString;
            }
            set {
                this.renderString = value;
            }
        }
        
        private bool hasLink;
        
        public bool HasLink {
            get {
                return this.hasLink;
            }
            set {
                this.hasLink = value;
            }
        }
        
        private bool hasImage;
        
        public bool HasImage {
            get {
                return this.hasImage;
            }
            set {
                this.hasImage = value;
            }
        }
        
        private bool hasWidget;
        
        public bool HasWidget {
            get {
                return this.hasWidget;
            }
            set {
                this.hasWidget = value;
            }
        }
        
        /// <summary>
        /// Tree, Expanded and HasVChildren are independent flags; nothing here stops Expanded from
        /// being true while Tree is false.
        /// </summary>
        private bool tree;
        
        public bool Tree {
            get {
                return this.tree;
            }
            set {
                this.tree = value;
            }
        }
        
        private bool expanded;
        
        public bool Expanded {
            get {
                return this.expanded;
            }
            set {
                this.expanded = value;
            }
        }
        
        private bool hasVChildren;
        
        public bool HasVChildren {
            get {
                return this.hasVChildren;
            }
            set {
                this.hasVChildren = value;
            }
        }
        
        /// <summary>
        /// MemberwiseClone copies the runtime type, so a clone of a derived instance is that
        /// derived type with all its fields. Reference-typed fields point at the same objects as in
        /// the original, so mutating such an object through the clone also shows through the
        /// source. Callers must cast the object result.
        /// </summary>
        public object Clone() {
            return this.MemberwiseClone();
        }
    }
}
