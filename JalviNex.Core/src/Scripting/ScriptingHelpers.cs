/*
 * Connects reflection to the scripting engine. AddFunctionsAndConstantsFrom and AddMathLibrary
 * register static methods and values on an engine, and CallMethod later invokes such a static
 * MethodInfo. CallMethod converts the script's DynamicValue arguments through ConvertParametersTo,
 * which calls itself for array parameters.
 */
using System;
using System.Linq;
using System.Reflection;
using JalviNex.Core.Utilities;
using FLib;
using Environment = System.Environment;

namespace JalviNex.Core.Scripting
{
  public static class ScriptingHelpers
  {
    public static object CallMethod( this MethodInfo method, DynamicValue[] parameters )
    {
      // A null argument list counts as empty, so a call with no arguments matches a parameterless
      // method.
      parameters = parameters ?? Consts.EmptyValues;
      var methodParameters = method.GetParameters().Select( p => p.ParameterType ).ToArray();
      if( methodParameters.Length != parameters.Length ) {
        throw new ScriptException( Messages.Scripting_InvalidNumberOfArguments );
      }

      object[] convertedParameters = ConvertParametersTo( parameters, methodParameters ) as object[];
      // The target is null, so only static methods can be invoked this way.
      return method.Invoke( null, convertedParameters );
    }

    public static Array ConvertParametersTo( System.Collections.Generic.IEnumerable<DynamicValue> parameters, Type[] types, Type elementType = null )
    {
      elementType = elementType ?? typeof( object );
      // The result array has one slot per target type, and its element type is object unless a
      // recursive call passes the array's element type.
      var result = Activator.CreateInstance(elementType.MakeArrayType(), new object[] { types.Length }) as Array;
      int i = 0;
      foreach( var p in parameters ) {
        try {
          object arg = null;
          // A script list passed to a double[] parameter converts each item: a list of three
          // values recurses with three double types and yields a double[3].
          if( types[i].IsArray && p.IsArray )
          {
            var pElementType = types[i].GetElementType();
            var pList = (System.Collections.Generic.List<DynamicValue>)p.Value;
            arg = ConvertParametersTo(pList, Enumerable.Repeat( pElementType, pList.Count ).ToArray(), pElementType);
          }
          else if( types[i].IsArray )
          {
            // A single value passed to an array parameter is wrapped as a one-element array.
            var pElementType = types[i].GetElementType();
            arg = ConvertParametersTo( new DynamicValue[]{ p }, new Type[]{ pElementType }, pElementType );
          }
          else if( types[i] == typeof( System.Collections.Generic.List<DynamicValue> ) && p.IsArray )
          {
            // A List<DynamicValue> parameter receives the script's list itself, without converting
            // it.
            arg = p.Value;
          }
          else if( types[i] == typeof( DynamicValue ) )
          {
            arg = p;
          }
          else
          {
            arg = p.GetAs( types[i] );
          }
          result.SetValue( arg, i );
        }
        catch( Exception ex ) {
          // Any failure while converting an argument, including a missing type for an extra
          // argument, is rethrown as a SyntaxException with the same message.
          throw new SyntaxException( ex.Message );
        }
        i++;
      }
      return result;
    }

    public static void AddFunctionsAndConstantsFrom<T>( this IScriptingEngine engine )
    {
      // Generic methods and methods whose names start with "Internal" are skipped; every other
      // public static method is registered under its own name.
      typeof( T ).GetMethods()
        .Where( m => !m.IsGenericMethod && !m.IsGenericMethodDefinition && m.IsPublic && m.IsStatic && !m.Name.StartsWith( "Internal" ) )
        .ForEach( m => engine.AddBuiltInFunction( m ) );
      
      // Constants and public static readonly fields are read once here, and their current values
      // are stored on the engine.
      typeof( T ).GetFields()  
        .Where( f => f.IsPublic &&  ( f.IsLiteral || ( f.IsStatic && f.IsInitOnly ) ) )
        .ForEach( f => engine.AddConstant( f.Name, f.GetValue( null ) ) );
    }

    public static void AddMathLibrary( this IScriptingEngine engine )
    {
      engine.AddConstant( "PI", Math.PI );
      engine.AddConstant( "E", Math.E );
      
      // Only overloads taking all doubles are kept; when a name still has several, the one with
      // the fewest parameters wins, so Log takes one argument.
      typeof( Math ).GetMethods()
        .Where( m => m.IsStatic && m.IsPublic && m.GetParameters().All( p => p.ParameterType == typeof( double ) ) )
        .GroupBy( m => m.Name )
        .Select( g => g.OrderBy( m => m.GetParameters().Length ).First() )
        .ForEach( m => engine.AddBuiltInFunction( m ) );
      // The two-argument overloads left out above are registered under separate names.
      engine.AddBuiltInFunction( typeof( Math ).GetMethod( "Log", new Type[]{ typeof( double ), typeof( double ) } ), "LogBase" );
      // Math.Round(double) wins its group by parameter count, so the digits overload is added here
      // under its own name.
      engine.AddBuiltInFunction( typeof( Math ).GetMethod( "Round", new Type[]{ typeof( double ), typeof( int ) } ), "RoundDigits" );
    }
  }
}
