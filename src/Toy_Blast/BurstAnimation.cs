/*
 * Spawns a burst of 40 particles from one point and removes the burst from GamePlay._listofBurst
 * once every particle's time to live has run out. The caller drives it through Update, passing the
 * burst's index in that list, and through Draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast
{
    public class BurstAnimation:StaticThing
    {
        public Vector2 position;
        List<Particle> _listOfStars = null;
        public Color color;
        int listIndex;
        public float scale;
        float bubbleScale;


        int maxTTL = 50;
        int maxDelay;
        int delay;

        /// <summary>
        /// scale, color and maxTTL are stored before the loop because GenerateNewParticle reads
        /// them for every particle.
        /// </summary>
        public BurstAnimation(Rectangle _texture, Vector2 position,Color _color, int maxTTL, int Delay,float scale = 1f)
        {
            this.position = position;
            _listOfStars = new List<Particle>();
            this.maxTTL = maxTTL;
            this.color = _color;
            this.scale = scale;
            this.maxDelay = Delay;
            while (_listOfStars.Count < 40)
            {
                _listOfStars.Add(GenerateNewParticle(_texture));
            }
        }
        /// <summary>
        /// index must be this burst's own position in GamePlay.Instance._listofBurst; it is removed
        /// on the pass that expires its last particle, after which the loop ends because the count
        /// is zero.
        /// </summary>
        public void Update(int index)
        {
            for (int i = 0; i < _listOfStars.Count; i++)
            {
                _listOfStars[i].Update();

                if (_listOfStars[i].TTL <= 0)
                {
                    _listOfStars.RemoveAt(i);
                    // Steps back so the particle that shifted down into slot i is updated on the
                    // next pass.
                    i--;
                }

                if (_listOfStars.Count == 0)
                {
                    GamePlay.Instance._listofBurst.RemoveAt(index);
                }
            }
        }
        private Particle GenerateNewParticle(Rectangle _texture)
        {
            // Each velocity component is uniform in [-1.5, 1.5), so particles spread in all
            // directions from position.
            Vector2 velocity = Vector2(1.5f * (float)(MainPage.ran.NextDouble() * 2 - 1), 1.5f * (float)(MainPage.ran.NextDouble() * 2 - 1));

            float angle = 0;
            float angularVelocity = 0.1f * (float)(MainPage.ran.NextDouble() * 2 - 1);
            // Next(1, 5) yields 1 to 4, so sizes run from scale to four times scale; lifetimes run
            // from 0 to maxTTL - 1.
            float size = scale * MainPage.ran.Next(1, 5);
            int ttl =  MainPage.ran.Next( maxTTL);
            return new Particle(_texture, this.position, velocity, angle, angularVelocity, color, size, ttl);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < _listOfStars.Count; i++)
            {
                _listOfStars[i].Draw(spriteBatch, Vector2(0, 0));
            }
        }

        public Color ReturnColor(int index)
        {
            return Color.White;
        }
    }
}
