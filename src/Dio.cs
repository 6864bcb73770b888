using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Person: Dio Brandoss
/// Stand: The World
/// </summary>
public class Dio : PlayerControl
{
    readonly int spellCost = 100;
    int spellDur = 5;

    [Header("Dio")]
    [SerializeField] AudioClip jumpJumpSE;
    [SerializeField] SimpleObjectPooler slamPooler;
    GameObject slamGO;
    bool jjDmgUp = false;

    bool ableRoadRoller = false;
    [SerializeField] AudioClip roadRoller;
    [SerializeField] GunnerPosition gunnerSlam1Effect;
    bool skill6 = false;

    [SerializeField] AudioClip theWorld;
    bool theWorldIng = false;
    bool skill7 = false;

    [SerializeField] GunnerVelocity gunnerKnife;
    [SerializeField] GunnerPosition gunnerKnifeTheWorld;
    [SerializeField] Transform[] gunnerKnifeTrans;
    [SerializeField] GunnerVelocity gunnerKnife1;

    protected override void Upgrade()
    {
        for (int i = 0; i < 10; i++)
        {
            if (1 == TempData.GetDioSkillUnlocked(i))
            {
                switch (i)
                {
                    case 0:
                        MaximumHP += 30;
                        continue;
                    case 1:
                        // Slot 1 sets regen to a fixed 5 rather than adding to it.
                        playerMP.SetMpRegen(5);
                        continue;
                    case 2:
                        // Energy reserves upgrade
                        playerMP.UpdataMP(100);
                        continue;
                    case 3:
                        hpRegen += 1;
                        continue;
                    case 4:
                        jumpVelocity = 22;
                        continue;
                    case 5:
                        moveSpeed++;
                        continue;
                    case 6:
                        skill6 = true;
                        continue;
                    case 7:
                        skill7 = true;
                        continue;
                    case 8:
                        jjDmgUp = true;
                        continue;
                    default:
                        continue;
                }
            }
        }
    }

    protected override void JumpJump()
    {
        // Air jumps share the attack timer and are refused until it returns to 0.
        if (0 != attackTimer)
        {
            return;
        }

        // Road Roller needs time stopped, skill 6, and is allowed once per time stop;
        // ableRoadRoller is cleared here and set again only by AnimSpell.
        if (theWorldIng && ableRoadRoller && skill6)
        {
            if (null != audioSpellAir)
            {
                PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioSpellAir[Random.Range(0, audioSpellAir.Length)]);
            }
            SetTriggerSpell1();
            // Cleared here so a second air jump in the same time stop falls through to a normal
            // air jump.
            ableRoadRoller = false;

            return;
        }

        SetTriggerJumpJump();

        vy = airJumpVelocity;
        curAirJumpTime--;

        attackTimer = attackSpeed[3];
    }

    protected override void CharSkill()
    {
        if (playerMP.EnoughMP(spellCost))
        {
            // The time-stop spell can only start on the ground with no attack cooling down; MP is
            // taken later in AnimSpell.
            if(false == grounded)
            {
                return;
            }
            if(0 != attackTimer)
            {
                return;
            }

            if (null != audioSpell)
            {
                PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioSpell[Random.Range(0, audioSpell.Length)]);
            }

            PersistentSingleton<SoundManager>.Instance.PlaySE(theWorld, transform.position);

            // animation
            SetTriggerSpell();
        }
        else if (skill7)
        {
            if(0 != attackTimer)
            {
                return;
            }

            // Without enough MP, skill 7 gives a ground or an air attack instead.
            if(grounded)
            {
                SetTriggerAttack1();
            }
            else
            {
                SetTriggerAttack2();
            }

            attackTimer = attackSpeed[4];
        }
        else
        {
            playerMP.MpSliderBlink();
        }
    }

    public override void StateIdle()
    {
        lockHorizontalMove = false;
        lockTurn = false;
        lockJump = false;
    }

    void AnimGround()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySE(jumpJumpSE, transform.position);
        slamGO = slamPooler.GetPooledGameObject();
        slamGO.transform.position = slamPooler.transform.position;
        if (jjDmgUp) slamGO.GetComponent<UpdateDamager>().UpdateDmg(30);
        slamGO.SetActive(true);

        lockHorizontalMove = true;
        lockTurn = true;
        lockJump = true;
    }

    void AnimGroundExit()
    {
        lockHorizontalMove = false;
        lockTurn = false;
        lockJump = false;
    }

    protected override void AnimationSpellEnter()
    {
        // Control is taken away for the whole spell animation.
        CtrlFalse(-1);
    }

    void AnimSpell1()
    {
        ghostShadow.SetGhostOn(false);

        if (null != playerStand)
        {
            playerStand.SetTriggerSpell(isFacingRight);
        }
    }

    void AnimSpell1Effect()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySE(roadRoller, transform.position);
        CameraShake(1, 0.2f);
        gunnerSlam1Effect.Fire(true, null);
    }

    void AnimSpell()
    {
        // MP is charged when the animation event fires, not on the button press.
        playerMP.CostMP(spellCost);
        theWorldIng = true;
        ableRoadRoller = true;
        TheWorld();

        PersistentSingleton<SoundManager>.Instance.PauseBGM();
        Singleton<TheWorldColorS>.Instance.TheWorld();
        ghostShadow.SetGhostOn(true);
        // Slot 1 of the buff bar shows the time stop for spellDur (5) seconds.
        Singleton<BuffUI>.Instance.Spell(1, spellDur);

        StartCoroutine(SpellTheWorldExit(spellDur));
    }

    IEnumerator SpellTheWorldExit(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Cleared first so Road Roller is blocked even while the exit steps below run.
        theWorldIng = false;
        TheWorldExit();
        PersistentSingleton<SoundManager>.Instance.PlayBGM1();
        Singleton<TheWorldColorS>.Instance.TheWorldExit();
        ghostShadow.SetGhostOn(false);

        // Knives thrown during the time stop sit still as DioKnife objects; on exit each is
        // swapped for a moving knife fired the way it faced, then hidden.
        foreach(DioKnife dioKnife in FindObjectsOfType<DioKnife>())
        {
            gunnerKnife1.transform.position = dioKnife.transform.position;
            gunnerKnife1.Fire(0 == dioKnife.transform.rotation.y, null);
            dioKnife.gameObject.SetActive(false);
        }
    }

    void AnimKnife()
    {
        if (theWorldIng)
        {
            // During the time stop three knives fire from gunnerKnifeTrans[0..2], so that array
            // needs at least three entries.
            for (int i = 0; i < 3; i++)
            {
                gunnerKnifeTheWorld.transform.position = gunnerKnifeTrans[i].position;
                gunnerKnifeTheWorld.Fire(isFacingRight, null);
            }
        }
        else
        {
            gunnerKnife.Fire(isFacingRight, null);
        }
    }

    void AnimKnifeLock()
    {
        lockHorizontalMove = true;
        lockTurn = true;
        lockJump = true;
    }

    void AnimKnifeExit()
    {
        lockHorizontalMove = false;
        lockTurn = false;
        lockJump = false;
    }
}
