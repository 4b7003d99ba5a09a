using UnityEngine;

public class MainHelp : MonoBehaviour
{
	public GameObject helpFade;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void HelpClose()
	{
		helpFade.SetActive(false);
		this.gameObject.SetActive(false);
		// Scale returns to 1 after hiding, so the next show starts at full size.
		this.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
	}
}
