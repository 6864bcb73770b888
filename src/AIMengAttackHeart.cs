/*
 * Fires a heart's bullets from animation events. AnimFire aims at the player, AnimFireCircle steps
 * through six angles 60 degrees apart, and AnimExit hides the object. OnEnable revives it and
 * resets the counter for its next use.
 */
using UnityEngine;

public class AIMengAttackHeart : AI
{
    [SerializeField]
    private GunnerVelocity gunnerVelocity;

    private int bulletNum;

    private int[] CircleAngle = new int[] { 90, 30, 330, 270, 210, 150 };

    private void OnEnable()
    {
        Rebirth();
        bulletNum = 0;
    }

    private void AnimFire()
    {
        gunnerVelocity.Fire(true, GameObject.FindGameObjectWithTag("Player").transform);
    }

    private void AnimFireCircle()
    {
        gunnerVelocity.shootAngle = CircleAngle[bulletNum];
        bulletNum++;
        gunnerVelocity.Fire(true, GameObject.FindGameObjectWithTag("Player").transform);
    }

    private void AnimExit()
    {
        bulletNum = 0;
        gameObject.SetActive(false);
    }
}
