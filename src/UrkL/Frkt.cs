/*
 * Edit-style command that keeps a bool flag beside its value; wcor sets the flag before assigning
 * Value, so the base setter already sees the new flag.
 */
using Quaratia.Platform.Component.Commands;
using crkO = Quaratia.Commands.Command;

namespace UrkL
{
  public class Frkt : crkO
  {
    private bool valueFlag;

    public Frkt()
      : base(CommandType.IxStyleEdit)
    {
    }

    public bool xcoj() => this.valueFlag;

    public void aco7(bool value) => this.valueFlag = value;

    public void wcor(object value, bool flag = true)
    {
      this.aco7(flag);
      this.Value = value;
    }
  }
}
