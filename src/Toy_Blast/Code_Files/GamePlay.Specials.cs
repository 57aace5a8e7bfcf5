using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Toy_Blast.Code_Files
{
    // The specials, their merges, the in-game tools and the pre-level boosters.
    partial class GamePlay
    {
        // TODO(issue 7): specials, merges, tools and boosters.
        private partial bool Tap_Tool(Vector2 position)
        {
            return false;
        }

        private partial bool Tap_Special(int row, int col)
        {
            return false;
        }

        private partial string Special_For_Group(int size, int color)
        {
            return null;
        }

        public void BombGemDeletion(int row, int col) { }
        public void VerticalGemColumnBlast(int row, int col, bool a, bool b, bool c) { }
        public void HorizontalGemRowBlast(int row, int col, bool a, bool b, bool c) { }
        public void ColorBlastCode(int row, int col, string color, bool a, bool b) { }
        public void Merge_Power_Action(string gemType, int row, int col, string color) { }
        public void Action_After_Effect(int index) { }
    }
}
