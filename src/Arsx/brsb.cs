// The data holder of build B's expression parser tables (QrPV.XrPK reads them), in the shape of
// build A's twin CqRo.pqRh. The generated table contents are not in the tree, in any build: until
// they are supplied, XrPK.start and XrPK.YIKF cannot run.
using System.Diagnostics;

namespace Arsx
{
    internal abstract class brsb
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] LIax; // action table elements

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] JIa9; // action table row offsets

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] FIa6; // state to production indexes, elements

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] oIas; // state to production indexes, row offsets

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] PIam; // reduction symbol counts

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] HIak; // gotos

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] dIaA; // sparse goto table row offsets

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] KIaU; // production to nonterminal

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] vIaQ; // immediate actions

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int IIaL;
    }
}
