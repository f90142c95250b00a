/*
 * Builds container binding names from a type's full name plus a ".View" or ".Config" suffix.
 */
using System;

namespace JalviNex.Win.Infrastructure
{
  public static class Identifiers
  {
    public static string GetBlockViewIdFor(Type block)
      { return block.FullName + ".View"; }

    public static string GetBlockConfigIdFor(Type block)
      { return block.FullName + ".Config"; }
  }
}
