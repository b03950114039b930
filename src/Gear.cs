using UnityEngine;

/// <summary>
/// Forward or reverse, toggled by click.
/// </summary>
public class Gear : MonoBehaviour {
	public bool forward = true;

	public void ChangeGear(bool forward) {
		this.forward = forward;
		if(null != RP3D.GetDorvotroCar())
			RP3D.GetDorvotroCar().forward = forward;
	}
	void OnClick() {
		ChangeGear(!forward);
	}
}
