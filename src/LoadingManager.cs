/*
 * CreateActive shows the loading layer and the white fade, ShowCreateEffect starts the Animator
 * with the Create or Evo trigger, and OnEnd hides all of them and passes control on. When tempID
 * is 10, OnEnd refreshes the detail screen and shows the common layer; for any other value it
 * starts the talk that StoryManager has set up.
 */
using UnityEngine;

///<summary>ローディング画面と創造・進化エフェクト</summary>
public class LoadingManager : MonoBehaviour {

	//ローディングレイヤー（loadFrameSPを持つ）
	[SerializeField] GameObject loading;
	//白フェード（CreateEffect.HideWhiteで消す）
	public UISprite white;
	//エフェクト終了ボタン（CreateEffect.EndOKで出す）
	public GameObject endButton;
	//CreateEffectとAnimatorを持つエフェクト
	[SerializeField] Animator effect;

	public void LoadingActive(){
		loading.SetActive(true);
	}
	public void NotActive(){
		loading.SetActive(false);
	}
	//創造時　白も出す
	public void CreateActive(){
		LoadingActive();
		white.gameObject.SetActive(true);
	}
	// true: 創造 "Create" / false: 進化 "Evo"
	public void ShowCreateEffect(bool create){
		effect.gameObject.SetActive(true);
		effect.SetTrigger(create ? "Create" : "Evo");
	}

	//endButtonを押した
	public void OnEnd(){
		// Everything that LoadingActive, CreateActive and ShowCreateEffect turned on is turned off
		// before control moves on.
		effect.gameObject.SetActive(false);
		endButton.SetActive(false);
		white.gameObject.SetActive(false);
		NotActive();
		GameManager gm = GameManager.Instance;
		if (gm.tempID != 10) {
			//OnTalkInitで用意したトーク
			gm.storyManager.TalkStart();
		} else {
			//エンの進化（詳細画面から）
			gm.detailManager.ShowUpdate(gm.clearFlag);
			gm.common.SetActive(true);
		}
	}
}
