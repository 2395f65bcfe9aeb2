// Stand-in for R2API's language and content-management modules: not the real library, only what
// BanditEncore and its host call.
using System.Collections.Generic;
using RoR2.Skills;

namespace R2API
{
    public static class LanguageAPI
    {
        /// <summary>
        /// The text of each token, where the game reads it.
        /// </summary>
        public static readonly Dictionary<string, string> tokens = new Dictionary<string, string>();

        public static void Add(string key, string value)
        {
            tokens[key] = value;
        }
    }

    public static class ContentAddition
    {
        public static readonly HashSet<System.Type> entityStates = new HashSet<System.Type>();
        public static readonly HashSet<SkillDef> skillDefs = new HashSet<SkillDef>();

        public static void AddEntityState<T>(out bool wasAdded)
        {
            wasAdded = entityStates.Add(typeof(T));
        }

        public static void AddSkillDef(SkillDef skillDef)
        {
            skillDefs.Add(skillDef);
        }
    }
}
