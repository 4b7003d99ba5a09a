/*
 * Saves lists and dictionaries to PlayerPrefs as strings by running them through BinaryFormatter
 * and Base64. Loads give back a new empty collection when the key was never saved, so callers need
 * no null check.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public static class PlayerPrefsUtility{
	/// Listを保存される
	public static void SaveList<T>(string key,List<T> value) {
		string stringData = Serialize(value);
		PlayerPrefs.SetString(key, stringData);
	}
	
	public static void SaveDict<Key,Value>(string key,Dictionary<Key,Value> value) {
		string stringData = Serialize(value);
		PlayerPrefs.SetString(key, stringData);
	}

	public static List<T> LoadList<T>(string key){
		if (PlayerPrefs.HasKey(key)) {
			string stringData = PlayerPrefs.GetString(key);
			// The stored data must have been saved with the same element type, since the result is
			// cast to List<T>.
			return Deserialize<List<T>>(stringData);
		}
		return new List<T> ();
	}
	
	public static Dictionary<Key,Value> LoadDict<Key,Value>(string key){
		if (PlayerPrefs.HasKey(key)) {
			string stringData = PlayerPrefs.GetString(key);
			return Deserialize<Dictionary<Key,Value>>(stringData);
		}
		return new Dictionary<Key,Value> ();
	}

	/// オブジェクトをStringに変換する。
	private static string Serialize<T>(T obj) {
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream mem = new MemoryStream();
		bf.Serialize(mem, obj);
		return Convert.ToBase64String(mem.GetBuffer() );
	}
	
	private static T Deserialize<T>(string str){
		BinaryFormatter bf = new BinaryFormatter ();
		// Reverses Serialize: Base64 text back to bytes, then BinaryFormatter rebuilds the object
		// graph.
		MemoryStream mem = new MemoryStream (Convert.FromBase64String(str));
		return (T)bf.Deserialize (mem);
	}
}
