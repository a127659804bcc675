/*
 * A literal that names a global variable by id and by name and resolves it through
 * uCEn().GlobalVariableSet each time LiteralValue is read. A read first looks the variable up with
 * SsjK by VariableId. Unless saveId is set, it falls back to hsj1 with the stored name, and an id
 * match refreshes that name. UpdateByName runs during the variable-name rewrite and takes the id
 * and name of a variable found by name.
 */
using System;

namespace Quaratia.DocumentModel.Expressions
{
    public class GlobalVariableLiteral : LiteralExpr
    {
        private string _name;
        private Guid _variableId;
        // special flag for knowing when to save the id or the variable name
        public bool saveId;

        public GlobalVariableLiteral(gzw.qzn parent, Guid obgId)
            : base(parent, obgId)
        {
        }

        public GlobalVariableLiteral(gzw.qzn parent, XmI.zm1 gv)
            : base(parent)
        {
            this.VariableId = gv.RCFt();
            this._name = gv.Name;
        }

        public GlobalVariableLiteral(gzw.qzn parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Builds a literal in id mode: with saveId on, reads resolve only by VariableId, and the
        /// name field starts as the id's text.
        /// </summary>
        public static GlobalVariableLiteral CreateById(object glob, Guid varId)
        {
            GlobalVariableLiteral res = new GlobalVariableLiteral((gzw.qzn)glob);
            res.saveId = true;
            res.VariableId = varId;
            res._name = varId.ToString();
            return res;
        }

        public Guid VariableId { get => _variableId; private set => _variableId = value; }

        public override string LiteralTextValue
        {
            get
            {
                // Goes through the LiteralValue getter, so the variable is resolved again and the
                // stored name may be refreshed; an unresolved variable gives an empty string.
                XmI.zm1 varRef = (XmI.zm1)LiteralValue;
                return varRef?.Name ?? "";
            }
        }

        // get or update if needed
        public override object LiteralValue
        {
            get
            {
                // In id mode the name is neither used as a fallback nor refreshed.
                if (saveId)
                    return uCEn().GlobalVariableSet.SsjK(VariableId);

                XmI.zm1 rootObjRef = uCEn().GlobalVariableSet.SsjK(VariableId);
                // The fallback by name leaves VariableId unchanged.
                if (rootObjRef == null)
                    return uCEn().GlobalVariableSet.hsj1(_name, false);
                else
                {
                    _name = rootObjRef.Name;
                    return rootObjRef;
                }
            }
            set
            {
                // Accepts either a variable object, whose name and id are both taken, or a Guid;
                // any other value makes the cast below throw.
                XmI.zm1 varRef = value as XmI.zm1;
                if (varRef == null)
                {
                    VariableId = (Guid)value;

                    XmI.zm1 objById = uCEn().GlobalVariableSet.SsjK(VariableId);
                    // An id with no matching variable is still kept as VariableId, while the
                    // stored name is left as it was.
                    if (objById == null)
                        return;

                    _name = objById.Name;
                    return;
                }
                _name = varRef.Name;
                VariableId = varRef.RCFt();
            }
        }

        public override string TypeName
        {
            get { return "Global var literal"; }
        }

        public override string ToString()
        {
            return string.Format("Global var literal: {0}, {1}, {2}, {3}", _name, VariableId, uCEn().GlobalVariableSet.SsjK(VariableId), uCEn().GlobalVariableSet.hsj1(_name, false));
        }

        protected override void RewriteVariableNamesInternal()
        {
            base.RewriteVariableNamesInternal();

            UpdateByName();
        }
        public void UpdateByName()
        {
            // Returns at once while the value still resolves under the rules of the getter.
            if (LiteralValue != null)
                return;

            XmI.zm1 globRef = uCEn().GlobalVariableSet.hsj1(_name, false);
            if (globRef != null)
            {
                _name = globRef.Name;
                VariableId = globRef.RCFt();
            }
        }
    }
}
