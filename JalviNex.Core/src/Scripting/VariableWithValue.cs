/*
 * Holds a variable's value and replaces any assigned null with an empty DynamicValue, so Value
 * never returns null.
 */
using JalviNex.Core.Utilities;

namespace JalviNex.Core.Scripting
{
  public sealed class VariableWithValue : Variable
  {
    private DynamicValue _Value;
    public override DynamicValue Value 
    {
      get { return _Value; }
      set { _Value = value ?? new DynamicValue( null ); }
    }

    public VariableWithValue( string name, object value, bool readOnly = false ) : base( name, readOnly )
    {
			_Value = new DynamicValue( value );
    }
  }
}
