/*
 * One character's row of story icons. ShowStoryIcon sets a single icon's thumbnail, shows its
 * "new" marker when the story is unread, and bumps GameManager's unread or read count. OnTap
 * replays an unlocked story, and OnReadStory hides the marker and confirms the count.
 */
using UnityEngine;

public class StoryButtons : MonoBehaviour {

	[SerializeField]int id;
	[SerializeField]int charaID;
	[SerializeField]GameObject[] news;
	[SerializeField]UISprite[] icons;

	public void ShowStoryIcon(int storyNum){
		// -1 means not resolved yet; the id is looked up in createIdArray, and if that entry is
		// also -1 the method does nothing.
		if(charaID == -1){
			charaID = GameManager.Instance.createIdArray[id];	
		}
		if(charaID != -1){
			int kindNum = 0 ;
			if(charaID != 10){
				// Stories 0-1 use thumbnail 1, stories 2-4 thumbnail 2, and later stories
				// thumbnail 3; for example, charaID 4 with storyNum 3 gives "thumbnail_c4_2".
				// Character 10 always uses "thumbnail_c11".
				if(storyNum < 2){
					kindNum = 0;
					icons[storyNum].spriteName = string.Format("thumbnail_c{0}_{1}" , charaID , 1);
				}else if(storyNum < 5){
					kindNum = 1;
					icons[storyNum].spriteName = string.Format("thumbnail_c{0}_{1}" , charaID , 2);
				}else{
					kindNum = 2;
					icons[storyNum].spriteName = string.Format("thumbnail_c{0}_{1}" , charaID , 3);
				}
			}else{
				icons[storyNum].spriteName = "thumbnail_c11";
			}
			if(!GameManager.Instance.RSArrays[charaID][storyNum]){
				news[storyNum].SetActive(true);
				GameManager.Instance.addNotYetReadCount();
			}else{//読み済み

				GameManager.Instance.addAlreadyReadCount();
			}
		}
	}

	//アイコンをタップ：解禁した話をもう一度（アイコンの段がステージ、イブは1）
	public void OnTap(){
		int k = System.Array.IndexOf(icons, UIButton.current.GetComponent<UISprite>());
		// k is the tapped icon's position in icons; taps with no character, or past
		// anLockStoryArray[charaID], are ignored.
		if(charaID == -1 || k > GameManager.Instance.anLockStoryArray[charaID])return;
		GameManager.Instance.storyManager.OnSelectStory(charaID, k);
		// The stage argument follows the same 0/1/2 split as the thumbnails, and character 10
		// always gets 1.
		GameManager.Instance.OnShowStoryCharacter(charaID, charaID == 10 ? 1 : k < 2 ? 0 : k < 5 ? 1 : 2);
	}

	public void OnReadStory(int num){
		news[num].SetActive(false);
		GameManager.Instance.OnConfirmReadCount(true);
	}
}
