/*
 * Runs the game through one scripted session: the title, then stage 0 and hero 0 chosen on stage
 * select, then the level, where the hero walks, jumps and attacks the enemy. Scene loads are
 * logged and handed to Scenes.Build, which creates that scene's objects. Inputs are pressed by
 * hand, and Engine.Step and Engine.Run advance time. Until waits frame by frame for a condition.
 * Bgm and Report print the music and the hero and enemy state after each step.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: what the engine and the scene files do, and a player's hands. The game's classes do
// the rest.
SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene: " + scene.name);
SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);

StartScene title = Scenes.Title();
Console.WriteLine("scene: Title");
Engine.Step();
Console.WriteLine("BGM: " + Bgm());

// The title's start button.
title.BtnGameStart();
Until(() => SceneManager.GetActiveScene().name == "StageSelect", 3, "the StageSelect scene");
Engine.Step();
Console.WriteLine("BGM: " + Bgm());

// Stage 0, then hero 0 (Jotaro), then into the level through the loading screen.
StageSelectUI select = UnityEngine.Object.FindObjectOfType<StageSelectUI>();
select.SetStage(0);
select.BtnOK();
CharacterUI character = UnityEngine.Object.FindObjectOfType<CharacterUI>();
character.BtnChar(0);
Console.WriteLine("picked stage " + TempData.GetStageID() + ", hero " + TempData.GetCharacterID());
character.BtnToLevel();
Until(() => SceneManager.GetActiveScene().name == "Level", 4, "the Level scene");
Engine.Step();
Console.WriteLine("BGM: " + Bgm());

Until(() => Singleton<LevelManager>.Instance.player != null, 3, "the hero");
GameObject hero = Singleton<LevelManager>.Instance.player;
Unit enemy = GameObject.FindGameObjectWithTag("AI").GetComponent<Unit>();
Engine.Run(0.5f);
Report("hero spawned");

// Walk right until the enemy is in reach.
Input.SetAxis("Horizontal", 1);
Input.Press("Horizontal");
Until(() => enemy.transform.position.x - hero.transform.position.x < 2.5f, 5, "the enemy in reach");
Input.Release("Horizontal");
Input.SetAxis("Horizontal", 0);
Engine.Step();
Report("walked");

// Jump.
Input.Press("A");
Engine.Step();
Input.Release("A");
Engine.Run(0.3f);
Report("jumping");
Until(() => hero.GetComponent<Animator>().GetBool("Grounded"), 3, "the landing");
Engine.Run(0.2f);
Report("landed");

// Attack until the enemy is down: B, then the stand's attack animation as the engine plays it.
PlayerStand stand = hero.GetComponent<PlayerControl>().playerStand;
Damager hit = (Damager)Inspector.Get(stand, "damagerAttack");
// Stops after five presses, or sooner once the enemy reaches 0 HP or is destroyed.
for (int i = 0; i < 5 && enemy != null && enemy.CurrentHP > 0; i++)
{
    Input.Press("B");
    Engine.Step();
    Input.Release("B");
    // The B press only sets the Attack trigger. This block then enables the hit box for 0.1 s and
    // clears the attack before switching it off.
    if (stand.GetComponent<Animator>().IsTriggerSet("Attack"))
    {
        stand.GetComponent<Animator>().ResetTrigger("Attack");
        hit.gameObject.SetActive(true);
        Engine.Run(0.1f);
        stand.SendMessage("AnimAttackClear");
        Engine.Run(0.1f);
        hit.gameObject.SetActive(false);
    }
    Engine.Run(0.3f);
    Report("attack " + (i + 1));
}

static void Until(Func<bool> done, float seconds, string what)
{
    // t counts simulated seconds at 1/60 s per step, so a 3 s limit allows 180 steps. A condition
    // already true takes no step.
    for (float t = 0; !done(); t += 1f / 60f)
    {
        if (t >= seconds)
        {
            throw new TimeoutException("no " + what + " after " + seconds + " s");
        }
        Engine.Step();
    }
}

static string Bgm()
{
    AudioSource bgm = (AudioSource)Inspector.Get(Singleton<SoundManager>.Instance, "AudioSourceBGM");
    return bgm.clip == null ? "none" : bgm.clip.name + (bgm.isPlaying ? "" : " (stopped)");
}

// A non-static local function, because it reads hero and enemy from the top-level code.
void Report(string what)
{
    Vector3 p = hero.transform.position;
    string hp = enemy == null ? "gone" : enemy.CurrentHP + "/" + enemy.MaximumHP;
    Console.WriteLine($"{what}: hero at ({p.x:0.00}, {p.y:0.00}), enemy HP {hp}");
}
