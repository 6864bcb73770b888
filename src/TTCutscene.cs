/*
 * On the first Player-tagged entry, puts the player into cutscene mode and starts the Intro
 * animation. Keyframe events in that animation call SetColor, which passes its value on to
 * TheWorldColorS.
 */
using UnityEngine;

//迪俄三阶段过场
public class TTCutscene : MonoBehaviour
{
    private bool alreadyTriggered;
    //检测玩家插入
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player") { return; }

        if (alreadyTriggered) { return; }
        alreadyTriggered = true;

        collision.gameObject.GetComponent<PlayerControl>().Cutscene();
        GetComponent<Animator>().SetTrigger("Intro");
    }

    //关键帧
    #region Animation Keyframe
    private void SetColor(float f)
    {
        Singleton<TheWorldColorS>.Instance.SetColor(f);
    }
    #endregion
}
