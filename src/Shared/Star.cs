/*
 * Animates one star through three states: a delayed appearance, a shrink from scale 2 to its final
 * scale ending in a sound, and a 12-frame effect. Movement advances the state once per call, and
 * Draw renders whichever state the star is in. Reset replays the whole sequence.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Spine;
using TweenAccesors;
using TweenEngine;
using Toy_Blast;

namespace Shared
{
    class Star : StaticThing
    {

        #region Declaration

        public Vector2 current;
        /// <summary>
        /// Current draw scale; it starts at 2 and shrinks to final_Scale.
        /// </summary>
        public float scaling = 2;
        public bool canBeNull = false;
        private bool is_animation;
        private float final_Scale;
        /// <summary>
        /// Holds the number of calls to wait before the star appears, then the effect frame number
        /// from 1 to 12.
        /// </summary>
        private int indexAnimation;
        private float angle;
        /// <summary>
        /// Counts calls up to the start delay while waiting, then limits the effect to one frame
        /// every two calls.
        /// </summary>
        private int anim_delay;
        private bool is_update = false;
        private bool isdraw = false;
        private int _soundNumber;
        #endregion

        public Star(Vector2 inInitial, float scale, float _rotation, int max_delay)
        {
            current = Vector2(inInitial.X, inInitial.Y);
            final_Scale = scale;
            angle = _rotation;
            is_update = false;
            is_animation = true;
            isdraw = false;
            indexAnimation = max_delay;
            scaling = 2;
        }

        /// <summary>
        /// Returns the star to its hidden waiting state so the sequence replays after max_delay
        /// calls. starNumber picks the sound achieve_star followed by that number.
        /// </summary>
        public void Reset(int max_delay, int starNumber)
        {
            is_update = false;
            is_animation = true;
            isdraw = false;
            indexAnimation = max_delay;
            scaling = 2;
            anim_delay = 0;
            _soundNumber = starNumber;
        }

        public void SetPosition(float x, float y)
        {
            current.X = x;
            current.Y = y;
        }

        /// <summary>
        /// Waiting (is_update false, is_animation true) counts up to the delay, then shows the
        /// star. Shrinking (is_update true, is_animation false) lowers the scale by 0.15 per call:
        /// from 2 to a final 1 it reaches 1.1 after six calls and snaps to 1 on the seventh. The
        /// effect (both flags true) then runs, and afterwards both flags are false and further
        /// calls change nothing.
        /// </summary>
        public void Movement()
        {
            if (is_update)
            {
                if (is_animation)
                {
                    if (anim_delay < 1)
                    {
                        anim_delay++;
                        return;
                    }
                    else
                    {
                        anim_delay = 0;
                    }

                    if (indexAnimation < 12)
                    {
                        indexAnimation++;
                        return;
                    }
                    else
                    {
                        is_update = false;
                        is_animation = false;
                    }
                }
                else
                {
                    // A step is taken only if it stays above final_Scale; otherwise the scale
                    // snaps to final_Scale, so it never undershoots.
                    if (scaling - 0.15f > final_Scale)
                    {
                        scaling -= 0.15f;
                    }
                    else
                    {
                        AudioManager.PlaySound("achieve_star" + _soundNumber);
                        scaling = final_Scale;
                        is_animation = true;
                    }
                }
            }
            else
            {
                if (is_animation)
                {
                    if (anim_delay < indexAnimation)
                    {
                        anim_delay++;
                        return;
                    }
                    is_animation = false;
                    indexAnimation = 1;
                    anim_delay = 0;
                    is_update = true;
                    isdraw = true;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 extra)
        {
            // Nothing draws until the wait ends. The effect frame is drawn only while is_animation
            // is true, which after the wait means the effect state. It is offset by 15 on each
            // axis at scale 2.
            if (isdraw)
            {
                spriteBatch.Draw(LevelPage.star[0], current + extra, null, Color.White, angle, Vector2(LevelPage.star[0].Width / 2, LevelPage.star[0].Height / 2), scaling, SpriteEffects.None, 0);
                if (is_animation)
                {
                    spriteBatch.Draw(GameSummary.Instance.effect, current + extra + Vector2(15, 15), new Rectangle?(GamePlay._sprites["star" + indexAnimation]._source), Color.White, GamePlay._sprites["star" + indexAnimation].angle, GamePlay._sprites["star" + indexAnimation].center, 2f, SpriteEffects.None, 0f);
                }              
            }
        }
    }
}
