// Stand-in for the Spine runtime's SkeletonAnimation: it holds the animation name and whether it
// loops, for the scripts and the host to read. Nothing is animated or drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public string AnimationName { get; set; }

        public bool loop;
    }
}
