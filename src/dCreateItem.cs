/*
 * On enable, shows the selected item's icon and how many of it are held, both indexed by
 * GameManager.selectItem.
 */
using UnityEngine;

public class dCreateItem : MonoBehaviour
{

    [SerializeField]
    UISprite itemSP;

    [SerializeField]
    UILabel itemLB;
    void OnEnable()
    {
        itemSP.spriteName = "item_" + GameManager.Instance.selectItem;
        itemLB.text = string.Format("所持数 {0}コ", GameManager.Instance.consumeItems[GameManager.Instance.selectItem]);
    }
}
