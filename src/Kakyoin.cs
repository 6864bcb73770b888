/*
 * Controls a second player character whose skill unlocks are stored as flags read later. A
 * grounded cast always spends 100 MP. If josSpt is unlocked and supportJosFind returns a target,
 * it starts a combo: TheWorld runs for 7.5 seconds, the game timer is stopped and supportJos is
 * shown aimed at the target's x. Otherwise it plays a normal spell. AnimComboAudio restarts the
 * timer at combo step 2. An airborne cast needs spellAirEnable, and its helpers place a web and
 * gunner shots around the camera.
 */
using UnityEngine;
using System.Collections;

public class Kakyoin : PlayerControl
{
    [Header("Kakyoin")]
    [SerializeField] private StandHGreen standHGreen;
    private bool josSpt;
    private bool spellAirEnable;
    [Header("Spell")]
    [SerializeField] private GunnerPosition JJGunner;
    public GameObject JJArtistic;
    [SerializeField] private Transform[] JJTransform;
    public GameObject Web;
    public GameObject Artistic;
    public Transform[] spellPoints;
    private readonly int spellCost = 100;
    private GameObject cameraGO;
    private Vector2 cameraV2;
    /// <summary>
    /// Horizontal offset from the camera to where Artistic spawns.
    /// </summary>
    private Vector2 v2p = new Vector2(9,0);
    private bool jj1Enable;
    [SerializeField] private AudioClip[] comboAudio;
    [SerializeField] private SupportJosFind supportJosFind;
    private GameObject alertTarget;
    [SerializeField] private SupportJos supportJos;
    
    private void Start()
    {
        cameraGO = GameObject.FindGameObjectWithTag("MainCamera");

        if (TempData.GetStageID() == 10)
        {
            SetFloatSkin(1);
        }
        
        // Stores a 5-second wait in the inherited WaitForSecondsSpell0CD field.
        WaitForSecondsSpell0CD = new WaitForSeconds(5);
    }

    protected override void Upgrade()
    {
        // Only indices 0 through 6 are read, and each unlocked one (stored value 1) sets a single
        // bonus or flag.
        for (int i = 0; i < 7; i++)
        {
            if (TempData.GetKakSkillUnlocked(i) == 1)
            {
                switch (i)
                {
                    case 0:
                        MaximumHP += 30;
                        break;
                    case 1:
                        playerMP.SetMpRegen(6);
                        break;
                    case 2:
                        playerMP.UpdataMP(100);
                        break;
                    case 3:
                        josSpt = true;
                        break;
                    case 4:
                        standHGreen.BulletMEnable();
                        break;
                    case 5:
                        jj1Enable = true;
                        break;
                    case 6:
                        spellAirEnable = true;
                        break;
                }
            }
        }
    }

    private void AnimJumpJump()
    {
        // The first shot always fires from wherever JJGunner currently sits.
        JJGunner.Fire(isFacingRight,null);
        // The extra shot needs the jj1 unlock and spell0CD to be true. It starts the Spell0CD
        // coroutine before moving the gunner to JJTransform[1].
        if (jj1Enable && spell0CD)
        {
            StartCoroutine(Spell0CD());
            JJGunner.transform.position = JJTransform[1].position;
            JJGunner.Fire(isFacingRight,null);
        }
        
        // Returns the gunner to JJTransform[0] on every call, which also undoes any move made by
        // AnimSpellJJ.
        JJGunner.transform.position = JJTransform[0].position;
        Instantiate(JJArtistic, JJTransform[2].position, Quaternion.identity);
    }
    
    protected override void CharSkill()
    {
        if (grounded)
        {
            // MP is spent before the target search, so a grounded cast without a target still
            // costs 100 MP and falls back to the normal spell.
            if (!playerMP.CostToAttack(spellCost))
            {
                return;
            }

            supportJosFind.DoSomething();
            alertTarget = null;
            alertTarget = supportJosFind.AlertTarget;

            if (josSpt && alertTarget != null)
            {
                SetTriggerCombo();
                TheWorld();
                StartCoroutine(SpellTheWorldExit());

                // The timer stays stopped until AnimComboAudio receives index 2.
                GameTimer.Instance.Timing(false);
                
                supportJos.gameObject.SetActive(true);
                // Only the target's x is handed over, so supportJos aims horizontally at its own
                // height.
                supportJos.SetAlertTargetX(alertTarget.transform.position.x);
            }
            else
            {
                SoundManager.Instance.PlayPlayerAudio(audioSpell[0]);
                SetTriggerSpell1();
                playerStand.SetTriggerSpell1(isFacingRight);
            }
        }
        else
        {
            // Without the air unlock, the cast returns before MP is charged.
            if (!spellAirEnable)
            {
                return;
            }
            
            if (!playerMP.CostToAttack(spellCost))
            {
                return;
            }
            
            if (audioSpellAir != null)
            {
                SoundManager.Instance.PlayPlayerAudio(audioSpellAir[Random.Range(0, audioSpellAir.Length)]);
            }
            
            SetTriggerSpell();
        }
    }

    private void AnimSpellAir()
    {
        cameraV2 = cameraGO.transform.position;
        // The camera position is converted to a Vector2, which drops its z.
        Instantiate(Web, cameraV2, Quaternion.identity);

        spellPoints[0].position = cameraV2;
        
        cameraV2 += v2p;
        // For example, a camera at (2, 3) puts Web at (2, 3) and Artistic at (11, 3).
        Instantiate(Artistic, cameraV2, Quaternion.identity);
    }

    private void AnimSpellJJ(int i)
    {
        // The gunner is left at spellPoints[i] after firing. Only AnimJumpJump moves it back.
        JJGunner.transform.position = spellPoints[i].position;
        JJGunner.Fire(isFacingRight,null);
    }

    private IEnumerator SpellTheWorldExit()
    {
        yield return new WaitForSeconds(7.5f);
        TheWorldExit();
    }

    private void AnimComboAudio(int i)
    {
        SoundManager.Instance.PlayPlayerAudio(comboAudio[i]);

        switch (i)
        {
            // Step 2 restarts the timer stopped by the combo in CharSkill, and step 3 fires the
            // stand's spell.
            case 2:
                GameTimer.Instance.Timing(true);
                break;
            case 3:
                playerStand.SetTriggerSpell1(isFacingRight);
                break;
        }
    }
}
