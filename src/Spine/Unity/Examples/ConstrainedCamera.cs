/*
 * Makes the camera follow a target plus an offset, clamped axis by axis into the min–max box, and
 * eases toward that point after animation runs.
 */
using UnityEngine;

namespace Spine.Unity.Examples{
	public class ConstrainedCamera : MonoBehaviour{

		public Transform target;
		public Vector3 offset;
		public Vector3 min;
		public Vector3 max;
		public float smoothing = 5f;

		void LateUpdate () {
			var temp = this.target.position + offset;
			temp.x = Mathf.Clamp(temp.x, min.x, max.x);
			temp.y = Mathf.Clamp(temp.y, min.y, max.y);
			temp.z = Mathf.Clamp(temp.z, min.z, max.z);

			// The step is smoothing × deltaTime, so 5 × 0.02 = 0.1 moves a tenth of the gap each
			// frame.
			transform.position = Vector3.Lerp(transform.position, temp, smoothing * Time.deltaTime);
		}
	}

}
