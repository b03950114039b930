/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class FailPage : MonoBehaviour
{

	void Start ()
  {
	
	}

	void Update ()
    {
	
	}
}
