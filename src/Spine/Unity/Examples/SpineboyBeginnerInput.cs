/*
 * Reads input each frame and turns it into move, shoot and jump requests on a
 * SpineboyBeginnerModel, which the editor fills in from the same object when it is unset.
 */
using UnityEngine;

namespace Spine.Unity.Examples {
	public class SpineboyBeginnerInput : MonoBehaviour {

		public SpineboyBeginnerModel model;

		public string horizontalAxis = "Horizontal";
		public string attackButton = "Fire1";
		public string jumpButton = "Jump";

		void OnValidate () {
			if (model == null) {
				model = GetComponent<SpineboyBeginnerModel>();
				return;
			}
		}

		void Update () {
			if (model == null)
				return;

			float h = Input.GetAxisRaw(horizontalAxis);
			model.TryMove(h);

			// Shoot repeats on every frame the button is held, while jump fires only on the frame
			// the button is pressed.
			if (Input.GetButton(attackButton)) {
				model.TryShoot();
			}

			if (Input.GetButtonDown(jumpButton)) {
				model.TryJump();
			}
		}
	}
}
