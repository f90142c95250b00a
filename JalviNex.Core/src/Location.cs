using System;
using FLib;

namespace JalviNex.Core
{
  /// <summary>
  /// Represents a location on a board.
  /// </summary>
  public struct Location : IEquatable<Location>
  {
    /// <summary>
    /// Board
    /// </summary>
    public readonly Board Board;

    /// <summary>
    /// Position on board
    /// </summary>
    public readonly Point Position;

    /// <summary>
    /// Creates a new instance of location struct.
    /// </summary>
    /// <param name="board">Board on which</param>
    /// <param name="x">Coordinate X</param>
    /// <param name="y">Coordinate Y</param>
    public Location( Board board, int x, int y )
    {
      Position = new Point( x, y );
      Board = board;
    }

    public Location( Board board, Point position )
    {
      Board = board;
      Position = position;
    }

    /// <summary>
    /// The flag is ignored; it only gives Invalid a distinct constructor.
    /// </summary>
    private Location( bool invalid )
    {
      Board = null;
      Position = Point.Invalid;
    }

    public override int GetHashCode()
    {
      // A location with no board hashes like its position alone, which stays consistent with
      // Equals.
      return Board == null ? Position.GetHashCode() : Board.GetHashCode() ^ Position.GetHashCode();
    }

    /// <summary>
    /// Returns true, if other location is same as this struct.
    /// </summary>
    public bool Equals( Location other )
    {
      // Boards are compared with ==, so two boards are equal only as the same reference unless
      // Board overloads ==.
      return other.Position == Position && other.Board == Board;
    }

    /// <summary>
    /// Returns true, if other object is location and other location is same as this struct.
    /// </summary>
    public override bool Equals( Object obj )
    {
      return obj is Location ? Equals( (Location)( obj ) ) : false;
    }

    public override String ToString()
    {
      if( Board != null )
      {
        return "'{0}'({1}x{2})".FormatWith( Board.Name, Position.X, Position.Y );
      }
      return "({0}x{1})".FormatWith( Position.X, Position.Y );
    }

    public static bool operator ==( Location a, Location b )
    {
      return a.Position == b.Position && a.Board == b.Board;
    }

    public static bool operator !=( Location a, Location b )
    {
      return !( a.Position == b.Position && a.Board == b.Board );
    }

    /// <summary>
    /// The board is kept; the result may lie outside the board, including negative coordinates.
    /// </summary>
    public static Location operator +( Location a, Point offset )
    {
      return new Location( a.Board, a.Position + offset );
    }

    public static Location operator -( Location a, Point offset )
    {
      return new Location( a.Board, a.Position - offset );
    }

    /// <summary>
    /// Invalid location. Can be used to check, whether given location is location at all.
    /// </summary>
    public static readonly Location Invalid = new Location( true );
  }
}
