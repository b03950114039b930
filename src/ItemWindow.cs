/*
 * Keeps one item tab open at a time, starting with tab 0.
 */
using UnityEngine;
public class ItemWindow : MonoBehaviour {
	public ItemTab[] itemTabs;
	public int selectedIndex = 0;

	public void Refresh() {
		itemTabs[selectedIndex].DeleteItems();
		itemTabs[selectedIndex].CreateItems();
	}
	public void Show(int index) {
		if(itemTabs.Length <= index) {
			return;
		} 
		selectedIndex = index;
		// An index past the end is ignored. Otherwise every tab, the chosen one included, is
		// hidden and emptied before the chosen tab is rebuilt.
		HideAll();
		itemTabs[index].Show(true);
	}
	void HideAll() {
		for(int i=0; i<itemTabs.Length; i++) {
			itemTabs[i].Show(false);
		}
	}

	// Use this for initialization
	void Start () {
		Show(0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
