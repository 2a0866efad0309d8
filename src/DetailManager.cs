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

	public void ShowUpdate(bool clear){
		GameManager gm = GameManager.Instance;
		myUI.SetActive(true);
		nameLabel.text = gm.names[gm.tempID];
		reactionLabel.text = string.Empty;
		lpGauge.fillAmount = gm.getSelectCharaLPPercent();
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
		DOTween.To(() => lpGauge.fillAmount, (v) => lpGauge.fillAmount = v, lp, 1f).SetId("LPUP").OnComplete(() => {
			if(lp >= 1)gm.dialogManager.ShowLPMax();
		});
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
