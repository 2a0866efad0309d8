/*
 * Sets the failure text on enable: after clearing, it says experience is already at max; before
 * clearing, it says experience was gained instead.
 */
using UnityEngine;

public class dCreateFailed : MonoBehaviour
{

    [SerializeField]
    UILabel label;
    void OnEnable()
    {
        if (GameManager.Instance.clearFlag)
        {
            label.text = "残念…\n創造に失敗しました\n※クリア後はアダムの経験値は\nMAXになっています！\n好感度はなでなでと\nアイテムであげよう♪";
        }
        else
        {
            label.text = "残念…\n創造に失敗しました\nかわりにアダムの経験値を\n獲得しました";
        }
    }
}
