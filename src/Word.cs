/*
 * Word button. It scales in to size after delay each time it is enabled, takes its caption from
 * GameManager.words by id, and on tap passes its id and caption to createManager.SetWord.
 */
using UnityEngine;
using DG.Tweening;

public class Word : MonoBehaviour {

	[SerializeField]public float size;
	[SerializeField]public int id;
	[SerializeField]public int num;
	[SerializeField]float delay;
	[SerializeField]Transform myTrans;
	[SerializeField]UIButton myBtn;
	[SerializeField]UILabel myLabel;

	void Start(){
		// When createCount is 10, the words lookup is skipped and the label keeps its current
		// text.
		if(GameManager.Instance.createCount == 10)return;
		myLabel.text = GameManager.Instance.words[id];
	}
	void OnEnable () {
		myTrans.setScaleXY(0);
		myTrans.DOScale(Vector3.one * size ,0.5f).SetDelay(delay);
	}
	public void changeState(int cId , string cText ,Vector3 vec){
		// size is reset to 1, so the next enable scales the word to full size.
		size = 1f;
		id = cId;
		myLabel.text = cText;
		myTrans.localPositionXY(vec);
	}

	public void OnTap(){
		GameManager.Instance.createManager.SetWord(id , myLabel.text);
	}
}
