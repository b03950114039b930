using UnityEngine;

/// <summary>
/// Init is virtual and does nothing here; subclasses may override it.
/// </summary>
public class Page : MonoBehaviour
{
	// Use this for initialization
    public virtual void Init()
    {
    }

    private void Start()
    {
    }
	
	// Update is called once per frame
    void Update () {
	}
}
