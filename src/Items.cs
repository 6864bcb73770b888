/*
 * Runs a pickup whose behaviour depends on types. On load, types 2 and 3 replace themselves with
 * Potion0 or Potion2 if their id is already marked collected, and type 4 removes itself if slot 9
 * is set. When the player touches it, the pickup plays the current character's collect sound,
 * applies its upgrade, shows a tip and records the item and power-up through SaveData. It then
 * destroys itself.
 */
using UnityEngine;

public class Items : MonoBehaviour
{
    public AudioClip[] collect;
    public int types;
    public int data1;
    public int id;

    public GameObject Potion0;
    public GameObject Potion2;

    private void Awake()
    {
        if (types == 2)
        {
            if (ReadAllText.CollectItems().Collected[id])
            {
                Instantiate(Potion0, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
        else if (types == 3)
        {
            if (ReadAllText.CollectItems().Collected[id])
            {
                Instantiate(Potion2, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
        else if(types == 4)
        {
            // Read from slot 9, where OnTriggerEnter2D records every type 4 pickup.
            if (ReadAllText.CollectItems().Collected[9])
            {
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only objects tagged Player can collect the pickup.
        if (collision.gameObject.tag != "Player") return;

        //获取人物编号
        int ch = TempData.GetCharacterID();

        if (types == 2)
        {
            // The sound index is character id plus 1, so collect must hold more entries than the
            // highest character id.
            Singleton<SoundManager>.Instance.PlaySE(collect[ch + 1], transform.position);
            PlayerControl pc = collision.GetComponent<PlayerControl>();
            // Type 2 raises maximum HP by 20 and type 3 raises maximum MP by 20, while type 4 only
            // records its pickup.
            pc.GainMaximumHp(20);
            pc.UpdataHPmax();
            TipsManager.instance.TipsOn(1);
            // The item is saved under its own id, the slot Awake checks on the next load.
            SaveData.GetItem(id);
            SaveData.PowerUp(0);
        }
        else if (types == 3)
        {
            Singleton<SoundManager>.Instance.PlaySE(collect[ch + 1], transform.position);
            collision.GetComponent<PlayerMP>().GainMaximumMp(20);
            TipsManager.instance.TipsOn(2);
            SaveData.GetItem(id);
            SaveData.PowerUp(1);
        }
        else if (types == 4)
        {
            Singleton<SoundManager>.Instance.PlaySE(collect[ch + 1], transform.position);
            TipsManager.instance.TipsOn(4);
            SaveData.GetItem(9);
            SaveData.PowerUp(2);
        }

        // Any other types value still destroys the object without granting anything.
        Destroy(gameObject);
    }
}
