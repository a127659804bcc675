/*
 * Three locations: Application (0, the default), Owner and OwnerContainer.
 */
namespace Quaratia.Platform.Component.Menus
{
    public enum MenuItemLocation
    {
        Application,
        Owner,
        OwnerContainer
    }
}
