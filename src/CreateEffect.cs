/*
 * Public hooks that fire particle bursts and sounds through the GameManager singleton and toggle
 * loadManager objects; each method stands alone and keeps no state.
 */
using UnityEngine;

public class CreateEffect : MonoBehaviour {

	public void HideWhite(){
		GameManager.Instance.LevelUPSE();
		GameManager.Instance.loadManager.white.gameObject.SetActive(false);
	}
	public void ShowCreateEffect(){
		// Emits a burst of 25 particles from the shared creation particle system.
		GameManager.Instance.CreatePartcle.Emit(25);
	}
	public void ShowEvoEffect1(){//マナ
		GameManager.Instance.CreatePartcle.Emit(25);
		GameManager.Instance.LPUPPartcle1.Emit(10);
		GameManager.Instance.LPUPPartcle2.Emit(10);
	}
	public void ShowEvoEffect2(){//羽
		GameManager.Instance.FeatherPartcle.Emit(30);
	}
	public void EndOK(){//endGOKS再生終わり
		Debug.Log ("EndOK");
		//SE鳴らす
		GameManager.Instance.GoodSE();
		//ボタン出す
		GameManager.Instance.loadManager.endButton.SetActive(true);
	}
}
