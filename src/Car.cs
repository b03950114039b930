using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A car from Prefabs/DorvotroCar1..5: its garage data, and driving while Acc is held, forward or in
/// reverse as Gear sets it, steered by Handler, only while there is oil.
/// </summary>
public class Car : MonoBehaviour {
	public new string name;
	public int num;
	public int price;
	public float speed;
	public float power;
	public float control;
	public CarCustomize cc;
	// The item ids in use.
	public List<int> items = new List<int>();
	public bool forward = true;
	public float steer;
	public float velocity;
	bool acc;
	bool brake;

	public void SetAcc(bool acc) {
		this.acc = acc;
	}
	public void SetBrake(bool brake) {
		this.brake = brake;
	}
	public void Stop() {
		velocity = 0;
		acc = false;
		brake = false;
	}
	void Awake() {
		cc = new CarCustomize(this);
		cc.LoadCar();
	}
	void Update() {
		if(acc && 0 < Game.GetOil()) {
			velocity = Mathf.MoveTowards(velocity, (forward ? 1f : -1f) * (4f + 6f * speed), (2f + 4f * power) * Time.deltaTime);
		}
		else {
			velocity = Mathf.MoveTowards(velocity, 0f, (brake ? 12f : 3f) * Time.deltaTime);
		}
		transform.Rotate(Vector3.up * steer * (3f + 3f * control) * velocity * Time.deltaTime);
		float rad = transform.eulerAngles.y * Mathf.Deg2Rad;
		transform.position += new Vector3(Mathf.Sin(rad), 0, Mathf.Cos(rad)) * velocity * Time.deltaTime;
	}
	// Delivered by the physics engine: a crash costs a life.
	void OnCollisionEnter(Collision collision) {
		GameObject.Find("StageManager").GetComponent<StageManager>().Crash();
	}
}
