/*
 * Pages through the how-to-play pages 0 to 2, and each page pairs sprite howtoplay_N with text[N].
 */
using UnityEngine;

public class dHowTo : MonoBehaviour
{
    [SerializeField]
    UIButton LBtn, RBtn;

    /// <summary>
    /// page starts at 0 and is not reset here, and text must hold at least three entries.
    /// </summary>
    int page;

    [SerializeField]
    UISprite HowToSP;

    [SerializeField]
    UILabel HowToText;

    [Multiline,SerializeField]
    string[] text;

	public void OnLeft()
    {
        page--;
        // The left button is disabled at page 0 and the right button at page 2, which keeps page
        // within 0 to 2.
        if (page == 0) LBtn.isEnabled = false;
        else LBtn.isEnabled = true;
        RBtn.isEnabled = true;
        HowToSP.spriteName = "howtoplay_" + page;
        HowToText.text = text[page];
    }

    public void OnRight()
    {
        page++;
        LBtn.isEnabled = true;
        if (page == 2) RBtn.isEnabled = false;
        else RBtn.isEnabled = true;
        HowToSP.spriteName = "howtoplay_" + page;
        HowToText.text = text[page];
    }
}
