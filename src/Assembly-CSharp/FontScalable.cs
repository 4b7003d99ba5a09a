[UnityEngine.ExecuteInEditMode]
public class FontScalable : UnityEngine.MonoBehaviour {
    [UnityEngine.Range(1, 6)]
    public float fontScale = 1;
    private UnityEngine.TextMesh tetxMesh;

    void Start() {
        tetxMesh = GetComponent<UnityEngine.TextMesh>();
    }

    void Update() {
        int fontSize = UnityEngine.Mathf.Max(12, tetxMesh.fontSize);
        tetxMesh.fontSize = fontSize;
        float characterSize = 12.8f / fontSize;
    	tetxMesh.characterSize = characterSize * fontScale;
    }
}
