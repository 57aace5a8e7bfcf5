/*
 * Declares an empty internal class holding only a parameterless constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast.Code_Files
{
    internal class TwoByTwoBlock
    {
        public TwoByTwoBlock() { }
    }
}
