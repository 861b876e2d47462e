/*
 * Holds a named series of doubles tagged as measured or calculated, marked for data-contract
 * serialization; ProtoSerializationMetadata maps its three properties by name, so renaming one
 * breaks that mapping.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Melmedex.Asm.Services.DataTransferObjects
{
    [DataContract]
    public class PhysicsDataContainer
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public PhysicsDataType DataType { get; set; }

        [DataMember]
        public List<double> Values { get; set; }
    }

    public enum PhysicsDataType
    {
        Measured,
        Calculated
    }
}
