//! @file   PrefsTest.cs
//! @brief  PlayerPrefsのテスト
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public class PrefsTest : MonoBehaviour {

	[SerializeField]
	private TextMesh log;
	[SerializeField]
	private List<string> prefsList = new List<string>();

	void Start(){
		Read ();
	}

	private void Read(){
		log.text = "取得中...";
		// LoadList returns an empty list when the key was never saved, so Count shows 0 on first
		// run.
		prefsList = PlayerPrefsUtility.LoadList<string> ("prefsList");
		log.text = "Count:" + prefsList.Count;
	}

	private void Write(){
		log.text = "書き込み中...";
		// Appends 10,000 entries on every call, so the saved list grows by that much each time.
		for (int i = 0; i < 10000; i++) {
			prefsList.Add("Test");
		}
		HashSet<string> hs = new HashSet<string>();
		for (int i = 0; i < prefsList.Count; i++) {
			hs.Add (prefsList[i]);
		}
		hs.Contains ("");

		// Saves the whole list under the same key Read loads from.
		PlayerPrefsUtility.SaveList<string> ("prefsList",prefsList);
		log.text = "Count:" + prefsList.Count;
	}
}
