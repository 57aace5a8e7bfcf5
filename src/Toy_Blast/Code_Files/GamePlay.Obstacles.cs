using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Toy_Blast.Code_Files
{
    // The cell obstacles, the timers, the toys to rescue and the after-move phase.
    partial class GamePlay
    {
        // TODO(issue 8): cell obstacles, timers, toys and the after-move phase.
        private partial bool Is_Level_Lost()
        {
            return false;
        }

        public bool CheckSimpleBlock(int row, int col) { return _matrix[row, col].Length == 11 && Color_Of(_matrix[row, col]) > 0; }
        public void AssignRandomValue(int row, int col) { }
        public void Generate_Bubble(int row, int col, bool a) { }
        public void IceCreationComplete() { }
        public void Add_Border(int row, int col) { }
    }
}
