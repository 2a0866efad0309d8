using UnityEngine;

/// <summary>
/// 創造画面: three tapped words fill the slots; the three ids of a character not yet created, in
/// any order, create it.
/// </summary>
public class CreateManager : MonoBehaviour {

	//カレシごとの固定ワード（0..9）
	[SerializeField] Word[] fixWords;
	//選んだワードの枠 3つ
	[SerializeField] UILabel[] slotLabels;
	//カレシ id*3 .. id*3+2 が創造ワード
	[SerializeField] int[] createWords = new int[30];
	//次に埋める枠
	int slot;

	public void SetWord(int id, string text){
		if(slot >= 3)return;
		GameManager gm = GameManager.Instance;
		gm.selectWordID[slot] = id;
		gm.sWords[slot] = text;
		slotLabels[slot].text = text;
		slot++;
		if(slot < 3)return;
		if(gm.createCount == 10){
			ClearSlots();
			gm.dialogManager.ShowCharaMax();
		}else{
			gm.dialogManager.ShowCreateConfirm();
		}
	}
	public void HideFixWord(int charaID){
		fixWords[charaID].gameObject.SetActive(false);
	}
	//dCreateConfirm 創造する
	public void OnCreate(){
		GameManager gm = GameManager.Instance;
		ClearSlots();
		if(!gm.confirmCurrencyFreeCreate()){
			gm.dialogManager.ShowBuyFailed();
			return;
		}
		int[] sel = { gm.selectWordID[0], gm.selectWordID[1], gm.selectWordID[2] };
		System.Array.Sort(sel);
		for(int c = 0; c < 10; c++){
			if(gm.charaStageArray[c] > 0)continue;
			int[] w = { createWords[c * 3], createWords[c * 3 + 1], createWords[c * 3 + 2] };
			System.Array.Sort(w);
			if(w[0] == sel[0] && w[1] == sel[1] && w[2] == sel[2]){
				gm.CreateCharacter(c);
				return;
			}
		}
		gm.FailedCreateCharacter();
	}
	//dCreateConfirm やめる
	public void OnCancel(){
		ClearSlots();
		GameManager.Instance.dialogManager.OnCloseDialog();
	}
	//枠を空にする（selectWordID はそのまま、ヒントで使う）
	void ClearSlots(){
		slot = 0;
		foreach(UILabel l in slotLabels){
			l.text = string.Empty;
		}
	}
}
