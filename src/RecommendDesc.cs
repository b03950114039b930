/*
 * On Start, fills this object's UILabel with the recommendation text. Both placeholders get
 * MainGUI.instance.recommendReward formatted by NG.Text.Int2Currency, so MainGUI must already be
 * registered.
 */
using UnityEngine;

public class RecommendDesc : MonoBehaviour
{
	void Start ()
  {
    string desc = string.Format("You and your friend can get {0} game coins. Try it now!!!\n" 
                              + "First of all, recommend the Real Parking Game to your friends.\n" 
                              + "If your friend install the game with registering your game id,\n"
                              + "both you and your friend can get {0} game coins. It is so easy!!", 
                                NG.Text.Int2Currency(MainGUI.instance.recommendReward));
    GetComponent<UILabel>().text =  desc;
	}
	
	void Update ()
  {
	
	}
}
