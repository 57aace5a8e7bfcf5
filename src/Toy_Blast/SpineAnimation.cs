/*
 * Wraps one Spine skeleton and its AnimationState so the game can play, advance and draw a
 * skeletal animation. The skeleton comes from one of two sources: atlas and JSON files loaded by
 * name, or skeleton data already held in GamePlay.Instance._animation_data. The second and third
 * constructors also build the AnimationState and hook its Complete event. Each frame the owner
 * calls an Update overload to place and pose the skeleton, then Draw, which suspends the caller's
 * SpriteBatch while the screen's skeleton renderer draws. When a track completes, the animation
 * name decides whether GamePlay is notified and whether this instance leaves GamePlay's list of
 * running animations.
 */
using Spine;
using Shared;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;


namespace Toy_Blast
{
    class SpineAnimation : StaticThing
    {
        /// <summary>
        /// Assigned by the second and third constructors and by Initialize; the name-only
        /// constructor leaves it unset, so Initialize must run before Update, SetAnimation or any
        /// completion handling.
        /// </summary>
        public AnimationState state;
        public Skeleton skeleton;
        /// <summary>
        /// Name given at construction; LoadSpine uses it as the file stem and state_Complete
        /// compares it to pick the completion action.
        /// </summary>
        string Animation;
        SkeletonData skeletonData;
        /// <summary>
        /// Used only by the Update overload without a position argument; only the third constructor
        /// sets it, otherwise it stays at the origin.
        /// </summary>
        Vector2 _position;
        
        public SpineAnimation(string animation_name)
        {
            Animation = animation_name;
            LoadSpine(animation_name);
        }

        /// <summary>
        /// Reuses preloaded skeleton data picked by index, so no files are read; no animation is
        /// queued, so nothing plays until the caller calls SetAnimation.
        /// </summary>
        public SpineAnimation(int _animation_data, string animation_name)
        {
            Animation = animation_name;
            skeletonData = GamePlay.Instance._animation_data[_animation_data];
            skeleton = new Skeleton(skeletonData);
        
            var stateData = new AnimationStateData(skeleton.Data);
            state = new AnimationState(stateData);

            state.Complete += state_Complete;
        }

        /// <summary>
        /// Same preloaded-data path as above, but Initialize also starts the first animation and
        /// the fixed _position is stored for the parameterless Update.
        /// </summary>
        public SpineAnimation(Vector2 pos, int _animation_data, string animation_name)
        {
            _position = pos;
            Animation = animation_name;
            skeletonData = GamePlay.Instance._animation_data[_animation_data];
            this.Initialize();
        }

        /// <summary>
        /// Reads "animation//" plus the name with ".atlas" and ".json" appended, e.g. "Hammer"
        /// loads animation//Hammer.atlas and animation//Hammer.json; atlas textures are created on
        /// the screen manager's GraphicsDevice.
        /// </summary>
        private void LoadSpine(string animation_name)
        {
            var atlasName = animation_name;
            var path = "animation//";
            var atlas = new Atlas(path + atlasName + ".atlas",new XnaTextureLoader(GamePlay.Instance.screenManager.GraphicsDevice));
            
            // The JSON scale multiplies setup sizes and positions as the data is read; only
            // "MissionComplete" is enlarged, to 1.35 times.
            float scale = 1;
            if (animation_name == "MissionComplete")
            {
                scale = 1.35f;
            }


            SkeletonJson json = new SkeletonJson(atlas);
            json.Scale = scale;
            skeletonData = json.ReadSkeletonData(path + atlasName + ".json");
            skeleton = new Skeleton(skeletonData);
        }

        public void Initialize()
        {
            skeleton = new Skeleton(skeletonData);

            var stateData = new AnimationStateData(skeleton.Data);
            state = new AnimationState(stateData);

            state.Complete += state_Complete;

            // Plays the first animation in the skeleton data on track 0 once, without looping.
            state.SetAnimation(0, state.Data.SkeletonData.Animations[0], false);

        }

        /// <summary>
        /// ClearTracks drops whatever is playing or queued before track 0 is replaced by the
        /// animation at this index in the skeleton data's list.
        /// </summary>
        public void SetAnimation(int animationNumber, bool isLoop = false)
        {
            state.ClearTracks();
            state.SetAnimation(0, this.state.Data.SkeletonData.Animations[animationNumber], isLoop);
        }

        /// <summary>
        /// Looks the animation up by name and replaces track 0 without clearing other tracks first.
        /// </summary>
        public void SetAnimation(string animationName, bool isLoop = false)
        {
            state.SetAnimation(0, animationName, isLoop);
        }

        /// <summary>
        /// Spine raises Complete each time an entry finishes a pass, which for looping entries
        /// means every loop. "MissionComplete" and "ice_create" only notify GamePlay and return, so
        /// those instances stay in _listOfSpineAnimations; "Hammer" notifies and then falls through
        /// to removal like every other name.
        /// </summary>
        void state_Complete(AnimationState state, int trackIndex, int loopCount)
        {
            if (Animation == "MissionComplete")
            {
                GamePlay.Instance.WinText();
                return;
            }
            else if (Animation == "ice_create")
            {
                GamePlay.Instance.IceCreationComplete();
                return;
            }
            else if (Animation == "Hammer")
            {
                GamePlay.Instance.Action_After_Effect(0);
            }
            GamePlay.Instance._listOfSpineAnimations.Remove(this);
        }

        /// <summary>
        /// Order matters: set position, advance time, apply the tracks to the bones, then compute
        /// the world transforms the renderer reads; without the last step Draw would show the
        /// previous pose. Milliseconds / 1000f gives seconds, e.g. 16 ms becomes 0.016.
        /// </summary>
        public void Update(GameTime gameTime, Vector2 position)
        {
            skeleton.X = position.X;
            skeleton.Y = position.Y;
            state.Update(gameTime.ElapsedGameTime.Milliseconds / 1000f);
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();
        }

        /// <summary>
        /// Same steps as the other overload, but the skeleton is placed at the stored _position.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            skeleton.X = _position.X;
            skeleton.Y = _position.Y;
            state.Update(gameTime.ElapsedGameTime.Milliseconds / 1000f);
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();
        }

        /// <summary>
        /// The caller's SpriteBatch must be between Begin and End on entry. It is ended so the
        /// skeleton renderer can draw with its own batch, then restarted in Deferred mode with the
        /// camera's view matrix at Vector2.Zero, replacing whatever settings the caller used.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch,ScreenManager _screen)
        {
            spriteBatch.End();
            _screen.skeletonRenderer.Begin();
            _screen.skeletonRenderer.Draw(this.skeleton);
            _screen.skeletonRenderer.End();

            var cameraMatrix = _screen._camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);

            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, cameraMatrix);
        }
    }
}
