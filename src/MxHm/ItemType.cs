using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Quaratia.Platform;
using gzw;
using pxsC;
using IxHz = global::DocumentNames.DocumentNameProperty;

namespace MxHm
{
    /// <summary>
    /// Build C's named, typed entry of an annotation field set (AxHn.NamespaceManager) whose text
    /// value may span several lines; its name lives in a separate name property. Build A holds the
    /// same class as qAHq.TAHM, build B as DocumentDataItems.DocumentDataEntry.
    /// </summary>
    public class ItemType : gxsT
    {
        private DocumentDataType type;
        private IxHz propertyName;
        private string value;

        /// <summary>The name property is created here with only its name set.</summary>
        public ItemType(qzn owner, string name, DocumentDataType type) : base(owner)
        {
            gmZt("");
            propertyName = new IxHz(owner, name, Guid.Empty);
            Type = type;
        }

        // The stored type name is a hidden string whose build C id is not known; the class name stands in.
        public override string TypeName => nameof(ItemType);

        public DocumentDataType Type
        {
            get { return type; }
            private set { type = value; }
        }

        public string Name => BmlX().Name;

        [SpecialName] public IxHz BmlX() { return propertyName; }

        /// <summary>The value split at line breaks, empty pieces left out.</summary>
        [SpecialName] public IEnumerable<string> TmlL() { return YmZw().Split(new[] { '\n', '\r' }).Where(s => !string.IsNullOrEmpty(s)); }

        [SpecialName] public string YmZw() { return value; }

        [SpecialName] public void gmZt(string value) { this.value = value; }

        /// <summary>Equal only when name, type and value all match.</summary>
        public bool cmlY(ItemType other)
        {
            if (Name == other.Name)
            {
                return Type == other.Type && YmZw() == other.YmZw();
            }
            return false;
        }
    }
}
