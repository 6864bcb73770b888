/*
 * Plays the start music and loads the player settings. BtnGameStart then plays the exit animation
 * while the stage-select scene loads in the background.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//主页场控
public class StartScene : MonoBehaviour
{
    [SerializeField] private Animator animator;

    private void Start()
    {
        PersistentSingleton<SoundManager>.Instance.PlayBGM("start");
        ReadAllText.PlayerSettings();
    }

    public void BtnGameStart()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(0);
        animator.SetTrigger("Exit");
        StartCoroutine(LoadCoroutine());
    }

    private IEnumerator LoadCoroutine()
    {
        AsyncOperation loadingOperation = LoadScene.StageSelect();
        // Holding activation makes the scene switch no sooner than one second after the press,
        // which gives the Exit animation time to play.
        loadingOperation.allowSceneActivation = false;
        yield return new WaitForSeconds(1);
        loadingOperation.allowSceneActivation = true;
    }
}
