/*
 * Start restores each character button whose saved stage is above 0, and ChangeBtnIcon enables a
 * button and sets its stage icon.
 */
using UnityEngine;

/// <summary>カレシ選択画面: one button per character 0..10, enabled once created.</summary>
public class SelectManager : MonoBehaviour {

	[SerializeField] UIButton[] charaBtns;
	[SerializeField] UISprite[] charaIcons;

	void Start(){
		//再起動してもアイコンを残す
		for(int i = 0; i < charaBtns.Length; i++){
			int stage = GameManager.Instance.charaStageArray[i];
			if(stage > 0)ChangeBtnIcon(i, stage);
		}
	}
	public void ChangeBtnIcon(int charaID, int stage){
		charaBtns[charaID].isEnabled = true;
		// Character 10 has one icon for every stage; the others combine id and stage, so id 3 at
		// stage 2 gives thumbnail_c3_2.
		charaIcons[charaID].spriteName = charaID == 10 ? "thumbnail_c11" : string.Format("thumbnail_c{0}_{1}", charaID, stage);
	}
}
