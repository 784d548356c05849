// Stand-in for the Galtelor Unity3d library: the change notice of an observable collection that an infinite scroll listens to.
using System;

namespace Galtelor.Unity3d.ObservableCollection
{
	public class NotifyCollectionChangedEventArgs : EventArgs
	{
	}

	public interface INotifyCollectionChanged
	{
		event EventHandler<NotifyCollectionChangedEventArgs> CollectionChanged;
	}
}
