/*
 * Exposes one action's state by forwarding every method after the constructor to the object from
 * Ggca(), always with OcJ9() as the first argument, so all reads and changes target the same
 * underlying action. Results come back from that object unchanged.
 */
namespace egGP
{
    public class dgG6
      : lgGt.UgGG<Quaratia.DocumentModel.Interaction.IxUpdateItemsInDataSetAction, Quaratia.DocumentModel.Interaction.UpdateItemsInDataSetInfo>
    {
        public dgG6()
        {
            dLvA.DLvO.MTTr();
        }
        public void HgG5()
        {
            // Only a Repeater diagram object is passed on. For any other object, or none, the
            // method returns without calling Ggca().
            var repeater = this.DiagramObject as Quaratia.DocumentModel.Objects.Repeater;
            if (repeater == null)
                return;
            Ggca().N1Lc(OcJ9(), repeater);
        }
        public System.Collections.Generic.IEnumerable<string> fgG4()
        {
            return Ggca().t1Lr(OcJ9());
        }
        public System.Collections.Generic.List<System.Guid> WgG8()
        {
            return Ggca().q1Lg(OcJ9());
        }
        public RIkh.WIkm NgGJ()
        {
            return Ggca().x1LN(OcJ9());
        }
        public void pgG2(System.Guid actionId)
        {
            Ggca().b1LV(OcJ9(), actionId);
        }
        public void DeleteColumn(int index)
        {
            Ggca().DeleteColumn(OcJ9(), index);
        }
        public void FgGp(int key, int value, RepeaterValues.CellValue columnValueType)
        {
            Ggca().D1LI(OcJ9(), key, value, columnValueType);
        }
    }
}
