namespace fMol { public class FMoK : global::Menus.MenuItem { public FMoK(HMfC.RMfD c = null, string t = null, EAkj.xAkT i = null) : base(c, t, i) { } } }
