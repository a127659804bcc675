namespace UrEq
{
    public partial class WrEu
    {
        /// <summary>
        /// An editor whose paragraphs take their line heights by lineHeightOptions. The event
        /// lists and the undo and redo lists start empty; the caret is as wide as the system's.
        /// </summary>
        public WrEu(Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOptions)
        {
            qIkU = new WeakEvents.WeakEvent<f5i.F5X>();
            UIkQ = new WeakEvents.WeakEvent<c7p.z7M>();
            SIkL = new EventHelpers.WeakEvent();
            UIkh = new EventHelpers.WeakEvent();
            UIkf = new EventHelpers.WeakEvent();
            FIkT = new EventHelpers.WeakEvent();
            HIkZ = new WeakEvents.WeakEvent<P7V.y7K>();
            TIkH = new WeakEvents.WeakEvent<P7V.y7K>();
            FIAe = new WeakEvents.WeakEvent<f5i.F5X>();
            YIA1 = new WeakEvents.WeakEvent<System.EventArgs>();
            DIAu = new WeakEvents.WeakEvent<System.EventArgs>();
            xIAl = new WeakEvents.WeakEvent<f5i.F5X>();
            XIkP = System.Windows.Forms.SystemInformation.CaretWidth;
            iIkM = new System.Collections.Generic.List<Wr4E>();
            JIka = new System.Collections.Generic.List<Wr4E>();
            cIJ2(lineHeightOptions);
        }
    }
}
