/*
 * Handles a fall into the abyss: it plays a sound and animation for the configured abyss kind,
 * lowers and displays the remaining count, then carries the player back to a start point. IggyIng
 * starts the sequence and stores the player and target point. Update then moves the player each
 * frame until it arrives, gives the vehicles object back to this manager and calls Iggy(false) on
 * the player. The vehicles object rides along as a child of the player during the move.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AbysmManager: Singleton<AbysmManager>
{
    // 0-死亡 1-舌头
    [SerializeField] int type;

    [SerializeField] GameObject vehicles;
	Animator vehiclesAnim;
    [SerializeField] AudioClip[] dieSE;

    [SerializeField] Image vehiclesUI;
    [SerializeField] Sprite[] vehiclesUIs;

    [SerializeField] Image timesUI;
    [SerializeField] Sprite[] Style;

    [SerializeField] Animator animUI;

    [SerializeField] int times  = 3;
    bool moveToStartPoint;
    Vector2 startPoint;

    PlayerControl playerControl;

    public int GetAbysmType()
    {
        return type;
    }

    public int GetAbysmTimes()
    {
        return times;
    }
    
    private void Start()
    {
        vehiclesAnim = vehicles.GetComponent<Animator>();
    }

    private void Update()
    {
        if(moveToStartPoint)
        {
            // Moves at 5 units per second. MoveTowards lands exactly on the target, so the exact
            // zero distance test below does end the move.
            playerControl.transform.position = Vector2.MoveTowards(playerControl.transform.position, startPoint, Time.deltaTime * 5);
            if(Vector2.Distance(startPoint, playerControl.transform.position) == 0)
            {                
                vehicles.transform.parent = transform;
                if(type == 0)
                {
                    vehiclesAnim.SetTrigger("none");
                }
                else if(type == 1)
                {
                    vehiclesAnim.SetTrigger("popExit");
                }                
                moveToStartPoint = false;
                playerControl.Iggy(false);
            }
        }
    }

    /// <summary>
    /// 落下深渊后的处理
    /// 深渊计数，
    /// 移动玩家到出生点
    /// </summary>
    public void IggyIng(Transform v2, PlayerControl pc)
    {
        // The icon and the die sound both use the count before it is lowered. With times at 3,
        // Style[3] shows at once and Style[2] shows 0.8 seconds later through UpdataNum.
        timesUI.sprite = Style[times];
        
        if (type == 0)
        {
            vehiclesUI.sprite = vehiclesUIs[0];
            PersistentSingleton<SoundManager>.Instance.PlaySE(dieSE[times], transform.position);
            vehiclesAnim.SetTrigger("iggy");
        }
        else if (type == 1)
        {
            vehiclesUI.sprite = vehiclesUIs[1];
            PersistentSingleton<SoundManager>.Instance.PlaySE(dieSE[0], transform.position);
            vehiclesAnim.SetTrigger("pop");
        }

        animUI.SetTrigger("on");
        times -= 1;
        StartCoroutine(UpdataNum());
        startPoint = v2.position;
        playerControl = pc;
        vehicles.transform.position = playerControl.transform.position;
        vehicles.transform.parent = playerControl.transform;
        moveToStartPoint = true;
    }

    IEnumerator UpdataNum()
    {
        yield return new WaitForSeconds(0.8f);
        timesUI.sprite = Style[times];
    }
}
