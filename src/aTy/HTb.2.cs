namespace aTy {
    // The members of HTb that build or use the row's inline editor wTM.fTi.
    public partial class HTb {
        public override nQS.jQM CreateView() {
            if (ohm0() != null && !ohm0().Ls7z()) {
                ohm0().PCRH();
            } else {
                Rhmv(new wTM.fTi(this));
            }
            return ohm0();
        }
        // Opens the picker of the row's panel (callers run it after selecting a new row).
        public void RefreshContainer() {
            ((wTM.fTi)ohm0()).JhsN().sCs3();
        }
    }
}
