using System;

namespace zOuB
{
    /// <summary>
    /// The repository id of a referenced package: its package id and its type name
    /// (ObjectReference.ToRepoId).
    /// </summary>
    public class GR : jO6I.xO6V
    {
        private readonly Guid packageId;

        private readonly string typeName;

        public GR(Guid packageId, string typeName)
        {
            this.packageId = packageId;
            this.typeName = typeName;
        }
    }
}
