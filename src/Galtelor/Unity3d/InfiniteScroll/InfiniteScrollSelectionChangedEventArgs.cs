/*
 * Carries the newly selected data item and its index, as resolved by IndexOfItem, to
 * InfiniteScrollSelectionChanged subscribers.
 */
using System;

namespace Galtelor.Unity3d.InfiniteScroll
{
    public class InfiniteScrollSelectionChangedEventArgs : EventArgs
    {
        public InfiniteScrollSelectionChangedEventArgs(object item, int itemIndex)
        {
            Item = item;
            ItemIndex = itemIndex;
        }

        public object Item { get; private set; }
        public int ItemIndex { get; private set; }
    }
}
