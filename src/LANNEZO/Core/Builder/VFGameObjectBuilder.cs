using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Describes one GameObject with an NGUI widget: a UISprite when it has a Sprite, otherwise a
	/// UITexture when it has a Texture or a size, otherwise no widget (a plain holder).
	/// Per-frame members are run by a VFBuilderBehaviour that Create adds to the object.
	/// </summary>
	public class VFGameObjectBuilder : IVFGameObjectBuilder
	{
		/// <summary>A flick is a drag of at least this many units between press and release.</summary>
		const float FlickDistance = 30f;

		readonly Action<GameObject> Setting;
		Enum _NameAndDepth;

		public VFGameObjectBuilder() { }

		/// <summary>The setting runs once the object is made, before AddSetting.</summary>
		public VFGameObjectBuilder(Action<GameObject> setting)
		{
			Setting = setting;
		}

		#region 構成

		public string Name { get; set; }

		/// <summary>The widget's depth (a panel builder's: its UIPanel's depth).</summary>
		public int Depth { get; set; }

		/// <summary>Any enum member: its name names the object and its value is the depth.</summary>
		public Enum NameAndDepth
		{
			get { return _NameAndDepth; }
			set
			{
				_NameAndDepth = value;
				Name = value.ToString();
				Depth = Convert.ToInt32(value);
			}
		}

		public IVFSprite Sprite { get; set; }
		public UIBasicSprite.Type SpriteType { get; set; }
		public IVFTexture Texture { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public float? Alpha { get; set; }

		/// <summary>Position and LocalPosition both place the object in its parent; Position wins.</summary>
		public VFPosition? LocalPosition { get; set; }
		public VFPosition? Position { get; set; }
		public Vector3? LocalScale { get; set; }
		public Vector3? LocalEulerAngles { get; set; }
		public bool HasBoxCollider { get; set; }
		public IVFAnimation Animation { get; set; }
		public VFFlickType FlickType { get; set; }
		public List<IVFGameObjectBuilder> Children { get; } = new List<IVFGameObjectBuilder>();

		/// <summary>The object this builder was last created under.</summary>
		public GameObject Parent { get; private set; }

		#endregion

		#region デリゲート

		public Action<GameObject> AddSetting { get; set; }
		public Action<VFFlickDirection> OnFlick { get; set; }

		/// <summary>Polled each frame (a combined delegate gives its last one's result); true destroys the object.</summary>
		public Func<bool> IsDestroy { get; set; }

		/// <summary>Runs once, when IsDestroy has removed the object.</summary>
		public Action AfterDestroy { get; set; }

		public Func<VFPosition> UpdatePosition { get; set; }
		public Func<float> UpdateAlpha { get; set; }

		/// <summary>A null result keeps the current sprite.</summary>
		public Func<IVFSprite> UpdateSprite { get; set; }
		public Action Update { get; set; }

		#endregion

		#region 生成

		public GameObject Create(Action<GameObject> callback = null)
		{
			return Create(null, callback);
		}

		public GameObject Create(GameObject parent, Action<GameObject> callback = null)
		{
			if (parent == null) parent = VFSceneManager.MainCamera;
			Parent = parent;

			GameObject gameObject = CreateGameObject(parent);
			if (Name != null) gameObject.name = Name;
			if (parent != null) gameObject.layer = parent.layer;

			AddComponents(gameObject);

			var position = Position ?? LocalPosition;
			if (position.HasValue) gameObject.transform.localPosition = ToLocalPosition(gameObject, position.Value);
			if (LocalScale.HasValue) gameObject.transform.localScale = LocalScale.Value;
			if (LocalEulerAngles.HasValue) gameObject.transform.localEulerAngles = LocalEulerAngles.Value;

			// NGUI only sends touches to objects with a collider.
			if (HasBoxCollider || (FlickType != VFFlickType.None && gameObject.GetComponent<Collider>() == null))
			{
				Vector2 size = Size(gameObject);
				VFBuildHelper.AddBoxCollider(gameObject, (int)size.x, (int)size.y);
			}

			if (Setting != null) Setting(gameObject);
			if (AddSetting != null) AddSetting(gameObject);

			foreach (var child in Children)
			{
				child.Create(gameObject);
			}

			if (Animation != null) Animation.Play(gameObject);

			gameObject.AddComponent<VFBuilderBehaviour>().Builder = this;

			if (callback != null) callback(gameObject);
			return gameObject;
		}

		/// <summary>A new empty object under the parent; the prefab builder instantiates instead.</summary>
		protected virtual GameObject CreateGameObject(GameObject parent)
		{
			var gameObject = new GameObject("GameObject");
			if (parent != null) gameObject.transform.SetParent(parent.transform, false);
			return gameObject;
		}

		/// <summary>Adds the builder's NGUI components.</summary>
		protected virtual void AddComponents(GameObject gameObject)
		{
			UIWidget widget = null;
			if (Sprite != null || UpdateSprite != null)
			{
				var sprite = gameObject.AddComponent<UISprite>();
				sprite.type = SpriteType;
				SetSprite(sprite, Sprite);
				widget = sprite;
			}
			else if (Texture != null || Width > 0 || Height > 0)
			{
				var texture = gameObject.AddComponent<UITexture>();
				if (Texture != null) texture.mainTexture = Texture.Load();
				widget = texture;
			}
			if (widget != null) SetWidget(widget);
		}

		/// <summary>Depth, size and alpha; with no size given the widget takes its art's size.</summary>
		protected void SetWidget(UIWidget widget)
		{
			widget.depth = Depth;
			if (Width > 0) widget.width = Width;
			if (Height > 0) widget.height = Height;
			if (Width <= 0 && Height <= 0 && !(widget is UILabel)) widget.MakePixelPerfect();
			if (Alpha.HasValue) widget.alpha = Alpha.Value;
		}

		protected static void SetSprite(UISprite uiSprite, IVFSprite sprite)
		{
			if (uiSprite == null || sprite == null) return;
			uiSprite.atlas = VFAtlasManager.GetUIAtlas(sprite.Atlas);
			uiSprite.spriteName = sprite.Name;
		}

		/// <summary>The widget's size, or the builder's when the object has no widget.</summary>
		protected Vector2 Size(GameObject gameObject)
		{
			var widget = gameObject.GetComponent<UIWidget>();
			return widget != null ? new Vector2(widget.width, widget.height) : new Vector2(Width, Height);
		}

		Vector3 ToLocalPosition(GameObject gameObject, VFPosition position)
		{
			if (position.Type == VFPositionType.Center) return position.ToVector3(0f, 0f);
			Vector2 size = Size(gameObject);
			return position.ToVector3(size.x, size.y);
		}

		#endregion

		#region 毎フレーム

		/// <summary>
		/// Runs the per-frame members; returns false once the object is being destroyed.
		/// </summary>
		internal virtual bool OnUpdate(GameObject gameObject)
		{
			if (IsDestroy != null && IsDestroy())
			{
				// At once, so AfterDestroy has run before the objects checked after this one: a new
				// object that shares the destroy flag (the header's parts) sees it lowered.
				gameObject.GetComponent<VFBuilderBehaviour>().IsDestroying = true;
				UnityEngine.Object.DestroyImmediate(gameObject);
				return false;
			}
			if (UpdatePosition != null) gameObject.transform.localPosition = ToLocalPosition(gameObject, UpdatePosition());
			if (UpdateAlpha != null)
			{
				var rect = gameObject.GetComponent<UIRect>();
				if (rect != null) rect.alpha = UpdateAlpha();
			}
			if (UpdateSprite != null)
			{
				var sprite = UpdateSprite();
				if (sprite != null) SetSprite(gameObject.GetComponent<UISprite>(), sprite);
			}
			if (Update != null) Update();
			return true;
		}

		internal void OnDestroyed()
		{
			if (AfterDestroy != null) AfterDestroy();
		}

		/// <summary>Reports a drag made between press and release as a flick.</summary>
		internal void OnDragEnd(Vector2 drag)
		{
			if (FlickType == VFFlickType.None || OnFlick == null || drag.magnitude < FlickDistance) return;
			// Eight 45-degree sectors counted anticlockwise from Right.
			int sector = Mathf.RoundToInt(Mathf.Atan2(drag.y, drag.x) * Mathf.Rad2Deg / 45f);
			VFFlickDirection[] directions =
			{
				VFFlickDirection.Left, VFFlickDirection.DownLeft, VFFlickDirection.Down, VFFlickDirection.DownRight,
				VFFlickDirection.Right, VFFlickDirection.UpRight, VFFlickDirection.Up, VFFlickDirection.UpLeft,
				VFFlickDirection.Left,
			};
			OnFlick(directions[sector + 4]);
		}

		#endregion
	}
}
