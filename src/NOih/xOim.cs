namespace NOih { public abstract class xOim { } }
