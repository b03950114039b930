/*
 * Pressing pauses the linked Rotator, dragging turns it by the horizontal delta, and releasing
 * resumes the spin.
 */
using UnityEngine;

public class RotatorScroll : MonoBehaviour
{
  public Rotator rotator;

  void  OnPress (bool isDown)
  {
    rotator.Stop(isDown);
	} 
	
	void  OnDrag (Vector2 delta)
  {
    rotator.Drag(delta.x);
	} 

  void  OnClick () {} 

	void Start ()
  {
	
	}
	
	void Update ()
  {
	
	}
}
