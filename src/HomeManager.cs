using UnityEngine;

///<summary>ホーム画面</summary>
public class HomeManager : MonoBehaviour {

	public GameObject myUI;
	public GameObject myContent;
	//エン（スロット10）
	public HomeCharacter eve;
	//スロット0～9（創造順）
	[SerializeField] HomeCharacter[] characters;
	//動画BP（movieHart）
	[SerializeField] GameObject movieBP;
	//カノジョリンクのバルーン
	[SerializeField] GameObject linkBalloon;

	HomeCharacter GetCharacter(int num){
		return num == 10 ? eve : characters[num];
	}
	//stage 1～3
	public void OnCharacterActive(int num, int id, int stage){
		HomeCharacter chara = GetCharacter(num);
		chara.gameObject.SetActive(true);
		chara.mySP.spriteName = id == 10 ? "thumbnail_c11" : string.Format("thumbnail_c{0}_{1}", id, stage);
	}
	public bool OnShowCharacterBalloon(int num){
		return GetCharacter(num).OnShowBalloon();
	}
	public void OnShowMovieBP(){
		movieBP.SetActive(true);
	}
	public void OnHideMovieBP(){
		movieBP.SetActive(false);
	}
	//出ていなかったらtrue
	public bool OnLinkBalloon(){
		bool off = !linkBalloon.activeSelf;
		linkBalloon.SetActive(true);
		return off;
	}
	public void OnHideLinkBalloon(){
		linkBalloon.SetActive(false);
	}
}
