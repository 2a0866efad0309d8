/*
 * Runs the quantity picker of a buy dialog for the item selected in GameManager. On enable it
 * resets the count to 1, shows the item's name and icon, and disables the minus button. The arrow
 * handlers step the count between 1 and 10 and switch the buttons off at those ends. ShowUpdate
 * writes each count back to GameManager.selectItemBuyCount.
 */
using UnityEngine;

public class dBuyConfirm : MonoBehaviour
{

    [SerializeField]
    int count;

    [SerializeField]
    UISprite itemIcon;

    [SerializeField]
    UILabel itemLabel, countLabel;

    [SerializeField]
    UIButton LBtn, RBtn;

    void OnEnable()
    {
        int showItemNum = GameManager.Instance.selectItem;

        count = 1;
        LBtn.isEnabled = false;
        // For item 5 the plus button starts disabled, so that item is bought one at a time.
        if (showItemNum == 5) RBtn.isEnabled = false;
        else RBtn.isEnabled = true;
        GameManager.Instance.selectItemBuyCount = 1;

        itemLabel.text = GameManager.Instance.getSelectItemName();
        itemIcon.spriteName = string.Format("item_{0}",showItemNum);
        itemIcon.MakePixelPerfect();

        ShowUpdate();
    }

    void ShowUpdate()
    {
        GameManager.Instance.selectItemBuyCount = count;
        // getItemValue is passed only the item, so the BP figure shown does not change with the
        // count.
        countLabel.text = string.Format("{0}コ {1}BP",count,GameManager.Instance.getItemValue(GameManager.Instance.selectItem));
    }

    public void OnLeft()
    {
        count--;
        // Turning the minus button off at 1 keeps the count from going below 1; for example,
        // pressing at 2 gives 1 and disables it.
        if (count == 1) LBtn.isEnabled = false;
        else LBtn.isEnabled = true;
        RBtn.isEnabled = true;
        ShowUpdate();
    }

    public void OnRight()
    {
        count++;
        LBtn.isEnabled = true;
        // Disabling the plus button at 10 caps the count at 10.
        if (count == 10) RBtn.isEnabled = false;
        else RBtn.isEnabled = true;
        ShowUpdate();
    }
}
