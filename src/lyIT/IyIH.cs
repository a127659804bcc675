/*
 * Keeps an ordered list of Variable objects, with adding, clearing, name lookup, enumeration and
 * deep copying.
 */
using System.Collections.Generic;
using UqpC;
using Variables;
using wqp6;

namespace lyIT
{
  public class IyIH : OqpR, IEnumerable<Variable>, System.Collections.IEnumerable
  {
    private readonly List<Variable> variables;

    public IyIH()
    {
      dLvA.DLvO.MTTr();
      this.variables = new List<Variable>();
    }

    public void iyIj(Variable v) => this.variables.Add(v);

    public void vyIb() => this.variables.Clear();

    public AqpD GetVarByName(string name)
    {
      // Both sides are lowered, so the match ignores case: "Width" finds a variable named "WIDTH".
      string lowerName = name.ToLower();
      return eVaz.mVap.vV7G<Variable>(this.variables, variable => variable.Name.ToLower().Equals(lowerName));
    }

    public IEnumerator<Variable> GetEnumerator() => (IEnumerator<Variable>) this.variables.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }

    public IEnumerable<string> oyIi()
    {
      return eVaz.mVap.Select<Variable, string>(this.variables, variable => variable.Name);
    }

    /// <summary>
    /// Each variable is copied through Variable.Copy. The new collection therefore holds new
    /// variables with new ids, and changes to its list do not touch the original.
    /// </summary>
    public IyIH Copy()
    {
      IyIH copy = new IyIH();
      foreach (Variable variable in this)
        copy.iyIj(variable.Copy());
      return copy;
    }
  }
}
