/*
 * Add, Edit and Delete operation kinds, numbered 0 to 2.
 */
namespace Quaratia.DocumentModel.Saving.Team
{
    public enum OperationType
    {
        Add, Edit, Delete
    }
}
