/*
 * Declares one accessor-style method that returns a PublishType value.
 */
namespace Diagrams {
    public interface IPublishTypeProvider
    {
        [System.Runtime.CompilerServices.SpecialName] Quaratia.Platform.WindowlessControls.PublishType GetPublishType();
    }
}
