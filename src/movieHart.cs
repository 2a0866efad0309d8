using UnityEngine;
using DG.Tweening;

public class movieHart : MonoBehaviour {

	[SerializeField]Transform myTrans;
	[SerializeField]Transform mySPTrans;
	[SerializeField]SphereCollider myCollider;
	[SerializeField]UISprite mySP;
	[SerializeField]Vector3 tweenScale;
	[SerializeField]Sequence myseq;
	Tweener fade;

	void Awake(){
		myseq = DOTween.Sequence();
		myseq.Append(mySPTrans.DOScale(tweenScale , 1f));
		// SetLoops applies to the whole sequence, so the scale and the rise yoyo together forever.
		myseq.Join(mySPTrans.DOLocalMoveY(10,1.75f , false)).SetLoops(-1 , LoopType.Yoyo);
	}

	void OnEnable () {
		// Fades in over 0.75 s. OnDisable kills the fade and puts alpha back to 0, so every showing fades in again.
		fade = DOTween.To(()=> mySP.alpha , (float p) => mySP.alpha = p , 1f , 0.75f);
		myseq.Play();
	}
	void OnDisable(){
		fade.Kill();
		mySP.alpha = 0f;
		myseq.Pause();
	}

	public void OnTap(){
		// Deactivating first runs OnDisable, which pauses the sequence before the ad starts.
		gameObject.SetActive(false);
		GameManager.Instance.movieBPTime = 1000f;
		GameManager.Instance.OnBPParticle(mySPTrans.position);
		//広告再生
		GameManager.Instance.dialogManager.ShowUnityAds();
	}
}
