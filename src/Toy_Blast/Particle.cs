using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Toy_Blast
{
    /// <summary>
    /// One spark of a BurstAnimation: a frame of the main sprite sheet (GamePlay._assets[13])
    /// that drifts, spins and lives for TTL updates.
    /// </summary>
    class Particle
    {
        private Rectangle _source;
        private Vector2 position;
        private Vector2 velocity;
        private float angle;
        private float angularVelocity;
        private Color color;
        private float size;
        public int TTL;

        /// <summary>
        /// origin is where the particle starts; velocity is added to it on every update.
        /// </summary>
        public Particle(Rectangle src, Vector2 origin, Vector2 velocity, float angle, float angularVelocity, Color color, float size, int ttl)
        {
            _source = src;
            position = origin;
            this.velocity = velocity;
            this.angle = angle;
            this.angularVelocity = angularVelocity;
            this.color = color;
            this.size = size;
            TTL = ttl;
        }

        public void Update()
        {
            TTL--;
            position += velocity;
            angle += angularVelocity;
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 offset)
        {
            spriteBatch.Draw(GamePlay.Instance._assets[13], position + offset, _source, color, angle, new Vector2(_source.Width / 2, _source.Height / 2), size, SpriteEffects.None, 0f);
        }
    }
}
