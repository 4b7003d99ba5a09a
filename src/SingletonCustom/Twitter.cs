/*
 * Posts text, a link URL and an image path by calling the static Post method of an Android Java
 * class, then disposes the class handle.
 */
using UnityEngine;

public class Twitter{

	private static string MINE_CLASS_NAME = "com.posttwitter.PostTwitter";

	// 単純に投稿する
	public static void Post(string _post_text,string _url,string _img_path){
		_Post(_post_text,_url,_img_path);
	}

	// 投稿文章と遷移先URLと写真のpath(Application.dataPath + FilePath)を渡して、
	// 投稿できるようにする
	private static void _Post(string _post_text,string _url,string _img_path){
		using(AndroidJavaClass _jc = new AndroidJavaClass(Twitter.MINE_CLASS_NAME)){
			_jc.CallStatic("Post", _post_text ,_url,_img_path);
		}
	}
}
