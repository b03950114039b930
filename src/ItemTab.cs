/*
 * One tab of the item window. Showing it swaps the tab image to the selected texture and builds
 * one button per item from a template. Hiding it restores the unselected image and destroys those
 * buttons.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItemTab : MonoBehaviour {
	public int index;
	public ItemData.ItemType type;
	public UILabel lbTitle;
	public GameObject goItemList;
	public GameObject templeteItem;
	public UIGrid grid;
	
	public void Show(bool show) {
		goItemList.SetActive(show);
		if(show) {
			UITexture tex = GetComponent<UITexture>();
			tex.mainTexture = Resources.Load<Texture>("GUI/NewGarage/tap_select");
			CreateItems();
		}
		else {
			UITexture tex = GetComponent<UITexture>();
			tex.mainTexture = Resources.Load<Texture>("GUI/NewGarage/tap_unselect");
			DeleteItems();
		}
	}
	public void CreateItems() {
		NewGaragePage sp = GameObject.Find("NewGarage").GetComponent<NewGaragePage>();
		// Items are filtered by this tab's type and by one less than the garage's showCarNum.
		List<ItemInfo> itemList = NG.Singleton<ItemData>.instance.GetItems(type, sp.showCarNum - 1);
		for(int i=0; i<itemList.Count; i++) {
			GameObject go = (GameObject)Instantiate(templeteItem);
			go.SetActive(true);
			go.transform.localPosition = Vector3.zero;
			grid.AddChild(go.transform);
			// Scale is reset after AddChild, which reparents the clone under the grid.
			go.transform.localScale = Vector3.one;
			ItemInfo info = itemList[i];
			ItemButton ib = go.GetComponent<ItemButton>();
			ib.SetInfo(info.name, info.price, info.id);
		}
		
	}
	public void DeleteItems() {
		List<GameObject> removeObjList = new List<GameObject>();
		// Children are gathered first, because destroying them while walking the grid's transform
		// would change the list being walked.
		foreach (Transform child in grid.transform) {
			removeObjList.Add(child.gameObject);
		}
		for(int i=0; i<removeObjList.Count; i++) {
			removeObjList[i].transform.parent = null;
			NGUITools.DestroyImmediate(removeObjList[i].gameObject);
			removeObjList[i] = null;
		}
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
