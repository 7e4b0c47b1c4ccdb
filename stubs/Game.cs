// Stand-in for Risk of Rain 2, Unity, Wwise, BepInEx, R2API and MonoMod: only what SkyrimIntro.cs calls.
using MonoMod.Cil;
using RoR2;
using UnityEngine;

public static class AkSoundEngine
{
    public static Dictionary<uint, uint> Playing = [];
    static uint lastPlayingID;
    public static uint PostEvent(uint eventID, GameObject gameObject) { Playing[++lastPlayingID] = eventID; return lastPlayingID; }
    public static void StopPlayingID(uint playingID) => Playing.Remove(playingID);
}

namespace UnityEngine
{
    public class Object
    {
        public static List<Object> Scene = [];
        public static implicit operator bool(Object exists) => exists is not null;
        /// <summary>
        /// Unlike Unity, which places a clone and returns it, this stub returns nothing and adds
        /// the original itself to a list.
        /// </summary>
        public static void Instantiate(Object original, Vector3 position, Quaternion rotation) => Scene.Add(original);
    }
    public class GameObject : Object;
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromStream(Stream stream) => new();
        public T LoadAsset<T>(string name) where T : Object, new() => new();
    }
    public record struct Vector3(float x, float y, float z);
    public struct Quaternion { public static Quaternion identity; }
}

namespace BepInEx
{
    public class BaseUnityPlugin;
    public class BepInPlugin(string guid, string name, string version) : Attribute;
    public class BepInDependency(string guid, BepInDependency.DependencyFlags flags) : Attribute { public enum DependencyFlags { HardDependency } }
}

namespace R2API
{
    public class PrefabAPI;
    public class LoadoutAPI;
    public class SurvivorAPI;
    public class ResourcesAPI;
    public class AssetBundleResourcesProvider(string prefix, AssetBundle bundle);
    public static class SoundAPI { public static List<byte[]> SoundBanks = []; }
}

namespace R2API.Utils
{
    public class R2APISubmoduleDependency(params string[] submodules) : Attribute;
}

namespace MonoMod.Cil
{
    public record Instruction(int Local);
    public static class InstructionMatching
    {
        /// <summary>
        /// This always matches, while MonoMod's version is true only for a stloc opcode.
        /// </summary>
        public static bool MatchStloc(this Instruction instruction, out int index) { index = instruction.Local; return true; }
    }
    public class ILContext { public Instruction Stloc = new(0); public List<Delegate> Emitted = []; }
    public class ILCursor(ILContext context)
    {
        /// <summary>
        /// Unlike MonoMod, which moves the cursor and throws when no match is found, this only
        /// calls each predicate once on a single instruction.
        /// </summary>
        public void GotoNext(params Func<Instruction, bool>[] predicates) { foreach (var predicate in predicates) predicate(context.Stloc); }
        public void EmitDelegate<T>(T emitted) where T : Delegate => context.Emitted.Add(emitted);
    }
}

namespace RoR2
{
    public class CharacterBody { public bool isPlayerControlled; public GameObject gameObject = new(); }
    public class CharacterMaster { public void OnBodyDeath(CharacterBody body) => On.RoR2.CharacterMaster.Chain(this, body); }
    public class Run
    {
        public static event Action<Run> onRunDestroyGlobal;
        public void OnDestroy() => onRunDestroyGlobal?.Invoke(this);
    }
    public class MusicController
    {
        public static bool gamePaused;
        public bool musicPaused;
        public void LateUpdate() => musicPaused = IL.RoR2.MusicController.Context.Emitted.Aggregate(gamePaused, (paused, emitted) => (bool)emitted.DynamicInvoke(paused));
    }
}

namespace On.RoR2
{
    public static class CharacterMaster
    {
        internal static Action<global::RoR2.CharacterMaster, CharacterBody> Chain = (self, body) => { };
        public static event Action<Action<global::RoR2.CharacterMaster, CharacterBody>, global::RoR2.CharacterMaster, CharacterBody> OnBodyDeath
        {
            add { var orig = Chain; Chain = (self, body) => value(orig, self, body); }
            remove { }
        }
    }
}

namespace IL.RoR2
{
    public static class MusicController
    {
        internal static ILContext Context = new();
        public static event Action<ILContext> LateUpdate { add => value(Context); remove { } }
    }
}
