/*
 * Shows a hint chosen by the first selected word ID and keeps the close button disabled for 1.2
 * seconds.
 */
using UnityEngine;

public class dCreateHint : MonoBehaviour
{

    [SerializeField]
    UILabel hintLabel;

    [Multiline, SerializeField]
    string[] hintText;

    [SerializeField]
    UIButton closeBtn;

    void OnEnable()
    {
        // Word IDs are offset by 13, so ID 13 maps to hintText[0] and ID 14 maps to hintText[1].
        hintLabel.text = hintText[GameManager.Instance.selectWordID[0] - 13];
        closeBtn.isEnabled = false;
        Invoke("CloseOK", 1.2f);
    }

    void CloseOK()
    {
        closeBtn.isEnabled = true;
    }
}
