/*
 * Sorts rows by the value each holds in one column, using a supplied comparison delegate and
 * flipping the sign of its result when the ascending flag is false.
 */
namespace SUl7 {
  using System.Collections.Generic;
  using hOM0;
  using QVaW;
  using XOFN;

  public class IUlk: System.Collections.Generic.IComparer<hOM0.wOMe> {
    #region Поля

  private readonly QVaW.VVav<object, object, int> comparison;

  private readonly int columnIndex;

  private bool ascending;

    #endregion

    #region Конструкторы

    public IUlk(int a, QVaW.VVav<object, object, int> b) {
      this.columnIndex = a;
      this.comparison = b;
    }

    #endregion

    #region Свойства

    public bool CUlD() {
      return this.ascending;
    }

    public void lUlC(bool a) {
      this.ascending = a;
    }

    #endregion

    #region Методы

    public int Compare(hOM0.wOMe a, hOM0.wOMe b) {
      XOFN.YOFg left = a.mOFa(this.columnIndex);
      XOFN.YOFg right = b.mOFa(this.columnIndex);
      int result = this.comparison(left, right);
      // The flag defaults to false, so a delegate result of 3 is returned as -3 and the order is
      // reversed unless lUl C sets it true.
      return this.CUlD() ? result : -result;
    }

    #endregion
  }
}
