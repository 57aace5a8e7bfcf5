using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Toy_Blast.Code_Files
{
    // The 2x2 obstacles, the rotors and the fixed items, with their job queue.
    partial class GamePlay
    {
        // TODO(issue 9): 2x2 obstacles, rotors, fixed items and their jobs.
        private partial bool Is_Items_Busy()
        {
            return false;
        }

        public void Rearrange_finish() { }
    }
}
