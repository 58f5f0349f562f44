// Stand-in for the Spine runtime (Spine, Spine.Unity), used by ShopManager's gift. Nothing is
// drawn: the animation state keeps the name of the animation that was set.
using System;

namespace Spine
{
    public class AnimationState
    {
        public string current;

        public void ClearTracks()
        {
            current = null;
        }

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current = animationName;
            Console.WriteLine("animation: " + animationName);
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public readonly AnimationState state = new AnimationState();

        public AnimationState AnimationState
        {
            get { return state; }
        }
    }
}
