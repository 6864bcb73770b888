/*
 * While SetGhostOn has turned it on, this copies the object's current sprite, position and
 * rotation onto a pooled object and activates it as an after-image. The timer spaces these spawns
 * about 0.05 seconds apart.
 */
using UnityEngine;

public class GhostShadow : MonoBehaviour
{
    public SimpleObjectPooler ObjectPooler;
    private float timer;
    private bool on;

    void Update()
    {
        if (on == false)
            return;

        // The timer starts at zero, so the first frame spawns at once; the spawn frame skips the
        // decrement, so the spacing is slightly over 0.05 seconds.
        if (timer <= 0)
        {
            timer = 0.05f;

            GameObject go = ObjectPooler.GetPooledGameObject();
            go.GetComponent<SpriteRenderer>().sprite = gameObject.GetComponent<SpriteRenderer>().sprite;
            go.transform.position = gameObject.transform.position;
            go.transform.rotation = gameObject.transform.rotation;
            go.SetActive(true);
        }
        else
            timer -= Time.deltaTime;

    }

    public void SetGhostOn(bool b)
    {
        on = b;
    }
}
