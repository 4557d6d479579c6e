using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>Describes an object with a UIPanel; Depth is the panel's depth.</summary>
	public class VFPanelBuilder : VFGameObjectBuilder, IVFPanelBuilder
	{
		public VFPanelBuilder() { }

		public VFPanelBuilder(Action<GameObject> setting) : base(setting) { }

		protected override void AddComponents(GameObject gameObject)
		{
			var panel = gameObject.AddComponent<UIPanel>();
			panel.depth = Depth;
			if (Alpha.HasValue) panel.alpha = Alpha.Value;
		}
	}

	/// <summary>
	/// Describes a scroll view: a UIPanel clipped to Width x Height (softened by Softness) with a
	/// UIScrollView.
	/// </summary>
	public class VFScrollViewBuilder : VFPanelBuilder
	{
		public VFScrollViewBuilder() { }

		public VFScrollViewBuilder(Action<GameObject> setting) : base(setting) { }

		public UIScrollView.Movement Movement { get; set; } = UIScrollView.Movement.Vertical;
		public UIScrollView.DragEffect DragEffect { get; set; } = UIScrollView.DragEffect.MomentumAndSpring;
		public bool DisableDragIfFits { get; set; }
		public Vector2 Softness { get; set; }

		/// <summary>
		/// How far the content may be dragged past its top and bottom ends. The stand-in scroll view
		/// scrolls by numbers only and has no drag overshoot to limit, so these are only kept.
		/// </summary>
		public int MarginTop { get; set; }
		public int MarginBottom { get; set; }

		protected override void AddComponents(GameObject gameObject)
		{
			base.AddComponents(gameObject);
			var panel = gameObject.GetComponent<UIPanel>();
			panel.clipping = UIDrawCall.Clipping.SoftClip;
			panel.baseClipRegion = new Vector4(0f, 0f, Width, Height);
			panel.clipSoftness = Softness;

			var scrollView = gameObject.AddComponent<UIScrollView>();
			scrollView.movement = Movement;
			scrollView.dragEffect = DragEffect;
			scrollView.disableDragIfFits = DisableDragIfFits;
		}
	}
}
