using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Microsoft.Xna.Framework;
using Shared;

namespace Toy_Blast
{
    /// <summary>
    /// The level data, read once from Content/levels.json: one object per level with its moves,
    /// the colours in play, the targets as [code, count(, rotor leaves)], the score of each star,
    /// an optional spawn pool, optional group sizes of the specials ("specials": rocket, bomb,
    /// colour blast), the in-game tool the level unlocks ("tool": 0..4), the rotors' leaves, the
    /// stacks' rings and the bowling pins' colour digit ("leaves", "rings", "pins"), and the board
    /// as rows of cells. A cell is a colour digit (0 picks one of the level's colours) or an item
    /// name such as Fixed_Ice. Levels past the last one repeat the file's levels in order.
    /// </summary>
    class LevelMatrix
    {
        static LevelMatrix _instance;
        List<JsonElement> _levels = new List<JsonElement>();

        public static LevelMatrix Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LevelMatrix();
                }
                return _instance;
            }
        }

        private LevelMatrix()
        {
            using (Stream stream = TitleContainer.OpenStream(Path.Combine("Content", "levels.json")))
            {
                foreach (JsonElement level in JsonDocument.Parse(stream).RootElement.EnumerateArray())
                {
                    _levels.Add(level);
                }
            }
        }

        public JsonElement Data(int levelNumber)
        {
            return _levels[(levelNumber - 1) % _levels.Count];
        }

        /// <summary>
        /// Leaves the board describing the level: its matrices, moves, targets, colours and spawn
        /// pool. The board's own per-level state is reset by GamePlay.Initialize beforehand.
        /// </summary>
        public void Level(int levelNumber)
        {
            JsonElement level = Data(levelNumber);
            Code_Files.GamePlay board = GamePlay.Instance;

            board._initial_indexes.Clear();
            foreach (JsonElement color in level.GetProperty("colors").EnumerateArray())
            {
                board._initial_indexes.Add(color.GetInt32().ToString());
            }
            board._crystal_indexes.Clear();
            board._crystal_indexes.AddRange(board._initial_indexes);
            board._random_indexes.Clear();
            foreach (string color in board._initial_indexes)
            {
                board._random_indexes.Add("Move_Block" + color);
            }
            JsonElement spawn;
            if (level.TryGetProperty("spawn", out spawn))
            {
                foreach (JsonElement name in spawn.EnumerateArray())
                {
                    board._random_indexes.Add(name.GetString());
                }
            }

            JsonElement[] cells = new List<JsonElement>(level.GetProperty("cells").EnumerateArray()).ToArray();
            GamePlay.rows = cells.Length;
            GamePlay.cols = cells[0].GetString().Split(' ', StringSplitOptions.RemoveEmptyEntries).Length;
            board.Create_Matrices();
            for (int row = 0; row < GamePlay.rows; row++)
            {
                string[] line = cells[row].GetString().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                for (int col = 0; col < GamePlay.cols; col++)
                {
                    GamePlay._matrix[row, col] = Cell_Value(line[col], board);
                }
            }

            GamePlay.moves = level.GetProperty("moves").GetInt32();
            int star = 0;
            foreach (JsonElement score in level.GetProperty("stars").EnumerateArray())
            {
                board._star_scores[star++] = score.GetInt32();
            }
            board._special_sizes = new int[] { 5, 7, 9 };
            JsonElement sizes;
            if (level.TryGetProperty("specials", out sizes))
            {
                for (int i = 0; i < 3; i++)
                {
                    board._special_sizes[i] = sizes[i].GetInt32();
                }
            }
            JsonElement tool;
            board._tool_unlock = level.TryGetProperty("tool", out tool) ? tool.GetInt32() : -1;
            board._list_of_target.Clear();
            foreach (JsonElement target in level.GetProperty("targets").EnumerateArray())
            {
                int leaf = target.GetArrayLength() > 2 ? target[2].GetInt32() : 0;
                board._list_of_target.Add(new Target(target[0].GetInt32(), target[1].GetInt32(), board._list_of_target.Count, leaf));
            }
            JsonElement value;
            board.rotor_leaves = level.TryGetProperty("leaves", out value) ? value.GetInt32() : 4;
            board.stack_rings = level.TryGetProperty("rings", out value) ? value.GetInt32() : 3;
            board.bowling_color = level.TryGetProperty("pins", out value) ? value.GetString() : "";

            // How many of a spawn name may drop in, the moves a timer bomb starts with, the cells
            // under a bubble as [row, col], the toys that drop in later and the columns they may
            // drop into.
            if (level.TryGetProperty("limits", out value))
            {
                foreach (JsonProperty limit in value.EnumerateObject())
                {
                    board._remaining_new_resource_count[limit.Name] = limit.Value.GetInt32();
                }
            }
            board._bombMovesCount = level.TryGetProperty("bomb_moves", out value) ? value.GetInt32() : 0;
            if (level.TryGetProperty("bubbles", out value))
            {
                foreach (JsonElement cell in value.EnumerateArray())
                {
                    board._Bubble_matrix[cell[0].GetInt32(), cell[1].GetInt32()] = true;
                }
            }
            if (level.TryGetProperty("toys", out value))
            {
                foreach (JsonElement toy in value.EnumerateArray())
                {
                    board._pet_generate_indexes.Add(toy.GetString());
                }
            }
            if (level.TryGetProperty("toy_columns", out value))
            {
                foreach (JsonElement col in value.EnumerateArray())
                {
                    board.specific_column_for_toys.Add(col.GetInt32());
                }
            }
            board.pet_rescued_count = board._pet_generate_indexes.Count;
            GamePlay.is_generate_toys = board.pet_rescued_count > 0;
        }

        static string Cell_Value(string cell, Code_Files.GamePlay board)
        {
            if (cell == "0")
            {
                return "Move_Block" + board._initial_indexes[MainPage.ran.Next(0, board._initial_indexes.Count)];
            }
            if (cell.Length == 1 && char.IsDigit(cell[0]))
            {
                return "Move_Block" + cell;
            }
            return cell;
        }
    }
}
