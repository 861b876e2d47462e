/*
 * Reads and writes PhysicsDataContainer graphs in protobuf format through one protobuf-net
 * RuntimeTypeModel that every method shares. The model is built lazily on the first use of Model,
 * configured with ProtoSerializationMetadata and compiled before use. The file methods wrap
 * FileStreams, while the stream methods run synchronously and report through an already completed
 * Task.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Melmedex.Asm.Services.DataTransferObjects.Serialization
{
    public class ProtobufSerializer

    {

        /// <summary>
        /// Lazy&lt;T&gt; with default settings is thread-safe, so CreateTypeModel runs at most once
        /// even when first calls race.
        /// </summary>
        private static readonly Lazy<RuntimeTypeModel> model = new Lazy<RuntimeTypeModel>(CreateTypeModel);

        private static RuntimeTypeModel CreateTypeModel()
        {
            //info, see: https://stackoverflow.com/questions/23891143/how-to-prevent-protobuf-net-from-defaulting-enums-to-zero-when-deserialising
            RuntimeTypeModel runtimeTypeModel = TypeModel.Create();

            // With implicit zero defaults off, zero values such as an enum's zero member are
            // written and read explicitly instead of being skipped as defaults.
            runtimeTypeModel.UseImplicitZeroDefaults = false;

            ProtoSerializationMetadata.BuildSerializationMetaData(runtimeTypeModel);

            // Compiling once here lets every later call reuse the compiled serializers instead of
            // reflecting per call.
            runtimeTypeModel.CompileInPlace();

            return runtimeTypeModel;
        }

        private static RuntimeTypeModel Model
        {
            get
            {
                return model.Value;
            }
        }

        public static bool CanReadTypeCore(Type type)
        {
            return type == typeof(PhysicsDataContainer);
        }        

        public static void Serialize(PhysicsDataContainer physicsDataContainer, string fileName)
        {
            // This registers metadata on the global default model, while the write below goes
            // through Model, which received its metadata in CreateTypeModel.
            ProtoSerializationMetadata.BuildSerializationMetaData(RuntimeTypeModel.Default);

            using(FileStream fileStream = File.Create(fileName))
            {       
                Model.Serialize(fileStream, physicsDataContainer);          
            }

        }

       

        public static PhysicsDataContainer Deserialize(string fileName)
        {
            ProtoSerializationMetadata.BuildSerializationMetaData(RuntimeTypeModel.Default);
            
            // A missing file yields null rather than an exception, so callers must check the
            // result.
            if (File.Exists(fileName))
            {
                using (FileStream fileStream = File.OpenRead(fileName))
                {
                    return (PhysicsDataContainer)Model.Deserialize(fileStream, null, typeof(PhysicsDataContainer));
                }
            }
            else
                return null;

        }

        public static Task<object> ReadFromStreamAsync(Type type, Stream stream)
        {
            // The work runs on the calling thread and the returned task is already complete;
            // failures are stored in it and surface when it is awaited.
            var taskSource = new TaskCompletionSource<object>();

            try
            {
                var result = Model.Deserialize(stream, null, type);
                taskSource.SetResult(result);
            }
            catch (Exception ex)
            {
                taskSource.SetException(ex);
            }

            return taskSource.Task;
        }

        public static Task WriteToStreamAsync(object value, Stream stream)
        {
            var taskSource = new TaskCompletionSource<object>();

            try
            {
                Model.Serialize(stream, value);
                // The result is null because the task only signals completion of a write.
                taskSource.SetResult(null);
            }
            catch (Exception ex)
            {
                taskSource.SetException(ex);
            }

            return taskSource.Task;
        }        
    }
}
