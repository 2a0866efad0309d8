/*
 * Moves this object forever along a smooth curve through three local points, taking two seconds
 * per pass.
 */
using UnityEngine;
using DG.Tweening;

public class TutoHand : MonoBehaviour {

	void Start () {
		Vector3 pos1 = new Vector3(-135f , -180f , 0f);
		Vector3 pos2 = Vector3.zero;
		Vector3 pos3 = new Vector3(145f , 50f , 0f);
		transform.DOLocalPath(new Vector3[]{pos1,pos2,pos3},2f,PathType.CatmullRom ,PathMode.Full3D ,10).SetLoops(-1);
	}
	
	
}
