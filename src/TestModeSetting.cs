using UnityEngine;

/// <summary>
/// Editor-time switch: while cancel is off, each Inspector change shows or hides the listed screens
/// by setting sprite alpha to 1 or 0 and activating or deactivating the content objects.
/// </summary>
public class TestModeSetting : MonoBehaviour {

	[SerializeField]bool showTestModeON;
	[SerializeField]UISprite[] screenUISP;
	[SerializeField]GameObject[] screenContent;
	[SerializeField]bool cancel = true;

	void OnValidate () {
		if(cancel)return;

		if(showTestModeON){
			foreach (UISprite spr in screenUISP) {
				spr.alpha = 1f;
			}
			
			foreach (GameObject screen in screenContent) {
				screen.SetActive(true);
			}
		}else{
			foreach (UISprite spr in screenUISP) {
				spr.alpha = 0f;
			}
			
			foreach (GameObject screen in screenContent) {
				screen.SetActive(false);
			}
		}
	}
}
