using UnityEngine;

/// <summary>
/// Person: Muhammad Avdol 
/// Stand: Magicians Red
/// </summary>
public class Avdol : PlayerControl
{
    readonly int spellCost = 100;
    int mpRegen = 4;

    [Header("Avdol")]
    [SerializeField] StandMRed standMRed;
    [SerializeField] GameObject victoryGo;

    bool skill5 = false;

    protected override void Upgrade()
    {
        // Skill slots 0-6 are read from saved unlock data; a slot counts as unlocked only when it
        // reads exactly 1.
        for (int i = 0; i < 7; i++)
        {
            if (1 == TempData.GetAvdSkillUnlocked(i))
            {
                switch (i)
                {
                    case 0:
                        MaximumHP += 30;
                        continue;
                    case 1:
                        // Slots 1 and 2 each add 3, so regen goes 4, 7, 10 with both unlocked.
                        mpRegen += 3;
                        continue;
                    case 2:
                        mpRegen += 3;
                        continue;
                    case 3:
                        standMRed.LongEnable();
                        continue;
                    case 4:
                        standMRed.FireCandle1Enable();
                        continue;
                    case 5:
                        skill5 = true;
                        continue;
                    case 6:
                        standMRed.SpiritEnable();
                        continue;
                    default:
                        continue;
                }
            }
        }
        // Regen is pushed once after all slots are read, so it carries every bonus from this pass.
        playerMP.SetMpRegen(mpRegen);
    }

    protected override void CharSkill()
    {
        // Spending full MP fires the main spell; the skill-5 shot is only a fallback when MP is
        // short.
        if (playerMP.EnoughMP(spellCost))
        {
            playerMP.CostMP(spellCost);
            if(0 != audioSpell.Length)
            {
                PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioSpell[Random.Range(0, audioSpell.Length)]);
            }
            
            // animation
            SetTriggerSpell();
            playerStand.SetTriggerSpell(isFacingRight);
        }
        else if (skill5)
        {
            // The fallback shot waits on the shared attack timer and then sets it from
            // attackSpeed[4].
            if(0 != attackTimer)
            {
                return;
            }

            SetTriggerSpell();
            playerStand.SetTriggerSpell1(isFacingRight);

            attackTimer = attackSpeed[4];

        }
        else
        {
            playerMP.MpSliderBlink();
        }
    }

    void AnimVictory()
    {
        Instantiate(victoryGo, transform.position, Quaternion.identity);
    }
}
