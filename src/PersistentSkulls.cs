/*
 * Keeps Bandit skull buffs across body respawns for bodies using the new special. When such a body
 * is destroyed, its skull count is written to a SkullTracker on its master. When a body of that
 * master starts, extra buffs top it up to the saved count.
 */
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

namespace BanditEncore
{
    public static class PersistentSkulls
    {
        public static void Init()
        {
            CharacterBody.onBodyDestroyGlobal += SaveSkulls;
            CharacterBody.onBodyStartGlobal += RestoreSkulls;
        }

        private static void SaveSkulls(CharacterBody body)
        {
            // Only the server saves or restores counts; on clients the handler returns at once.
            if (!NetworkServer.active)
            {
                return;
            }
            if (!HasDesperadoChange(body))
            {
                return;
            }
            if (!body.master)
            {
                return;
            }
            // The tracker lives on the master's GameObject, not the body, so the count outlives
            // the body; it is created on the first save.
            SkullTracker skullTracker = body.master.GetComponent<SkullTracker>();
            if (!skullTracker)
            {
                skullTracker = body.master.gameObject.AddComponent<SkullTracker>();
            }
            // Overwrites the previous value, with 0 if the body had no skulls.
            skullTracker.skullCount = body.GetBuffCount(RoR2Content.Buffs.BanditSkull);
        }

        private static void RestoreSkulls(CharacterBody body)
        {
            if (!NetworkServer.active)
            {
                return;
            }
            if (!HasDesperadoChange(body))
            {
                return;
            }
            if (!body.master)
            {
                return;
            }
            SkullTracker skullTracker = body.master.GetComponent<SkullTracker>();
            if (!skullTracker)
            {
                return;
            }
            // Adds only the difference: saved 7 with 2 present adds 5; if the body already has as
            // many or more, the loop does not run.
            int missingSkullCount = skullTracker.skullCount - body.GetBuffCount(RoR2Content.Buffs.BanditSkull);
            for (int i = 0; i < missingSkullCount; i++)
            {
                body.AddBuff(RoR2Content.Buffs.BanditSkull);
            }
        }

        private static bool HasDesperadoChange(CharacterBody body)
        {
            SkillLocator skillLocator = body.skillLocator;
            // Compares the special slot's baseSkill with the cloned skill def by reference.
            return skillLocator && skillLocator.special && skillLocator.special.baseSkill == BanditEncorePlugin.desperadoChangeSkillDef;
        }
    }

    /// <summary>
    /// Plain data holder; in the shown code only PersistentSkulls reads and writes skullCount.
    /// </summary>
    public class SkullTracker : MonoBehaviour
    {
        public int skullCount;
    }
}
