/*
 * Holds methods for the stand's animation: clearing every damager's ignore list, spawning the
 * jjArt effect at the stand's position, and starting the time-stop spell. AnimSpellTheWorld calls
 * TheWorld on playerControl and starts a coroutine that calls TheWorldExit after the delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StandStarPTheWorld : PlayerStand
{
    public Damager[] damagers;
    public GameObject jjArt;
    [SerializeField] private PlayerControl playerControl;

    public void AnimClearIgnoreList()
    {
        for(int i = 0; i < damagers.Length; i++)
        {
            damagers[i].ClearIgnoreList();
        }
    }

    public void AnimJumpJumpArt()
    {
        Instantiate(jjArt, transform.position, Quaternion.identity);
    }

    public void AnimSpellTheWorld()
    {
        playerControl.TheWorld();
        //5s end
        StartCoroutine(SpellTheWorldExit(5));
    }

    IEnumerator SpellTheWorldExit(float delay)
    {
        // WaitForSeconds counts scaled time, so a change to Time.timeScale stretches or shortens
        // the delay. If this object is disabled or destroyed first, the coroutine stops and
        // TheWorldExit is not called.
        yield return new WaitForSeconds(delay);
        playerControl.TheWorldExit();
    }
}
