/*
 * Tests DefaultSerializer's file and stream round trips and DataContractDeserializer's XML loading
 * against one fixed sample, with input in a temp file or memory stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Melmedex.Asm.Services.DataTransferObjects;
using Melmedex.Asm.Services.DataTransferObjects.Serialization;
using Xunit;

namespace Melmedex.Asm.Services.Tests
{
    public class SerializationTests
    {
        private static PhysicsDataContainer Sample()
        {
            return new PhysicsDataContainer { Name = "pressure", DataType = PhysicsDataType.Calculated, Values = new List<double> { 1.5, -2.25 } };
        }

        /// <summary>
        /// Must stay in step with Sample, since every test writes Sample and checks the result
        /// against these literal values.
        /// </summary>
        private static void AssertSample(PhysicsDataContainer container)
        {
            Assert.Equal("pressure", container.Name);
            Assert.Equal(PhysicsDataType.Calculated, container.DataType);
            Assert.Equal(new List<double> { 1.5, -2.25 }, container.Values);
        }

        [Fact]
        public void FileRoundTripWorksTwiceAndMissingFileGivesNull()
        {
            string fileName = Path.GetTempFileName();
            // The second pass writes over a file that already holds data, and that read must still
            // return the sample.
            for (int i = 0; i < 2; i++)
            {
                DefaultSerializer.Serialize(Sample(), fileName);
                AssertSample(DefaultSerializer.Deserialize(fileName));
            }
            File.Delete(fileName);
            // Once the file is gone, Deserialize is expected to return null rather than throw.
            Assert.Null(DefaultSerializer.Deserialize(fileName));
        }

        [Fact]
        public async Task StreamRoundTripReadsContainerAndFaultsOnTruncatedMessage()
        {
            Assert.True(DefaultSerializer.CanReadTypeCore(typeof(PhysicsDataContainer)));
            Assert.False(DefaultSerializer.CanReadTypeCore(typeof(string)));

            var stream = new MemoryStream();
            await DefaultSerializer.WriteToStreamAsync(Sample(), stream);
            byte[] bytes = stream.ToArray();
            // Rewinds the stream, or reading would start at its end.
            stream.Position = 0;
            AssertSample((PhysicsDataContainer)await DefaultSerializer.ReadFromStreamAsync(typeof(PhysicsDataContainer), stream));

            // A copy of the written bytes without the last 3, so the message ends early.
            var truncated = new MemoryStream(bytes, 0, bytes.Length - 3);
            // The task is checked without awaiting it, so it must already be faulted when
            // ReadFromStreamAsync returns.
            Assert.True(DefaultSerializer.ReadFromStreamAsync(typeof(PhysicsDataContainer), truncated).IsFaulted);
        }

        [Fact]
        public void DataContractXmlFileIsLoaded()
        {
            string fileName = Path.GetTempFileName();
            using (FileStream fileStream = File.Create(fileName))
            {
                // The framework's DataContractSerializer writes the input, so this checks that
                // DataContractDeserializer reads its XML.
                new DataContractSerializer(typeof(PhysicsDataContainer)).WriteObject(fileStream, Sample());
            }
            AssertSample(DataContractDeserializer.GetPhysicsDataContainer(fileName));
            File.Delete(fileName);
        }
    }
}
