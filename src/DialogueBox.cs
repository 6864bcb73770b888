using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Boss lines shown in a box while the dialogue-box option is on. The lines are inspector data,
/// looked up by id.
/// </summary>
public class DialogueBox : Singleton<DialogueBox>
{
    [System.Serializable]
    public class Dialogue
    {
        public int id;
        public string text;
    }

    [SerializeField]
    private Dialogue[] dialogues;
    [SerializeField]
    private GameObject box;
    [SerializeField]
    private Text dialogueText;
    [SerializeField]
    private float duration = 3f;

    private Coroutine closeCoroutine;

    /// <summary>
    /// An id with no line in dialogues shows nothing.
    /// </summary>
    public void StartDialogue(int id)
    {
        foreach (Dialogue dialogue in dialogues)
        {
            if (dialogue.id == id)
            {
                StartDialogueCustom(dialogue.text);
                return;
            }
        }
    }

    /// <summary>
    /// A new line replaces the shown one and restarts the time until the box closes.
    /// </summary>
    public void StartDialogueCustom(string text)
    {
        if (TempData.GetDialogueBox() != 1)
        {
            return;
        }
        dialogueText.text = text;
        box.SetActive(true);
        if (closeCoroutine != null)
        {
            StopCoroutine(closeCoroutine);
        }
        closeCoroutine = StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        yield return new WaitForSeconds(duration);
        box.SetActive(false);
    }
}
