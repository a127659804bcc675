using System;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// A repeater of the model; a repeater placed in another repeater's template is one too.
    /// </summary>
    public interface IRepeaterModel
    {
        Guid GetRepeaterModelId();
    }
}
