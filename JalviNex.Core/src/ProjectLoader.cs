using JalviNex.Core.Composition;
using FLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace JalviNex.Core
{
    /// <summary>
    /// Saves a project as JSON (the .fep file: name, runner, scripting engine, boards and their
    /// blocks) and loads it again; dumps blocks to bytes and back for copy and paste. Types are
    /// stored by full name and looked up among the loaded application parts.
    /// </summary>
    public sealed class ProjectLoader
    {
        private static readonly JsonSerializer Serializer = new JsonSerializer() { Formatting = Formatting.Indented };

        private readonly IProjectFactory ProjectFactory;
        private readonly IApplicationParts AppParts;

        public ProjectLoader(IProjectFactory projectFactory, IApplicationParts appParts)
        {
            this.ProjectFactory = projectFactory;
            this.AppParts = appParts;
        }

        /// <summary>
        /// Throws when the project cannot be saved: the project and each board must be named.
        /// </summary>
        public void Validate(Project project)
        {
            String projectName = project.Name;
            FLib.Validate.All(() => projectName, (Validator<String> v) => v.NotNullAndNotWhiteSpace());
            foreach(Board board in project.Boards)
            {
                String boardName = board.Name;
                FLib.Validate.All(() => boardName, (Validator<String> v) => v.NotNullAndNotWhiteSpace());
            }
        }

        /// <summary>
        /// Writes a valid project to the stream, which is left open.
        /// </summary>
        public void Save(Project project, Stream stream)
        {
            this.Validate(project);
            ProjectData data = new ProjectData()
            {
                Name = project.Name,
                Runner = project.Runner.GetType().FullName,
                ScriptingEngine = project.ScriptingEngine.GetType().FullName,
                Boards = project.Boards.Select(b => new BoardData()
                {
                    Name = b.Name,
                    Blocks = b.Blocks.Select(p => DumpBlock(p.Value, p.Key)).ToArray(),
                }).ToArray(),
            };
            using(var writer = new StreamWriter(stream, new UTF8Encoding(false), 4096, true))
            {
                Serializer.Serialize(writer, data);
            }
        }

        /// <summary>
        /// Reads a project from the stream; null when the stream holds no project. The blocks are
        /// placed without history, so the loaded boards have nothing to undo.
        /// </summary>
        public Project Load(Stream stream)
        {
            ProjectData data;
            using(var reader = new JsonTextReader(new StreamReader(stream)))
            {
                data = Serializer.Deserialize<ProjectData>(reader);
            }
            if(data == null || data.Name == null || data.Runner == null || data.ScriptingEngine == null)
            {
                return null;
            }

            Project project = this.ProjectFactory.CreateProject(
                FindType(this.AppParts.Runners, data.Runner),
                FindType(this.AppParts.ScriptingEngines, data.ScriptingEngine));
            project.Name = data.Name;
            foreach(BoardData boardData in data.Boards)
            {
                Board board = project.AddBoard();
                board.Name = boardData.Name;
                BlockData[] blocks = boardData.Blocks;
                board.History.IsHistoryDisabled = true;
                board.Add(LoadBlocks(blocks, project.BlockFactory), blocks.Select(b => new Point(b.X, b.Y)).ToArray());
                board.History.IsHistoryDisabled = false;
            }
            return project;
        }

        /// <summary>
        /// The blocks' types and properties, without their places.
        /// </summary>
        public Byte[] DumpBlocks(IBlock[] blocks)
        {
            var text = new StringWriter();
            Serializer.Serialize(text, blocks.Select(b => DumpBlock(b, Point.Invalid)).ToArray());
            return Encoding.UTF8.GetBytes(text.ToString());
        }

        /// <summary>
        /// New blocks of the project that the factory serves, from the output of DumpBlocks.
        /// </summary>
        public IBlock[] LoadBlocks(Byte[] data, IBlockFactory factory)
        {
            using(var reader = new JsonTextReader(new StringReader(Encoding.UTF8.GetString(data))))
            {
                return LoadBlocks(Serializer.Deserialize<BlockData[]>(reader), factory);
            }
        }

        private static BlockData DumpBlock(IBlock block, Point position)
        {
            return new BlockData()
            {
                Type = block.GetType().FullName,
                X = position.X,
                Y = position.Y,
                Properties = JObject.FromObject(block, Serializer),
            };
        }

        /// <summary>
        /// Only block types the project offers are accepted.
        /// </summary>
        private static IBlock[] LoadBlocks(BlockData[] blocks, IBlockFactory factory)
        {
            return blocks.Select(data =>
            {
                IBlock block = factory.CreateBlock(FindType(factory.AvailableBlocks, data.Type));
                using(var reader = data.Properties.CreateReader())
                {
                    Serializer.Populate(reader, block);
                }
                return block;
            }).ToArray();
        }

        private static Type FindType(IEnumerable<Type> types, String fullName)
        {
            Type type = types.FirstOrDefault(t => t.FullName == fullName);
            if(type == null)
            {
                throw new InvalidDataException(Messages.Loader_UnknownType.FormatWith(fullName));
            }
            return type;
        }

        private sealed class ProjectData
        {
            public String Name;
            public String Runner;
            public String ScriptingEngine;
            public BoardData[] Boards;
        }

        private sealed class BoardData
        {
            public String Name;
            public BlockData[] Blocks;
        }

        private sealed class BlockData
        {
            public String Type;
            public Int32 X;
            public Int32 Y;
            public JObject Properties;
        }
    }
}
