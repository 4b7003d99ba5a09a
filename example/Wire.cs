/*
 * Builds scene content without scene files. Prefab registers a named root, Child creates named
 * children and adds components through Add, and Set and Get reach fields by name through
 * reflection. Fill walks a component's serialized fields and passes each one to FillValue, which
 * uses IsBlank to decide whether an empty value can be created and Blank to make it: a texture,
 * material or sprite asset, or a child named after the field that carries the component Add put on
 * it. Because Fill keeps every non-null value, callers must Set their links before calling Fill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RulerFlick
{
	//==============================
	// 空のオブジェクトから場面を組む手伝い
	// Unity がシーン・プレハブを読む時の直列化の既定（配列・文字列は空で来る）と、
	// インスペクタで絵・文字・音などの部品を繋ぐ事の代わり
	//==============================
	public static class Wire
	{
		/// <summary>
		/// Fill stops climbing base types at the first type outside this assembly, and IsBlank only
		/// builds the three tk2d controllers among the types inside it.
		/// </summary>
		static readonly Assembly GAME = typeof(SceneManager).Assembly;

		//---------------------------------
		// プレハブ（シーンの外の原型）: 部品を足す前に登録するので Awake は走らない
		//---------------------------------
		public static GameObject Prefab( string _name )
		{
			GameObject g = new GameObject( _name );
			Resources.Register( _name, g );
			return g;
		}

		//---------------------------------
		// 子を作る: 親に付けてから部品を足す（プレハブ・非アクティブの下なら Awake は走らない）
		//---------------------------------
		public static GameObject Child( Component _parent, string _name, params Type[] _types )
		{
			GameObject g = new GameObject( _name );
			// Assigning the parent keeps the world position, so the local position is reset
			// afterwards to put the child on the parent's origin.
			g.transform.parent = _parent.transform;
			g.transform.localPosition = Vector3.zero;
			foreach( Type t in _types ){
				Add( g, t );
			}
			return g;
		}

		public static GameObject Child( GameObject _parent, string _name, params Type[] _types )
		{
			return Child( _parent.transform, _name, _types );
		}

		public static T Child<T>( Component _parent, string _name ) where T : Component
		{
			GameObject g = Child( _parent, _name );
			return (T)Add( g, typeof(T) );
		}

		public static T Child<T>( GameObject _parent, string _name ) where T : Component
		{
			return Child<T>( _parent.transform, _name );
		}

		// 部品を足す（絵の部品には絵を、UI には RectTransform を添える）
		public static Component Add( GameObject _g, Type _type )
		{
			// Any UIBehaviour gets a RectTransform first unless the object already has one.
			if( typeof(UIBehaviour).IsAssignableFrom( _type ) && !( _g.transform is RectTransform ) ){
				_g.AddComponent<RectTransform>();
			}
			// Sprite and button controllers are given a tk2dSprite, and button controllers also
			// get a tk2dButton; a sliced controller gets a tk2dSlicedSprite.
			if( _type == typeof(tk2dSpriteController) || _type == typeof(tk2dButtonController) ){
				_g.AddComponent<tk2dSprite>();
			}
			if( _type == typeof(tk2dButtonController) ){
				_g.AddComponent<tk2dButton>();
			}
			if( _type == typeof(tk2dSlicedController) ){
				_g.AddComponent<tk2dSlicedSprite>();
			}
			// A tk2dCamera request first gets an orthographic Camera on the same object.
			if( _type == typeof(tk2dCamera) ){
				_g.AddComponent<Camera>().orthographic = true;
			}
			// Renderer itself cannot be added, so MeshRenderer is used instead.
			if( _type == typeof(Renderer) ){
				_type = typeof(MeshRenderer);
			}
			// For a GameObject request nothing is added; the transform is returned so the caller
			// still receives a Component.
			if( _type == typeof(GameObject) ){
				return _g.transform;
			}
			// An existing component of the type is reused, so calling Add twice with the same type
			// never adds a second one.
			Component c = _g.GetComponent( _type );
			if( c == null ){
				c = _g.AddComponent( _type );
			}
			// A renderer without a material gets a blank material named after the object; Blank's
			// Material branch returns before it would read the null component.
			if( c is Renderer r && r.sharedMaterial == null ){
				r.sharedMaterial = (Material)Blank( null, _g.name, typeof(Material) );
			}
			return c;
		}

		//---------------------------------
		// インスペクタで繋ぐ欄（private の [SerializeField] も）に値を入れる
		//---------------------------------
		public static T Set<T>( T _c, string _field, object _value ) where T : Component
		{
			// A wrong field name throws ArgumentException from Field; Set returns the component so
			// calls can be chained.
			Field( _c, _field ).SetValue( _c, _value );
			return _c;
		}

		public static object Get( Component _c, string _field )
		{
			return Field( _c, _field ).GetValue( _c );
		}

		// 基底クラスまで遡って欄を探す
		static FieldInfo Field( Component _c, string _field )
		{
			for( Type t = _c.GetType(); t != null; t = t.BaseType ){
				// Each class level is searched with DeclaredOnly, because a private field declared
				// on a base class is not found by GetField on the derived type.
				FieldInfo f = t.GetField( _field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				if( f != null ){
					return f;
				}
			}
			throw new ArgumentException( _c.GetType().Name + " has no field " + _field );
		}

		//---------------------------------
		// 直列化される欄を埋める
		// 空の絵・文字・音などの部品（GameObject, Transform, TextMesh, tk2d…）は欄の名前の子を作って繋ぐ。
		// 配列は _lengths で長さを決め（既にある要素は残す）、値の配列・文字列・リストは空で来る。
		// ゲームの振る舞いを持つ部品（マネージャー・シーン）は呼ぶ側が繋ぐ。
		//---------------------------------
		public static T Fill<T>( T _c, params object[] _lengths ) where T : Component
		{
			Dictionary<string, int> lengths = new Dictionary<string, int>();
			// _lengths holds name and length pairs, e.g. ("crownSprite", 3) sizes that array to 3.
			// An odd trailing entry is ignored, and a repeated name keeps its last length.
			for( int i = 0; i + 1 < _lengths.Length; i += 2 ){
				lengths[(string)_lengths[i]] = (int)_lengths[i + 1];
			}
			// Walks from the concrete type up through its base classes while they belong to GAME,
			// so fields declared on MonoBehaviour and on Unity's own types are never touched.
			for( Type t = _c.GetType(); t != null && t.Assembly == GAME; t = t.BaseType ){
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ){
					if( !IsSerialized( f ) ){
						continue;
					}
					// The current value goes into FillValue, so anything already set is kept or
					// extended rather than replaced.
					f.SetValue( _c, FillValue( _c, f.Name, f.FieldType, f.GetValue( _c ), lengths ) );
				}
			}
			return _c;
		}

		static bool IsSerialized( FieldInfo _f )
		{
			// A field counts when it is public or marked [SerializeField], and not readonly or
			// [NonSerialized].
			return ( _f.IsPublic || _f.IsDefined( typeof(SerializeField), true ) ) && !_f.IsInitOnly && !_f.IsNotSerialized;
		}

		static object FillValue( Component _c, string _name, Type _type, object _value, Dictionary<string, int> _lengths )
		{
			// For arrays, the length comes from _lengths if given, otherwise the existing length,
			// and 0 when the array is null.
			if( _type.IsArray ){
				Type e = _type.GetElementType();
				Array old = _value as Array;
				int n;
				if( !_lengths.TryGetValue( _name, out n ) ){
					n = old != null ? old.Length : 0;
				}
				// If the length is unchanged and the element type is not blank-buildable, the old
				// array is returned as it is, e.g. an int[3] with no length given.
				if( old != null && old.Length == n && !IsBlank( e ) ){
					return old;
				}
				// Otherwise a new array is made: old elements are copied up to n and extras are
				// dropped, and null slots of blank types get children named field_i.
				Array a = Array.CreateInstance( e, n );
				for( int i = 0; i < n; i++ ){
					object v = old != null && i < old.Length ? old.GetValue( i ) : null;
					if( IsBlank( e ) && IsNull( v ) ){
						v = Blank( _c, _name + "_" + i, e );
					}
					// Null values are not written, so those slots keep the array's default.
					if( v != null ){
						a.SetValue( v, i );
					}
				}
				return a;
			}
			// A live value is kept; a destroyed Unity object counts as empty and gets replaced.
			if( !IsNull( _value ) ){
				return _value;
			}
			if( IsBlank( _type ) ){
				return Blank( _c, _name, _type );
			}
			if( _type == typeof(string) ){
				return string.Empty;
			}
			if( _type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>) ){
				return Activator.CreateInstance( _type );
			}
			// Other serializable classes with a parameterless constructor get a new instance;
			// Unity objects, delegates and anything else are returned unchanged.
			if( _type.IsClass && _type.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom( _type ) && !typeof(Delegate).IsAssignableFrom( _type ) && _type.GetConstructor( Type.EmptyTypes ) != null ){
				return Activator.CreateInstance( _type );
			}
			return _value;
		}

		static bool IsNull( object _v )
		{
			// Unity overloads == so that a destroyed object equals null, which is why the cast
			// check is needed beyond the plain null test.
			return _v == null || ( _v is UnityEngine.Object o && o == null );
		}

		// 空で作れる部品か（当たり判定・剛体は物の振る舞いなので作らない）
		static bool IsBlank( Type _t )
		{
			// GameObject and the texture, material and sprite types can always be created blank.
			if( _t == typeof(GameObject) || _t == typeof(Texture2D) || _t == typeof(Texture) || _t == typeof(Material) || _t == typeof(Sprite) ){
				return true;
			}
			if( !typeof(Component).IsAssignableFrom( _t ) || typeof(Collider).IsAssignableFrom( _t ) || _t == typeof(Rigidbody) ){
				return false;
			}
			if( _t.Assembly == GAME ){
				return _t == typeof(tk2dSpriteController) || _t == typeof(tk2dButtonController) || _t == typeof(tk2dSlicedController);
			}
			// Outside the game assembly, a component from the core UnityEngine assembly or whose
			// type name starts with "tk2d" qualifies.
			return _t.Assembly == typeof(GameObject).Assembly || _t.Name.StartsWith( "tk2d" );
		}

		static object Blank( Component _c, string _name, Type _type )
		{
			// Texture and Texture2D fields both receive a new 2 by 2 Texture2D.
			if( _type == typeof(Texture2D) || _type == typeof(Texture) ){
				return new Texture2D( 2, 2 ) { name = _name };
			}
			if( _type == typeof(Material) ){
				return new Material( Shader.Find( "Unlit/Transparent" ) ) { name = _name };
			}
			if( _type == typeof(Sprite) ){
				// The sprite covers the whole 2 by 2 texture with its pivot at the centre.
				Sprite s = Sprite.Create( new Texture2D( 2, 2 ), new Rect( 0, 0, 2, 2 ), new Vector2( 0.5f, 0.5f ) );
				s.name = _name;
				return s;
			}
			// Every other type becomes a child of _c named _name; a GameObject field receives the
			// child itself, and other fields the component Add put on it.
			GameObject g = Child( _c, _name );
			return _type == typeof(GameObject) ? (object)g : Add( g, _type );
		}
	}
}
