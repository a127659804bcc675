namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// Names of the interaction functions a set-function action calls, as build C's own code
    /// names them (hidden strings; the ids are the ones C's callers use for the same role).
    /// </summary>
    public static partial class FunctionNames
    {
        /// <summary>
        /// The set-text function of text boxes and text areas (build C's lFK turns the old
        /// text-field expression into a call of it; builds A and B pick it for TextBox and
        /// TextArea targets where other widgets get the general set-text function 1640).
        /// </summary>
        public static string SetText => wxDc.FxDB.bJku(1602);

        /// <summary>
        /// The set-selected function (build C's case editor hbB and the legacy style-action
        /// upgrade in lFK build their selected, not-selected and toggle actions on it; builds A
        /// and B name it for the check-state read value).
        /// </summary>
        public static string SetSelected => wxDc.FxDB.bJku(1534);
    }
}
