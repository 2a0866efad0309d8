using UnityEngine;

/// <summary>ショップ画面: held counts, the non-consumable buttons, the reward video button.</summary>
public class ShopManager : MonoBehaviour {

	//非消耗型 ゲージ 速度 ボーチャン 広告削除 トリプルセット
	public UIButton[] nonConsumeBtns;
	//消耗アイテムの所持数 0..5
	[SerializeField] UILabel[] itemCountLabels;
	//動画でBP
	[SerializeField] UIButton movieBtn;
	[SerializeField] GameObject itemPage;
	[SerializeField] GameObject triplePage;

	void OnEnable(){
		OnUpdateItemCount();
		itemPage.SetActive(true);
		triplePage.SetActive(false);
	}
	public void OnUpdateItemCount(){
		for(int i = 0; i < itemCountLabels.Length; i++){
			itemCountLabels[i].text = string.Format("所持数 {0}コ", GameManager.Instance.consumeItems[i]);
		}
	}
	public void UnityAds(bool flag){
		movieBtn.isEnabled = flag;
	}
	public void OnTripleSetPage(){
		itemPage.SetActive(false);
		triplePage.SetActive(true);
	}
	//アイテムをタップ
	public void selectItem(string num){
		GameManager.Instance.selectItem = int.Parse(num);
		GameManager.Instance.dialogManager.ShowBuyConfirm();
	}
}
