/*
 * Describes one block type found in a plugin together with the engine and runner types listed for
 * it; the constructor replaces null arrays with Type.EmptyTypes, so Engines and Runners are never
 * null.
 */
using System;
namespace JalviNex.Core.Composition
{
    public sealed class BlockTypeInformation
    {
        private readonly Type _BlockType;
        private readonly Type[] _Engines;
        private readonly Type[] _Runners;

        public Type BlockType
        {
            get
            {
                return this._BlockType;
            }
        }

        public Type[] Engines
        {
            get
            {
                return this._Engines;
            }
        }

        public Type[] Runners
        {
            get
            {
                return this._Runners;
            }
        }

        public BlockTypeInformation(Type blockType, Type[] engines, Type[] runners)
        {
            this._BlockType = blockType;
            this._Engines = engines ?? Type.EmptyTypes;
            this._Runners = runners ?? Type.EmptyTypes;
        }
    }
}
