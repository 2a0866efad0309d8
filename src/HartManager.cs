using UnityEngine;

///<summary>ホームのBP（ボーチャン）　タップでポイント</summary>
public class HartManager : MonoBehaviour {

	//BPボタン（UIButton + UISprite、最初は非表示）
	[SerializeField] UISprite[] BPs;
	//ぼっちプラス購入後の見た目
	[SerializeField] string bottiPlusSPName;

	//非表示のBPを1つ、ランダムな位置に出す
	public void showHart(){
		GameManager gm = GameManager.Instance;
		for (int i = 0; i < BPs.Length; i++) {
			GameObject bp = BPs[i].gameObject;
			if (!bp.activeSelf) {
				Vector3 p = bp.transform.position;
				bp.transform.position = new Vector3(Random.Range(gm.X_L, gm.X_R), Random.Range(gm.Y_B, gm.Y_T), p.z);
				bp.SetActive(true);
				return;
			}
		}
	}
	public void changeHart(){
		for (int i = 0; i < BPs.Length; i++) {
			BPs[i].spriteName = bottiPlusSPName;
		}
	}
	//BPをタップ
	public void OnTap(){
		GameObject bp = UIButton.current.gameObject;
		bp.SetActive(false);
		GameManager.Instance.getHart();
		GameManager.Instance.OnBPParticle(bp.transform.position);
		GameManager.Instance.BottiYouSE();
	}
}
