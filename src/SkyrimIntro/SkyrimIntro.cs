/*
 * Plays a video canvas and a sound whenever a player-controlled character dies, using an asset
 * bundle and a sound bank embedded in the assembly. Awake loads both, registers the death hook and
 * a run-end handler, and patches the music controller. The death hook sets isPlaying and records
 * PlayID; StopIt, called when a run is destroyed, stops that sound and clears the flag. While
 * isPlaying is true, the patch forces the first stored bool in MusicController.LateUpdate to true.
 */
using System;
using System.IO;
using System.Reflection;
using BepInEx;
using MonoMod.Cil;
using R2API;
using R2API.Utils;
using RoR2;
using UnityEngine;

namespace SkyrimIntro
{
    [R2APISubmoduleDependency(nameof(PrefabAPI), nameof(LoadoutAPI), nameof(SurvivorAPI), nameof(ResourcesAPI))]
    [BepInDependency("com.bepis.r2api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin("com.Garterio.SkyrimIntro", "SkyrimIntro", "1.0.3")]
    public class SkyrimIntro : BaseUnityPlugin
    {
        public static AssetBundle MainAssetBundle = null;
        public static AssetBundleResourcesProvider Provider;
        public static readonly uint FinallyAwake = 3977550863;

        private GameObject vid;
        private uint PlayID;
        private GameObject vidclone;
        private bool isPlaying;

        private void Awake()
        {
            // The bundle is static, so a later Awake reuses it instead of loading the same bundle
            // again.
            if (!MainAssetBundle)
            {
                using (var assetStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SkyrimIntro.assets"))
                {
                    MainAssetBundle = AssetBundle.LoadFromStream(assetStream);
                    Provider = new AssetBundleResourcesProvider("@SkyrimIntro", MainAssetBundle);
                }
            }
            using (Stream bankStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SkyrimIntro.Skyrim.bnk"))
            {
                byte[] bank = new byte[bankStream.Length];
                bankStream.Read(bank, 0, bank.Length);
                SoundAPI.SoundBanks.Add(bank);
            }

            vid = MainAssetBundle.LoadAsset<GameObject>("Canvas");
            ShowIntroOnDeath();
            Run.onRunDestroyGlobal += StopIt;
            IL.RoR2.MusicController.LateUpdate += il =>
            {
                ILCursor c = new ILCursor(il);
                // The cursor lands before the first stloc, so the delegate receives the value
                // about to be stored: false is replaced by isPlaying, and true stays true.
                c.GotoNext(
                    i => i.MatchStloc(out _)
                );
                c.EmitDelegate<Func<bool, bool>>(b =>
                {
                    if (!b)
                    {
                        return isPlaying;
                    }
                    return true;
                });
            };
        }

        private void StopIt(Run run)
        {
            AkSoundEngine.StopPlayingID(PlayID);
            isPlaying = false;
        }

        private void ShowIntroOnDeath()
        {
            On.RoR2.CharacterMaster.OnBodyDeath += (orig, self, body) =>
            {
                orig(self, body);
                // orig runs first so normal death handling is unchanged, and deaths of bodies that
                // are not player-controlled show nothing.
                if (!body.isPlayerControlled) return;
                UnityEngine.Object.Instantiate(vid, new Vector3(0, 0, 0), Quaternion.identity);
                PlayID = AkSoundEngine.PostEvent(SkyrimIntro.FinallyAwake, body.gameObject);
                isPlaying = true;
            };
        }
    }
}
