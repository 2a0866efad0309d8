using UnityEngine;

/// <summary>
/// ストーリー画面: rows of unlocked stories, the ending buttons, the read percent and the talk window.
/// Story content is art, so the talk window only names the character and the story number.
/// </summary>
public class StoryManager : MonoBehaviour {

	//ストーリー行（0..9 創造順、10 はイブ）
	[SerializeField] StoryButtons[] storyButtons;
	//エンディングボタン ED1 ED2
	[SerializeField] GameObject[] endingBtns;
	//達成度
	[SerializeField] UILabel percentLabel;
	//トークウィンドウ
	[SerializeField] GameObject talkWindow;
	[SerializeField] UILabel talkLabel;

	//次のトーク
	int charaID = -1;
	int storyNum = -1;
	//エンディング直前のトーク
	bool preEnding;

	public void OnAnLockStory(int num, int k){
		storyButtons[num].ShowStoryIcon(k);
	}
	public void OnAnLockEnding(int n){
		endingBtns[n].SetActive(true);
	}
	//既読数 / 103 話
	public void ConfirmPercent(){
		percentLabel.text = string.Format("{0:0}%", Mathf.Min(100, GameManager.Instance.alreadyReadCount * 100 / 103));
	}
	//解禁した一番新しい話を次のトークにする
	public void OnSelectInitStory(int id, int stage){
		OnSelectStory(id, GameManager.Instance.anLockStoryArray[id]);
	}
	//ストーリー画面で選んだ話
	public void OnSelectStory(int id, int num){
		charaID = id;
		storyNum = num;
		preEnding = false;
	}
	public void OnTalkInit(){
		talkLabel.text = string.Empty;
		talkWindow.SetActive(false);
	}
	public void TalkStart(){
		talkWindow.SetActive(true);
		string name = GameManager.Instance.names[charaID];
		talkLabel.text = preEnding ? name : string.Format("{0}　第{1}話", name, storyNum + 1);
	}
	//GameManager.OnHideStoryCharacter から
	public void TalkEnd(){
		talkWindow.SetActive(false);
		GameManager gm = GameManager.Instance;
		if(preEnding){
			//エンディング分岐へ
			preEnding = false;
			gm.dialogManager.ShowChoises();
			return;
		}
		if(charaID < 0 || storyNum < 0 || gm.RSArrays[charaID][storyNum])return;
		gm.OnSelectStoryReadComp(charaID, storyNum);
		storyButtons[gm.createNumArray[charaID]].OnReadStory(storyNum);
		//既読数でイブの次の話を解禁して、すぐ見せる
		if(!gm.OnConfirmTStoryPercents())return;
		gm.anLockStoryArray[10]++;
		PlayerPrefsX.SetIntArray("PlayerPrefsAnLockStory", gm.anLockStoryArray);
		PlayerPrefs.Save();
		OnAnLockStory(gm.createNumArray[10], gm.anLockStoryArray[10]);
		OnSelectInitStory(10, 1);
		gm.OnContinueStory();
	}
	//ホームのイブのバルーンから（既読103話）
	public void OnPreEnding(){
		charaID = 10;
		storyNum = -1;
		preEnding = true;
		OnTalkInit();
		GameManager.Instance.OnShowStoryCharacter(10, GameManager.Instance.getSelectCharaStage(10));
	}
}
