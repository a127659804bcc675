/*
 * Records a raised event's name under its own Guid, kept separate from the base object's id.
 */
using System;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxRaisedEventInfo : global::pxsC.gxsT
    {
        public override string TypeName
        {
            get { return "RaisedEventInfo"; }
        }

        private Guid _RaisedEventInfoId;
        public Guid RaisedEventInfoId
        {
            get { return _RaisedEventInfoId; }
            // The setter is private, so only the name constructor assigns this id.
            private set
            {
                _RaisedEventInfoId = value;
            }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
            }
        }

        public IxRaisedEventInfo(gzw.qzn options, string name)
            : base(options)
        {
            Name = name;
            RaisedEventInfoId = Guid.NewGuid();
        }

        /// <summary>
        /// This overload sets neither Name nor RaisedEventInfoId, so both keep their default
        /// values.
        /// </summary>
        public IxRaisedEventInfo(gzw.qzn options, Guid id)
            : base(options, id)
        {
        }
    }
}
