/*
 * Animates one rescued toy as a looping Spine walk that moves sideways until it is 100 px past a
 * screen edge, then removes itself from GamePlay's _pet_rescued list. A constructor picks the toy,
 * sets its direction from the spawn x and calls LoadSpine. The owner then calls Update and Draw
 * each frame.
 */
using Spine;
using Toy_Blast;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Spine.XNA;

namespace Shared
{
    class PetRun : StaticThing
    {
        Skeleton skeleton;
        Spine.AnimationState state;

        string Toy_Name;

        bool isChangeAnimation;

        int[] _animation_index;
        Vector2 _position;
        /// <summary>
        /// Pets walk left by default; spawning in the left half of the screen switches them to
        /// walking right.
        /// </summary>
        string direction = "Left";
        /// <summary>
        /// Pixels moved per Update call; the fox_ani toy uses 3.
        /// </summary>
        float speed = 5;

        public PetRun(int index, float x, float y)
        {
            Toy_Name = GamePlay.Instance._listof_toys[index].ToyName();
            _position = new Vector2(x, y);
            bool isFlip = false;

            // For example, on a 480 px wide device a pet spawned at x 100 walks right, is flipped
            // and starts at x 150.
            if (x < ScreenManager._instance.device_width / 2)
            {
                direction = "Right";
                isFlip = true;
                _position.X += 50;
            }
            if (Toy_Name == "fox_ani")
            {
                // For this toy the flip is inverted and it starts 70 px back against its walking
                // direction.
                isFlip = !isFlip;
                if (direction == "Left")
                {
                    _position.X += 70;
                }
                else
                {
                    _position.X -= 70;
                }
                speed = 3;
            }
            LoadSpine(isFlip);
        }
        public PetRun(string toyType, float x, float y)
        {
            // Any toyType other than the three named strings uses the toy at index 3.
            if (toyType == "Move_Toy_One")
            {
                Toy_Name = GamePlay.Instance._listof_toys[0].ToyName();
            }
            else if (toyType == "Move_Toy_Two")
            {
                Toy_Name = GamePlay.Instance._listof_toys[1].ToyName();
            }
            else if (toyType == "Move_Toy_Three")
            {
                Toy_Name = GamePlay.Instance._listof_toys[2].ToyName();
            }
            else
            {
                Toy_Name = GamePlay.Instance._listof_toys[3].ToyName();
            }

            _position = new Vector2(x, y);
            bool isFlip = false;
            if (x < ScreenManager._instance.device_width / 2)
            {
                direction = "Right";
                isFlip = true;
                _position.X += 50;
            }
            LoadSpine(isFlip);
        }
        void LoadSpine(bool isFlip)
        {
            // Skeleton data is looked up by toy name, so the name must be a key of _skeletonData.
            skeleton = new Skeleton(GamePlay.Instance._skeletonData[Toy_Name]);
            skeleton.FlipX = isFlip;
            AnimationStateData stateData = new AnimationStateData(skeleton.Data);
            state = new AnimationState(stateData);
            state.Complete += state_Complete;
            state.ClearTracks();

            state.SetAnimation(0, "walk", true);
        }
        /// <summary>
        /// remove must be this pet's current index in _pet_rescued. dt is divided by 1000 before it
        /// reaches the animation state, which works in seconds, so callers pass milliseconds.
        /// </summary>
        public void Update(float dt, int remove)
        {

            if (direction == "Left")
            {
                if (_position.X - speed > -100)
                {
                    _position.X -= speed;
                }
                else
                {
                    GamePlay.Instance._pet_rescued.RemoveAt(remove);
                }

            }
            else
            {
                if (_position.X + speed < ScreenManager._instance.device_width + 100)
                {
                    _position.X += speed;
                }
                else
                {
                    GamePlay.Instance._pet_rescued.RemoveAt(remove);
                }
            }
            skeleton.X = _position.X;
            skeleton.Y = _position.Y;
            state.Update(dt / 1000);
            state.Apply(skeleton);

            skeleton.UpdateWorldTransform();
        }
        /// <summary>
        /// Ends the caller's open SpriteBatch, draws the skeleton with the shared renderer, then
        /// begins a deferred batch with the camera view matrix. The caller must have begun the
        /// batch, and any settings it used are replaced.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, ScreenManager screenManager)
        {

            spriteBatch.End();
            screenManager.skeletonRenderer.Begin();
            screenManager.skeletonRenderer.Draw(skeleton);
            screenManager.skeletonRenderer.End();
            Matrix _trans = screenManager._camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, _trans);


        }
        void state_Complete(AnimationState state, int trackIndex, int loopCount)
        {
            // For the panda, finishing track 1 clears all tracks and plays the skeleton's second
            // animation once on track 0.
            if (Toy_Name == "panda" && trackIndex == 1)
            {
                isChangeAnimation = false;
                state.ClearTracks();
                state.SetAnimation(0, state.Data.SkeletonData.Animations[1], false);

            }
        }
    }
}
