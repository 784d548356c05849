/*
 * Shows a data source as an endless looping carousel inside a ScrollRect by reusing a fixed block
 * of prefab instances. SetDataSource copies the enumerable into Items and LinkedItems, creates
 * enough prefabs for about one and a half view lengths around the selected item, and binds each
 * one through Bindable.DataContext. On each FixedUpdate the component measures how far Content
 * moved since the last step. When Content crosses an item boundary it moves the trailing prefab to
 * the leading edge, and once motion slows it snaps Content to a whole-item position. It then reads
 * the prefab in the selection slot to update the selection and raise
 * InfiniteScrollSelectionChanged. The selection setters reuse the same snap, and Init must run
 * first because layout depends on the cached control size and the starting Content position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galtelor.Unity3d.Bindings;
using Galtelor.Unity3d.ObservableCollection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace Galtelor.Unity3d.InfiniteScroll
{
    public delegate void InfiniteScrollSelectionChangedHandler(object sender, InfiniteScrollSelectionChangedEventArgs args);
    public class InfiniteScroll : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        /// <summary>
        /// Multiplied by Time.deltaTime to give the fraction of the remaining distance covered in
        /// each step of a snap; for example, 10 with a 0.02 s step closes 20% of the gap per step.
        /// </summary>
        public float RepositionSpeed = 10f;
        public float ItemWidth = 160F;
        public float ItemHeight = 160F;
        /// <summary>
        /// Coordinate on the cross axis given to every prefab at layout.
        /// </summary>
        public float ItemOffset = 0;
        /// <summary>
        /// Added along the scroll axis to the selection and first-item positions, only on the first
        /// non-empty layout.
        /// </summary>
        public float ContentOffset;
        public float RotationConstant;
        /// <summary>
        /// Picks which block slot is the selection slot; values outside 0..blockMiddle are mapped
        /// in SetDataSource.
        /// </summary>
        public int SelectionOffset;
        public bool IsVertical;
        public bool InvertOrder;
        /// <summary>
        /// When true, each data source reset clears the cached IEquatable lookup so a new item type
        /// is inspected again.
        /// </summary>
        public bool RefreshEqualityComparerOnDatasourceSet;

        public RectTransform Content;
        public GameObject ItemPrefab;

        /// <summary>
        /// Per-step Content displacement that must be exceeded on either axis before IsScrollMoving
        /// is true.
        /// </summary>
        public float ScrollMoveSensivity = 2.5F;

        protected bool XVelocitySign;
        protected bool YVelocitySign;

        protected bool IsScrollDragging;
        protected bool IsScrollMoving;

        /// <summary>
        /// Absolute Content displacement since the previous FixedUpdate, not ScrollRect.velocity.
        /// </summary>
        protected float YVelocity;
        protected float XVelocity;

        protected float ControlWidth;
        protected float ControlHeight;
        protected float ControlXCenter;
        protected float ControlYCenter;

        protected int NumberOfVisibleItems;
        protected Bindable ClickedItem;
        /// <summary>
        /// Holds the same order as Items and is used to find a bound item's neighbours when a
        /// prefab is recycled.
        /// </summary>
        protected LinkedList<object> LinkedItems;
        protected List<object> Items;
        /// <summary>
        /// Kept sorted by position along the scroll axis, so First and Last are the two edge
        /// prefabs.
        /// </summary>
        protected List<GameObject> Prefabs;
        protected ScrollRect Scroll;
        private bool _isRepositioning;
        /// <summary>
        /// Set when a press starts while the scroll is moving, so the matching release does not
        /// select anything.
        /// </summary>
        private bool _isClickBlocked;
        /// <summary>
        /// Set by ResetDataSource so that OrderItems skips recycling for the step in which Content
        /// jumps back to its original position.
        /// </summary>
        private bool _isReset;
        /// <summary>
        /// Once true, the selection slot and first-item position are never recorded again, and
        /// later rebinds reuse them.
        /// </summary>
        private bool _isPositionInitialized;
        private bool _isInitialized;
        private Vector3 _prevPosition;
        /// <summary>
        /// Local position of the leftmost or lowest prefab at first layout, used as the origin when
        /// prefabs are laid out again.
        /// </summary>
        private Vector3 _firstItemPosition;
        /// <summary>
        /// Far corner of the selection slot, which is the selection prefab's position plus half an
        /// item in each direction.
        /// </summary>
        private Vector3 _selectionPosition;
        /// <summary>
        /// Anchored Content position that the current snap is moving toward.
        /// </summary>
        private Vector2 _closestPosition;
        private Vector2 _initialDragPosition;
        private Vector2 _finalDragPosition;
        /// <summary>
        /// Content position rounded to whole items as of the last recycle check.
        /// </summary>
        private int _previousBlockSpacePos;

        private Vector3 _originalCentralItemPosition;
        /// <summary>
        /// Content.localPosition captured in Init; displacement is measured against it.
        /// </summary>
        private Vector3 _originalContainerPosition;

        /// <summary>
        /// Equals method of the first IEquatable interface found on the item type, or null to fall
        /// back to List.IndexOf.
        /// </summary>
        private MethodInfo _equalityChecker;
        private bool _equalityCheckerIsChecked;

        /// <summary>
        /// Set when no prefab was found in the selection slot, so OnEnable can retry the move.
        /// </summary>
        private bool _middleObjDetectionFailed;
        private int _middleObjDetectionCheckCount;

        private GameObject _selectedPrefab;
        private object _selectedItem;
        private int _selectedIndex;
        private IEnumerable _dataSource;
        
        public event InfiniteScrollSelectionChangedHandler InfiniteScrollSelectionChanged;

	    public float OriginalScrollVelocity
		{
			// ScrollRect's own velocity on the scroll axis, whereas ScrollVelocity is the measured
			// per-step displacement.
			get { return OrientedPosition(Scroll.velocity); }
		}

	    public float ScrollVelocity
		{
			get { return IsVertical ? YVelocity : XVelocity; }
		}

	    public bool ScrollVelocitySign
		{
			get { return IsVertical ? YVelocitySign : XVelocitySign; }
		}

	    public GameObject SelectedPrefab
		{
			set {
                // Setting a prefab sets SelectedItem from its DataContext, which sets
                // SelectedIndex, which then starts a snap toward that item.
                if (value == null || _selectedPrefab == value) return;
				_selectedPrefab = value;

				var bindable = value.GetComponent<Bindable>();
                SelectedItem = bindable.DataContext;
			}
			get { return _selectedPrefab; }
        }

        public object SelectedItem
		{
			set {
				// Null and the same reference are ignored, and an item not in Items gives index
				// -1.
				if (value == null || _selectedItem == value)
					return;

				_selectedItem = value;
				SelectedIndex = IndexOfItem(value);
			}
			get {
				return _selectedItem;
			}
		}

		public int SelectedIndex
		{
			set {
				// The same index is ignored unless the scroll is moving, so the target can be set
				// again while inertia is still carrying the content.
				if (_selectedIndex == value && !IsScrollMoving)
					return;

				_selectedIndex = value;
				MoveToSelectedIndex();
			}
			get {
				return _selectedIndex;
			}
		}

		public IEnumerable DataSource
		{
			set {
				// SetObservableCollectionSupport must run first, because DataSource still refers
				// to the old collection there and that is the one unsubscribed.
				if(object.Equals(value, _dataSource)) return;
				SetObservableCollectionSupport(value);
				SetDataSource(value);
			}
			get {
				return _dataSource;
			}
		}
		/// <summary>
		/// Rebuilds every prefab from the current DataSource; this is also the handler path for
		/// collection change notifications.
		/// </summary>
		public void ForceRebind() {
			SetDataSource(DataSource);
		}

		/// <summary>
		/// Subscribes to the incoming collection before unsubscribing from the one held in
		/// DataSource at that moment.
		/// </summary>
		protected void SetObservableCollectionSupport(IEnumerable newDataSource) {
			var newObservable = newDataSource as INotifyCollectionChanged;
			if(newObservable != null) {
				newObservable.CollectionChanged += DatasourceCollectionChanged;
			}

			var currentObservable = DataSource as INotifyCollectionChanged;
			if(currentObservable != null) {
				currentObservable.CollectionChanged -= DatasourceCollectionChanged;
			}
		}

		protected void DatasourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs args) {

			ForceRebind();
		}

		/// <summary>
		/// Destroys the old prefabs, restores Content to its start position, and rebuilds the
		/// prefab block centred on the selected item. A null or empty source leaves no prefabs.
		/// </summary>
		protected void SetDataSource(IEnumerable datasource) {
            _dataSource = datasource;
			
			if (!_isInitialized) {
				Init();
			}
			ResetDataSource();

            // Content goes back to its Init position so that the new layout and later displacement
            // values start from zero.
            Content.localPosition = _originalContainerPosition;
            _prevPosition = Content.localPosition;

            if(DataSource == null) return;

			foreach (var item in DataSource) {
				Items.Add(item);
			}

			if(!Items.Any()) return;

			LinkedItems = new LinkedList<object>(Items);


            float size;
            float prefabSize;
            float controlCenter;

            if (IsVertical) {
                size = ControlHeight;
                prefabSize = ItemHeight;
                controlCenter = ControlYCenter - prefabSize / 2;
            } else {
                size = ControlWidth;
                prefabSize = ItemWidth;
                controlCenter = ControlXCenter - prefabSize / 2;
            }

            // Example: width 480 and ItemWidth 160 give 3 visible items; 720/160 is 4.5, which
            // Convert.ToInt32 rounds to even, giving a blockSize of 4 and a blockMiddle of 2.
            NumberOfVisibleItems = Convert.ToInt32(size / prefabSize);
			var blockSize = Convert.ToInt32((size * 1.5)/ prefabSize);

			if (blockSize < 3)
				blockSize = 3;

			var blockMiddle = blockSize / 2;

			int selectionObjectPos;
            // Example: with blockMiddle 2, a SelectionOffset of -1 gives slot 3, which is the
            // first slot placed before the selected item.
            if (SelectionOffset <= blockMiddle && SelectionOffset >= 0) {
                selectionObjectPos = SelectionOffset;
            } else {
                selectionObjectPos = blockMiddle - SelectionOffset;
            }

			_selectedIndex = IndexOfItem(_selectedItem);

			// Both branches use index 0, because under InvertOrder index 0 maps to the last item.
			if (_selectedIndex < 0) {
				if (InvertOrder) {
                	_selectedItem = Items.Last();
					_selectedIndex = 0;
				} else {
                	_selectedItem = Items.First();
					_selectedIndex = 0;
				}
            }

			var dif = 1;
			for (int i = 0; i < blockSize; i++) {
				var itemPrefab = (GameObject) Instantiate(ItemPrefab);

				if (itemPrefab == null)
					continue;

				itemPrefab.layer = gameObject.layer;

				var itemBindable = itemPrefab.GetComponent<Bindable>();
				int id;
				Vector3 position;

				// Slots 0..blockMiddle go forward from the selected index and are appended; later
				// slots go backward one step at a time and are inserted at the front, keeping
				// Prefabs in position order.
				if (i <= blockMiddle) {
                    id = _selectedIndex + i;

                    // Indexes wrap around the item count so that a short list still fills every
                    // slot.
                    while (id >= Items.Count)
						id -= Items.Count;

					var offset = prefabSize * i;

					if (IsVertical)
                        position = new Vector3(ItemOffset, controlCenter + offset, 0f);
					else
						position = new Vector3(controlCenter + offset, ItemOffset, 0f);

					Prefabs.Add(itemPrefab);
				} else {
					id = _selectedIndex - dif;

					while (id < 0)
						id += Items.Count;

					var offset = prefabSize * dif;

					if (IsVertical)
                        position = new Vector3(ItemOffset, controlCenter - offset, 0f);
					else
						position = new Vector3(controlCenter - offset, ItemOffset, 0f);

					dif++;
					Prefabs.Insert(0, itemPrefab);
                }


                itemBindable.DataContext = ItemByIndex(id);
                itemPrefab.transform.SetParent(Content.transform, false);
				itemPrefab.transform.localPosition = position;

				// The selection slot is recorded only on the first layout, but its prefab becomes
				// _selectedPrefab on every rebuild.
				if (i == selectionObjectPos) {
					if (!_isPositionInitialized) {
						_selectionPosition = itemPrefab.transform.localPosition;
                        _selectionPosition.x += ItemWidth / 2;
                        _selectionPosition.y += ItemHeight / 2;
						_originalCentralItemPosition = _selectionPosition;

						if(IsVertical)
							_selectionPosition.y += ContentOffset;
						else
							_selectionPosition.x += ContentOffset;
					}
					_selectedPrefab = itemPrefab;
				}
			}
			
			if (!_isPositionInitialized) {
                _firstItemPosition = Prefabs.First().transform.localPosition;

				if (IsVertical)
					_firstItemPosition.y += ContentOffset;
				else
					_firstItemPosition.x += ContentOffset;
                _isPositionInitialized = true;
            }

			// Lays the block out again relative to the current Content displacement, then snaps to
			// the selected index.
			SetInitialPosition();
		}

		/// <summary>
		/// Each prefab is destroyed and its Bindable disposed before the lists are cleared.
		/// </summary>
		private void ResetDataSource() {
			if (RefreshEqualityComparerOnDatasourceSet) {
				_equalityChecker = null;
				_equalityCheckerIsChecked = false;
			}

            if (Prefabs == null || !Prefabs.Any()) return;

				foreach (var go in Prefabs) {
					Destroy(go);
					var bind = go.GetComponent<Bindable> ();
					bind.Dispose ();
				}
				Prefabs.Clear();
				Items.Clear();
				_isReset = true;
		}
			
		public void Next() {
			Next(1);
		}

		public void Previous() {
			Previous(1);
		}

		/// <summary>
		/// Wraps in both directions; for example, index 1 with -3 moves over 5 items gives -2, then
		/// 3.
		/// </summary>
		public void Move(int moves) {
			var nextIndex = SelectedIndex + moves;
			var collectionCount = DataSource.Cast<object>().Count();

			if (collectionCount == 0) return;

			while (nextIndex < 0) {
				nextIndex += collectionCount;
			}

			SelectedIndex = nextIndex % collectionCount;
		}

		public void Next(uint moves) { Move((int)moves); }

		public void Previous(uint moves) { Move(-(int) moves); }

		public void Awake() {
			Init();
		}

		public void OnDestroy() {
			var currentObservable = DataSource as INotifyCollectionChanged;
			if(currentObservable != null) {
				currentObservable.CollectionChanged -= DatasourceCollectionChanged;
			}
		}

		public void OnEnable() {
            // Retries a failed selection move when the component is enabled again, and stops after
            // 6 consecutive failures; any success resets the count.
            if (!_middleObjDetectionFailed || _middleObjDetectionCheckCount >= 6) return;

            MoveToSelectedIndex();
            if (_middleObjDetectionFailed) {
                _middleObjDetectionCheckCount++;
            } else {
                _middleObjDetectionCheckCount = 0;
            }
        }

		/// <summary>
		/// Caches the control size and the starting Content position, and needs a RectTransform and
		/// a ScrollRect on this object.
		/// </summary>
		private void Init() {
			if (_isInitialized) return;
            
            if (Items == null) Items = new List<object>();
            if (Prefabs == null) Prefabs = new List<GameObject>();

            var rect = GetComponent<RectTransform>();

			Scroll = GetComponent<ScrollRect>();
            // Unrestricted lets Content travel any distance, which the looping layout relies on.
            Scroll.movementType = ScrollRect.MovementType.Unrestricted;

            ControlWidth = rect.rect.width;
			ControlHeight = rect.rect.height;
			ControlXCenter = ControlWidth / 2;
			ControlYCenter = ControlHeight / 2;
            _originalContainerPosition = Content.localPosition;
			_isInitialized = true;
		}

		/// <summary>
		/// Velocity must be measured before OrderItems, because recycling uses its sign and
		/// PositionToClosest uses its size.
		/// </summary>
		public void FixedUpdate() {
			if (Content == null)
				return;
			
			var containerPosition = Content.anchoredPosition;

			GetVelocityData(containerPosition);


			OrderItems(containerPosition);
			PositionToClosest(containerPosition);


        }

		private void ApplyRotation() {
			var middleItem = new Vector2(_originalCentralItemPosition.x - ItemWidth / 2, _originalCentralItemPosition.y - ItemHeight / 2);
			foreach (var t in Prefabs) {
				var pos = t.transform.localPosition;
				var itemPos = new Vector2(pos.x + Content.anchoredPosition.x, pos.y + Content.anchoredPosition.y);
				var diff = itemPos - middleItem;
				float v;

				float ratio;
				if (IsVertical) {
					v = diff.y;
					var f = Mathf.Abs(v);
					ratio = f < 0.01 ? 0 : f / ItemHeight;
				} else {
					v = diff.x;
					var f = Mathf.Abs(v);
					ratio = f < 0.01 ? 0 : f / ItemWidth;
				}

				var rotation = ratio * RotationConstant;

				t.transform.localPosition = new Vector3(pos.x, pos.y, rotation);
			

				if (t.name == "a1 01") {
					var a = ratio * 90 / (NumberOfVisibleItems - 1);
					var oldQuaternion = t.transform.rotation;
					if (v < 0) a = -a;
					var newQuaternion = Quaternion.Euler(a, oldQuaternion.y, oldQuaternion.z);
					t.transform.rotation = newQuaternion;
				
					var test = string.Format("diff {0} - Yc: {1} Yo: {2} Ys: {3} -- {4}", ratio, itemPos.y, middleItem.y, _selectionPosition.y, Mathf.Abs(diff.y));
					Debug.Log(test);
				}
			}
		}

		public void ItemClicked(Bindable item) {
			ClickedItem = item;
			_isClickBlocked = IsScrollMoving;
		}

		/// <summary>
		/// Selects the pressed item only if no drag is active, the scroll is not moving, and the
		/// press was not blocked.
		/// </summary>
		public void ItemClickedUp(Bindable item) {
			if (IsScrollDragging)
				return;

			if (!IsScrollMoving && Scroll.enabled && CheckDragDelta (_finalDragPosition)) {
				SelectedPrefab = ClickedItem.gameObject;
            }
		}

		public virtual void OnBeginDrag(PointerEventData eventData) {
			IsScrollDragging = true;
			_isRepositioning = false;

			_initialDragPosition = eventData.position;
		}

		public virtual void OnEndDrag(PointerEventData eventData) {
			if (Scroll != null && !Scroll.enabled)
				Scroll.enabled = true;

			_finalDragPosition = eventData.position;
			IsScrollDragging = false;
			_isClickBlocked = false;

        }

		/// <summary>
		/// Returns false for a blocked press, true when no drag is active, and otherwise true only
		/// if the pointer moved less than 0.5 along the scroll axis.
		/// </summary>
		private bool CheckDragDelta(Vector2 finalDragPosition) {
			if (_isClickBlocked) return false;

			if (!IsScrollDragging) return true;

			var initialOri = IsVertical ? _initialDragPosition.y : _initialDragPosition.x;
			var finalOri = IsVertical ? finalDragPosition.y : finalDragPosition.x;
			var diff = initialOri - finalOri;

			var val = Mathf.Abs(diff) < 0.5;
			return val;
		}


		public virtual void OnDrag(PointerEventData eventData) { }

		/// <summary>
		/// The IEquatable lookup is resolved once per item type through a single recursive call,
		/// and then either the reflected Equals or List.IndexOf is used.
		/// </summary>
		private int IndexOfItem(object item) {
			if (item == null)
				return -1;

			int index;
			if (_equalityCheckerIsChecked) {
				index = _equalityChecker == null ? Items.IndexOf(item) : ReflectedIndexOf(item);
			} else {
				var itemType = item.GetType();
				var equalityType = itemType.GetInterfaces().FirstOrDefault(x => x.Name.StartsWith("IEquatable"));

				if (equalityType != null) {
					_equalityChecker = equalityType.GetMethod("Equals");
				}

				_equalityCheckerIsChecked = true;
				return IndexOfItem(item);
			}

			if (index < 0 || !InvertOrder)
				return index;

			// Under InvertOrder the list index is mirrored; for example, index 1 of 5 becomes 3.
			return Math.Abs(index - (Items.Count - 1));
		}

		/// <summary>
		/// Calls the cached Equals on each stored item with the searched item; any exception is
		/// logged, and the method returns -1.
		/// </summary>
		private int ReflectedIndexOf(object item) {
			var index = -1;
			try {
				for (var i = 0; i < Items.Count; i++) {
					var currentItem = Items[i];
					var result = _equalityChecker.Invoke(currentItem, new[] { item });

					if (!(bool) result) continue;
					index = i;
					break;
				}
				return index;
			} catch (Exception e) {
				Debug.Log(e);
			}
			return index;
		}

		/// <summary>
		/// This is the inverse of the mirroring in IndexOfItem, so both methods agree on which item
		/// an index means.
		/// </summary>
		private object ItemByIndex (int index) {
			if (!InvertOrder)
				return Items[index];

			var correctIndex = Math.Abs(index - (Items.Count - 1));
			return Items[correctIndex];
		}

		/// <summary>
		/// Finds the prefab in the selection slot and computes how many items Content must shift,
		/// taking the shorter way around the loop.
		/// </summary>
		private void MoveToSelectedIndex() {
			var selectedObj = GetSelectedObject();

            if (selectedObj == null) {
				_middleObjDetectionFailed = true;
				return;
			}


            _middleObjDetectionFailed = false;

            var go = selectedObj.gameObject;
			var selectedItem = go.GetComponent<Bindable>().DataContext;
			var selectedObjIndex = IndexOfItem(selectedItem);

			var normalDiff = selectedObjIndex - SelectedIndex;

			int diff;
			// Example with 10 items, slot index 1 and target 8: normalDiff is -7, which is more
			// than 5, so diff becomes -1+8-9-1 = -3, then 3, which means three steps backward
			// through 0 and 9.
			if (Math.Abs(normalDiff) <= Math.Floor(Items.Count / 2.0)) {
				diff = normalDiff;
			} else {
				var totalIndexes = Items.Count - 1;

				if (selectedObjIndex < SelectedIndex) {
					diff = -selectedObjIndex + SelectedIndex - totalIndexes - 1;
				} else {
					diff = totalIndexes - selectedObjIndex + SelectedIndex + 1;
				}
				diff = -diff;
			}

			var currentSelectedItem = ItemByIndex(_selectedIndex);
			// No move is needed when the slot already shows the target item.
			if (diff == 0 || currentSelectedItem.Equals(selectedItem))
				return;

			// The target is the nearest whole-item position, shifted by diff item sizes;
			// PositionToClosest then performs the movement.
			var closestPosition = CalculateClosestPosition(Content.anchoredPosition);
            if (IsVertical) {
                var offset = ItemHeight * diff;
                closestPosition.y += offset;
			} else {
                var offset = ItemWidth * diff;
                closestPosition.x += offset;
			}

        	_closestPosition = closestPosition;
			_isRepositioning = true;
		}

		private void OrderItems(Vector2 containerPosition) {
			OrderItems(containerPosition, false);
		}

		/// <summary>
		/// Runs only when the rounded Content position changes, recycling one prefab per call from
		/// the trailing edge to the leading edge.
		/// </summary>
		private void OrderItems(Vector2 containerPosition, bool force) {
			var blockSpacePos = Convert.ToInt32(IsVertical ? containerPosition.y / ItemHeight : containerPosition.x / ItemWidth);

            if (blockSpacePos == _previousBlockSpacePos && !force) return;

            _previousBlockSpacePos = blockSpacePos;

			// Right after a reset, the block position is updated but nothing is recycled.
			if (!_isReset) {
				var firstItem = Prefabs.First();
				var lastItem = Prefabs.Last();

                var bindableFirstItem = firstItem.GetComponent<Bindable>();
				var bindableLastItem = lastItem.GetComponent<Bindable>();

                // For movement in the positive direction, the last prefab goes one item before the
                // first one and takes the first item's predecessor, wrapping to the end of the
                // list.
                if (ScrollVelocitySign) {
					Prefabs.Remove(lastItem);
					Prefabs.Insert(0, lastItem);

					var localPosition = firstItem.transform.localPosition;

					if (IsVertical)
						localPosition.y -= ItemHeight;
					else
						localPosition.x -= ItemWidth;

					lastItem.transform.localPosition = localPosition;

					var firstItemDataContext = bindableFirstItem.DataContext;
					// Find returns the first equal node, so with duplicate values the neighbour is
					// taken from the first occurrence.
					var linked = LinkedItems.Find(firstItemDataContext);

					if (InvertOrder) {
						bindableLastItem.DataContext = linked.Next == null ? Items.First() : linked.Next.Value;
					} else {
						bindableLastItem.DataContext = linked.Previous == null ? Items.Last() : linked.Previous.Value;	
					}
                
                } else {
					Prefabs.Remove(firstItem);
					Prefabs.Add(firstItem);
					
					var localPosition = lastItem.transform.localPosition;
					
					if (IsVertical)
						localPosition.y += ItemHeight;
					else 
						localPosition.x += ItemWidth;

					firstItem.transform.localPosition = localPosition;
					
					var lastItemDataContext = bindableLastItem.DataContext;

					var linked = LinkedItems.Find(lastItemDataContext);

					if (InvertOrder) {
						bindableFirstItem.DataContext = linked.Previous == null ? Items.Last() : linked.Previous.Value;
					} else {
						bindableFirstItem.DataContext = linked.Next == null ? Items.First() : linked.Next.Value;	
					}
                }
			} else {
				return;
			}

			CheckInitialPositionCompromised();
		}

		/// <summary>
		/// Re-lays the whole block in a contiguous row when the first prefab has drifted more than
		/// half an item from where the displacement predicts it should be.
		/// </summary>
		private void CheckInitialPositionCompromised() {
			var firstObj = Prefabs.First();
            
			var nextPos = OrientedPosition(firstObj.transform.localPosition);
			var delta = OrientedPosition(GetContentDisplacement());
			var initial = OrientedPosition(_firstItemPosition) + delta;

			var prefabSize = IsVertical ? ItemHeight / 2 : ItemWidth / 2;

			var compromised = nextPos > (initial + prefabSize) || nextPos < (initial - prefabSize);
            
			if (!compromised) return;

			for (var i = 0; i < Prefabs.Count; i++) {
				var itemPrefab = Prefabs[i];

                var position = _firstItemPosition;
                var offset = IsVertical ? ItemHeight * i : ItemWidth * i;

                var add = ScrollVelocitySign ? -prefabSize : prefabSize; 
                if (IsVertical) {
                    position.y += offset + add + delta;
                } else {
                    position.x += offset + add + delta;
                }
				itemPrefab.transform.localPosition = position;
			}
		}

		/// <summary>
		/// The value is positive when Content has moved in the negative direction; adding it to
		/// prefab positions keeps them at the same screen positions as the first layout.
		/// </summary>
		private Vector3 GetContentDisplacement() {
            var delta = _originalContainerPosition - Content.localPosition;
			return delta;
		}

		/// <summary>
		/// Lays out every prefab from the first-item origin so that they cancel the current Content
		/// displacement, then moves toward the selected index.
		/// </summary>
		private void SetInitialPosition() {
            for (int i = 0; i < Prefabs.Count; i++) {
                var itemPrefab = Prefabs[i];
                
				var position = _firstItemPosition;
                
				var delta = GetContentDisplacement();

				if (IsVertical) {
                    var offset = ItemHeight * i;
                    position.y += offset + delta.y;
                } else {
                    var offset = ItemWidth * i;
                    position.x += offset + delta.x;
                }
				itemPrefab.transform.localPosition = position;
            }

			MoveToSelectedIndex();
        }

		/// <summary>
		/// Decides when to start snapping, moves Content toward _closestPosition, and when it
		/// arrives reads the new selection.
		/// </summary>
		private void PositionToClosest(Vector2 containerPosition) {
			float diffRange;
			// A per-step speed between 0.2 and 0.5 starts a snap; below 0.2, Content is corrected
			// only if it is more than 1 unit off target.
			var bellow = ScrollVelocity < 0.5f && (ScrollVelocity > 0.2f);
			var bellow2 = ScrollVelocity < 0.2f;

			if(IsVertical)
				diffRange = Math.Abs(Content.anchoredPosition.y - _closestPosition.y);
			else
				diffRange = Math.Abs(Content.anchoredPosition.x - _closestPosition.x);


            if (!_isRepositioning && !IsScrollDragging) {

				if (bellow) {
					StartReposition (containerPosition);

				} else if (bellow2 && diffRange > 1) {
					// Within 2.5 units Content jumps straight to the target instead of easing
					// toward it.
					if (OriginalScrollVelocity == 0 || ScrollVelocity != 0) {
						if (diffRange < 2.5) {
							Content.anchoredPosition = _closestPosition;

						} else {
							StartReposition (containerPosition);
						}
					}
				}
			}

			// diffRange was measured before this Lerp, so the snap ends once the previous step was
			// already within 2 units and motion is below 0.2.
			if (_isRepositioning) {
				Content.anchoredPosition = Vector3.Lerp(containerPosition, _closestPosition, RepositionSpeed * Time.deltaTime);
				var current = ScrollVelocity;
				if (current < 0.2f && diffRange < 2) {
					_isRepositioning = false;
					Content.anchoredPosition = _closestPosition;

					// The backing fields are set directly, because the setters would call
					// MoveToSelectedIndex and start another snap.
					var transform = GetSelectedObject();
					if (transform != null) {
						_selectedPrefab = transform.gameObject;
						_selectedItem = transform.gameObject.GetComponent<Bindable> ().DataContext;

						_selectedIndex = IndexOfItem (_selectedItem);
                    	OnInfiniteScrollSelectionChanged ();
			        }
					
					SetInitialPosition();
                }
            }

            _isReset = false;
        }

		/// <summary>
		/// Returns the first prefab whose displaced position lies within half an item behind the
		/// selection corner, with a 0.1 tolerance, or null if none does.
		/// </summary>
		private Transform GetSelectedObject() {
			var middleItem = new Vector2(_selectionPosition.x - ItemWidth / 2, _selectionPosition.y - ItemHeight / 2);

			foreach (var item in Prefabs) {
				var pos = item.transform.localPosition;
				var itemPos = new Vector2 (pos.x + Content.anchoredPosition.x, pos.y + Content.anchoredPosition.y);

				if (itemPos.x <= _selectionPosition.x + 0.1f && itemPos.x >= middleItem.x - 0.1f 
					&& itemPos.y <= _selectionPosition.y + 0.1f && itemPos.y >= middleItem.y - 0.1f) {
					return item.transform;
				}
			}
			return null;
		}

        protected virtual void OnInfiniteScrollSelectionChanged()
        {
            var handler = InfiniteScrollSelectionChanged;
            if (handler != null) handler(this, new InfiniteScrollSelectionChangedEventArgs(SelectedItem, SelectedIndex));
        }

		/// <summary>
		/// StopMovement clears ScrollRect inertia so that it does not work against the Lerp.
		/// </summary>
		private void StartReposition(Vector2 containerPosition) {
            _closestPosition = CalculateClosestPosition(containerPosition);
            _isRepositioning = true;
			Scroll.StopMovement ();
		}

		/// <summary>
		/// Rounds to the nearer multiple of the item size, moving away from zero past the halfway
		/// point; with size 160, 250 gives 320, 200 gives 160 and -250 gives -320.
		/// </summary>
		private Vector2 CalculateClosestPosition(Vector2 containerPosition) {
			float positionOffset;
			float positionLimit;
			float otherPositionLimit;

			var closestPosition = containerPosition;

			if (IsVertical) {
				positionOffset = containerPosition.y % ItemHeight;
				positionLimit = containerPosition.y - positionOffset;
				otherPositionLimit = containerPosition.y > 0 ? positionLimit + ItemHeight : positionLimit - ItemHeight;
				closestPosition.y = Math.Abs (containerPosition.y) - ItemHeight / 2 > Math.Abs (positionLimit) ? otherPositionLimit : positionLimit;
			} else {
				positionOffset = containerPosition.x % ItemWidth;
				positionLimit = containerPosition.x - positionOffset;
				otherPositionLimit = containerPosition.x > 0 ? positionLimit + ItemWidth : positionLimit - ItemWidth;
				closestPosition.x = Math.Abs (containerPosition.x) - ItemWidth / 2 > Math.Abs (positionLimit) ? otherPositionLimit : positionLimit;
			}
			
			return closestPosition;
		}

		/// <summary>
		/// Speed is the absolute change since the previous step, and the sign flag is true only for
		/// movement in the positive direction.
		/// </summary>
		private void GetVelocityData(Vector2 currPos) {
			float diffX = currPos.x - _prevPosition.x;
			float diffY = currPos.y - _prevPosition.y;

			XVelocity = Mathf.Abs(diffX);
			YVelocity = Mathf.Abs(diffY);

			XVelocitySign = diffX > 0;
			YVelocitySign = diffY > 0;

			IsScrollMoving = XVelocity > ScrollMoveSensivity || YVelocity > ScrollMoveSensivity;
	
			_prevPosition = currPos;
		}

		private float OrientedPosition(Vector2 v2) {
			return IsVertical ? v2.y : v2.x;
		}

		private float OrientedPosition(Vector3 v3) {
			return IsVertical ? v3.y : v3.x;
		}
	}
}
