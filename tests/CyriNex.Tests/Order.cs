using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("CyriNex.Tests.ByName", "CyriNex.Tests")]
[assembly: TestCaseOrderer("CyriNex.Tests.ByName", "CyriNex.Tests")]

namespace CyriNex.Tests
{
    /// <summary>
    /// The booth is one program session: its test classes (collections named "NN ...") and their
    /// tests run in the order of their names, as an operator goes from the start to the log out.
    /// </summary>
    public class ByName : ITestCollectionOrderer, ITestCaseOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName);
        }

        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> cases) where T : ITestCase
        {
            return cases.OrderBy(c => c.TestMethod.Method.Name);
        }
    }
}
