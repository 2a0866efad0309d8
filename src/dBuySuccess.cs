/*
 * Each time the result dialog is enabled, it shows the bought item's name, its icon and the count
 * now held, read from GameManager.consumeItems at the selected item's index.
 */
using UnityEngine;

public class dBuySuccess : MonoBehaviour
{
    [SerializeField]
    UISprite itemIcon;

    [SerializeField]
    UILabel itemLabel,countLabel;

    void OnEnable()
    {
        int num = GameManager.Instance.selectItem;

        itemLabel.text = GameManager.Instance.getSelectItemName();
        countLabel.text = string.Format("所持数 {0}コ",GameManager.Instance.consumeItems[num]);
        itemIcon.spriteName = string.Format("item_{0}", num);
        itemIcon.MakePixelPerfect();
    }
}
