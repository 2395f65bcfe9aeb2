// Stand-in for the game's assembly (RoR2): not the real game, only the types BanditEncore and its
// host call, and the game content that BanditEncore loads.
using System;
using System.Collections.Generic;
using RoR2.Skills;
using UnityEngine;

namespace RoR2
{
    /// <summary>
    /// The game's content by address, as Addressables serves it: Bandit's body prefab with vanilla
    /// Desperado in its special skill family.
    /// </summary>
    internal static class GameContent
    {
        internal static readonly Dictionary<object, object> assets = new Dictionary<object, object>
        {
            ["RoR2/Base/Bandit2/Bandit2Body.prefab"] = Bandit2Body()
        };

        private static GameObject Bandit2Body()
        {
            SkillDef desperado = new SkillDef
            {
                activationState = new EntityStates.SerializableEntityStateType(typeof(EntityStates.Bandit2.Weapon.PrepSidearmSkullRevolver)),
                baseRechargeInterval = 4f
            };
            GameObject prefab = new GameObject();
            SkillLocator skillLocator = prefab.AddComponent<SkillLocator>();
            skillLocator.special = prefab.AddComponent<GenericSkill>();
            skillLocator.special.skillFamily = new SkillFamily { variants = new[] { new SkillFamily.Variant { skillDef = desperado } } };
            return prefab;
        }
    }

    public static class ViewablesCatalog
    {
        public class Node
        {
            /// <summary>
            /// All three arguments are dropped here, whereas the game's Node stores them.
            /// </summary>
            public Node(string name, bool isFolder, Node parent)
            {
            }
        }
    }

    public class BuffDef : ScriptableObject
    {
    }

    public static class RoR2Content
    {
        public static class Buffs
        {
            public static readonly BuffDef BanditSkull = new BuffDef();
        }
    }

    public class BulletAttack
    {
        public float damage;
    }

    public class SkillLocator : MonoBehaviour
    {
        public GenericSkill special;
    }

    public class GenericSkill : MonoBehaviour
    {
        public SkillFamily skillFamily;
        public SkillDef baseSkill;
    }

    public class CharacterMaster : MonoBehaviour
    {
    }

    public class CharacterBody : MonoBehaviour
    {
        public static event Action<CharacterBody> onBodyStartGlobal;
        public static event Action<CharacterBody> onBodyDestroyGlobal;

        public CharacterMaster master;
        public SkillLocator skillLocator;
        public float damage;
        private readonly Dictionary<BuffDef, int> buffCounts = new Dictionary<BuffDef, int>();

        // The host calls Start and OnDestroy, as Unity would.
        public void Start()
        {
            onBodyStartGlobal?.Invoke(this);
        }

        public void OnDestroy()
        {
            onBodyDestroyGlobal?.Invoke(this);
        }

        public int GetBuffCount(BuffDef buffDef)
        {
            return buffCounts.TryGetValue(buffDef, out int count) ? count : 0;
        }

        /// <summary>
        /// Counts up with no server check, whereas in the game AddBuff on a client only logs a
        /// warning and returns.
        /// </summary>
        public void AddBuff(BuffDef buffDef)
        {
            buffCounts[buffDef] = GetBuffCount(buffDef) + 1;
        }
    }
}

namespace RoR2.Skills
{
    public class SkillDef : ScriptableObject
    {
        public string skillName;
        public string skillNameToken;
        public string skillDescriptionToken;
        public EntityStates.SerializableEntityStateType activationState;
        public float baseRechargeInterval;
    }

    public class SkillFamily : ScriptableObject
    {
        public Variant[] variants;

        public struct Variant
        {
            public SkillDef skillDef;
            public ViewablesCatalog.Node viewableNode;
        }
    }
}
