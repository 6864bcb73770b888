/*
 * A stand that fires bullets for Kakyoin, facing the same way he does. AnimSpell1 starts a
 * 1.5-second burst from AttackTransform[0].
 */
using UnityEngine;
using System.Collections;

public class StandHGreen : PlayerStand
{
    [SerializeField] private Kakyoin kakyoin;
    [SerializeField] private GunnerVelocity[] gunnerVelocity;
    [SerializeField] private Transform[] AttackTransform;
    [SerializeField] private bool bulletM;
    private readonly WaitForSeconds waitForDelayFill = new WaitForSeconds(0.05f);

    public void BulletMEnable()
    {
        bulletM = true;
    }

    public void AnimAttack(int i)
    {
        // Once bulletM is set, about 20% of attacks fire the second gunner instead. Otherwise,
        // even i fires from AttackTransform[0] and odd i from AttackTransform[1].
        if (Random.value < 0.2f && bulletM)
        {
            gunnerVelocity[1].Fire(kakyoin.isFacingRight, null);
        }
        else if (i % 2 == 0)
        {
            gunnerVelocity[0].transform.position = AttackTransform[0].position;
            gunnerVelocity[0].Fire(kakyoin.isFacingRight, null);
        }
        else
        {
            gunnerVelocity[0].transform.position = AttackTransform[1].position;
            gunnerVelocity[0].Fire(kakyoin.isFacingRight, null);
        }
    }
    
    private void AnimSpell1()
    {
        gunnerVelocity[0].transform.position = AttackTransform[0].position;
        StartCoroutine(FlickerSpriteRenderer(1.5f));
    }

    public IEnumerator FlickerSpriteRenderer(float dur)
    {
        float flickerStop = Time.time + dur;
        // Each pass fires two shots 0.05 seconds apart. The int Random.Range excludes its maximum,
        // so angles come from 0..6 and then -7..-1.
        while (Time.time < flickerStop)
        {
            gunnerVelocity[0].shootAngle = Random.Range(0, 7);
            gunnerVelocity[0].Fire(kakyoin.isFacingRight, null);
            yield return waitForDelayFill;
            gunnerVelocity[0].shootAngle = Random.Range(-7, 0);
            gunnerVelocity[0].Fire(kakyoin.isFacingRight, null);
            yield return waitForDelayFill;
        }

        // Resets the spread so later normal attacks fire straight.
        gunnerVelocity[0].shootAngle = 0;
    }
}
