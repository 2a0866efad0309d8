/*
 * On enable, plays the bad sound at once and emits ten particles from the bad system one second
 * later.
 */
using UnityEngine;

public class dCreateFailedEffect : MonoBehaviour
{

    [SerializeField]
    ParticleSystem bad;
    void OnEnable()
    {
        Invoke("OnEmit", 1);
        GameManager.Instance.BadSE();
    }

    void OnEmit()
    {
        bad.Emit(10);
    }
}
