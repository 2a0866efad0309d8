/*
 * Shows the rank from getEveRank as sprite skill_0N and as a bonus of +N; for example, rank 3
 * gives "skill_03" and +3.
 */
using UnityEngine;

public class dEveRank : MonoBehaviour
{
    [SerializeField]
    UILabel label;
    [SerializeField]
    UISprite eveRank;
    void OnEnable()
    {
        int id = GameManager.Instance.getEveRank();
        eveRank.spriteName = "skill_0" + id;
        label.text = string.Format("ホーム画面でBPをタップした時に\n得られるポイントが+{0}されます", id);
    }
}
