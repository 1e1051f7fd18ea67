/*
 * Protobuf contract holding integer key to integer value pairs, compared by value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class SerializedAnimatorState
    {
        [ProtoMember(1)]
        public Dictionary<int, int> state { get; set; }
        
        public SerializedAnimatorState()
        {
            state = new Dictionary<int, int>();
        }

        public override bool Equals (object obj)
        {
            // Each entry of obj must exist here with an equal value, and entries found only here
            // are not checked. For example, {1:2} here against obj {1:3} fails at key 1.
            if (obj is SerializedAnimatorState)
            {
                var value = obj as SerializedAnimatorState;
                foreach (var pair in value.state)
                {
                    if (state.ContainsKey(pair.Key))
                    {
                        if (state[pair.Key].Equals(pair.Value))
                            continue;                        
                    }
                    return false;
                }
                return true;
            }

            return false;
        }
    }
}
