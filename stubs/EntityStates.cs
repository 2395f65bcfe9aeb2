// Stand-in for the game's entity states (EntityStates): not the real game, only the states and
// members BanditEncore and its host call.
using System;
using RoR2;

namespace EntityStates
{
    public struct SerializableEntityStateType
    {
        public Type stateType { get; }

        public SerializableEntityStateType(Type stateType)
        {
            this.stateType = stateType;
        }
    }

    public class EntityState
    {
        /// <summary>
        /// The body running this state, set by the host.
        /// </summary>
        public CharacterBody characterBody;
    }

    public class BaseState : EntityState
    {
        protected float damageStat => characterBody.damage;
    }
}

namespace EntityStates.Bandit2.Weapon
{
    public class PrepSidearmSkullRevolver : BaseState
    {
        public virtual EntityState GetNextState()
        {
            return new FireSidearmSkullRevolver();
        }
    }

    public class FireSidearmSkullRevolver : BaseState
    {
        public float damageCoefficient = 6f;

        public virtual void ModifyBullet(BulletAttack bulletAttack)
        {
        }
    }
}
