/*
 * Moves the first inactive child to pos and activates it; when all children are active it reuses
 * child 0, so the pool needs at least one child.
 */
using UnityEngine;

///<summary>子オブジェクトのプール</summary>
public class Pool : MonoBehaviour {

	//空いている子（全部使用中なら最初の子）を指定位置に出す
	public GameObject GetInstance(Vector3 pos){
		Transform t = transform.GetChild(0);
		for (int i = 0; i < transform.childCount; i++) {
			if (!transform.GetChild(i).gameObject.activeSelf) {
				t = transform.GetChild(i);
				break;
			}
		}
		t.position = pos;
		t.gameObject.SetActive(true);
		return t.gameObject;
	}
}
