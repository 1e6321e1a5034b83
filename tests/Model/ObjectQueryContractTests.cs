/*
 * Round-trips a poll definition DTObject through DataContractSerializer. It checks that a list of
 * DTObjects kept inside its Values comes back as a List<object> of DTObjects, with their values
 * and keys intact.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Xunit;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;

namespace ControlCenter.Tests.Model
{
    public class ObjectQueryContractTests
    {
        [Fact]
        public void AQueryObjectKeepsItsNestedObjectListsOverTheWire()
        {
            // A poll definition row carries its sensors as a list of objects in one value.
            var sensor = new DTObject { Id = 7, Index = 0, Keys = new List<int> { 1, 1330 }, Values = new List<object> { 1573, "cpu" } };
            var poll = new DTObject { Id = 3, Index = 2, Keys = new List<int> { 1, 12343 }, Values = new List<object> { 42, new List<object> { sensor } } };
            var serializer = new DataContractSerializer(typeof(List<DTObject>));
            var stream = new MemoryStream();

            serializer.WriteObject(stream, new List<DTObject> { poll });
            stream.Position = 0;
            var back = ((List<DTObject>)serializer.ReadObject(stream))[0];

            Assert.Equal(2, back.Index);
            Assert.Equal(42, back.Values[0]);
            // The nested list must come back typed as List<object>, holding a DTObject rather than
            // untyped data.
            var sensors = Assert.IsType<List<object>>(back.Values[1]);
            var backSensor = Assert.IsType<DTObject>(sensors[0]);
            Assert.Equal("cpu", backSensor.Values[1]);
            // Looking up 1330 in the restored Keys shows that the key list survives as well.
            Assert.Equal(1330, backSensor.Keys[backSensor.Keys.IndexOf(1330)]);
        }
    }
}
