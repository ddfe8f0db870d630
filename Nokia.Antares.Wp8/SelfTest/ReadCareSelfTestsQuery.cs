/*
 * Lists the care self tests the device offers as name and id pairs. It reads the ids and names for
 * the CareSelfTest action from a self-test component that the factory creates. It pairs them by
 * position and returns the pairs as a read-only collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Nokia.Antares.Query;
using Nokia.Antares.Wp8;
using Nokia.Chi.Product.Selftest;


namespace Nokia.Antares.Wp8.SelfTest
{
    /// <summary>
    /// This class Reads the care Self Tests
    /// </summary>
    [Wp8Contract()]
    [PhoneMode(PhoneMode.Ncsd)]
    public sealed class ReadCareSelfTestsQuery : Query<ReadOnlyCollection<SelfTest>>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <inheritdoc />
        protected override ReadOnlyCollection<SelfTest> ExecuteCore()
        {
            using (this.Factory.Create(out IChiSelftest selfTest))
            {
                var testIDs = selfTest.ReadTestIDs(EnumSelfTestAction.CareSelfTest, out EnumSelfTestResultCode resultCode);
                var testNames = selfTest.ReadTestNames(EnumSelfTestAction.CareSelfTest, out resultCode);

                var enumerator = testIDs.GetEnumerator();
                var list = new List<SelfTest>(testNames.Length);
                // The names drive the loop: the nth name gets the nth id, cast to int, so the
                // result has one entry per name.
                foreach (string name in testNames)
                {
                    enumerator.MoveNext();
                    list.Add(new SelfTest { Name = name, Id = (int)enumerator.Current });
                }

                return new ReadOnlyCollection<SelfTest>(list);
            }
        }
    }
}
