/*
 * Appends lines to a UILabel on the same object. Print does nothing until Start has registered the
 * instance.
 */
using UnityEngine;

public class Log : MonoBehaviour
{
  static Log _instance;
  public static Log instance
  {
    get{return Log._instance;}
  }

  static public void Print(string s)
  {
    if(_instance == null) return;

    UILabel lb = _instance.GetComponent<UILabel>();
    lb.text += s + "\n";
  }

	void Start ()
  {
    _instance = this;
	}
	
	void Update ()
  {
	
	}
}
