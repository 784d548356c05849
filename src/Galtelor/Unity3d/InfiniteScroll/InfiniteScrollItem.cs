/*
 * Forwards pointer down and up on a bound item to ancestor ItemClicked and ItemClickedUp handlers
 * through SendMessageUpwards, only when EnableItemClickBehaviour is set.
 */
using Galtelor.Unity3d.Bindings;
using UnityEngine.EventSystems;

namespace Galtelor.Unity3d.InfiniteScroll {
	public abstract class InfiniteScrollItem<T> : Bindable<T>, IPointerDownHandler, IPointerUpHandler {
		public bool EnableItemClickBehaviour;

		public void OnPointerDown(PointerEventData eventData) {
			if (EnableItemClickBehaviour)
				SendMessageUpwards("ItemClicked", this);
		}

		public void OnPointerUp(PointerEventData eventData) {
			if (EnableItemClickBehaviour)
				SendMessageUpwards("ItemClickedUp", this);
		}
	}
}
