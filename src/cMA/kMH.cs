/*
 * Relays keystrokes and text input from this control to its data source, and exposes the source's
 * current value through Data; two specific key combinations call data-source methods before base
 * handling runs.
 */
using Quaratia.Constants;

namespace cMA
{
    public class kMH : H4h.k4c
    {
        private readonly KLs.Ojz dataSource;

        public UJo.BJY Data
        {
            get { return dataSource.qhoT(); }
        }

        protected internal override void OnKeyStroke(Cvq.gv7 args)
        {
            AxKeys key = args.ivPu();

            // Equality, not a flag test: only this exact combination matches, so any extra bit in
            // the key skips the call.
            if (key == (AxKeys.Back | AxKeys.LineFeed
                | AxKeys.Capital | AxKeys.Delete | AxKeys.Control))
            {
                this.dataSource.ahDw();
            }

            if (key == (AxKeys.Cancel | AxKeys.U | AxKeys.Control))
            {
                this.dataSource.ohDh();
            }

            base.OnKeyStroke(args);
        }

        protected internal override void OnTextInput(UvM.vvi args)
        {
            base.OnTextInput(args);
            this.dataSource.ssMv(args);
        }
    }
}
