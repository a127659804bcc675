using System;

namespace ny4
{
    /// <summary>
    /// A row of the variable list (myj.pyC) for one global variable (build A: CNPj.uNPT); it shows
    /// the variable's name.
    /// </summary>
    public class myL : tQX.ElementBase
    {
        private readonly Guid id;
        private readonly XmI.zm1 variable;

        public myL(XmI.zm1 variable)
        {
            VxDz.txDm.oWct5B();
            SetUsesAttributedText(true);
            // Every row gets a fresh id, so ids are not stable when the list is rebuilt.
            id = Guid.NewGuid();
            this.variable = variable;
            // A null variable throws here.
            Text = variable.Name;
        }

        public override Guid GetId()
        {
            return id;
        }

        public XmI.zm1 XMbg()
        {
            return variable;
        }

        /// <summary>Whether the row's variable is a placeholder known only by its id.</summary>
        public bool OMbO()
        {
            return variable.esjB();
        }

        /// <summary>
        /// The value expression kept for the variable, so it survives unchecking and checking
        /// again. (Build A also restyles the row as name plus value here, through its 91818, which
        /// is C's 92734 in the same restyle of HTZ.wT4; no build C file sets Expr, so that is left out.)
        /// </summary>
        public Quaratia.DocumentModel.Expressions.Expr Expr { get; set; }
    }
}
