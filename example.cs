#:project src/SkyrimIntro/SkyrimIntro.csproj
// The host's part: BepInEx makes the plug-in and Unity calls its Awake; then a monster dies, the player dies, the run ends.
using System.Reflection;
using RoR2;

// Awake is non-public, so only reflection can call it here.
typeof(SkyrimIntro.SkyrimIntro).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(new SkyrimIntro.SkyrimIntro(), null);
var music = new MusicController();
foreach (var step in new Action[]
{
    () => new CharacterMaster().OnBodyDeath(new CharacterBody()),
    () => new CharacterMaster().OnBodyDeath(new CharacterBody { isPlayerControlled = true }),
    () => new Run().OnDestroy(),
})
{
    step();
    // Run after every step so the printed pause state reflects that step.
    music.LateUpdate();
    Console.WriteLine($"{UnityEngine.Object.Scene.Count} shown, {AkSoundEngine.Playing.Count} playing, music paused: {music.musicPaused}");
}
