/*
 * Converts the data-contract XML file in args[0] into a DefaultSerializer file at args[1], reads
 * that file back and prints its name, type and values.
 */
using System;
using Melmedex.Asm.Services.DataTransferObjects;
using Melmedex.Asm.Services.DataTransferObjects.Serialization;

PhysicsDataContainer fromXml = DataContractDeserializer.GetPhysicsDataContainer(args[0]);
DefaultSerializer.Serialize(fromXml, args[1]);
PhysicsDataContainer loaded = DefaultSerializer.Deserialize(args[1]);
Console.WriteLine($"{loaded.Name} ({loaded.DataType}): {string.Join(", ", loaded.Values)}");
