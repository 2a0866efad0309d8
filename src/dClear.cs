/*
 * Lays out the clear dialog, and on close turns it into a follow-up message that uses the shared
 * dialog close button.
 */
using UnityEngine;

public class dClear : MonoBehaviour
{
    [SerializeField]
    UILabel label;
    [SerializeField]
    GameObject label2;
    [SerializeField]
    GameObject btn;

    [SerializeField]
    GameObject eve;

    void Start()
    {
        // When eveRankFlag is set, eve moves down and the label moves up to make room for the
        // second label.
        if (GameManager.Instance.eveRankFlag)
        {
            eve.transform.localPositionY(-20);
            label.transform.localPositionY(115);
            label2.SetActive(true);
        }
    }

    public void OnClose()
    {
        label2.SetActive(false);
        eve.SetActive(false);
        btn.SetActive(false);
        // The panel's own button is hidden and the shared close button is shown at (330, 215), so
        // the player closes the new message with that button.
        GameManager.Instance.dialogManager.closeBtn.gameObject.SetActive(true);
        GameManager.Instance.dialogManager.closeBtn.transform.localPositionXY(330, 215);
        label.transform.localPositionY(0);
        label.text = "擬人化したアダムの好感度をMAXにすると、\n選ばなかったもう一つのエンディングが\n見れるように…！\nストーリー達成度100%を目指しましょう！";
    }
}
