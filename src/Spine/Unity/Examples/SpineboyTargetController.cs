/*
 * Makes a named skeleton bone follow the mouse. Each frame, the cursor is turned into a world
 * point by the assigned camera, then into the skeleton's local space, and the bone is placed
 * there.
 */
using UnityEngine;

namespace Spine.Unity.Examples {
	public class SpineboyTargetController : MonoBehaviour {

		public SkeletonAnimation skeletonAnimation;
		[SpineBone(dataField: "skeletonAnimation")]
		public string boneName;
		public Camera camera;
		Bone bone;

		void OnValidate () {
			if (skeletonAnimation == null) {
				skeletonAnimation = GetComponent<SkeletonAnimation>();
				return;
			}
		}

		// Use this for initialization
		void Start () {
			// The bone is looked up once; if no bone has that name, bone stays null and Update
			// will fail.
			bone = skeletonAnimation.Skeleton.FindBone(boneName);
		}

		// Update is called once per frame
		void Update () {
			Vector3 mouspos = Input.mousePosition;
			Vector3 worldPos = camera.ScreenToWorldPoint(mouspos);
			Vector3 p = skeletonAnimation.transform.InverseTransformPoint(worldPos);
			// When the skeleton is flipped, its x axis is mirrored, so x is negated to keep the
			// bone under the cursor.
			if (skeletonAnimation.Skeleton.FlipX == true)
				p.x *= -1;
			bone.SetPosition(p);
		}
	}

}
