using UnityEngine;

public class GarageObjectManager : MonoBehaviour {
 	static GarageObjectManager _instance;
	public static GarageObjectManager instance {
		get {
			return _instance;
		}
	}
	public Vector3 startAngles;
	public Transform carParent;
	public Camera	camera;
	public GameObject dorvotroCar;
	
	public void Show() {
		camera.enabled = true;
	}
	public void Hide() {
		if(camera != null) {
			camera.enabled = false;
		}
	}
	/// <summary>
	/// Clearing allows CreateCar to build a different model next time.
	/// </summary>
	public void ClearCar() {
		Destroy(dorvotroCar);
		dorvotroCar = null;
	}
	public void CreateCar(int num) {
		// Only one car at a time; call ClearCar first to switch.
		if(dorvotroCar != null) {
			return;
		}
		// The prefab is chosen by number; a missing "Prefabs/DorvotroCar"+num makes Instantiate
		// fail.
		GameObject car = (GameObject)Instantiate(Resources.Load("Prefabs/DorvotroCar" + num));
		car.name = "DorvotroCar";
		car.transform.position = Vector3.zero;
		car.transform.eulerAngles = startAngles;
		car.transform.localScale = Vector3.one;
		// Parenting after setting the transform keeps world position zero, not local.
		car.transform.parent = carParent;
		
		dorvotroCar = car;
	}
	void Awake() {
		_instance = this;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
