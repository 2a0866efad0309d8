/*
 * Each time it is enabled, shows the three chosen words from GameManager.sWords joined by plus
 * signs, so sWords must hold at least three entries.
 */
using UnityEngine;

public class dCreateConfirm : MonoBehaviour
{
    [SerializeField]
    UILabel selectWordLabel;
    void OnEnable()
    {
        string w1 = GameManager.Instance.sWords[0];
        string w2 = GameManager.Instance.sWords[1];
        string w3 = GameManager.Instance.sWords[2];
        selectWordLabel.text = string.Format("{0} ＋ {1} ＋ {2}",w1,w2,w3);
    }
}
