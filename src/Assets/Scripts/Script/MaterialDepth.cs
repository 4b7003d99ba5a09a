using UnityEngine;

public class MaterialDepth : MonoBehaviour
{
    //マテリアルを複数つなげて使用するので
    //このスクリプトを使用するマテリアルのレンダーキューが
    //重ならないように深度を付けていく
    [SerializeField]
    private int DEPTH;

    [SerializeField]
    private int RENDER_QUEUE;
	// Use this for initialization
	void Awake ()
    {
        // Reading renderer.material gives this renderer its own copy, so only this object's queue
        // is shifted by DEPTH.
        gameObject.renderer.material.renderQueue += DEPTH;
        // Records the resulting queue; for example, a base of 3000 with DEPTH 2 gives 3002.
        RENDER_QUEUE = gameObject.renderer.material.renderQueue;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
