/*
 * Specializes UgGG for IxDeleteItemsFromDataSetAction with DeleteItemsFromDataSetInfo, adding no
 * members.
 */
using Quaratia.DocumentModel.Interaction;
using lgGt;

namespace xgH0
{
    public class dgHe : UgGG<IxDeleteItemsFromDataSetAction, DeleteItemsFromDataSetInfo>
    {
        public dgHe()
        {
        }
    }
}
