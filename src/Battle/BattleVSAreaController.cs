using UnityEngine;

namespace Battle
{
	/// <summary>
	/// The middle of the battle screen: the enemy's picked card (bust-up and values, with a
	/// placeholder until it is picked) and the "choose a member" prompt.
	/// </summary>
	public class BattleVSAreaController : MonoBehaviour
	{
		public UISprite EnemyAnonymous;

		public UITexture EnemyBustupTexture;

		public UILabel EnemyBustupStatusLabel;

		[SerializeField]
		private GameObject selectMemberLabel;

		/// <summary>No enemy card is shown before the first pick.</summary>
		public void SetData(MissionBattleMainDto dto)
		{
			this.EnemyBustupTexture.alpha = 0f;
			this.EnemyBustupTexture.mainTexture = null;
			this.EnemyBustupStatusLabel.text = string.Empty;
		}

		public void SetActiveSelectMemberLabel(bool flag)
		{
			this.selectMemberLabel.SetActive(flag);
		}
	}
}
