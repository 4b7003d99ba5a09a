/// <summary>
/// Keeps a TextMesh's visible size tied to fontScale rather than to its font size, also while in
/// the editor. Each Update raises fontSize to at least 12 and sets characterSize to 12.8 / fontSize
/// × fontScale. For example, fontSize 32 at scale 1 gives 0.4.
/// </summary>
[UnityEngine.ExecuteInEditMode]
public class FontScalable : UnityEngine.MonoBehaviour {
    [UnityEngine.Range(1, 6)]
    public float fontScale = 1;
    private UnityEngine.TextMesh textMesh;

    void Start() {
        textMesh = GetComponent<UnityEngine.TextMesh>();
    }

    void Update() {
        int fontSize = UnityEngine.Mathf.Max(12, textMesh.fontSize);
        textMesh.fontSize = fontSize;
        float characterSize = 12.8f / fontSize;
    	textMesh.characterSize = characterSize * fontScale;
    }
}
