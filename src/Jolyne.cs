using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Person: Jolyne Cujoh
/// Stand: Stone Free
/// </summary>
public class Jolyne : PlayerControl
{
    readonly int spellCost = 100;

    [Header("Jolyne")]
    [SerializeField] StandStoneFree standStoneFree;
    [SerializeField] AudioClip jumpJumpWet;
    [SerializeField] GunnerPosition gunnerLightning;
    bool skill6 = false;

    [SerializeField] SupportJosFind supportJosFind;
    GameObject alertTarget;

    [SerializeField] AudioClip[] jotJln;
    [SerializeField] GunnerPosition gunnerJot;
    bool jotSpt = false;

    [SerializeField] GunnerPosition gunnerWeb;
    GameObject cameraGO;
    bool skill9 = false;
    [SerializeField] GunnerPosition gunnerWeb1;
    bool skill7 = false;
    float skill7cd = 5;
    bool skill7able = true;

    void Start()
    {
        cameraGO = GameObject.FindGameObjectWithTag("MainCamera");
    }

    protected override void Upgrade()
    {
        for (int i = 0; i < 10; i++)
        {
            if (1 == TempData.GetJlnSkillUnlocked(i))
            {
                switch (i)
                {
                    case 0:
                        MaximumHP += 30;
                        continue;
                    case 1:
                        playerMP.SetMpRegen(5);
                        continue;
                    case 2:
                        // Energy reserves upgrade
                        playerMP.UpdataMP(100);
                        continue;
                    case 3:
                        standStoneFree.JumpAttackUp();
                        continue;
                    case 4:
                        jumpVelocity = 22;
                        continue;
                    case 5:
                        moveSpeed += 1;
                        continue;
                    case 6:
                        skill6 = true;
                        // Skill 6 gives two air jumps; the second one calls lightning and has a
                        // weaker lift.
                        airJumpTimes = 2;
                        continue;
                    case 7:
                        skill7 = true;
                        continue;
                    case 8:
                        jotSpt = true;
                        continue;
                    case 9:
                        skill9 = true;
                        continue;
                    default:
                        continue;
                }
            }
        }
    }

    protected override void JumpJump()
    {
        if (0 != attackTimer)
        {
            return;
        }

        SetTriggerJumpJump();

        if (skill6)
        {
            // curAirJumpTime counts down from 2, so 2 is the first air jump and 1 is the second.
            if (2 == curAirJumpTime)
            {
                vy = airJumpVelocity;
            }
            else if (1 == curAirJumpTime)
            {
                PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(jumpJumpWet);
                // Lightning starts 7 units below the camera centre, in line with the player
                // horizontally.
                gunnerLightning.transform.position = new Vector2(transform.position.x, cameraGO.transform.position.y - 7);
                gunnerLightning.Fire(true, null);
                vy = 10;
            }
        }
        else
        {
            PersistentSingleton<SoundManager>.Instance.PlayPlayerAudioInter(audioJumpJump[Random.Range(0, audioJumpJump.Length)]);
            vy = airJumpVelocity;
        }

        curAirJumpTime--;
        if (null != playerStand)
        {
            playerStand.SetTriggerJumpJump(isFacingRight);
        }

        attackTimer = attackSpeed[3];
    }

    protected override void CharSkill()
    {
        if(grounded == true)
        {
            // On the ground the skill is, in order: the paid web spell if skill 9 and MP allow,
            // then the free skill-7 web if off cooldown, else a blink when skill 9 is known.
            if (skill9 && playerMP.EnoughMP(spellCost))
            {
                playerMP.CostMP(spellCost);
                if (null != audioSpell)
                {
                    PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioSpell[Random.Range(0, audioSpell.Length)]);
                }

                SetTriggerSpell1();

                // The paid web also starts the shared 5-second skill-7 cooldown.
                skill7able = false;
                StartCoroutine(Skill7ableTrue(skill7cd));

                return;
            }

            if(skill7 && skill7able)
            {
                SetTriggerSpell2();
                skill7able = false;
                StartCoroutine(Skill7ableTrue(skill7cd));

                return;
            }

            if (skill9)
            {
                playerMP.MpSliderBlink();
            }

            return;
        }

        // In the air the spell costs MP through CostToAttack; a false result ends the call before
        // any target search.
        if (false == playerMP.CostToAttack(spellCost))
        {
            return;
        }

        supportJosFind.DoSomething();
        // Cleared first so a failed search leaves no old target for AnimSpellExit.
        alertTarget = null;
        alertTarget = supportJosFind.AlertTarget;

        if (jotSpt && alertTarget)
        {
            SetTriggerCombo();
            TheWorld();
            StartCoroutine(SpellTheWorldExit());

            // The game timer stops during the combo and starts again when AnimComboAudio gets
            // index 2.
            Singleton<GameTimer>.Instance.Timing(false);

            // The combo gunner is placed one unit past the target on the facing side and fires
            // back toward it.
            gunnerJot.transform.position = new Vector2(alertTarget.transform.position.x + (isFacingRight ? 1 : -1), alertTarget.transform.position.y);
            gunnerJot.Fire(!isFacingRight, null);
        }
        else
        {
            PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioSpellAir[0]);

            // animation
            SetTriggerSpell();
            playerStand.SetTriggerSpell(isFacingRight);

            if (alertTarget)
            {
                CameraShake(3, 0.2f);
                // Without the combo, the target's AI and animation freeze until AnimSpellExit
                // restores them.
                alertTarget.GetComponent<AI>().DecActionFalse();
                alertTarget.GetComponent<Animator>().speed = 0;
            }
        }
    }

    IEnumerator Skill7ableTrue(float dur)
    {
        yield return new WaitForSeconds(dur);
        skill7able = true;
    }

    void AnimSpellExit()
    {
        if (null == alertTarget)
        {
            return;
        }

        alertTarget.GetComponent<AI>().DecActionTrue();
        alertTarget.GetComponent<Animator>().speed = 1;
    }

    void AnimSpell1Web()
    {
        gunnerWeb.transform.position = new Vector2(cameraGO.transform.position.x, cameraGO.transform.position.y);
        gunnerWeb.Fire(true, null);
    }

    void AnimSpell2Web()
    {
        gunnerWeb1.transform.position = new Vector2(transform.position.x, cameraGO.transform.position.y);
        gunnerWeb1.Fire(true, null);
    }

    IEnumerator SpellTheWorldExit()
    {
        yield return new WaitForSeconds(7.7f);
        TheWorldExit();
    }

    void AnimComboAudio(int i)
    {
        // jotJln holds voice and sound pairs: index i uses entries 2i and 2i+1, so i = 2 needs six
        // clips.
        PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(jotJln[i * 2]);
        PersistentSingleton<SoundManager>.Instance.PlaySE(jotJln[i * 2 + 1], transform.position);

        if (2 == i)
        {
            playerStand.SetTriggerSpell(isFacingRight);
            CameraShake(3, 0.2f);

            Singleton<GameTimer>.Instance.Timing(true);
        }
    }
}
