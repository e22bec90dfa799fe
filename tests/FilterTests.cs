using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using sessioninterfaces.Filter;

namespace sessioninterfaces.Tests
{
    [TestFixture]
    public class FilterTests
    {
        public class Item
        {
            public string Name { get; set; }
            public int Size { get; set; }
        }

        static List<Item> Items()
        {
            return new List<Item>
            {
                new Item { Name = "a", Size = 1 },
                new Item { Name = "b", Size = 2 },
                new Item { Name = "c", Size = 3 },
                new Item { Name = "d", Size = 2 },
            };
        }

        static string Names(List<Item> items)
        {
            return string.Join(",", items.Select(i => i.Name));
        }

        [TestCase(FilterClause.Equals, "b,d")]
        [TestCase(FilterClause.IsNotEqualTo, "a,c")]
        [TestCase(FilterClause.Greater, "c")]
        [TestCase(FilterClause.Less, "a")]
        public void EachClauseSelectsByPropertyValue(FilterClause clause, string expected)
        {
            ReflectiveFilter<Item, List<Item>> filter = new ReflectiveFilter<Item, List<Item>>();
            filter.AddFilter("Size", 2, clause);
            Assert.AreEqual(expected, Names(filter.Filter(Items())));
        }

        [Test]
        public void ChainOfTwoConditions()
        {
            ReflectiveFilter<Item, List<Item>> and = new ReflectiveFilter<Item, List<Item>>();
            and.AddFilter("Size", 2, FilterClause.Equals, FilterOperand.And);
            and.AddFilter("Name", "d", FilterClause.IsNotEqualTo, FilterOperand.And);
            Assert.AreEqual("b", Names(and.Filter(Items())));

            ReflectiveFilter<Item, List<Item>> or = new ReflectiveFilter<Item, List<Item>>();
            or.AddFilter("Name", "a", FilterClause.Equals, FilterOperand.Or);
            or.AddFilter("Size", 3, FilterClause.Equals, FilterOperand.Or);
            Assert.AreEqual("a,c", Names(or.Filter(Items())));
        }

        [Test]
        public void RunAgainTheFilterGivesOnlyTheNewListsMatches()
        {
            ReflectiveFilter<Item, List<Item>> filter = new ReflectiveFilter<Item, List<Item>>();
            filter.AddFilter("Size", 2, FilterClause.Equals);
            filter.Filter(Items());
            List<Item> second = new List<Item> { new Item { Name = "e", Size = 2 }, new Item { Name = "f", Size = 5 } };
            Assert.AreEqual("e", Names(filter.Filter(second)));
        }

        // No condition hands the list back as it is; a misspelt property name is refused.
        [Test]
        public void NoConditionKeepsTheListAndAnUnknownPropertyThrows()
        {
            List<Item> items = Items();
            Assert.AreSame(items, new ReflectiveFilter<Item, List<Item>>().Filter(items));
            ReflectiveFilter<Item, List<Item>> filter = new ReflectiveFilter<Item, List<Item>>();
            filter.AddFilter("Nmae", "a", FilterClause.Equals);
            Assert.Throws<System.NullReferenceException>(() => filter.Filter(items));
        }
    }
}
