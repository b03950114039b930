using UnityEngine;

/// <summary>
/// Keeps exactly one toggle showing On, tracked by selectedIndex.
/// </summary>
public class ToggleGroup : MonoBehaviour {
	public Toggle[] toggles;
	
	int selectedIndex;
	
	public void Select(int index) {
		// Turns off the previous selection first so that reselecting the same index still ends On.
		toggles[selectedIndex].Off();
		toggles[index].On();
		selectedIndex = index;
	}
	void OffAll() {
		for(int i=0; i<toggles.Length; i++) {
			toggles[i].Off();
		}
	}
	// Use this for initialization
	void Start () {
		OffAll();
		Select(0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
