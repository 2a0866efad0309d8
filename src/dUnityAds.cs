/*
 * Runs a five-second countdown dialog that offers a rewarded ad, and shows the ad when the count
 * reaches zero or the player taps show. showFlag lets the ad show at most once per enable: OnClose
 * clears the flag, and OnShow calls OnClose after showing.
 */
using UnityEngine;

public class dUnityAds : MonoBehaviour
{
    [SerializeField]
    bool showFlag;
    [SerializeField]
    int count;
    [SerializeField]
    UILabel label, titleLabel;

    void OnEnable()
    {
        showFlag = true;
        count = 5;
        label.text = count.ToString();
        // The reward text depends on the screen: 60BP on the shop and 30BP otherwise.
        if (GameManager.Instance.myScreen == GameManager.MyScreen.shop)
        {
            titleLabel.text = "動画を見て\n無料で60BPをGET！";
        }
        else
        {
            titleLabel.text = "動画を見て\n無料で30BPをGET！";
        }
        // The first tick comes after one second and then one per second, so zero is reached about
        // five seconds after enable.
        InvokeRepeating("CountDown", 1, 1);
    }
    void OnDisable()
    {
        // Stops the repeating call so a hidden dialog does not keep counting.
        CancelInvoke("CountDown");
    }
    void CountDown()
    {
        count--;
        label.text = count.ToString();
        if (count == 0)
        {
            CancelInvoke("CountDown");
            OnShow();
        }
    }

    public void OnShow()
    {
        // Cancelling here stops the countdown when the player taps show before it reaches zero.
        CancelInvoke("CountDown");
        if (showFlag == true)
        {
            GameManager.Instance.ShowUnityAds();
            OnClose();
        }
    }

    public void OnClose()
    {
        showFlag = false;
        GameManager.Instance.HideUnityAdsDialog();
    }
}
