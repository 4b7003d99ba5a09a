// Stand-in for uGUI InfiniteScroll: a few copies of itemBase laid out down this RectTransform (the ScrollRect's content) and reused as it scrolls.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class InfiniteScroll : UIBehaviour
{
	[System.Serializable]
	public class OnItemPositionChange : UnityEvent<int, GameObject> { }

	[SerializeField]
	private RectTransform itemBase;
	[SerializeField]
	private int instantiateItemCount = 9;

	public OnItemPositionChange onUpdateItem = new OnItemPositionChange();

	private List<RectTransform> mItemList = new List<RectTransform>();
	private int mTopIndex;

	// 一行の高さ
	public float ItemScale
	{
		// Only a vertical list is imitated: the height of itemBase is the row pitch, where the
		// library, when set to horizontal, uses the width instead.
		get { return itemBase.sizeDelta.y; }
	}

	private RectTransform Content
	{
		get { return GetComponent<RectTransform>(); }
	}

	protected override void Start()
	{
		base.Start();
		itemBase.gameObject.SetActive(false);
		for (int i = 0; i < instantiateItemCount; i++)
		{
			RectTransform item = (RectTransform)Instantiate(itemBase);
			item.transform.parent = transform;
			item.name = itemBase.name + i;
			item.localScale = Vector3.one;
			item.gameObject.SetActive(true);
			mItemList.Add(item);
			Place(item, i);
		}
		foreach (IInfiniteScrollSetup setup in GetComponents<IInfiniteScrollSetup>())
		{
			for (int i = 0; i < mItemList.Count; i++) setup.OnUpdateItem(i, mItemList[i].gameObject);
			setup.OnPostSetupItems();
		}
	}

	// 内容が上へ送られた分だけ、画面外に出た項目を反対の端へ回して新しい番号で更新させる
	private void Update()
	{
		if (ItemScale <= 0f) return;
		int top = Mathf.FloorToInt(Content.anchoredPosition.y / ItemScale);
		while (mTopIndex < top)
		{
			RectTransform item = mItemList[0];
			mItemList.RemoveAt(0);
			mItemList.Add(item);
			mTopIndex++;
			Place(item, mTopIndex + mItemList.Count - 1);
		}
		while (mTopIndex > top)
		{
			RectTransform item = mItemList[mItemList.Count - 1];
			mItemList.RemoveAt(mItemList.Count - 1);
			mItemList.Insert(0, item);
			mTopIndex--;
			Place(item, mTopIndex);
		}
	}

	private void Place(RectTransform _item, int _index)
	{
		_item.anchoredPosition = new Vector2(0f, -ItemScale * _index);
		onUpdateItem.Invoke(_index, _item.gameObject);
	}
}
