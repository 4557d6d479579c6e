using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Where a position is measured from. Center is a plain position; the others place the object
	/// against that edge of the design screen (ScreenUtil), so X/Y are offsets from the edge.
	/// </summary>
	public enum VFPositionType
	{
		Center,
		Top,
		Bottom,
		Left,
	}

	/// <summary>
	/// A builder's position in design-screen units. A struct: builders hold it as VFPosition?.
	/// </summary>
	public struct VFPosition
	{
		public float X;
		public float Y;
		public float Z;
		public VFPositionType Type;

		public VFPosition(float x, float y, float z = 0f)
		{
			X = x;
			Y = y;
			Z = z;
			Type = VFPositionType.Center;
		}

		/// <summary>A position against a screen edge; a null offset is 0.</summary>
		public VFPosition(VFPositionType center, float? x = null, float? y = null)
		{
			X = x ?? 0f;
			Y = y ?? 0f;
			Z = 0f;
			Type = center;
		}

		/// <summary>
		/// The local position for an object of the given size: an edge type puts the object's edge on
		/// the screen's edge (Top: the top edge at ScreenUtil.DisplayTop).
		/// </summary>
		public Vector3 ToVector3(float width, float height)
		{
			switch (Type)
			{
				case VFPositionType.Top:
					return new Vector3(X, ScreenUtil.DisplayTop - height / 2f + Y, Z);
				case VFPositionType.Bottom:
					return new Vector3(X, -ScreenUtil.DisplayTop + height / 2f + Y, Z);
				case VFPositionType.Left:
					return new Vector3(-ScreenUtil.DisplayWidth / 2f + width / 2f + X, Y, Z);
				default:
					return new Vector3(X, Y, Z);
			}
		}
	}
}
