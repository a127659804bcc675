/*
 * A literal expression whose value is one CF6.oFZ reference. Its text comes from C0Jv on that
 * reference, or from the localized "Element_Missing" text when no reference is held. Whether it
 * counts as null is decided by y0Jf and j0JW. The Guid constructor leaves the reference null until
 * LiteralValue is set.
 */
namespace Quaratia.DocumentModel.Expressions
{
    using Quaratia.Localization;

    public class DiagramObjectPathLiteral : LiteralExpr
    {
        private CF6.oFZ m_Diagram;

        public DiagramObjectPathLiteral(gzw.qzn s, System.Guid id) : base(s, id)
        {
        }

        public DiagramObjectPathLiteral(gzw.qzn s, CF6.oFZ diagram) : base(s)
        {
            this.m_Diagram = diagram;
        }

        #region Properties

        public override string LiteralTextValue
        {
            get
            {
                if (this.m_Diagram != null)
                {
                    return this.m_Diagram.C0Jv();
                }
                return Localizer.Instance.GetText("Element_Missing");
            }
        }

        public override object LiteralValue 
        {
            get
            {
                return m_Diagram;
            }
            set
            {
                // Throws InvalidCastException if value is not a widget path; null is accepted and
                // clears the reference.
                m_Diagram = (CF6.oFZ)value;
            }
        }

        public override string TypeName
        {
            get
            {
                return "DiagramObjectPath";
            }
        }

        /// <summary>
        /// The checks run in order: no reference means null; y0Jf returning true means not null,
        /// without calling j0JW; otherwise the literal is null only when j0JW(null) yields null.
        /// </summary>
        public override bool IsNullLiteral()
        {
            if (m_Diagram == null)
                return true;
            if (m_Diagram.y0Jf())
                return false;
            return m_Diagram.j0JW(null) == null;
        }

        #endregion
    }
}
