namespace qAoa { public class nAol { } }
