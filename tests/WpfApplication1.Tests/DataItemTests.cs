/*
 * Checks that giving a DataItem a new Children collection raises PropertyChanged for Children
 * once, and that giving it the same collection again raises nothing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xunit;

namespace WpfApplication1.Tests
{
    public class DataItemTests
    {
        // The tree shows children loaded on demand only when Children notifies the change.
        [Fact]
        public void ReplacingChildrenNotifiesOnceAndTheSameCollectionNotAtAll()
        {
            DataItem item = new DataItem();
            List<string> changed = new List<string>();
            item.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            ObservableCollection<DataItem> children = new ObservableCollection<DataItem>();

            item.Children = children;
            // Same instance again, so a second "Children" entry here would fail the assertion
            // below.
            item.Children = children;

            Assert.Equal(new[] { "Children" }, changed);
        }
    }
}
