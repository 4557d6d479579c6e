using System.Collections.Generic;
using UnityEngine;

namespace Gacha
{
	/// <summary>
	/// The gacha screen's unit: the controller of its gacha list and the carousel sprites the
	/// controller adds. The last one awoken is reached as GachaUnit.gachaUnit.
	/// </summary>
	public class GachaUnit : MonoBehaviour
	{
		public static GachaUnit gachaUnit;

		public GachaControllerBase gachaListController;

		public List<UISprite> carouselList = new List<UISprite>();

		void Awake()
		{
			gachaUnit = this;
		}
	}

	/// <summary>The kind of a gacha box; the screens that name its kinds are not in the project.</summary>
	public enum GachaCategory
	{
	}
}
