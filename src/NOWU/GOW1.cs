using System;
using System.Diagnostics;
using KVZ4;
using SVST;
using UqpC;
using wORE;

namespace NOWU
{
    /// <summary>
    /// A widget reference that can stand in as a placeholder for a widget known only by its id.
    /// </summary>
    [DebuggerDisplay("{GetType().Name}: {Name} - {UniqueIdentifier}")]
    public class GOW1 : RORG, AqpD
    {
        private bool _isPlaceholder;

        private string _name;

        private Guid _uniqueId;

        private readonly kVS9<string> _description;

        /// <summary>
        /// The unique id comes from a fresh Guid here. The id constructor does not set the unique
        /// id, so it stays Guid.Empty until assigned.
        /// </summary>
        public GOW1(cOam.GOad context, string name, string description = "") : base(context)
        {
            dLvA.DLvO.MTTr();
            _description = new kVS9<string>("", true);
            SetUniqueId(Guid.NewGuid());
            Name = name;
            kOWH(description);
        }

        public GOW1(cOam.GOad context, Guid id) : base(context, id)
        {
            dLvA.DLvO.MTTr();
            _description = new kVS9<string>("", true);
        }

        /// <summary>
        /// Builds a placeholder whose unique id is the given id and whose name is that id's text,
        /// so the missing widget can still be identified.
        /// </summary>
        public static GOW1 tOWO(object context, Guid id)
        {
            GOW1 placeholder = new GOW1((cOam.GOad)context, "", "");
            placeholder.VOWq(true);
            placeholder.SetUniqueId(id);
            placeholder.Name = id.ToString();
            return placeholder;
        }

        public bool jOWM()
        {
            return _isPlaceholder;
        }

        public void VOWq(bool value)
        {
            _isPlaceholder = value;
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Only placeholders report their name here. Every other widget gets an empty string.
        /// </summary>
        public string yLC9()
        {
            if (jOWM())
            {
                return Name;
            }
            return "";
        }

        public Guid bLCT()
        {
            return _uniqueId;
        }

        private void SetUniqueId(Guid id)
        {
            _uniqueId = id;
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(308300);
            }
        }

        public string yOW9()
        {
            return _description.Value;
        }

        public void kOWH(string description)
        {
            _description.Value = description;
        }

        /// <summary>
        /// Passes null as the second argument to the description holder.
        /// </summary>
        public void NOWA(bVZ5 value)
        {
            _description.TVSQ(value, null);
        }

        public bool zLCj()
        {
            return false;
        }

        public override string ToString()
        {
            return lLQ0.ELQe.ULf1(416056) + Name + lLQ0.ELQe.ULf1(13082) + bLCT();
        }
    }
}
