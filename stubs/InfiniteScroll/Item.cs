// Stand-in for uGUI InfiniteScroll: the sample list item, which shows its index.
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
	[SerializeField]
	private Text text;

	public void UpdateItem(int count)
	{
		text.text = count.ToString();
	}
}
