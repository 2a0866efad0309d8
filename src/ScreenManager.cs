/*
 * Shows or hides a single screen by toggling its own GameObject.
 */
using UnityEngine;

///<summary>スクリーン1枚（GameManager.MyScreenの順）</summary>
public class ScreenManager : MonoBehaviour {

	public void ShowScreen(){
		gameObject.SetActive(true);
	}
	public void HideScreen(){
		gameObject.SetActive(false);
	}
}
