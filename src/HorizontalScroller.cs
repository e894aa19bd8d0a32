using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its items out in a row. A horizontal drag scrolls the row; the item nearest the centre is the
/// selected one, and the row snaps to it once the drag ends.
/// </summary>
public class HorizontalScroller : MonoBehaviour {
	public float Spacing = 2.5f;
	public bool Locked;

	public event Action<GameObject> ItemSelected;
	/// <summary>
	/// Raised before each selection with the item that was selected, null the first time.
	/// </summary>
	public event Action<GameObject> ItemDeselected;

	public GameObject SelectedItem { get; private set; }

	private List<GameObject> _items = new List<GameObject>();
	/// <summary>
	/// How far the row is scrolled, in world units from the first item.
	/// </summary>
	private float _scroll;
	private bool _dragging;
	private float _lastPointerX;

	public void AddItem(GameObject item) {
		item.transform.SetParent(transform, false);
		_items.Add(item);
		LayOut();
	}

	public void SetSelectedItemInstantly(GameObject item) {
		_scroll = _items.IndexOf(item) * Spacing;
		LayOut();
		Select(item);
	}

	private void Update() {
		if(Input.GetMouseButtonDown(0) && !Locked) {
			_dragging = true;
			_lastPointerX = Input.mousePosition.x;
		}
		if(!Input.GetMouseButton(0) || Locked) {
			_dragging = false;
		}

		if(_dragging) {
			// Pixels become world units through the main camera's height.
			_scroll -= (Input.mousePosition.x - _lastPointerX) * Camera.main.orthographicSize * 2f / Screen.height;
			_scroll = Mathf.Clamp(_scroll, 0f, (_items.Count - 1) * Spacing);
			_lastPointerX = Input.mousePosition.x;
		}
		int nearest = Mathf.RoundToInt(_scroll / Spacing);
		if(!_dragging) {
			_scroll = Mathf.Lerp(_scroll, nearest * Spacing, Time.deltaTime * 10f);
		}
		LayOut();

		if(_items.Count > 0 && _items[nearest] != SelectedItem) {
			Select(_items[nearest]);
		}
	}

	private void LayOut() {
		for(int i = 0; i < _items.Count; i++) {
			_items[i].transform.localPosition = new Vector3(i * Spacing - _scroll, 0f, 0f);
		}
	}

	private void Select(GameObject item) {
		GameObject previousItem = SelectedItem;
		SelectedItem = item;
		if(ItemDeselected != null) {
			ItemDeselected(previousItem);
		}
		if(ItemSelected != null) {
			ItemSelected(item);
		}
	}
}
