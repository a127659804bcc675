/*
 * Layout node contract with an id, a client, initialization, invalidation, a dirty flag and
 * replaceable properties.
 */
using System;

namespace rQu
{
    public interface ILayoutNode
    {
        Guid GetId();
        Ppf.opO Client { get; set; }
        void Initialize();
        void Invalidate();
        bool GetIsDirty();
        void SetIsDirty(bool isDirty);
        sQ7.KQQ GetProperties();
        void SetProperties(sQ7.KQQ properties);
    }
}
