using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Toy_Blast
{
    /// <summary>
    /// A frame animation from the main sprite sheet: the frames are named name1, name2, ... and
    /// each is shown for a few updates. One played once over a cell fades as it runs and reports
    /// its end from Update, so the board drops it; one that loops (the colour blast's glow) runs
    /// until the board lets it go and is drawn wherever its owner asks.
    /// </summary>
    class Xml_Animation
    {
        public int row, col;
        string name;
        int frames;
        int ticks;
        bool once;
        float size;
        const int ticks_per_frame = 3;

        /// <summary>
        /// big draws it half as large again as a cell, for the flash of a new special.
        /// </summary>
        public Xml_Animation(int row, int col, string name, bool once, bool big = false)
        {
            this.row = row;
            this.col = col;
            this.name = name;
            this.once = once;
            size = big ? 1.5f : 1f;
            while (GamePlay._sprites.ContainsKey(name + (frames + 1)))
            {
                frames++;
            }
        }

        /// <summary>
        /// One update on; true once an animation played once has shown its last frame.
        /// </summary>
        public bool Update()
        {
            ticks++;
            return once && ticks >= frames * ticks_per_frame;
        }

        /// <summary>
        /// frame shifts the frame shown, so that pieces sharing one looping animation need not
        /// blink together.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, int frame, Vector2 position, float scale)
        {
            SpriteReader.SpriteFrame sprite = GamePlay._sprites[name + ((ticks / ticks_per_frame + frame) % frames + 1)];
            float alpha = once ? 1f - (float)ticks / (frames * ticks_per_frame) : 1f;
            spriteBatch.Draw(GamePlay.Instance._assets[13], position, sprite._source, Color.White * alpha, sprite.angle, sprite.center, scale * size, SpriteEffects.None, 0);
        }
    }
}
