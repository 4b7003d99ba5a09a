/*
 * Component whose Start and Update hooks do nothing yet.
 */
using UnityEngine;

public class DebugManager : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
