using System;

namespace Wzu
{
    /// <summary>
    /// The stored data of one object of a design document (build C; build A's
    /// hOS0.ProjectObjectReference): the object's id, the name its type is stored under, and its
    /// values by key (the dictionary it is), which the object writes in CommitObjectData and
    /// reads back in LoadObjectData.
    /// </summary>
    public partial class ezq : CmB.kmo
    {
        private Guid id;

        private readonly string typeName;

        public ezq(Guid id, string typeName)
        {
            this.id = id;
            this.typeName = typeName;
        }

        /// <summary>The id of the object the data belongs to.</summary>
        public Guid xmw4()
        {
            return id;
        }

        /// <summary>The name the object's type is stored under.</summary>
        public string hmwi()
        {
            return typeName;
        }
    }
}
