using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Toy_Blast
{
    // TODO(board issues): written with the specials.
    class Xml_Animation
    {
        public Xml_Animation(int row, int col, string name, bool a) { }
        public Xml_Animation(int row, int col, string name, bool a, bool b) { }
        public void Draw(SpriteBatch spriteBatch, int frame, Vector2 position, float scale) { }
    }
}
