using UnityEngine;

public class Acc : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    void OnPress(bool isDown)
	{
        // NGUI sends true on press and false on release, so acceleration lasts while held; nothing
        // happens without a car.
        if (null != RP3D.GetDorvotroCar())
            RP3D.GetDorvotroCar().SetAcc(isDown);
	}
}
