using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Item controller for InfiniteScroll
/// </summary>
[RequireComponent(typeof(InfiniteScroll))]
public class ItemControllerLoop : UIBehaviour, IInfiniteScrollSetup
{
	private bool isSetuped;

    /// <summary>
	/// Raises the post setup items event.
	/// </summary>
	public void OnPostSetupItems()
	{
		// Unrestricted lets the parent ScrollRect move past its content edges once the items
		// exist.
		GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Unrestricted;

		isSetuped = true;
	}

	/// <summary>
	/// Raises the update item event.
	/// </summary>
	/// <param name="itemCount">Item count.</param>
	/// <param name="obj">Object.</param>
	public void OnUpdateItem(int itemCount, GameObject obj)
	{
		// Updates that arrive before OnPostSetupItems are dropped, so items keep their prefab
		// content until then.
		if (!isSetuped)
		{
			return;
		}

        Item item = obj.GetComponentInChildren<Item>();
        item.UpdateItem(itemCount);
    }
}
