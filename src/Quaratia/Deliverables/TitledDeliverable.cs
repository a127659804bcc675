/*
 * Models a deliverable that owns a content object and decides its shown title: Title returns
 * CustomTitle when UseCustomTitle is set and the content's name otherwise. Both constructors start
 * the custom title as an empty string, and the active flag and the title choice are plain stored
 * values.
 */
using System;

using Quaratia.Compile;

namespace Quaratia.Deliverables
{
    /// <summary>
    /// A deliverable whose displayed title is either the content's name or a custom title.
    /// </summary>
    public class TitledDeliverable : DeliverableDefinition
    {
        private DeliverableContent _content;
        private bool _isActive;
        private string _customTitle;
        private bool _useCustomTitle;

        public TitledDeliverable(ProjectDocument document)
            : base(document)
        {
            CustomTitle = "";
            // The content is built here, with this deliverable passed to it as its compiler; the
            // id-based constructor leaves Content unset.
            Content = new DeliverableContent((DeliverableCompiler)this);
        }

        public TitledDeliverable(Guid id, Guid ownerId)
            : base(id, ownerId)
        {
            CustomTitle = "";
        }

        public DeliverableContent Content
        {
            get { return _content; }
            private set { _content = value; }
        }

        public string ContentName
        {
            get { return Content.Name; }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public string CustomTitle
        {
            get { return _customTitle; }
            set { _customTitle = value; }
        }

        public bool UseCustomTitle
        {
            get { return _useCustomTitle; }
            set { _useCustomTitle = value; }
        }

        public string Title
        {
            // Example: with UseCustomTitle false, the result is Content.Name even when CustomTitle
            // holds text.
            get { return UseCustomTitle ? CustomTitle : Content.Name; }
        }

        public override string TypeName
        {
            get { return StringTable.Lookup(28378); }
        }
    }
}
