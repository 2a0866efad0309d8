// Stand-in for NGUI (the game's UI toolkit): widgets keep the values the game sets on them;
// nothing is drawn. The host delivers taps itself and sets UIButton.current around each one.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public float alpha { get => color.a; set => color.a = value; }
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName;
	public float fillAmount = 1f;
	public int width = 100, height = 100;
	public void SetDimensions(int w, int h) { width = w; height = h; }
	// No atlas here, so the sprite's pixel size is unknown: the dimensions stay as they are.
	public void MakePixelPerfect() { }
}

public class UI2DSprite : UIWidget {
	public Sprite sprite2D;
	public Material material;
}

public class UIButton : MonoBehaviour {
	// The button whose tap is being delivered, else null.
	public static UIButton current;
	public bool isEnabled { get; set; } = true;
}

// NGUI's UIButtonActivate: a tap turns the target on (or off).
public class UIButtonActivate : MonoBehaviour {
	public GameObject target;
	public bool state = true;
	void OnClick() { if (target != null) target.SetActive(state); }
}

public static class NGUITools {
	public static float soundVolume = 1f;
}
