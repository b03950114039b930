// Stand-in for the NGUI widget kit (not available here): widgets keep their state, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	string mText = string.Empty;
	public string text {
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}
}

public class UIBasicSprite : UIWidget {
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	public Flip flip;
}

public class UISprite : UIBasicSprite {
	public string spriteName;
}

public class UITexture : UIBasicSprite {
	public Texture mainTexture;
	public float fillAmount = 1f;
}

// A button wired to a method in the scene: a click calls functionName on the target's scripts.
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;
	void OnClick() {
		foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>()) Host.Call(mb, functionName, gameObject);
	}
}

// Lays its children out in one column.
public class UIGrid : MonoBehaviour {
	public float cellHeight = 100f;
	public void AddChild(Transform trans) {
		trans.parent = transform;
		Reposition();
	}
	public void Reposition() {
		int i = 0;
		foreach (Transform child in transform) child.localPosition = new Vector3(0, -cellHeight * i++, 0);
	}
}

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}
	public static void DestroyImmediate(Object obj) {
		Object.DestroyImmediate(obj);
	}
}
