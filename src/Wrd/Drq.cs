using System;using System.Collections.Generic;using System.Linq;using System.Text;using Quaratia;
namespace Wrd{public struct Drq<TFirst,TSecond>{public readonly TFirst Ngr;public readonly TSecond rgj;public Drq(TFirst first,TSecond second){Ngr=first;rgj=second;}}}
