using UnityEngine;

/// <summary>
/// Keeps the camera behind the car at distance; a drag shifts the view until Rallback.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	public float distance = 10f;
	public float height = 8f;
	Vector3 dragOffset;

	public void ChangeDistance(float distance) {
		this.distance = distance;
	}
	public void Drag(Vector2 delta) {
		dragOffset += new Vector3(-delta.x, 0, -delta.y) * 0.05f;
	}
	public void Rallback() {
		dragOffset = Vector3.zero;
	}
	void LateUpdate() {
		Car car = RP3D.GetDorvotroCar();
		if(null == car)
			return;
		float rad = car.transform.eulerAngles.y * Mathf.Deg2Rad;
		transform.position = car.transform.position - new Vector3(Mathf.Sin(rad), 0, Mathf.Cos(rad)) * distance + Vector3.up * height + dragOffset;
	}
}
