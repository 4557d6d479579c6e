/*
 * Shows a character picture and its shadow with the same texture, loaded either from a heroine's
 * still image path or from a member's bust-up card image. When asked to move, Update slides the
 * picture right from its Awake position at 5 units per second and stops at an offset of 40, so the
 * cap is reached after 8 seconds. Each load resets the slide and clears both textures until the
 * asynchronous load hands back the new one.
 */
using UnityEngine;

namespace EventOfferPlayEffect {
	/// <summary>
	/// キャラ画像周り関係
	/// </summary>
	public class EventOfferPlayEffectCharaView : MonoBehaviour {
		[SerializeField] private UITexture charaTexture;
		[SerializeField] private UITexture charaShadowTexture;

		// 前データ保持
		private EventBattleEffectMemberData prevMemberData;

		// ライブメイクアップ型のスライド型に使用
		private bool alwaysMoveFlag;
		private float currentSlideX;
		private Vector3 initialCharaPosition;

		private void Awake() {
			initialCharaPosition = charaTexture.transform.localPosition;
		}

		private void Update() {
			if (alwaysMoveFlag) {
				// The new position keeps the starting x and y but sets z to 0, because the
				// two-argument Vector3 constructor leaves z at zero.
				currentSlideX = Mathf.Min(currentSlideX + 5.0f * Time.deltaTime, 40f);
				charaTexture.transform.localPosition = new Vector3(currentSlideX + initialCharaPosition.x, initialCharaPosition.y);
			}
		}

		private void ResetCharacterPosition() {
			currentSlideX = 0f;
			charaTexture.transform.localPosition = initialCharaPosition;
		}

		/// <summary>
		/// 画像をロードする
		/// </summary>
		/// <param name="heroineData">少女情報</param>
		/// <param name="alwaysMoveFlag">常時動かすかどうか</param>
		public void LoadImage(EventBattleEffectHeroineData heroineData, bool alwaysMoveFlag) {
			if (null == heroineData) {
				return;
			}

			this.alwaysMoveFlag = alwaysMoveFlag;
			// 移動位置をリセット
			ResetCharacterPosition();
			var path = heroineData.still_image_file_name;
			// Both textures are cleared first so the previous character is not shown while the
			// load is pending.
			charaTexture.mainTexture = null;
			charaShadowTexture.mainTexture = null;
			// Forgotten so that the next member call loads its image again.
			prevMemberData = null;
			SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(
				SrcServer.Player + path,
				texture => {
					charaTexture.mainTexture = texture;
					charaShadowTexture.mainTexture = texture;
				},
				ImageLoader.SaveDirectoryType.PERSISTENT);
		}

		/// <summary>
		/// 画像をロードする
		/// </summary>
		/// <param name="memberData">メンバー情報</param>
		/// <param name="alwaysMoveFlag">常時動かすかどうか</param>
		public void LoadImage(EventBattleEffectMemberData memberData, bool alwaysMoveFlag) {
			if (null == memberData) {
				return;
			}

			// A repeat of the same member object returns before the reset, so the slide keeps
			// going instead of restarting.
			if (memberData == prevMemberData) {
				// 前データと比較同値ならスルー
				return;
			}

			this.alwaysMoveFlag = alwaysMoveFlag;
			// 移動位置をリセット
			ResetCharacterPosition();
			var cardId = memberData.card_id;
			var flag = memberData.evolved;
			charaTexture.mainTexture = null;
			charaShadowTexture.mainTexture = null;
			SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(
				ImageLoader.CardImageType.BUSTUP,
				cardId,
				flag,
				texture => {
					charaTexture.mainTexture = texture;
					charaShadowTexture.mainTexture = texture;
				});
			// The member is remembered as soon as the request is made, before the image arrives.
			prevMemberData = memberData;
		}
	}
}
