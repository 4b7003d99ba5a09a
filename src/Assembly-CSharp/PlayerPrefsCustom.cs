/// <summary>
/// PlayerPrefs 拡張クラス
/// </summary>
public static class PlayerPrefsCustom {

    #region 拡張メソッド

    /// <summary>
    /// UnityEngine.Vector3をPlayerPrefsに保存
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="vector">Vector3</param>
    public static bool SetVector3(string key, UnityEngine.Vector3 vector) {
        // The vector is saved as three floats in one string; for example (1.5, -2, 0) is stored as
        // "1.5|-2|0".
        return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
    }

    /// <summary>
    /// PlayerPrefsからUnityEngine.Vector3を取得
    /// </summary>
    /// <param name="key">キー</param>
    /// <returns>PlayerPrefsにkeyに対応する値があればUnityEngine.Vector3、なければUnityEngine.Vector3.zero</returns>
    public static UnityEngine.Vector3 GetVector3(string key) {
        float[] vector3 = GetFloatArray(key);
        // A missing key yields an empty array and therefore Vector3.zero. A longer stored array
        // uses only its first three values.
        if(vector3.Length < 3) return UnityEngine.Vector3.zero;
        return new UnityEngine.Vector3(vector3[0], vector3[1], vector3[2]);
    }

    /// <summary>
    /// Boolean配列をPlayerPrefsに保存
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="boolArray">Boolean配列</param>
    public static bool SetBoolArray(string key, params bool[] boolArray) {
        // Nothing is written for an empty array, so a value already stored under the key stays
        // unchanged.
        if(boolArray.Length == 0) return false;    //空の配列を入れた場合は失敗とする

        var lStr = new System.Text.StringBuilder();
        //要素を"|"区切りでStringBuilderに詰める
        for(int index = 0; index < boolArray.Length - 1; index++) {
            // Append(bool) writes "True" or "False", so {true, false} is stored as "True|False".
            lStr.Append(boolArray[index]).Append("|");
        }
        //最後の1つは"|"をつけずに追加
        lStr.Append(boolArray[boolArray.Length - 1]);

        try {
            // SetString changes PlayerPrefs in memory. PlayerPrefs.Save, or a normal application
            // quit, writes it to disk.
            UnityEngine.PlayerPrefs.SetString(key, lStr.ToString());
        } catch(System.Exception) { //例外時（容量オーバーなど）はfalseを返す
            return false;
        }

        return true;
    }

    /// <summary>
    /// PlayerPrefsからBoolean配列を取得
    /// </summary>
    /// <param name="key">キー</param>
    /// <returns>PlayerPrefsにkeyに対応する値があればBoolean配列、なければ空のBoolean配列</returns>
    public static bool[] GetBoolArray(string key) {
        if(UnityEngine.PlayerPrefs.HasKey(key)) {
            // Splitting on '|' gives one element per stored value. An empty stored string gives
            // one empty element, which Convert.ToBoolean rejects with a FormatException.
            string[] lResult = UnityEngine.PlayerPrefs.GetString(key).Split('|');
            bool[] boolArray = new bool[lResult.Length];
            for(int index = 0; index < lResult.Length; index++) {
                // Parsing ignores case, so it accepts the "True" and "False" that SetBoolArray
                // writes.
                boolArray[index] = System.Convert.ToBoolean(lResult[index]);
            }
            return boolArray;
        } else {
            return new bool[] { };
        }
    }

