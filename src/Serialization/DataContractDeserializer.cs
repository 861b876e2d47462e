/*
 * Loads a PhysicsDataContainer from an XML file written by DataContractSerializer, walking the
 * reader node by node and deserializing at each element it meets. Each object read replaces the
 * previous one, so the last one wins, and null is returned when no element is found.
 */
using System;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;

namespace Melmedex.Asm.Services.DataTransferObjects.Serialization
{
    public static class DataContractDeserializer
    {
        public static PhysicsDataContainer GetPhysicsDataContainer(string filename)
        {
            PhysicsDataContainer physicsDataContainer = null;

            DataContractSerializer dcs = new DataContractSerializer(typeof(PhysicsDataContainer));
            // FileMode.Open throws when the file is missing, so this path fails where the protobuf
            // path returns null.
            using (FileStream fileStream = new FileStream(filename, FileMode.Open))
            using (XmlDictionaryReader xdr = XmlDictionaryReader.CreateTextReader(fileStream, new XmlDictionaryReaderQuotas()))
            {
                while (xdr.Read())
                {
                    switch (xdr.NodeType)
                    {
                        case XmlNodeType.Element:
                            // ReadObject consumes the whole element with its children and leaves
                            // the reader after its end tag, so the loop resumes beyond it.
                            physicsDataContainer = (PhysicsDataContainer)dcs.ReadObject(xdr);
                            Console.WriteLine(xdr.Name);
                            break;

                        default:

                            break;
                    }
                }
            }
            return physicsDataContainer;
        }
    }
}
