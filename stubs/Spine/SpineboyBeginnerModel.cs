// Stands in for spine-unity's example SpineboyBeginnerModel: the three calls its input script
// (SpineboyBeginnerInput) makes. Nothing is drawn, so a shot or a jump shows nothing.
using UnityEngine;

namespace Spine.Unity.Examples
{
    public class SpineboyBeginnerModel : MonoBehaviour
    {
        /// <summary>The horizontal axis, -1..1: moves that way.</summary>
        public void TryMove(float speed) { transform.localPosition += new Vector3(speed * Time.deltaTime, 0f, 0f); }

        public void TryShoot() { }

        public void TryJump() { }
    }
}
