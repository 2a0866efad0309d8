/*
 * On enable, fills the gift dialog with the selected item's name and its item_N icon, resized to
 * the sprite's pixel size.
 */
using UnityEngine;

public class dGiftItem : MonoBehaviour
{
    [SerializeField]
    UISprite itemIcon;

    [SerializeField]
    UILabel itemLabel;

    void OnEnable()
    {
        itemLabel.text = GameManager.Instance.getSelectItemName();
        itemIcon.spriteName = string.Format("item_{0}",GameManager.Instance.selectItem);
        itemIcon.MakePixelPerfect();
    }
}
