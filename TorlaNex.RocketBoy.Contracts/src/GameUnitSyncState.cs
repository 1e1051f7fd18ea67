/*
 * Protobuf contract for the synced state of one game unit: position, facing, level, health,
 * immunity, team, animator changes and a version counter. Equals compares every field except
 * version. It treats two states as equal only when neither one carries any animator changes.
 */
using System;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [Serializable]
    [ProtoContract]
    public class GameUnitSyncState
    {
        [ProtoMember(1)]
        public SerializedVector3 position { get; set; }

        [ProtoMember(2)]
        public SerializedVector3 forward { get; set; }

        [ProtoMember(3)]
        public byte level { get; set; }

        [ProtoMember(4)]
        public int health { get; set; }

        [ProtoMember(5)]
        public bool immune { get; set; }

        [ProtoMember(6)]
        public Team team { get; set; }

        [ProtoMember(7)]
        public StateAnimatorState animationState { get; set; }

        [ProtoMember(8)]
        public UnitDirection immuneDirections { get; set; }

        [ProtoMember(9)]
        public uint version { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is GameUnitSyncState))
                return false;

            GameUnitSyncState other = obj as GameUnitSyncState;

            // ignore version
            if (level != other.level)
                return false;

            if (health != other.health)
                return false;

            if (immune != other.immune)
                return false;

            if (team != other.team)
                return false;

            if (immuneDirections != other.immuneDirections)
                return false;
            
            // Vector equality is an exact float comparison done in SerializedVector3.Equals.
            if (!position.Equals(other.position))
                return false;

            if (!forward.Equals(other.forward))
                return false;

            // A null animationState on either side makes the states unequal. So does any recorded
            // bool, int or float change on either side. Only two states whose sequences are all
            // empty can pass.
            if (other.animationState == null || animationState == null)
                return false;
            if (other.animationState.boolValueSequences.Count > 0)
                return false;
            if (other.animationState.intValueSequences.Count > 0)
                return false;
            if (other.animationState.floatValueSequences.Count > 0)
                return false;
            if (animationState.boolValueSequences.Count > 0)
                return false;
            if (animationState.intValueSequences.Count > 0)
                return false;
            if (animationState.floatValueSequences.Count > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Every member starts at its default, so position, forward and animationState start as
        /// null.
        /// </summary>
        public GameUnitSyncState()
        {
        }
    }
}
