/*
 * Three package kinds, Page, Component and Property; Page is the zero default.
 */
namespace Quaratia.DocumentModel.Saving.Team
{
    public enum PackageType
    {
        Page, Component, Property
    }
}
