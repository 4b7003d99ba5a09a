// Stand-in for the i-mobile SDK (IMobileSdkAdsUnityPlugin): no ad is ever received or shown.
using System;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType
	{
		Inline,
	}

	public enum AdAlignPosition
	{
		Center,
	}

	public enum AdValignPosition
	{
		Top,
		Bottom,
	}

	private static int mViewId;

	public static void register(string _publisherId, string _mediaId, string _spotId)
	{
	}

	public static void registerInline(string _publisherId, string _mediaId, string _spotId)
	{
	}

	public static void registerFullScreen(string _publisherId, string _mediaId, string _spotId)
	{
	}

	public static void start(string _spotId)
	{
	}

	public static void addObserver(string _gameObjectName)
	{
	}

	// 広告がないので何も表示されない
	public static void show(string _spotId)
	{
	}

	// 空の表示枠のIDを返す
	public static int show(string _spotId, AdType _type, AdAlignPosition _align, AdValignPosition _valign, bool _sizeAdjust)
	{
		return ++mViewId;
	}

	public static void setVisibility(int _viewId, bool _visible)
	{
	}

	// ネイティブ広告は届かないのでコールバックされない
	public static void getNativeAdData(string _spotId, Action<IMobileNativeAdObject[]> _callback, bool _imageOnly)
	{
	}
}

public class IMobileNativeAdObject
{
	public string AdTitle;
	public string AdDescription;
	public Texture2D AdImage;

	public void setClickListener(GameObject _obj)
	{
	}
}

public class IMobileIconParams
{
}
