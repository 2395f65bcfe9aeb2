/*
 * Adds a new Bandit special skill when the plugin loads. Awake finds the vanilla skill whose
 * activation state is PrepSidearmSkullRevolver in the Bandit2 body prefab's special family and
 * clones it. It points the clone at PrepEncore and gives it a new name, description and cooldown,
 * then registers the states and the skill. Finally it appends the clone as a family variant and
 * hooks skull persistence. If no matching vanilla skill is found, it only logs an error and
 * registers nothing.
 */
using System;
using BepInEx;
using R2API;
using RoR2;
using RoR2.Skills;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace BanditEncore
{
    [BepInDependency("com.bepis.r2api.content_management")]
    [BepInDependency("com.bepis.r2api.language")]
    [BepInPlugin("com.IxdaVex.BanditEncore", "BanditEncore", "1.0.0")]
    public class BanditEncorePlugin : BaseUnityPlugin
    {
        /// <summary>
        /// Assigned once in Awake; PersistentSkulls compares bodies' special skills against this
        /// reference, and its hooks are only added after this is set.
        /// </summary>
        public static SkillDef desperadoChangeSkillDef;
        public const float damageCoefficient = 2f;
        /// <summary>
        /// Fraction added to the damage multiplier per skull buff; with 4 skulls the shot deals 2 ×
        /// (1 + 0.05 × 4) = 2.4 times damageStat.
        /// </summary>
        public const float damagePerStack = 0.05f;
        public const float cooldown = 8f;

        public void Awake()
        {
            Log.Init(Logger);
            // Blocks until the addressable prefab is loaded; the family is the one referenced by
            // the prefab's special slot, so the variant appended below is offered there.
            SkillFamily specialSkills = Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Bandit2/Bandit2Body.prefab").WaitForCompletion().GetComponent<SkillLocator>().special.skillFamily;
            SkillDef revolverSkillDef = FindSkill(specialSkills, typeof(EntityStates.Bandit2.Weapon.PrepSidearmSkullRevolver));
            if (revolverSkillDef == null)
            {
                Log.Error("Couldn't find vanilla Desperado in Bandit's special skill family, skill not added");
                return;
            }
            LanguageAPI.Add("BANDIT_SPECIAL_NAME", "Encore");
            // The "0.##" format renders the constants as 200% and 5% without trailing decimals.
            LanguageAPI.Add("BANDIT_SPECIAL_DESCRIPTION", $"<style=cIsDamage>Slayer</style>. Fire a revolver shot for <style=cIsDamage>{damageCoefficient * 100:0.##}% damage</style>. Kills with this skill permanently increase its damage by <style=cIsDamage>{damagePerStack * 100:0.##}%</style>. Stacks last <style=cIsUtility>the entire run</style>.");
            // Instantiate copies the vanilla SkillDef, so the original stays unchanged and every
            // other setting carries over to the clone.
            desperadoChangeSkillDef = Instantiate(revolverSkillDef);
            desperadoChangeSkillDef.name = "DesperadoChange";
            desperadoChangeSkillDef.skillName = "BANDIT_SPECIAL_NAME";
            desperadoChangeSkillDef.skillNameToken = "BANDIT_SPECIAL_NAME";
            desperadoChangeSkillDef.skillDescriptionToken = "BANDIT_SPECIAL_DESCRIPTION";
            // Only the entry state changes; PrepEncore in turn hands off to FireEncore.
            desperadoChangeSkillDef.activationState = new EntityStates.SerializableEntityStateType(typeof(PrepEncore));
            desperadoChangeSkillDef.baseRechargeInterval = cooldown;
            ContentAddition.AddEntityState<PrepEncore>(out _);
            // FireEncore is registered explicitly because the SkillDef names only PrepEncore.
            ContentAddition.AddEntityState<FireEncore>(out _);
            ContentAddition.AddSkillDef(desperadoChangeSkillDef);
            // Array.Resize allocates a longer array, copies the existing variants and assigns it
            // back through the ref, leaving the new last slot to fill.
            Array.Resize(ref specialSkills.variants, specialSkills.variants.Length + 1);
            specialSkills.variants[specialSkills.variants.Length - 1] = new SkillFamily.Variant
            {
                skillDef = desperadoChangeSkillDef,
                viewableNode = new ViewablesCatalog.Node(desperadoChangeSkillDef.skillNameToken, false, null)
            };
            PersistentSkulls.Init();
        }

        /// <summary>
        /// Returns the first variant whose skill def exists and whose activation state type matches
        /// exactly, or null; a subclass of the state type does not match.
        /// </summary>
        private static SkillDef FindSkill(SkillFamily skillFamily, Type activationStateType)
        {
            foreach (SkillFamily.Variant variant in skillFamily.variants)
            {
                if (variant.skillDef && variant.skillDef.activationState.stateType == activationStateType)
                {
                    return variant.skillDef;
                }
            }
            return null;
        }
    }
}
