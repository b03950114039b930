using UnityEngine;

public class ReadyPage : MonoBehaviour {
	
	public GameObject goCountdown;
	public GameObject goReady;
	
	static ReadyPage _instance;
	public static ReadyPage instance
	{
		get	{ return _instance; }
	}

    public void ShowCountDown()
    {
        goCountdown.SetActive(true);
        goReady.SetActive(false);
    }

    public void ShowReady()
    {
        goCountdown.SetActive(false);
        goReady.SetActive(true);
    }
	
	// Use this for initialization
	void Awake() {
        // Set in Awake so other objects can read instance from their Start; the last ReadyPage to
        // wake is the one kept.
        _instance = this;
	}
	// Use this for initialization
	void Start () {
        // Only the ready view is hidden here; the countdown keeps its state from the scene.
        goReady.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
