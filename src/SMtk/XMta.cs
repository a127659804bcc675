namespace SMtk { public static class XMta { } }
