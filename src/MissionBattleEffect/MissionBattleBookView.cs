using UnityEngine;

namespace MissionBattleEffect
{
	/// <summary>The record of the member clashes so far: a win or lose mark per clash, in play order.</summary>
	public class MissionBattleBookView : MonoBehaviour
	{
		private const string MARK_WIN = "object_battle_win_small";
		private const string MARK_LOSE = "object_battle_lose_small";

		[SerializeField]
		private UISprite[] resultMarks;

		public void SetData(MissionBattleEffectData effectData)
		{
			var list = effectData.memberBattleDataList;
			for (int i = 0; i < this.resultMarks.Length; i++)
			{
				bool played = i < list.Count;
				this.resultMarks[i].gameObject.SetActive(played);
				if (played)
				{
					this.resultMarks[i].spriteName = list[i].battleResult == 1 ? MARK_WIN : MARK_LOSE;
				}
			}
		}
	}
}
