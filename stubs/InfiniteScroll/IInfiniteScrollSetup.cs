// Stand-in for uGUI InfiniteScroll: what a controller beside the InfiniteScroll answers.
using UnityEngine;

public interface IInfiniteScrollSetup
{
	void OnPostSetupItems();
	void OnUpdateItem(int itemCount, GameObject obj);
}
