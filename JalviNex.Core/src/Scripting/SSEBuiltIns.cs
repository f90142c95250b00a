/*
 * Static helpers for scripts: random numbers from one shared generator, times in whole Unix
 * seconds, stopwatch timers, whole-file reads and writes, and DynamicValue conversions. Arguments
 * pass through Validate.All before they are used.
 */
using System;
using System.Diagnostics;
using System.IO;
using JalviNex.Core.Utilities;
using FLib;

namespace JalviNex.Core.Scripting
{
  /// <summary>
  /// Internal implementation of built in functions. These functions may changed, but are not inteded to by used directly.
  /// Use <see cref="JalviNex.Core.Scripting.BuiltIns"/> instead.
  /// </summary>
  public class SSEBuiltIns
  {
    /// <summary>
    /// Only InternalInitialize or InitRandom assigns this generator, so one of them must run before
    /// Random or RandomRange is called.
    /// </summary>
    private static Random Rnd;

    private SSEBuiltIns(){}

    /// <summary>
    /// The Internal prefix keeps this method out of AddFunctionsAndConstantsFrom's registration.
    /// </summary>
    public static void InternalInitialize()
    {
        Rnd = new Random();
    }

    public static void InitRandom( int seed )
    {
      // The same seed gives the same sequence on later calls, which makes script runs repeatable.
      Rnd = new Random( seed );
    }

    public static int Random()
    {
      return Rnd.Next();
    }

    public static int RandomRange( int minValue, int maxValue )
    {
      // The upper bound is exclusive: RandomRange(1, 7) yields 1 to 6.
      return Rnd.Next( minValue, maxValue );
    }

    public static long GetTime()
    {
      // The cast truncates toward zero, so a time 10.9 seconds after the epoch returns 10.
      return (long)(DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
    }

    public static string FormatDate( long time )
    {
      var date = DateTime.UnixEpoch + TimeSpan.FromSeconds( time );
      // The seconds are read as UTC, converted to local time, and printed in the current culture's
      // default format.
      return date.ToLocalTime().ToString();
    }

    public static Stopwatch CreateTimer()
    {
      return new Stopwatch();
    }

    public static void StartTimer( Stopwatch timer )
    {
      Validate.All( () => timer, v => v.NotNull() );
      timer.Start();
    }

    public static void StopTimer( Stopwatch timer )
    {
      Validate.All( () => timer, v => v.NotNull() );
      timer.Stop();
    }

    public static void ResetTimer( Stopwatch timer )
    {
      Validate.All( () => timer, v => v.NotNull() );
      timer.Reset();
    }

    public static long GetElapsed( Stopwatch timer )
    {
      Validate.All( () => timer, v => v.NotNull() );
      return timer.ElapsedMilliseconds;
    }

    public static string ReadFile( string file )
    {
      Validate.All( () => file, v => v.NotNullAndNotWhiteSpace() );
      return File.ReadAllText( file );
    }

    public static void WriteFile( string file, string text )
    {
      Validate.All( () => file, v => v.NotNullAndNotWhiteSpace() );
      Validate.All( () => text, v => v.NotNull() );
      File.WriteAllText( file, text );
    }

    public static string ToString( DynamicValue obj )
    {
      // A missing DynamicValue and one holding null both print as the text "null".
      if( obj == null || obj.Value == null ) {
        return "null";
      }
      return obj.Value.ToString();
    }

    public static int StringLength( string str )
    {
      return ( str == null ) ? 0 : str.Length;
    }

    public static bool IsDouble( DynamicValue value )
    {
      Validate.All( () => value, v => v.NotNull() );
      double result;
      return value.TryGetAs<double>( out result );
    }

    public static double ToDouble( DynamicValue value )
    {
      Validate.All( () => value, v => v.NotNull() );
      return value.GetAs<double>();
    }
    
    public static bool IsInteger( DynamicValue value )
    {
      Validate.All( () => value, v => v.NotNull() );
      long result;
      return value.TryGetAs<long>( out result );
    }

    /// <summary>
    /// For example, 2.5 becomes 2 and 3.5 becomes 4, because Convert.ToInt64 rounds halves to the
    /// even neighbour.
    /// </summary>
    public static long ToInteger( DynamicValue value )
    {
      Validate.All( () => value, v => v.NotNull() );
      long result;
      // A real with a fraction is no integer, but converting it rounds as Convert does.
      return value.TryGetAs<long>( out result ) ? result : Convert.ToInt64( value.GetAs<double>() );
    }
  }
}
