/// <summary>
/// Saves any serializable object to PlayerPrefs as Base64 text of its BinaryFormatter bytes, and
/// LoadData reverses that path. Save and load share static stream and formatter fields.
/// SaveComplete flushes all pending PlayerPrefs changes to storage.
/// </summary>
public class Serializable {

    private static System.IO.MemoryStream mMemoryStream = new System.IO.MemoryStream();
    private static System.Runtime.Serialization.Formatters.Binary.BinaryFormatter mBinaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
    private static string mString;

    //=============================
    //データのシリアライズ化
    //=============================
    public static void SaveData<T>(string _saveKey , T _saveData) {
        //データシリアライズ処理
        mMemoryStream = new System.IO.MemoryStream();
        // This throws SerializationException if T, or any object it references, is not marked
        // serializable.
        mBinaryFormatter.Serialize(mMemoryStream , _saveData);
        mString = System.Convert.ToBase64String(mMemoryStream.ToArray());
        UnityEngine.PlayerPrefs.SetString(_saveKey , mString);
    }

    //=============================
    //データの復元化
    //=============================
    public static void LoadData<T>(string _saveKey , ref T _saveData) {
        //データ復元処理
        mMemoryStream = new System.IO.MemoryStream(System.Convert.FromBase64String(UnityEngine.PlayerPrefs.GetString(_saveKey)));
        // The cast throws InvalidCastException when the stored object is not a T.
        _saveData = (T)mBinaryFormatter.Deserialize(mMemoryStream);
    }

    public static void SaveComplete() {
        UnityEngine.PlayerPrefs.Save();
    }
}
