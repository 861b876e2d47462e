/*
 * Forwards every serialization call unchanged to ProtobufSerializer, so callers depend on this one
 * class and the wire format is decided only there.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Melmedex.Asm.Services.DataTransferObjects.Serialization
{
    public class DefaultSerializer
    {

        /// <summary>
        /// Only PhysicsDataContainer passes this check, so stream reads of other types should be
        /// routed elsewhere.
        /// </summary>
        public static bool CanReadTypeCore(Type type)
        {
            return ProtobufSerializer.CanReadTypeCore(type);
        }

        public static void Serialize(PhysicsDataContainer physicsDataContainer, string fileName)
        {
            ProtobufSerializer.Serialize(physicsDataContainer, fileName);
        }

        public static PhysicsDataContainer Deserialize(string fileName)
        {
            return ProtobufSerializer.Deserialize(fileName);
        }
        public static Task WriteToStreamAsync(object value, Stream stream)
        {
            return ProtobufSerializer.WriteToStreamAsync(value, stream);
        }
        public static Task<object> ReadFromStreamAsync(Type type, Stream stream)
        {
            return ProtobufSerializer.ReadFromStreamAsync(type, stream);
        }
    }
}
