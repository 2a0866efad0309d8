using UnityEngine;

///<summary>ホームのカレシ1人（num: 創造順のスロット、10 = エン）</summary>
public class HomeCharacter : MonoBehaviour {

	public int num;
	public GameObject balloon;
	public UISprite mySP;

	//バルーンを出す　出ていなかったらtrue
	public bool OnShowBalloon(){
		bool off = !balloon.activeSelf;
		balloon.SetActive(true);
		return off;
	}
	public void OnTap(){
		bool on = balloon.activeSelf;
		balloon.SetActive(false);
		GameManager.Instance.ShowHomeCharacter(num, on);
	}
}
