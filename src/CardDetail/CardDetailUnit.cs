using System;
using UnityEngine;

namespace CardDetail
{
	/// <summary>
	/// The card detail view over a screen: the card's large image, name, level, attribute values
	/// and skill. A screen makes one (CardDetailUnitPrefab), InitUnit hides it, Show opens it on a
	/// card, and its close button hides it again.
	/// </summary>
	public class CardDetailUnit : MonoBehaviour
	{
		public enum ViewType
		{
			NORMAL,
		}

		[SerializeField] private UITexture cardImage;
		[SerializeField] private UILabel nameLabel;
		[SerializeField] private UILabel levelLabel;
		[SerializeField] private UILabel passionLabel;
		[SerializeField] private UILabel coolLabel;
		[SerializeField] private UILabel pureLabel;
		[SerializeField] private UILabel skillLabel;
		[SerializeField] private UIButton closeButton;

		/// <summary>Run when the shown card's flags are changed from the view.</summary>
		public Action OnChangeFlags;

		private Action onClose;

		public void InitUnit()
		{
			EventDelegate.Set(closeButton.onClick, Close);
			gameObject.SetActive(false);
		}

		/// <summary>Drops the last card's image and callbacks before another card is shown.</summary>
		public void OnExclusion()
		{
			cardImage.mainTexture = null;
			OnChangeFlags = null;
			onClose = null;
		}

		public void Show(CardDetailDto card, ViewType viewType, Action onClose)
		{
			if (card == null) return;
			this.onClose = onClose;
			nameLabel.text = card.card_name;
			levelLabel.text = card.level + "/" + card.max_level;
			passionLabel.text = card.passion.ToString();
			coolLabel.text = card.cool.ToString();
			pureLabel.text = card.pure.ToString();
			skillLabel.text = card.skill_name + "\n" + card.skill_comment;
			gameObject.SetActive(true);
			SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.CARD_LARGE, cardImage, card.m_card_id, card.evolve_illust_flag);
		}

		private void Close()
		{
			gameObject.SetActive(false);
			if (onClose != null) onClose();
		}
	}
}
