/*
 * A command that accepts only boolean values and also carries an image and an appearance vector.
 * Assigning Image raises OnImageChange every time, even for the same image; its event store is
 * created with the object rather than on first subscription.
 */
using System;

namespace CommandModel.Toggles
{
    public class ImageToggleCommand : Command
    {
        public ImageToggleCommand(Quaratia.Platform.Component.Commands.CommandType type) : base(type)
        {
        }

        global::Quaratia.Geometry.Vector2D appearance;
        public global::Quaratia.Geometry.Vector2D Appearance
        {
            get => appearance;
            set => appearance = value;
        }

        public event EventHandler OnImageChange
        {
            add
            {
                imageChanged.Add(value, true);
            }
            remove
            {
                imageChanged.Remove(value);
            }
        }

        readonly pIyO.SimpleWeakEvent imageChanged = new pIyO.SimpleWeakEvent();

        EAkj.xAkT image;
        public EAkj.xAkT Image
        {
            get => image;
            set
            {
                image = value;
                imageChanged.Raise(this, new EventArgs());
            }
        }

        /// <summary>
        /// Only the setter is overridden; any non-bool value, null included, throws before the base
        /// setter runs, so no event is raised.
        /// </summary>
        public override object Value 
        { 
            set
            {
                if (value is bool == false)
                    throw new InvalidOperationException("Toggle only supports boolean values");
                base.Value = value;
            }
        }
    }
}
