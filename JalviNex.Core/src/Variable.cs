/*
 * Base type for named variables, with a read-only flag fixed at construction and an abstract Value
 * that each subtype stores.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using JalviNex.Core.Utilities;

namespace JalviNex.Core
{
  [DebuggerDisplay( "[{Value.Value != null ? Value.ValueType.Name : \"null\",nq}]{Name,nq} = {Value.Value}{ReadOnly ? \" (ReadOnly)\" : \"\",nq}" )]
	public abstract class Variable
	{
		/// <summary>
		/// True, if this variable is read-only and cannot be changed, false otherwise
		/// </summary>
		private readonly bool _ReadOnly;
		public bool ReadOnly
		{
			get{ return _ReadOnly; }
		}
    
    public abstract DynamicValue Value{ get; set; }

    private readonly string _Name = string.Empty;
    public string Name
    {
      get { return _Name; }
    }
    
    public Variable( string name, bool readOnly = false )
    {
      _Name = name;
      _ReadOnly = readOnly;
    }

    /// <summary>
    /// A name starts with a letter or underscore, followed by letters, digits or underscores in any
    /// case, with an optional bracketed suffix: "Arr_1[3]" matches and "1x" does not.
    /// </summary>
    public static readonly Regex ValidNameRegex = new Regex( @"^[a-z_][a-z0-9_]*(\[.*\])?$", RegexOptions.Compiled | RegexOptions.IgnoreCase );
	}
}
