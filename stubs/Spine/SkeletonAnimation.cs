// Stand-in for Spine's runtime (SkeletonAnimation and Spine.AnimationState). There is no skeleton
// data here: an animation has no frames, and a non-looping one completes a short fixed time after
// it starts.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public const float NonLoopingLength = 0.3f;

    public bool loop = true;
    public Spine.AnimationState state = new Spine.AnimationState();

    private string animationName;
    private float playedTime;
    private bool completed;

    public string AnimationName
    {
        get { return animationName; }
        set
        {
            animationName = value;
            playedTime = 0f;
            completed = false;
        }
    }

    private void Update()
    {
        if (loop || completed || animationName == null) return;
        playedTime += Time.deltaTime;
        if (playedTime >= NonLoopingLength)
        {
            completed = true;
            state.RaiseComplete();
        }
    }
}

namespace Spine
{
    public class AnimationStateData
    {
        public float DefaultMix;
    }

    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public AnimationStateData Data = new AnimationStateData();

        public event CompleteDelegate Complete;

        internal void RaiseComplete()
        {
            if (Complete != null) Complete(this, 0, 1);
        }
    }
}
