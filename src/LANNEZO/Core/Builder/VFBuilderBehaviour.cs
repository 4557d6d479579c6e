using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Added by Create to every built object: runs the builder's per-frame members, runs
	/// AfterDestroy once its IsDestroy has removed the object (not when a parent or a scene change
	/// takes it), and turns a press-drag-release into OnFlick.
	/// </summary>
	public class VFBuilderBehaviour : MonoBehaviour
	{
		internal VFGameObjectBuilder Builder;

		internal bool IsDestroying;
		Vector2 Drag;

		void Update()
		{
			if (Builder == null || IsDestroying) return;
			IsDestroying = !Builder.OnUpdate(gameObject);
		}

		void OnDestroy()
		{
			var builder = Builder;
			Builder = null;
			if (builder != null && IsDestroying) builder.OnDestroyed();
		}

		void OnPress(bool isPressed)
		{
			if (isPressed) Drag = Vector2.zero;
			else if (Builder != null) Builder.OnDragEnd(Drag);
		}

		void OnDrag(Vector2 delta)
		{
			Drag += delta;
		}
	}
}
