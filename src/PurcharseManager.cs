using UnityEngine;

//課金管理（呼ばれるメンバーなし）
public class PurcharseManager : MonoBehaviour {
}
