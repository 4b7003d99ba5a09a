// Stand-in for 2D Toolkit: a button that, when pressed, sends messageName to targetObject. No touch reaches it here: the host calls Press().
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";

	// 押す（指で押された時の代わり）。無効・非表示のボタンは押せない。送ったら true
	public bool Press()
	{
		if (!enabled || !gameObject.activeInHierarchy || targetObject == null || messageName == "") return false;
		targetObject.SendMessage(messageName);
		return true;
	}
}
