/*
 * Makes a set of transforms pulse by scaling each one around its starting scale along a sine wave.
 */
using UnityEngine;

public class Object_Stress : MonoBehaviour {

	public Transform[]	mSprite;

    [SerializeField]
	private float	STRESS_SPEED;

	private float	mTime;

	private Vector3[]	mSpriteSize;

	[SerializeField]
	private float STRESS_SCALE;

	void Awake()
	{
		mTime = 0;

		mSpriteSize = new Vector3[mSprite.Length];

		for( int i=0; i<mSprite.Length; i++ )
		{
			mSpriteSize[i] = mSprite[i].transform.localScale;
		}

		// The inspector value is the peak scale factor, and subtracting 1 turns it into an
		// amplitude. For example, 1.2 becomes 0.2, so sprites swing between 0.8 and 1.2 times
		// their base size.
		STRESS_SCALE--;

    }

	void Update()
	{
		mTime += Time.deltaTime;

		for( int i=0; i<mSprite.Length; i++ )
		{
			mSprite[i].transform.localScale = mSpriteSize[i] * ( 1 + ( Mathf.Sin( mTime * STRESS_SPEED ) * STRESS_SCALE ) );
		}
	}

	public void Reset()
	{
		// Restores the base scales and restarts the wave. If the component stays enabled, Update
		// starts pulsing again on the next frame.
		mTime = 0;

		for( int i=0; i<mSprite.Length; i++ )
		{
			mSprite[i].transform.localScale = mSpriteSize[i];
		}
	}

}
