/*
 * Copies instance field values from one entity state to another by reflection.
 */
using System;

namespace BanditEncore
{
    internal static class VanillaFields
    {
        public static void CopyFrom(EntityStates.EntityState source, EntityStates.EntityState target)
        {
            // Walks from the source's runtime type up through its base types and stops at the
            // first one outside the EntityStates.Bandit2.Weapon namespace, so fields of more
            // general base states are not copied.
            for (Type type = source.GetType(); type != null && type.Namespace == "EntityStates.Bandit2.Weapon"; type = type.BaseType)
            {
                foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
                {
                    // Public and non-public fields declared at each level are copied; the target
                    // must be that type or derive from it, as PrepEncore and FireEncore do.
                    field.SetValue(target, field.GetValue(source));
                }
            }
        }
    }
}
