using UnityEngine;

public class ClackerVolley : Bullet
{
    [Header("ClackerVolley")]
    [SerializeField] GunnerPosition gunnerPosition;
    [SerializeField] Damager damager;
    [SerializeField] int[] dmg;

    [SerializeField] float moveSpeed = 22;
    int step = -1;

    Joestar playerJos;
    Vector2 targetV2;

    public override void Update()
    {
        base.Update();
        
        // Once the owner's HP drops to 0 the bullet destroys itself, so a new one is made later.
        if(0 >= playerJos.CurrentHP)
        {
            Destroy(gameObject);
        }

        // During a time stop the bullet keeps its place and step.
        if (theWorld)
        {
            return;
        }

        if (0 == step)
        {
            transform.position = Vector2.MoveTowards(transform.position, targetV2, Time.deltaTime * moveSpeed);
            // Exact equality works because MoveTowards lands exactly on the target once it is
            // within one step.
            if (0 == Vector2.Distance(targetV2, transform.position))
            {
                step = 1;
                // The outgoing hit uses dmg[0]; on the way back the damage becomes dmg[1] and the
                // ignore list is cleared (its armor floor taken from dmg[1]), so each target can be
                // hit twice.
                damager.damage = dmg[1];
                damager.ClearIgnoreList();
            }
        }
        else if(1 == step)
        {
            // The bullet returns at twice its speed and is caught within one unit of the player.
            transform.position = Vector2.MoveTowards(transform.position, playerJos.transform.position, Time.deltaTime * moveSpeed * 2);
            if (Vector2.Distance(playerJos.transform.position, transform.position) < 1)
            {
                playerJos.ClackerVolleyBack();
                // Damage is reset to the outgoing value before the bullet is hidden, ready for the
                // next throw.
                damager.damage = dmg[0];
                gameObject.SetActive(false);
            }
        }
    }

    public void StartMove(Joestar pc, Vector2 v2)
    {
        PersistentSingleton<SoundManager>.Instance.PlaySE(bulletAudio, transform.position);
        playerJos = pc;
        targetV2 = v2;
        step = 0;
    }

    void AnimFire()
    {
        gunnerPosition.Fire(true, null);
    }
}
