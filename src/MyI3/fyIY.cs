namespace MyI3 { public interface fyIY { } }
