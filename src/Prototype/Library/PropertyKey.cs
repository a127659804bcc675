/*
 * Typed key pairing a name with a default value; ControlExtensions.GetValue returns DefaultValue
 * whenever nothing non-null is stored under the key.
 */
namespace Prototype.Library
{
  [System.Diagnostics.DebuggerDisplay("{ToString()}")]
  public struct PropertyKey<TValue>
  {
    // Fields
    public readonly string Name;

	private readonly TValue defaultValue;

    public TValue DefaultValue
    {
      get { return this.defaultValue; }
    }

		// Methods
    public PropertyKey(string name, TValue defaultValue)
    {
      this = default(PropertyKey<TValue>);
      this.Name = name;
      this.defaultValue = defaultValue;
    }

    public override string ToString()
    {
			return string.Format(lLQ0.ELQe.ULf1(30292), (object) this.Name, (object) this.DefaultValue);
    }
  }
}
