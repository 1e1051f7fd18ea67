using System.Collections.Generic;
using ProtoBuf;
using TorlaNex.RocketBoy.Utilities;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Positional parameters for remote calls, carried as byte arrays alongside matching type ids.
    /// </summary>
    [ProtoContract]
    public class GenericMessageParameters
    {
        /// <summary>
        /// Do not use directly
        /// </summary>
        [ProtoIgnore]
        public object[] parameters { get; set; }

        /// <summary>
        /// Do not use directly
        /// </summary>
        [ProtoMember(1)]
        public List<byte[]> serializedParameters { get; set; }

        /// <summary>
        /// Do not use directly
        /// </summary>
        [ProtoMember(2)]
        public List<int> serializedTypes { get; set; }

        public GenericMessageParameters()
        {
            serializedParameters = new List<byte[]>();
            serializedTypes = new List<int>();
        }

        public GenericMessageParameters(params object[] data) : this()
        {
            parameters = data;
        }

        /// <summary>
        /// A null entry is sent as an empty payload with type id -1, so every item keeps its slot.
        /// When parameters is null or empty the lists are not cleared.
        /// </summary>
        [ProtoBeforeSerialization]
        public void SerializeParameters()
        {
            if (parameters != null && parameters.Length > 0)
            {
                serializedParameters.Clear();
                serializedTypes.Clear();
                for (int i = 0; i < parameters.Length; i++)
                {
                    if (parameters[i] != null)
                    {
                        serializedParameters.Add(TypeModelSerializer.Serialize(parameters[i]));
                        serializedTypes.Add(ClassTypeHelper.GetId(parameters[i].GetType().AssemblyQualifiedName));
                    }
                    else
                    {
                        serializedParameters.Add(new byte[0]);
                        serializedTypes.Add(-1);
                    }
                }
            }
        }

        [ProtoAfterDeserialization]
        public void DeserializeParameters()
        {
            // Relies on serializedTypes having the same length and order as serializedParameters.
            parameters = new object[serializedParameters.Count];
            for (int i = 0; i < serializedParameters.Count; i++)
            {
                if (serializedTypes[i] != -1)
                    parameters[i] = TypeModelSerializer.Deserialize(serializedParameters[i], ClassTypeHelper.GetClassType(serializedTypes[i]));
            }
        }
    }
}
