/*
 * Spins about the up axis at speed per second unless stopped. Drag adds a turn of y times app
 * times frame time.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
  public float speed;
  public float app;
  bool stop;

  public void Stop(bool stop)
  {
    this.stop = stop;
  }

  public void Drag(float y)
  {
    transform.Rotate(Vector3.up * Time.deltaTime * y * app);
  }

	void Start ()
  {
	
	}  
	
	void Update ()
  {
    if(!stop)
	    transform.Rotate(Vector3.up * (speed) * Time.deltaTime);
	}
}
