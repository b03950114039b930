using UnityEngine;

public class Brake : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
    void OnPress(bool isDown)
	{
        // Braking lasts while the button is held, ending on release; nothing happens when there is
        // no car.
        if (null != RP3D.GetDorvotroCar())
            RP3D.GetDorvotroCar().SetBrake(isDown);
	}
}
