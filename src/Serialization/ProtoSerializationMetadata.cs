/*
 * Registers PhysicsDataContainer with a protobuf-net type model, mapping Name, DataType and Values
 * to field numbers 1, 2 and 3.
 */
using ProtoBuf.Meta;

namespace Melmedex.Asm.Services.DataTransferObjects.Serialization
{
    public static class ProtoSerializationMetadata
    {
        public static void BuildSerializationMetaData(RuntimeTypeModel runtimeTypeModel)
        {
            // Passing false turns off the default attribute-based member inference, so only the
            // fields added below are serialized.
            MetaType metaType = runtimeTypeModel.Add(typeof(PhysicsDataContainer), false);

            // Fields are added only while the type has none, so a second call on a model that
            // already holds them adds nothing.
            if (metaType.GetFields().Length == 0)
            {
                metaType.Add(1, "Name").Add(2, "DataType").Add(3, "Values");
            }
        }
    }
}
