using UnityEngine;

public class DragCamera : MonoBehaviour {
	/// <summary>
	/// Forwards NGUI drag deltas to the main camera's SmoothFollow, if present.
	/// </summary>
	void OnDrag(Vector2 delta) {
		SmoothFollow sf = GameObject.Find("Main Camera").GetComponent<SmoothFollow>();
		if(null != sf) {
			sf.Drag(delta);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
