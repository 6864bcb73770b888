/*
 * Gives a fixed MP amount to the linked PlayerMP's UpdataMP each time Damager calls it.
 */
using UnityEngine;

public class DamagerMpToGive : MonoBehaviour {
    [SerializeField]
    private PlayerMP playerMP;

    [SerializeField]
    private int mpToGive;

    public void UpdataMP()
    {
        playerMP.UpdataMP(mpToGive);
    }
}
