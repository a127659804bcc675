/*
 * Model object for a named widget with an optional target, exposing a prefixed display name.
 */
using System;
using ModelObject = global::eI6b.FI6j;

namespace Quaratia.DocumentModel.RpControls
{
    public class RpWidget : ModelObject, IRpControl
    {
        public RpWidget(AnonContext context, Guid id) : base(context, id)
        {
        }

        public string DisplayName
        {
            get
            {
                // A null or empty Name gives an empty display name, not the bare prefix.
                if (string.IsNullOrEmpty(Name))
                {
                    return "";
                }
                return Strings.RpWidget_NamePrefix + Name;
            }
        }

        public string Name { get; set; }

        public Guid TargetId { get; set; }

        public WidgetTarget Target { get; set; }

        public override string TypeName
        {
            get { return Strings.RpWidget_TypeName; }
        }

        public bool IsReadOnly()
        {
            return false;
        }

        /// <summary>
        /// Only Target is checked; TargetId plays no part.
        /// </summary>
        public bool HasTarget => Target != null;
    }
}
