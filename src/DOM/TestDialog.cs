using UnityEngine;

public class TestDialog : MonoBehaviour {

	//	丸表示オブジェクト
	[SerializeField]
	private GameObject circle;

	// Use this for initialization
	void Start ()
	{
		// Starts hidden; the circle turns 45 degrees per second about Z, whatever the frame rate.
		Hide();
	}
	
	// Update is called once per frame
	void Update ()
	{
		//	丸表示回転
		circle.transform.Rotate(new Vector3(0f, 0f, 45f) * Time.deltaTime);
	}

	//	表示
	public void Show()
	{
		circle.SetActive( true );
	}
	
	//	非表示
	public void Hide()
	{
		circle.SetActive ( false );
	}
}
