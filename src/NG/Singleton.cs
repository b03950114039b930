using UnityEngine;

namespace NG {
	/// <summary>
	/// The one T: found in the scene or created on first use, and kept across scenes.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
		static T _instance;
		public static T instance {
			get {
				if(_instance == null) {
					_instance = (T)FindObjectOfType(typeof(T));
				}
				if(_instance == null) {
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return _instance;
			}
		}
		protected virtual void Awake() {
			_instance = this as T;
			if(transform.parent == null) {
				DontDestroyOnLoad(gameObject);
			}
		}
	}
}
