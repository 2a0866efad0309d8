/*
 * Extension methods that change chosen axes of a Transform's local position or scale and copy the
 * other components back, so z stays as it was.
 */
using UnityEngine;

///<summary>Transformの拡張　名前の軸だけを変える</summary>
public static class TransformExtensions {

	public static void setScaleXY(this Transform t, float s){
		// Both axes get the same value: 0.5 gives (0.5, 0.5, z).
		t.localScale = new Vector3(s, s, t.localScale.z);
	}
	public static void localPositionXY(this Transform t, Vector3 vec){
		t.localPosition = new Vector3(vec.x, vec.y, t.localPosition.z);
	}
	public static void localPositionXY(this Transform t, float x, float y){
		t.localPosition = new Vector3(x, y, t.localPosition.z);
	}
	public static void localPositionY(this Transform t, float y){
		// localPosition hands back a copied struct, so the whole vector is rebuilt and assigned
		// back.
		Vector3 p = t.localPosition;
		t.localPosition = new Vector3(p.x, y, p.z);
	}
	public static void addLocalPositionY(this Transform t, float y){
		Vector3 p = t.localPosition;
		t.localPosition = new Vector3(p.x, p.y + y, p.z);
	}
	//拡大・縮小（x,yだけ）
	public static void ScaleUP(this Transform t, float add){
		Vector3 s = t.localScale;
		// Adds to x and y only: (1, 1, 1) plus 0.2 gives (1.2, 1.2, 1).
		t.localScale = new Vector3(s.x + add, s.y + add, s.z);
	}
	public static void ScaleDown(this Transform t, float sub){
		Vector3 s = t.localScale;
		t.localScale = new Vector3(s.x - sub, s.y - sub, s.z);
	}
}
