// Stand-in for the Galtelor Unity3d library: a Bindable component holds the data item that an infinite-scroll cell shows.
using UnityEngine;

namespace Galtelor.Unity3d.Bindings
{
	public class Bindable : MonoBehaviour
	{
		public object DataContext { get; set; }

		public void Dispose()
		{
			DataContext = null;
		}
	}

	public class Bindable<T> : Bindable
	{
	}
}
