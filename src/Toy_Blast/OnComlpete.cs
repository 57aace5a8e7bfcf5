using TweenEngine;

namespace Toy_Blast
{
    /// <summary>
    /// A tween callback that only records that its timeline has completed, for an owner that polls
    /// it in Update (ShowPoints).
    /// </summary>
    class OnComlpete : TweenCallback
    {
        public bool is_finished;

        public void onEvent(int type, BaseTween source)
        {
            if (type == TweenCallback.COMPLETE)
            {
                is_finished = true;
            }
        }
    }
}
