/*
 * Declares two interfaces: one has a boolean query and a boolean setter and exposes a grid size;
 * the other lists names and gets, tests and sets values by name.
 */
namespace zeL {
	public interface Neq {
		bool xLWF();
		void GLWs(bool enabled);

        iU02.GridSize GridSize { get; }

		XOFN.YOFg ALWi();
	}
}

namespace zqQ0 {
	public interface pqQe {
		string[] eLJ2();
		object MLJ4(string name);
		bool hLJ8(string name);
		void sLJJ(string name, object value);
	}
}
