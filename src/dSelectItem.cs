/*
 * Runs the item selection panel. On enable it enables a button for each of items 0 to 5 that the
 * player holds and shows the held counts. selectItem gets the item number from the button as a
 * string. For item 5 it checks the selected character in order; on the first failed check it swaps
 * the select view for the failed view with the reason and hides the dialog close button. Otherwise
 * it stores the item in GameManager and opens the gift dialog, and OnBack restores the select view
 * and the close button.
 */
using UnityEngine;

public class dSelectItem : MonoBehaviour
{

    [SerializeField]
    UIButton[] itemBtns;

    [SerializeField]
    UILabel[] itemLabels;

    [SerializeField]
    UILabel failedLabel;

    [SerializeField]
    GameObject select, failed;

    void OnEnable()
    {
        OnUpdateItemCount();
	}

    void OnUpdateItemCount()
    {
        // The loop covers six items, indices 0 to 5, so itemBtns, itemLabels and consumeItems each
        // need at least six entries.
        for (int i = 0; i <= 5; i++)
        {
            if (GameManager.Instance.consumeItems[i] == 0)
            {
                itemBtns[i].isEnabled = false;
                itemLabels[i].text = "所持数 0コ";
            }
            else
            {
                itemBtns[i].isEnabled = true;
                itemLabels[i].text = string.Format("所持数 {0}コ", GameManager.Instance.consumeItems[i]);
            }
        }
    }

    public void selectItem(string num)
    {
        // int.Parse throws on a string that is not a number, so each button must pass a plain
        // integer.
        int id = int.Parse(num);

        // もし神秘の石ならフラグチェックを入れる
        if (id == 5)
        {
            // ステージを超えるキャラは使えない
            if (GameManager.Instance.tempStage < GameManager.Instance.getSelectCharaStage())
            {
                // Each refusal also hides the close button, which leaves OnBack as the way out of
                // the failed view.
                select.SetActive(false);
                failed.SetActive(true);
                failedLabel.text = "すでに進化しているため\n使用できません！";
                GameManager.Instance.dialogManager.closeBtn.gameObject.SetActive(false);
                return;
            }

            // ステージ2なら使えない
            if (GameManager.Instance.getSelectCharaStage() == 2)
            {
                select.SetActive(false);
                failed.SetActive(true);
                failedLabel.text = "すでに最終進化しているため\n使用できません！";
                GameManager.Instance.dialogManager.closeBtn.gameObject.SetActive(false);
                return;
            }

            // イブはステージ1も使えない
            if (GameManager.Instance.tempID == 10 && GameManager.Instance.getSelectCharaStage() == 1)
            {
                select.SetActive(false);
                failed.SetActive(true);
                failedLabel.text = "すでに最終進化しているため\n使用できません！";
                GameManager.Instance.dialogManager.closeBtn.gameObject.SetActive(false);
                return;
            }

            // The LP percent is a fraction, so 1f means 100%; a value of 0.99 is refused.
            if (GameManager.Instance.getSelectCharaLPPercent() < 1f)
            {
                select.SetActive(false);
                failed.SetActive(true);
                failedLabel.text = "好感度が100%の状態\nでないと使用できません！";
                GameManager.Instance.dialogManager.closeBtn.gameObject.SetActive(false);
                return;
            }
        }
        // This is reached only when the item is not 5 or when every check above has passed.
        GameManager.Instance.selectItem = id;
        GameManager.Instance.dialogManager.ShowGiftItem();
    }

    public void OnBack()
    {
        select.SetActive(true);
        failed.SetActive(false);
        GameManager.Instance.dialogManager.closeBtn.gameObject.SetActive(true);
    }
}
