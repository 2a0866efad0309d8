using UnityEngine;
using DG.Tweening;

/// <summary>カレシ詳細画面: name, LP gauge, Eve's EP gauge and the gift reaction.</summary>
public class DetailManager : MonoBehaviour {

	public GameObject myUI;
	[SerializeField] UILabel nameLabel;
	//好感度ゲージ
	[SerializeField] UISprite lpGauge;
	//エンポイントゲージ（イブだけ）
	[SerializeField] UISprite epGauge;
	//プレゼントの反応 likeNum + stage * 3
	[SerializeField] UILabel reactionLabel;
	[SerializeField, Multiline] string[] reactionTexts;
	//ステージごとの最初の話と話数（1:0-1 2:2-4 3:5-9）
	static readonly int[] firstStory = {0, 2, 5}, storyCount = {2, 3, 5};
	//なでている間
	bool stroking;
	//上がる前の好感度
	float nowLP;

	public void ShowUpdate(bool clear){
		GameManager gm = GameManager.Instance;
		myUI.SetActive(true);
		nameLabel.text = gm.names[gm.tempID];
		reactionLabel.text = string.Empty;
		nowLP = lpGauge.fillAmount = gm.getSelectCharaLPPercent();
		epGauge.gameObject.SetActive(gm.tempID == 10);
		epGauge.fillAmount = EPValue(clear);
	}
	public void ChangeShowUpdate(bool clear){
		ShowUpdate(clear);
	}
	public void OnGiftItem(int likeNum, int n){
		GameManager gm = GameManager.Instance;
		reactionLabel.text = reactionTexts[n];
		if(likeNum == 2){
			gm.BadItemPartcle.Emit(10);
			gm.BadSE();
		}else{
			gm.GoodItemPartcle.Emit(10);
			gm.GoodSE();
		}
		float lp = gm.getSelectCharaLPPercent();
		bool anLock = false;
		DOTween.To(() => lpGauge.fillAmount, (v) => lpGauge.fillAmount = v, lp, 1f).SetId("LPUP").OnComplete(() => {
			if(lp >= 1 && !anLock)gm.dialogManager.ShowLPMax();
		});
		anLock = StoryAnLock(lp);
	}
	//なでエリア（Stroke）を押す、離す
	void OnPress(bool isPressed){
		GameManager gm = GameManager.Instance;
		if(isPressed){
			gm.OnResetTrigger();
			stroking = true;
			gm.LPUPSE();
		}else if(stroking){
			EndStroke();
		}
	}
	void Update(){
		if(!stroking)return;
		float lp = GameManager.Instance.useStroke(Time.deltaTime);
		lpGauge.fillAmount = lp;
		if(GameManager.Instance.strokePoint <= 0 || lp >= 1)EndStroke();
	}
	void EndStroke(){
		GameManager gm = GameManager.Instance;
		stroking = false;
		gm.saveCharacterLP();
		float lp = gm.getSelectCharaLPPercent();
		if(!StoryAnLock(lp) && lp >= 1)gm.dialogManager.ShowLPMax();
	}
	//好感度が上がったあと、今のステージの次の話を解禁（1回に1話）。イブは擬人化で MAX になった時
	bool StoryAnLock(float lp){
		GameManager gm = GameManager.Instance;
		float from = nowLP;
		nowLP = lp;
		if(!gm.getNowStageCharaConfirm())return false;
		int id = gm.tempID, stage = gm.tempStage;
		if(id == 10){
			if(gm.charaStageArray[10] != 2 || from >= 1 || lp < 1)return false;
		}else if(firstStory[stage] + (int)(lp * (storyCount[stage] - 1)) <= gm.anLockStoryArray[id]){
			return false;
		}
		gm.addStoryAnLock(id);
		return true;
	}
	//創造失敗のあと、イブのエンポイントを増やす
	public void StartELPUPdate(){
		GameManager gm = GameManager.Instance;
		bool rankUP = gm.getEveRank() < 3;
		if(rankUP)gm.addEP();
		float ep = EPValue(gm.clearFlag);
		DOTween.To(() => epGauge.fillAmount, (v) => epGauge.fillAmount = v, ep, 1f).SetId("LPUP").OnComplete(() => {
			if(!rankUP || ep < 1)return;
			gm.addEveRank();
			epGauge.fillAmount = EPValue(gm.clearFlag);
			gm.dialogManager.ShowEveRank();
		});
	}
	//クリア後とランク3は満タン
	float EPValue(bool clear){
		GameManager gm = GameManager.Instance;
		return (clear || gm.getEveRank() >= 3) ? 1f : gm.getEP();
	}
}
