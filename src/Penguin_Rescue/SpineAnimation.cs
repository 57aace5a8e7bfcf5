/*
 * Wraps two gameplay effects. The first is a Spine skeletal animation built from skeleton data
 * looked up by name in GamePlay.Instance. The second is a one-shot Supernova particle burst. Each
 * frame, SpineAnimation advances its animation state, applies it to the skeleton and recomputes
 * world transforms, then draws through the screen's skeleton renderer, which means suspending and
 * restarting the caller's SpriteBatch. The particle effect emits all its particles on its first
 * update and signals or removes itself once no particles are left alive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Shared;
using Spine;
using Toy_Blast;

namespace Penguin_Rescue
{
    class SpineAnimation : StaticThing
    {
        public AnimationState state;
        public Skeleton skeleton;
        Vector2 _realPos;
        public int _dafaultIndex;
        string _effect_name;
        int Row;
        int Col;

        /// <summary>
        /// Starts the first animation in the skeleton data on track 0, looping only when isLoop is
        /// true. Applying it once and updating world transforms gives the skeleton a valid pose
        /// before the first Update or Draw.
        /// </summary>
        public SpineAnimation(Vector2 _pos,string effect,int _row,int _col,bool isLoop=false)
        {
            Row = _row;
            Col = _col;
            skeleton = new Skeleton(GamePlay.Instance._skeletonData[effect]);
            AnimationStateData stateData = new AnimationStateData(skeleton.Data);
            state = new AnimationState(stateData);
            state.Complete += state_Complete;
            _realPos = _pos;
            _effect_name = effect;
            _dafaultIndex = 1;
            state.SetAnimation(0, state.Data.SkeletonData.Animations[0], isLoop);
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();
        }

        /// <summary>
        /// Replaces the skeleton and its state but sets no animation on the new state. The position
        /// is reapplied on the next Update or UpdatePosition call.
        /// </summary>
        public void SetNewSkeletonData(SkeletonData skeletonData)
        {
            skeleton = new Skeleton(skeletonData);
            AnimationStateData stateData = new AnimationStateData(skeleton.Data);
            state = new AnimationState(stateData);
            state.Complete += state_Complete;
        }

        void state_Complete(AnimationState state, int trackIndex, int loopCount)
        {
        }
        /// <summary>
        /// Positions the skeleton at its stored base position plus the _extra offset, e.g. base
        /// (100, 200) with extra (0, -15) gives (100, 185). It then advances the animation by the
        /// frame's milliseconds converted to seconds, 16 ms becoming 0.016.
        /// </summary>
        public void Update(GameTime gameTime, Vector2 _extra)
        {
            this.skeleton.X = _realPos.X+_extra.X;
            this.skeleton.Y = _realPos.Y+_extra.Y;
      
            this.state.Update(gameTime.ElapsedGameTime.Milliseconds / 1000f);
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();
        }

        /// <summary>
        /// Uses _position as the absolute skeleton position and ignores the stored base position.
        /// </summary>
        public void UpdatePosition(GameTime gameTime, Vector2 _position)
        {
            this.skeleton.X = _position.X;
            this.skeleton.Y = _position.Y;

            this.state.Update(gameTime.ElapsedGameTime.Milliseconds / 1000f);
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();
        }


        /// <summary>
        /// The caller's SpriteBatch must be between Begin and End, because this first ends it so
        /// the skeleton renderer can draw. The batch is then restarted with Deferred sorting and
        /// the camera view matrix, with default values for every other setting, so later draws in
        /// the same pass use those settings.
        /// </summary>
        public void Draw(GameTime gameTime,SpriteBatch spriteBatch,ScreenManager _screen)
        {
            spriteBatch.End();
            _screen.skeletonRenderer.Begin();
            _screen.skeletonRenderer.Draw(this.skeleton);
            _screen.skeletonRenderer.End();

            Matrix view = _screen._camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);

            spriteBatch.Begin(SpriteSortMode.Deferred,
                            null,
                             null,
                            null,
                           null,
                               null,
                            view);
        }
    }

    class SuperNova_Particle_Effect : StaticThing
    {
        Supernova.Particles2D.ParticleEffect2D _particleEffect;
        Vector2 _emit_position;
        bool is_emitted;
        bool is_random_color;
        /// <summary>
        /// The emit point is shifted up 10 units from (x, y). A marbleType from 0 to 7 selects the
        /// single texture _particle[marbleType] with scales 8 to 20. Any other value uses textures
        /// 8, 9 and 10 with larger scales 35 to 40 and turns on random colouring.
        /// </summary>
        public SuperNova_Particle_Effect(float x, float y, int marbleType = 0,int MaxDelay=5)
        {
            Texture2D marbleParticleTexture= GamePlay.Instance.screenManager.blank;
            _emit_position = new Vector2(x, y-10);


            if (marbleType >=0 && marbleType <= 7)
            {
                marbleParticleTexture = GamePlay.Instance._particle[marbleType];

                 _particleEffect = Supernova.Particles2D.ParticleEffect2DFactory.Initialize(30, 1000)
                 .SetMaxParticleSpeed(5f)
                 .SetScaleRange(new Point(8, 20)).SetEmitAmount(30).SetEmissionPattern(new Supernova.Particles2D.Patterns.CircleEmissionPattern(5f))
                 .AddTexture(marbleParticleTexture).AddModifier(new Supernova.Particles2D.Modifiers.Alpha.AlphaAgeTransform())
                 .AddModifier(new Supernova.Particles2D.Modifiers.Movement.Gravity.DirectionalPull() { Gravity = new Vector2(0, 10) }).Create();
            }
            else
            {
                is_random_color = true;
                _particleEffect = Supernova.Particles2D.ParticleEffect2DFactory.Initialize(30, 1000)
                .SetMaxParticleSpeed(5f)
                .SetScaleRange(new Point(35, 40)).SetEmitAmount(30).SetEmissionPattern(new Supernova.Particles2D.Patterns.CircleEmissionPattern(5f))
                .AddTexture(GamePlay.Instance._particle[8])
                .AddTexture(GamePlay.Instance._particle[9])
                .AddTexture(GamePlay.Instance._particle[10])
                .AddModifier(new Supernova.Particles2D.Modifiers.Alpha.AlphaAgeTransform())
                .AddModifier(new Supernova.Particles2D.Modifiers.Movement.Gravity.DirectionalPull() { Gravity = new Vector2(0, 10) }).Create();
            }

        }

        /// <summary>
        /// Emits once on the first call, then advances the particles each call. When no particles
        /// remain, it removes the entry at index remove from the gameplay effect list, so remove
        /// must be this effect's current index there, and later entries shift down by one.
        /// </summary>
        public void Update(GameTime gameTime, int remove)
        {
            if (_particleEffect != null)
            {
                if (!is_emitted)
                {
                    is_emitted = true;
                    _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position, is_random_color);
                }

                _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);
                //since the number of particles is very limited, it means all the particles have been
                //"displayed" and the Psystem is not needed anymore, so we remove it to avoid the
                //buildup of empty Psystems

                if (_particleEffect.ActiveParticleCount == 0)
                {
                    GamePlay.Instance._supernova_particle_effects.RemoveAt(remove);
                }


            }
        }

        /// <summary>
        /// Same lifecycle as the other overload, but returns true when the particles are gone
        /// instead of removing itself, so the caller does the removal. This overload always emits
        /// with random colouring off, even for an effect built with the multi-texture setup.
        /// </summary>
        public bool Update(GameTime gameTime)
        {
            if (_particleEffect != null)
            {
                if (!is_emitted)
                {
                    is_emitted = true;
                    _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position, false);
                }

                _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);
                //since the number of particles is very limited, it means all the particles have been
                //"displayed" and the Psystem is not needed anymore, so we remove it to avoid the
                //buildup of empty Psystems

                if (_particleEffect.ActiveParticleCount == 0)
                {
                    return true;
                }


            }
            return false;
        }

        /// <summary>
        /// Draws nothing when no particle effect was created.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (_particleEffect != null)
            {
                _particleEffect.Draw(spriteBatch);
            }
        }

    }


}
