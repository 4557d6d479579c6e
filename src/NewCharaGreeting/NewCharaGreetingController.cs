/*
 * Plays the first-appearance greeting for a card. Create instantiates the prefab from Resources
 * under a given parent or the UI root; Show loads the card's bust-up image, fills both card
 * textures and the comment, then plays the appear clip. Clips are picked by their position in the
 * Animation component, collected in Awake, so clip order must match AnimationIndex. A tap during
 * the appear clip jumps to the stop clip and reports appearance done, a later tap starts the exit,
 * and the event receiver reports the natural end of both clips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace NewCharaGreeting
{
	/// <summary>
	/// 初登場時演出コントローラー
	/// </summary>
	public class NewCharaGreetingController : MonoBehaviour 
	{
		#region 列挙体・定数

		/// <summary>
		/// アニメーション紐づけ用インデックス
		/// </summary>
		private enum AnimationIndex
		{
			/// <summary>
			/// Values index animationNameList, so the clip order in the component decides which
			/// clip each stage plays.
			/// </summary>
			APPEAR = 0, //!< 表示開始
			STOP = 1, //!< 表示停止
			DISAPPEAR = 2, //!< 退場開始
		}

		/// <summary>
		/// Prefabの相対パス
		/// </summary>
		private const string PREFAB_PATH = "NewCharaGreeting";

		#endregion

		#region serializeField

		[SerializeField] private UITexture cardImageShadow; //!< シルエット用カード
		[SerializeField] private UITexture cardImageMain; //!< カード画像
		[SerializeField] private UILabel commentLabel; //!< コメント
		[SerializeField] private UIButton skipButton; //!< スキップ用ボタン
		[SerializeField] private GameObject mainContainer; //!< 表示コンテナ
		[SerializeField] private NewCharaGreetingAnimationEventReceiver animationReceiver; //!< アニメーションイベント受け取り用器
		[SerializeField] private Animation thisAnimation; //!< アニメーション管理用

		#endregion

		#region public変数

		/// <summary>
		/// parentObj defaults to the first UIRoot found; the clone is named after the resource path
		/// and its scale reset to one after parenting.
		/// </summary>
		public static NewCharaGreetingController Create(GameObject parentObj = null)
		{
			GameObject prefab = (GameObject)Resources.Load(PREFAB_PATH);
			GameObject createdObj = (GameObject)Instantiate(prefab);
			createdObj.name = PREFAB_PATH;

			if(parentObj == null)
			{
				UIRoot uiroot = FindObjectOfType<UIRoot>();

				if(uiroot != null)
				{
					parentObj = uiroot.gameObject;
				}
			}

			createdObj.transform.parent = parentObj.transform;
			createdObj.transform.localScale = Vector3.one;

			return createdObj.GetComponent<NewCharaGreetingController>();
		}

		#endregion

		#region private変数

		private List<string> animationNameList = new List<string>(); //!< アニメーションの名称(unknownな名称だと取れないので全動的取得
		private AnimationIndex currentAnimationIndex; //!< 現在のアニメーション
		private Action onCompleteAppear; //!< 表示完了時のコールバック
		private Action onCompleteDisappear; //!< 退場演出終了時のコールバック
		private string cardName; //!< カード名
		private long cardId; //!< カードID
		private bool evolved; //!< 進化後の絵か
		private string cardComment; //!< コメント
		private bool initialized = false; //!< 初挙動処理済みか
		private bool tapToStopFlag; //!< 表示アニメーション後に停止処理
		private bool tapToDisappearFlag; //!< 表示停止後に退場アニメーション処理

		#endregion

		/// <summary>
		/// アニメーション取得
		/// </summary>
		private void Awake()
		{
			// Iterating an Animation yields its states in component order, which PlayAnimation
			// relies on.
			foreach(AnimationState animState in thisAnimation)
			{
				animationNameList.Add(animState.name);
			}
		}

		/// <summary>
		/// アニメーション開始
		/// </summary>
		private void PlayAnimation(AnimationIndex animIndex)
		{
			currentAnimationIndex = animIndex;
			string animationName = animationNameList[(int)animIndex];
			thisAnimation.Play(thisAnimation[animationName].clip.name);
		}

		/// <summary>
		/// 初回、表示時初期化処理
		/// </summary>
		private void Initialize()
		{
			// The tap flags are reset on every Show. Delegates are registered only on the first
			// Show, so later calls reuse the same tap logic.
			this.tapToStopFlag = true;
			this.tapToDisappearFlag = false;
			if(initialized)
			{
				return;
			}

			initialized = true;

			//スキップボタン挙動設定
			EventDelegate.Set(skipButton.onClick, delegate()
				{
					// The first tap, during appear, finishes appearance early and holds on the
					// stop clip; the next tap, once exit is allowed, starts the exit. Taps in any
					// other state do nothing.
					if(this.tapToStopFlag)
						{
							this.tapToStopFlag = false;
							OnFinishAppearAnimation();
							PlayAnimation(AnimationIndex.STOP);
						}
						else if(this.tapToDisappearFlag)
						{
							this.tapToDisappearFlag = false;
							PlayAnimation(AnimationIndex.DISAPPEAR);
						}
				});

			//アニメーション受付器処理設定
			animationReceiver.onFinishAppear = OnFinishAppearAnimation;
			animationReceiver.onFinishDisappear = OnFinishDisappearAnimation;
		}

		/// <summary>
		/// 表示処理
		/// </summary>
		/// <param name="cardId">カードID</param>
		/// <param name="evolved">進化後か</param>
		public void Show(long cardId, bool evolved, string cardComment, Action onCompleteAppear, Action onCompleteDisappear)
		{
			Initialize();

			//画像クリア
			cardImageShadow.mainTexture = null;
			cardImageMain.mainTexture = null;
			//ラベルクリア
			commentLabel.text = null;
			// The container stays hidden until the new image arrives, so nothing from an earlier
			// Show appears while loading.
			mainContainer.SetActive(false);

			this.cardId = cardId;
			this.evolved = evolved;
			this.cardComment = cardComment;
			this.onCompleteAppear = onCompleteAppear;
			this.onCompleteDisappear = onCompleteDisappear;

			// Show can run again on the same object; the stored card and callbacks are replaced
			// each time.
			StartCoroutine(ShowCoroutine());
		}

		/// <summary>
		/// 表示コルーチン
		/// </summary>
		private IEnumerator ShowCoroutine()
		{
			SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.BUSTUP, this.cardId, this.evolved, (Texture2D texture) =>
			{
				mainContainer.SetActive(true);
				cardImageShadow.mainTexture = texture;
				cardImageMain.mainTexture = texture;
				commentLabel.text = this.cardComment;
				this.PlayAnimation(AnimationIndex.APPEAR);
			});

			// The coroutine only starts the load; the image callback drives everything after it.
			yield return null;
		}

		/// <summary>
		/// 表示アニメーション終了
		/// </summary>
		private void OnFinishAppearAnimation()
		{
			// Reached from the receiver when the appear clip ends or from the skip tap; either way
			// the next tap starts the exit.
			this.tapToStopFlag = false;
			this.tapToDisappearFlag = true;

			if(this.onCompleteAppear != null)
			{
				this.onCompleteAppear();
			}
		}

		/// <summary>
		/// 退場アニメーション終了時コールバック
		/// </summary>
		private void OnFinishDisappearAnimation()
		{
			if(onCompleteDisappear != null) onCompleteDisappear();
		}
	}
}
