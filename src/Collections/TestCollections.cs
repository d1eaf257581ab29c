/*
 * Tests three collection helpers: Iterator over an integer range in either direction, the
 * fixed-size Selector of flags, and Set with its operators, equality and hashing. Walk gathers an
 * iterator's values for the iterator test.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;

namespace AlraLio.Utility.Collections
{
	[TestFixture]
	public class TestCollections
	{
		/// <summary>
		/// Walk reads the value before it asks IsEnd, so the end value is included; Create(2, 5)
		/// gives 2, 3, 4, 5.
		/// </summary>
		private static List<int> Walk(Iterator iterator)
		{
			List<int> values = new List<int>();
			for (iterator.Start(); ; iterator.Next())
			{
				values.Add(iterator.GetVal());
				if (iterator.IsEnd())
				{
					return values;
				}
			}
		}

		[Test]
		public void TestIterator()
		{
			Assert.AreEqual(new[] { 2, 3, 4, 5 }, Walk(Iterator.Create(2, 5)).ToArray());
			Assert.AreEqual(new[] { 5, 4, 3, 2 }, Walk(Iterator.Create(5, 2)).ToArray());
			// A range whose start equals its end counts as forward.
			Assert.IsInstanceOf<IteratorForward>(Iterator.Create(3, 3));
		}

		[Test]
		public void TestSelector()
		{
			Selector selector = new Selector(3);
			Assert.AreEqual(-1, selector.GetIndexOfFirstSelectedElement());
			selector.Select(2);
			selector.Toggle(1);
			Assert.AreEqual(new[] { false, true, true }, selector.SelectionArray);
			Assert.AreEqual(1, selector.GetIndexOfFirstSelectedElement());
			selector.Deselect(1);
			Assert.AreEqual(1, selector.GetNumOfSelectedElements());
			selector.SelectAll();
			Assert.IsTrue(selector.AreAllElementsSelected());
			Assert.Throws<ArgumentException>(() => selector.Select(3));
			Assert.Throws<ArgumentException>(() => selector.IsSelected(-1));
		}

		[Test]
		public void TestSet()
		{
			// The duplicate 3 is kept once, so Count is 3, and Add returns false for an element
			// already held.
			Set odd = new Set(new[] { 1, 3, 5, 3 });
			Set small = new Set(new[] { 1, 2, 3 });
			Assert.AreEqual(3, odd.Count);
			Assert.IsFalse(odd.Add(5));
			// The union keeps the left set's order, 1, 3, 5, and appends the right set's new
			// element 2; ToArray is given the element type.
			Assert.AreEqual(new[] { 1, 3, 5, 2 }, (odd | small).ToArray(typeof(int)));
			Assert.AreEqual(new[] { 1, 3 }, (odd & small).ToArray(typeof(int)));
			Assert.AreEqual(new[] { 5 }, (odd - small).ToArray(typeof(int)));
			// Equality and the hash code ignore the order in which elements were added.
			Assert.IsTrue(new Set(new[] { 5, 3, 1 }).Equals(odd));
			// A set in a list searched for something else is simply not equal to it.
			Assert.IsFalse(new System.Collections.ArrayList { odd }.Contains("odd"));
			Assert.AreEqual(new Set(new[] { 5, 3, 1 }).GetHashCode(), odd.GetHashCode());
			Assert.Throws<ArgumentNullException>(() => { Set none = odd | null; });
		}
	}
}
