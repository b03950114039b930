using UnityEngine;

/// <summary>
/// The steering wheel, turned by drag; the car steers by angle / maxAngle.
/// </summary>
public class Handler : MonoBehaviour {
	public float angle;
	public float maxAngle = 90f;

	public void ChangeAngle(float angle) {
		this.angle = Mathf.Clamp(angle, -maxAngle, maxAngle);
		transform.localEulerAngles = new Vector3(0, 0, -this.angle);
		if(null != RP3D.GetDorvotroCar())
			RP3D.GetDorvotroCar().steer = this.angle / maxAngle;
	}
	void OnDrag(Vector2 delta) {
		ChangeAngle(angle + delta.x);
	}
}
