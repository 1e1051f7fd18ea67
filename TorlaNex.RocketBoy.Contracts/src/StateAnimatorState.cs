/*
 * Records, for each integer parameter id, the ordered values a parameter was set to, kept
 * separately for bool, int and float. Each RecordValueChange overload appends to the list for its
 * own type and creates that list on first use.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [Serializable]
    [ProtoContract]
    public class StateAnimatorState
    {
        [ProtoMember(1)]
        public Dictionary<int, List<bool>> boolValueSequences { get; set; }

        [ProtoMember(2)]
        public Dictionary<int, List<int>> intValueSequences { get; set; }

        [ProtoMember(3)]
        public Dictionary<int, List<float>> floatValueSequences { get; set; }

        public StateAnimatorState()
        {
            // These start empty. GameUnitSyncState.Equals reads their Count and treats any entry
            // as a difference.
            boolValueSequences = new Dictionary<int, List<bool>>();
            intValueSequences = new Dictionary<int, List<int>>();
            floatValueSequences = new Dictionary<int, List<float>>();
        }

        public void RecordValueChange(int parameter, bool value)
        {
            if (!boolValueSequences.ContainsKey(parameter))
                boolValueSequences.Add(parameter, new List<bool>());

            // Repeated values are appended rather than merged: recording true twice for parameter
            // 4 leaves [true, true].
            boolValueSequences[parameter].Add(value);
        }

        public void RecordValueChange(int parameter, int value)
        {
            if (!intValueSequences.ContainsKey(parameter))
                intValueSequences.Add(parameter, new List<int>());

            intValueSequences[parameter].Add(value);
        }

        public void RecordValueChange(int parameter, float value)
        {
            if (!floatValueSequences.ContainsKey(parameter))
                floatValueSequences.Add(parameter, new List<float>());

            floatValueSequences[parameter].Add(value);
        }
    }
}