    /// <summary>
    /// PlayerPrefsからBoolean配列を取得
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="defaultValue">デフォルトの値</param>
    /// <param name="defaultSize">デフォルトのサイズ</param>
    /// <returns>PlayerPrefsにkeyに対応する値があればBoolean配列、なければ指定したデフォルトサイズの配列に指定したデフォルトの値を詰めた配列</returns>
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) {
        // When the key exists, the stored length is returned as it is, and defaultSize neither
        // pads nor trims it. When the key is absent, defaultSize 0 gives an empty array and a
        // negative defaultSize throws.
        if(UnityEngine.PlayerPrefs.HasKey(key)) {
            return GetBoolArray(key);
        }
        bool[] lResult = new bool[defaultSize];
        for(int index = 0; index < defaultSize; index++) {
            lResult[index] = defaultValue;
        }
        return lResult;
    }

    /// <summary>
    /// Int配列をPlayerPrefsに保存
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="intArray">Int配列</param>
    public static bool SetIntArray(string key, params int[] intArray) {
        if(intArray.Length == 0) return false;    //空の配列を入れた場合は失敗とする

        var lStr = new System.Text.StringBuilder();
        //要素を"|"区切りでStringBuilderに詰める
        for(int index = 0; index < intArray.Length - 1; index++) {
            lStr.Append(intArray[index]).Append("|");
        }
        //最後の1つは"|"をつけずに追加
        lStr.Append(intArray[intArray.Length - 1]);

        try {
            UnityEngine.PlayerPrefs.SetString(key, lStr.ToString());
        } catch(System.Exception) { //例外時（容量オーバーなど）はfalseを返す
            return false;
        }

        return true;
    }

    /// <summary>
    /// PlayerPrefsからInt配列を取得
    /// </summary>
    /// <param name="key">キー</param>
    /// <returns>PlayerPrefsにkeyに対応する値があればInt配列、なければ空のInt配列</returns>
    public static int[] GetIntArray(string key) {
        if(UnityEngine.PlayerPrefs.HasKey(key)) {
            string[] lResult = UnityEngine.PlayerPrefs.GetString(key).Split('|');
            int[] intArray = new int[lResult.Length];
            for(int index = 0; index < lResult.Length; index++) {
                // A non-numeric element throws FormatException, and a number outside the int range
                // throws OverflowException. Either one aborts the whole read.
                intArray[index] = System.Convert.ToInt32(lResult[index]);
            }
            return intArray;
        } else {
            return new int[] { };
        }
    }

    /// <summary>
    /// PlayerPrefsからInt配列を取得
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="defaultValue">デフォルトの値</param>
    /// <param name="defaultSize">デフォルトのサイズ</param>
    /// <returns>PlayerPrefsにkeyに対応する値があればInt配列、なければ指定したデフォルトサイズの配列に指定したデフォルトの値を詰めた配列</returns>
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize) {
        if(UnityEngine.PlayerPrefs.HasKey(key)) {
            return GetIntArray(key);
        }
        int[] lResult = new int[defaultSize];
        for(int index = 0; index < defaultSize; index++) {
            lResult[index] = defaultValue;
        }
        return lResult;
    }

    /// <summary>
    /// Float配列をPlayerPrefsに保存
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="floatArray">Float配列</param>
    public static bool SetFloatArray(string key, params float[] floatArray) {
        if(floatArray.Length == 0) return false;    //空の配列を入れた場合は失敗とする

        var lStr = new System.Text.StringBuilder();
        //要素を"|"区切りでStringBuilderに詰める
        for(int index = 0; index < floatArray.Length - 1; index++) {
            // InvariantCulture keeps "." as the decimal point, so 0.5 is stored as "0.5" even
            // under locales that use a comma. This would otherwise collide with nothing, but it
            // must match the reader's culture.
            lStr.Append(floatArray[index].ToString(System.Globalization.CultureInfo.InvariantCulture)).Append("|");
        }
        //最後の1つは"|"をつけずに追加
        lStr.Append(floatArray[floatArray.Length - 1].ToString(System.Globalization.CultureInfo.InvariantCulture));

        try {
            UnityEngine.PlayerPrefs.SetString(key, lStr.ToString());
        } catch(System.Exception) { //例外時（容量オーバーなど）はfalseを返す
            return false;
        }

        return true;
    }

    /// <summary>
    /// PlayerPrefsからFloat配列を取得
    /// </summary>
    /// <param name="key">キー</param>
    /// <returns>PlayerPrefsにkeyに対応する値があればFloat配列、なければ空のFloat配列</returns>
    public static float[] GetFloatArray(string key) {
        if(UnityEngine.PlayerPrefs.HasKey(key)) {
            string[] lResult = UnityEngine.PlayerPrefs.GetString(key).Split('|');
            float[] FloatArray = new float[lResult.Length];
            for(int index = 0; index < lResult.Length; index++) {
                // This must parse with InvariantCulture, as the writer does. Another culture could
                // misread "1.5" or fail on it.
                FloatArray[index] = System.Convert.ToSingle(lResult[index], System.Globalization.CultureInfo.InvariantCulture);
            }
            return FloatArray;
        } else {
            return new float[] { };
        }
    }

    /// <summary>
    /// This works like the int and bool versions: a stored array comes back as stored, and
    /// otherwise the result is defaultSize copies of defaultValue.
    /// </summary>
    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
        if(UnityEngine.PlayerPrefs.HasKey(key)) {
            return GetFloatArray(key);
        }
        float[] lResult = new float[defaultSize];
        for(int index = 0; index < defaultSize; index++) {
            lResult[index] = defaultValue;
        }
        return lResult;
    }

    /// <summary>
    /// 文字列配列をPlayerPrefsに保存（移行前の下位互換用）
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="separator">区切り文字</param>
    /// <param name="stringArray">文字列配列</param>
    public static bool SetStringArray(string key, char separator, params string[] stringArray) {
        // Elements are not escaped, so they must not contain the separator. For example, {"a|b",
        // "c"} saved with '|' reads back as three strings.
        if(stringArray.Length == 0) return false;    //空の配列を入れた場合はfalseを返す

        try {
            // string.Join turns a null element into an empty string, and a single element is
            // stored unchanged.
            UnityEngine.PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
        } catch(System.Exception) { //例外時（容量オーバーなど）はfalseを返す
            return false;
        }

        return true;
    }

    /// <summary>
    /// 文字列配列をPlayerPrefsに保存（桁区切り文字は"\n"）
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="stringArray">文字列配列</param>
    public static bool SetStringArray(string key, params string[] stringArray) {
        // The separator here is '\n', so elements must not contain line breaks. Read the value
        // back with the overloads that also split on '\n'.
        if(!SetStringArray(key, '\n', stringArray)) return false;

        return true;
    }

    /// <summary>
    /// PlayerPrefsから文字列配列を取得（移行前の下位互換用）
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="separator">区切り文字</param>
    /// <returns>PlayerPrefsにkeyに対応する値があれば文字列配列、なければ空の文字列配列</returns>
    public static string[] GetStringArray(string key, char separator) {
        if(UnityEngine.PlayerPrefs.HasKey(key)) {
            // An empty stored string reads back as one empty element, not as an empty array. Only
            // a missing key gives an empty array.
            return UnityEngine.PlayerPrefs.GetString(key).Split(separator);
        } else {
            return new string[] { };
        }
    }

    /// <summary>
    /// PlayerPrefsから文字列配列を取得（桁区切り文字は"\n"）
    /// </summary>
    /// <param name="key">キー</param>
    /// <returns>PlayerPrefsにkeyに対応する値があれば文字列配列、なければ空の文字列配列</returns>
    public static string[] GetStringArray(string key) {
        if(UnityEngine.PlayerPrefs.HasKey(key)) {
            return UnityEngine.PlayerPrefs.GetString(key).Split('\n');
        } else {
            return new string[] { };
        }
    }

    /// <summary>
    /// PlayerPrefsから文字列配列を取得
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="separator">区切り文字</param>
    /// <param name="defaultValue">デフォルトの値</param>
    /// <param name="defaultSize">デフォルトのサイズ</param>
    /// <returns>PlayerPrefsにkeyに対応する値があれば文字列配列、なければ指定したデフォルトサイズの配列に指定したデフォルトの値を詰めた配列</returns>
    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
        // Reading with a separator other than the one used to save returns the whole value as one
        // unsplit string.
        if(UnityEngine.PlayerPrefs.HasKey(key)) {
            return UnityEngine.PlayerPrefs.GetString(key).Split(separator);
        }
        string[] lResult = new string[defaultSize];
        for(int index = 0; index < defaultSize; index++) {
            lResult[index] = defaultValue;
        }
        return lResult;
    }

    /// <summary>
    /// PlayerPrefsから文字列配列を取得
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="defaultValue">デフォルトの値</param>
    /// <param name="defaultSize">デフォルトのサイズ</param>
    /// <returns>PlayerPrefsにkeyに対応する値があれば文字列配列、なければ指定したデフォルトサイズの配列に指定したデフォルトの値を詰めた配列</returns>
    public static string[] GetStringArray(string key, string defaultValue, int defaultSize){
        // This is the same as the overload above, fixed to the '\n' separator that the default
        // SetStringArray uses.
        return GetStringArray(key, '\n', defaultValue, defaultSize);
    }

    #endregion
}
