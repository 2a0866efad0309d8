/*
 * At start, swaps each active SpriteRenderer on this object or its children for an NGUI UI2DSprite
 * with the same sprite and the shared material2d, then destroys the renderer.
 */
using UnityEngine;

public class ChangeNgui2dSP : MonoBehaviour {

	[SerializeField]SpriteRenderer[] sprs;
	[SerializeField]Material material2d;

	//spriteRendererをUi2DSpriteに変換する
	void Start () {
		sprs = GetComponentsInChildren<SpriteRenderer>();

		foreach (SpriteRenderer spr in sprs) {
			spr.gameObject.AddComponent<UI2DSprite>();
			UI2DSprite ui2dsprite = spr.GetComponent<UI2DSprite>();
			ui2dsprite.sprite2D = spr.sprite;
			ui2dsprite.material = material2d;
			Destroy(spr);
		}
		
	}
	
}
