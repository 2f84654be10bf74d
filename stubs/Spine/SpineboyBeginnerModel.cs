// Stands in for spine-unity's example SpineboyBeginnerModel: the state of the example's Spineboy (facing, moving, jumping, shooting).
using UnityEngine;

namespace Spine.Unity.Examples
{
    public class SpineboyBeginnerModel : MonoBehaviour
    {
        public enum State { Idle, Running, Jumping }

        public State state;
        public bool facingLeft;
        public float moveSpeed = 10f;
        public float jumpDuration = 0.5f;
        public float shootInterval = 0.12f;
        float jumpEnds;
        public int shots;
        float lastShot = -1f;

        public void TryJump()
        {
            if (state == State.Jumping) return;
            state = State.Jumping;
            jumpEnds = Time.time + jumpDuration;
        }

        public void TryShoot()
        {
            if (lastShot >= 0f && Time.time - lastShot < shootInterval) return;
            lastShot = Time.time;
            shots++;
        }

        /// <summary>-1..1: runs that way (and faces it), 0 stands.</summary>
        public void TryMove(float speed)
        {
            if (speed != 0f) facingLeft = speed < 0f;
            if (state != State.Jumping) state = speed == 0f ? State.Idle : State.Running;
            transform.localPosition += new Vector3(speed * moveSpeed * Time.deltaTime, 0f, 0f);
        }

        void Update()
        {
            if (state == State.Jumping && Time.time >= jumpEnds) state = State.Idle;
        }
    }
}
