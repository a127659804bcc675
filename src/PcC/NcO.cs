/*
 * For reference diagram objects, GetState keeps IsLocked, IsBackground and an FcD built from the
 * object. Apply writes both flags back through xqr3 and then calls the FcD's own Apply.
 */
namespace PcC
{
    public class NcO : Quaratia8.ObjectStateEdit
    {
        public NcO(System.Collections.Generic.IEnumerable<FRF.sR1> objs) : base(objs, false)
        {
        }

        public override tLR.hLY GetState(FRF.sR1 a)
        {
            // The cast requires every object given to this edit to be a ReferenceDiagramObject.
            // Any other type throws InvalidCastException here.
            return new ReferenceState((Quaratia.DocumentModel.Objects.ReferenceDiagramObject)a);
        }

        private class ReferenceState : qLL.yLD<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>
        {
            private readonly bool _isLocked;
            private readonly bool _isBackground;
            private readonly bct.FcD _referenceState;

            public ReferenceState(Quaratia.DocumentModel.Objects.ReferenceDiagramObject a) : base(a)
            {
                _referenceState = new bct.FcD(a);
                _isLocked = a.IsLocked;
                _isBackground = a.IsBackground;
            }
            public override void Apply()
            {
                xqr3.IsLocked = _isLocked;
                xqr3.IsBackground = _isBackground;
                _referenceState.Apply();
            }
        }
    }
}
