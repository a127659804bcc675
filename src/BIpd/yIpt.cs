namespace BIpd { public interface yIpt { } }
