/*
 * Shows the opening and the two endings, each with its own BGM; showTutorial closes the opening
 * and starts the home tutorial. The flag passed to showED1 or showED2 decides whether the final
 * tap on EndED runs GameClear.
 */
using UnityEngine;

///<summary>OP・チュートリアル・エンディング</summary>
public class TutorialManager : MonoBehaviour {

	[SerializeField] GameObject OP;
	[SerializeField] GameObject ED1;
	[SerializeField] GameObject ED2;
	//エンディング後にクリア処理をするか
	[SerializeField] bool endFlag;

	public void showOP(){
		OP.SetActive(true);
		GameManager.Instance.ChangeBGM(GameManager.PlayAudio.bgmOP, true);
	}
	public void showTutorial(){
		OP.SetActive(false);
		GameManager.Instance.HomeTutorial();
	}
	public void showED1(bool flag){
		endFlag = flag;
		ED1.SetActive(true);
		GameManager.Instance.ChangeBGM(GameManager.PlayAudio.bgm3, true);
	}
	public void showED2(bool flag){
		endFlag = flag;
		ED2.SetActive(true);
		GameManager.Instance.ChangeBGM(GameManager.PlayAudio.bgmED2, true);
	}
	//エンディング最後のタップ
	public void EndED(){
		ED1.SetActive(false);
		ED2.SetActive(false);
		if (endFlag) {
			// The flag is cleared first so that a later EndED does not run GameClear again.
			endFlag = false;
			GameManager.Instance.GameClear();
		}
	}
}
