// Stand-in for iTween (the project's customised copy): string-keyed Hash and PARAM_LIST names; each tween is an iTween component on its target that runs over the frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	//=========================================================================
	// 引数名・種類
	//=========================================================================
	public static class PARAM_LIST
	{
		public const string X = "x";
		public const string Y = "y";
		public const string Z = "z";
		public const string TIME = "time";
		public const string DELAY = "delay";
		public const string EASE_TYPE = "easetype";
		public const string LOOP_TYPE = "looptype";
		public const string IS_LOCAL = "islocal";
		public const string COLOR = "color";
		public const string CALL_END_METHOD = "oncomplete";
	}

	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutSine,
		easeOutExpo,
		easeInBack,
		easeOutBack,
		easeOutBackPowerful,
	}

	public enum LoopType
	{
		none,
		pingPong,
	}

	private static int sSerial;

	private string mType;			// "move" "scale" "rotate" "color" "value" "shake"
	private string mMethod;			// "to" "by" "add" "from"
	private Hashtable mArgs;
	private int mSerial;
	private float mTime;
	private float mDelay;
	private EaseType mEaseType;
	private LoopType mLoopType;
	private bool mIsLocal;
	private bool mRunning;
	private bool mStopped;
	private bool mReverse;
	private float mPercent;
	private Vector3 mFrom, mTo, mApplied;
	private Color mFromColor, mToColor;

	//=========================================================================
	// 生成
	//=========================================================================
	public static Hashtable Hash(params object[] _args)
	{
		Hashtable table = new Hashtable(_args.Length / 2);
		// An odd trailing argument is silently dropped here, unlike public iTween, which logs an
		// error and returns null when the count of arguments is odd.
		for (int i = 0; i + 1 < _args.Length; i += 2)
		{
			table[(string)_args[i]] = _args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject _target, Hashtable _args) { Launch(_target, _args, "move", "to"); }
	public static void MoveBy(GameObject _target, Hashtable _args) { Launch(_target, _args, "move", "by"); }
	public static void MoveAdd(GameObject _target, Hashtable _args) { Launch(_target, _args, "move", "add"); }
	public static void ScaleTo(GameObject _target, Hashtable _args) { Launch(_target, _args, "scale", "to"); }
	public static void RotateTo(GameObject _target, Hashtable _args) { Launch(_target, _args, "rotate", "to"); }
	public static void RotateFrom(GameObject _target, Hashtable _args) { Launch(_target, _args, "rotate", "from"); }
	public static void ColorTo(GameObject _target, Hashtable _args) { Launch(_target, _args, "color", "to"); }
	public static void ValueTo(GameObject _target, Hashtable _args) { Launch(_target, _args, "value", "to"); }
	public static void ShakeRotation(GameObject _target, Hashtable _args) { Launch(_target, _args, "shake", "rotate"); }

	private static void Launch(GameObject _target, Hashtable _args, string _type, string _method)
	{
		iTween tween = _target.AddComponent<iTween>();
		tween.mType = _type;
		tween.mMethod = _method;
		tween.mArgs = _args;
		tween.mSerial = ++sSerial;
		tween.mTime = _args.Contains("time") ? Convert.ToSingle(_args["time"]) : 1f;
		tween.mDelay = _args.Contains("delay") ? Convert.ToSingle(_args["delay"]) : 0f;
		tween.mEaseType = _args.Contains("easetype") ? (EaseType)_args["easetype"] : EaseType.easeOutExpo;
		tween.mLoopType = _args.Contains("looptype") ? (LoopType)_args["looptype"] : LoopType.none;
		tween.mIsLocal = _args.Contains("islocal") && (bool)_args["islocal"];
	}

	//=========================================================================
	// 停止
	//=========================================================================
	public static void Stop(GameObject _target)
	{
		foreach (iTween tween in _target.GetComponents<iTween>())
		{
			tween.Halt();
		}
	}

	public static void Stop(GameObject _target, string _type)
	{
		foreach (iTween tween in _target.GetComponents<iTween>())
		{
			// Only an exact match on the type alone stops a tween here, unlike public iTween,
			// which compares the given string case-insensitively with the start of type plus
			// method, so that "MoveTo" or "move" both match there.
			if (tween.mType == _type) tween.Halt();
		}
	}

	private void Halt()
	{
		if (mStopped) return;
		mStopped = true;
		Destroy(this);
	}

	//=========================================================================
	// 更新
	//=========================================================================
	private void Update()
	{
		if (mStopped) return;
		if (!mRunning)
		{
			mDelay -= Time.deltaTime;
			if (mDelay > 0f) return;
			Begin();
		}

		mPercent += (mTime > 0f) ? Time.deltaTime / mTime : 1f;
		if (mPercent >= 1f)
		{
			if (mLoopType == LoopType.none)
			{
				Apply(mReverse ? 0f : 1f);
				Complete();
				return;
			}
			mPercent -= 1f;
			mReverse = !mReverse;		// pingPong: 折り返す
		}
		Apply(mReverse ? 1f - mPercent : mPercent);
	}

	// 開始：同じ種類の先に動いている Tween を止め、始点と終点を決める
	private void Begin()
	{
		mRunning = true;
		if (mType != "value")
		{
			foreach (iTween other in GetComponents<iTween>())
			{
				if (other != this && other.mRunning && other.mType == mType && other.mMethod == mMethod && other.mSerial < mSerial) other.Halt();
			}
		}

		switch (mType)
		{
		case "move":
			if (mMethod == "to")
			{
				mFrom = mIsLocal ? transform.localPosition : transform.position;
				mTo = Target(mFrom, "position");
			}
			else
			{
				mFrom = mApplied = Vector3.zero;
				mTo = Target(Vector3.zero, "amount");
			}
			break;
		case "scale":
			mFrom = transform.localScale;
			mTo = Target(mFrom, "scale");
			break;
		case "rotate":
			mFrom = mIsLocal ? transform.localEulerAngles : transform.eulerAngles;
			mTo = Target(mFrom, "rotation");
			if (mMethod == "from")
			{
				Vector3 swap = mFrom;
				mFrom = mTo;
				mTo = swap;
				Apply(0f);
			}
			break;
		case "shake":
			mFrom = mIsLocal ? transform.localEulerAngles : transform.eulerAngles;
			mTo = Target(Vector3.zero, "amount");
			break;
		case "color":
			mFromColor = GetColor();
			mToColor = mArgs.Contains("color") ? (Color)mArgs["color"] : mFromColor;
			break;
		}
	}

	// 引数の x,y,z（無い軸は _base のまま）か、Vector3 の引数 _key
	private Vector3 Target(Vector3 _base, string _key)
	{
		if (mArgs.Contains(_key)) return (Vector3)mArgs[_key];
		if (mArgs.Contains("x")) _base.x = Convert.ToSingle(mArgs["x"]);
		if (mArgs.Contains("y")) _base.y = Convert.ToSingle(mArgs["y"]);
		if (mArgs.Contains("z")) _base.z = Convert.ToSingle(mArgs["z"]);
		return _base;
	}

	private void Apply(float _percent)
	{
		float e = Ease(mEaseType, _percent);
		Vector3 v = new Vector3(mFrom.x + (mTo.x - mFrom.x) * e, mFrom.y + (mTo.y - mFrom.y) * e, mFrom.z + (mTo.z - mFrom.z) * e);
		object updateValue = mArgs["onupdateparams"];
		switch (mType)
		{
		case "move":
			if (mMethod == "to")
			{
				if (mIsLocal) transform.localPosition = v;
				else transform.position = v;
			}
			else
			{
				Vector3 d = v - mApplied;
				mApplied = v;
				if (mMethod == "by") d = transform.rotation * d;
				transform.position = transform.position + d;
			}
			break;
		case "scale":
			transform.localScale = v;
			break;
		case "rotate":
			if (mIsLocal) transform.localEulerAngles = v;
			else transform.eulerAngles = v;
			break;
		case "shake":
			float left = 1f - _percent;
			v = mFrom;
			if (_percent < 1f)
			{
				v.x += UnityEngine.Random.Range(-mTo.x, mTo.x) * left;
				v.y += UnityEngine.Random.Range(-mTo.y, mTo.y) * left;
				v.z += UnityEngine.Random.Range(-mTo.z, mTo.z) * left;
			}
			if (mIsLocal) transform.localEulerAngles = v;
			else transform.eulerAngles = v;
			break;
		case "color":
			SetColor(LerpColor(mFromColor, mToColor, e));
			break;
		case "value":
			object from = mArgs["from"], to = mArgs["to"];
			if (from is Vector3)
			{
				Vector3 a = (Vector3)from, b = (Vector3)to;
				updateValue = new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
			}
			else if (from is Color) updateValue = LerpColor((Color)from, (Color)to, e);
			else
			{
				float a = Convert.ToSingle(from);
				updateValue = a + (Convert.ToSingle(to) - a) * e;
			}
			break;
		}
		Send("onupdate", "onupdatetarget", updateValue);
	}

	private void Complete()
	{
		Halt();
		Send("oncomplete", "oncompletetarget", mArgs["oncompleteparams"]);
	}

	private void Send(string _methodKey, string _targetKey, object _param)
	{
		string method = mArgs[_methodKey] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = mArgs.Contains(_targetKey) ? (GameObject)mArgs[_targetKey] : gameObject;
		if (_param != null) target.SendMessage(method, _param);
		else target.SendMessage(method);
	}

	//=========================================================================
	// 色（2D Toolkit のスプライトか、レンダラーのマテリアル）
	//=========================================================================
	private Color GetColor()
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null) return sprite.color;
		if (renderer != null) return renderer.material.color;
		return new Color(1f, 1f, 1f, 1f);
	}

	private void SetColor(Color _color)
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null) sprite.color = _color;
		else if (renderer != null) renderer.material.color = _color;
	}

	private static Color LerpColor(Color _a, Color _b, float _t)
	{
		return new Color(_a.r + (_b.r - _a.r) * _t, _a.g + (_b.g - _a.g) * _t, _a.b + (_b.b - _a.b) * _t, _a.a + (_b.a - _a.a) * _t);
	}

	//=========================================================================
	// イージング（0→1 の進み具合を曲線の値に）
	//=========================================================================
	private static float Ease(EaseType _type, float _t)
	{
		float u = _t - 1f;
		switch (_type)
		{
		case EaseType.easeInQuad: return _t * _t;
		case EaseType.easeOutQuad: return 1f - u * u;
		case EaseType.easeInOutQuad: return (_t < 0.5f) ? 2f * _t * _t : 1f - 2f * u * u;
		case EaseType.easeInCubic: return _t * _t * _t;
		case EaseType.easeOutCubic: return 1f + u * u * u;
		case EaseType.easeInOutSine: return (1f - (float)Math.Cos(Math.PI * _t)) * 0.5f;
		case EaseType.easeOutExpo: return (_t >= 1f) ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * _t);
		case EaseType.easeInBack: return _t * _t * (2.70158f * _t - 1.70158f);
		case EaseType.easeOutBack: return 1f + u * u * (2.70158f * u + 1.70158f);
		case EaseType.easeOutBackPowerful: return 1f + u * u * (4f * u + 3f);		// easeOutBack より大きく行き過ぎて戻る
		default: return _t;
		}
	}
}
