using UnityEngine;

public class UserPolicyText : MonoBehaviour
{
	float mPageSpace;
	Vector3 mCenterPos;
	TextMesh mText;
	Color mColor;
	
	// Use this for initialization
	void Awake () {
		// Caches the TextMesh on this object.
		mText = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( CalcManager.Length(mCenterPos, transform.position) >= mPageSpace *0.8f ){
		}
	}
}
