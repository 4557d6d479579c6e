/*
 * Plays a scripted result sequence from one EventOfferPlayEffectData. PlayAnimation flattens the
 * decks into one member list plus per-deck index lists, sets up the views and buttons, and starts
 * the first clip. Each clip is chosen by AnimationIndex through PlayAnimationByIndex, and the
 * Anim_ methods run from the clips read the shared deck, post and skill cursors to pick the next
 * clip. Control goes START, then for each deck SHOW_MEMBER, CONTINUE_MEMBER, optional skill clips
 * and END_MEMBER, then SHOW_LAST_HEROINE, SUCCESS or FAILED, and FINISH. The skip buttons move the
 * cursors forward and rebuild footer and post points from the same lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EventOfferPlayEffect {
	/// <summary>
	/// 対象の記事の再生演出を管理するコントローラ
	/// </summary>
	public class EventOfferPlayEffectController : MonoBehaviour {
		// Prefabパス
		private const string PREFAB_PATH = "EventOfferPlayEffect";

		// オブジェクト名
		private const string OBJECT_NAME = "EventOfferPlayEffect";

		[SerializeField, Header("Animation Container")]
		private EventOfferPlayEffectSnsView snsView;
		[SerializeField] private EventOfferPlayEffectCharaView charaView;
		[SerializeField] private EventOfferPlayEffectFooterView footerView;

		[SerializeField]
		private EventOfferPlayEffectGainPointView gainPointView;
		[SerializeField]
		private EventOfferPlayEffectSkillCutinView skillCutinView;

		[SerializeField, Header("Button")]
		private UIButton skipAllButton;
		[SerializeField]
		private UIButton skipStepButton;
		[SerializeField]
		private UIButton finishEffectButton;

		[SerializeField, Header("Animation")]
		private Animation thisAnimation;
		/// <summary>
		/// Clip names in the order the Animation component enumerates them, filled lazily by
		/// PlayAnimationByIndex; position i must hold the clip for AnimationIndex value i.
		/// </summary>
		private List<string> animationNameList;

		/// <summary>
		/// 演出中インデックスリスト
		/// 基本的な流れは
		/// Startで委員会名と初期PTを表示
		/// ShowMemberで少女のデッキ成長
		/// ContinueMemberで……を繰り返し
		/// EndMemberで初期PTを増やして次の少女へ
		/// 少女分繰り返し終わればShowLastHeroine
		/// 最終ポスト演出
		/// </summary>
		private enum AnimationIndex {
			/// <summary>
			/// Values are used as positions in animationNameList, so this order, START at 0 through
			/// FINISH at 11, must match the clip order on thisAnimation.
			/// </summary>
			START,
			SHOW_MEMBER,
			CONTINUE_MEMBER,
			END_MEMBER,
			SHOW_MEMBER_SKILL,
			CONTINUE_MEMBER_SKILL,
			END_MEMBER_SKILL,
			SHOW_LAST_HEROINE,
			SHOW_LAST_HEROINE_SKIPPED,
			SUCCESS,
			FAILED,
			FINISH
		}

		/*
			実データ部分
		 */
		private EventOfferPlayEffectData effectData;
		// 経緯を簡易化して保持しておく
		private List<EventBattleEffectMemberData> allMemberDataList;
		/// <summary>
		/// One list per kept deck, holding indices into allMemberDataList in play order; indices
		/// are handed out consecutively, so decks of 3 and 4 members give [0,1,2] and [3,4,5,6].
		/// </summary>
		private List<List<int>> postMemberIndexList;
		/// <summary>
		/// Parallel to postMemberIndexList, holding only the indices of members whose execute_skill
		/// is true, and possibly empty.
		/// </summary>
		private List<List<int>> skillMemberIndexList;
		// 現在対象のデッキ・メンバー・スキルのインデックス
		private int currentDeckIndex = -1;
		/// <summary>
		/// Cursors within the current deck's post and skill lists; ShowDeckMemberAnimation resets
		/// them to 0 and the Check methods advance them.
		/// </summary>
		private int currentPostIndex = -1;
		private int currentSkillIndex = -1;
		// 終了時の呼び出し
		private Action completeCallback;
		// スキップ中の待機短縮
		private float disableStepSkipTimeRest;

		/// <summary>
		/// Prefab生成
		/// </summary>
		/// <param name="parentObj">親オブジェクト</param>
		/// <returns>コンポーネント</returns>
		public static EventOfferPlayEffectController Create(GameObject parentObj = null) {
			// Loads the prefab, falls back to the scene's UIRoot as parent when none is given, and
			// sets local scale to one, because assigning transform.parent keeps the world scale
			// and would otherwise change the local scale.
			var prefab = (GameObject)Resources.Load(PREFAB_PATH);
			var obj = Instantiate(prefab);
			obj.name = OBJECT_NAME;
			if (null == parentObj) {
				var uiRoot = FindObjectOfType<UIRoot>();
				if (null != uiRoot) {
					parentObj = uiRoot.gameObject;
				}
			}

			obj.transform.parent = parentObj.transform;
			obj.transform.localScale = Vector3.one;

			var component = obj.GetComponent<EventOfferPlayEffectController>();
			return component;
		}

		private void Update() {
			// Counts the step-skip cooldown down to zero in frame time; the step-skip handler
			// refuses while it is above zero.
			disableStepSkipTimeRest = Math.Max(0f, disableStepSkipTimeRest - Time.deltaTime);
		}

		/// <summary>
		/// 与えられた情報で演出再生開始を行う
		/// </summary>
		/// <param name="effectData">演出データ</param>
		/// <param name="completeCallback">完了時のコールバック</param>
		public void PlayAnimation(EventOfferPlayEffectData effectData, Action completeCallback) {
			// データ格納
			this.effectData = effectData;
			// コールバック格納
			this.completeCallback = completeCallback;
			// 演出に必要なデータをごちゃまぜにして、渡すべき配置インデックスをデッキ単位で作る
			// 初期化
			allMemberDataList = new List<EventBattleEffectMemberData>();
			postMemberIndexList = new List<List<int>>();
			skillMemberIndexList = new List<List<int>>();
			// Running index shared across all decks, so every member gets a unique position in
			// allMemberDataList.
			int totalMemberIndex = 0;
			if (null != effectData.deck_list) {
				foreach (var deckData in effectData.deck_list) {
					// Decks with no member list, or with only null members, are dropped, so deck
					// indices count only the decks that are kept.
					if (null == deckData.member_list) {
						continue;
					}

					var deckMemberList = new List<EventBattleEffectMemberData>(deckData.member_list);
					deckMemberList.RemoveAll(memberData => null == memberData);
					if (0 == deckMemberList.Count) {
						continue;
					}

					// indexデータ
					var tmpPostMemberIndexList = new List<int>();
					var tmpSkillMemberIndexList = new List<int>();

					// 期待値カード少女(ランダム1人)を抜き出し、他で置換
					var skillCandidateList = deckMemberList.FindAll(memberData => {
						const bool targetExecFlag = true;
						return null != memberData && memberData.execute_skill == targetExecFlag;
					});
					// When no member executes a skill, the featured member is drawn from the whole
					// deck; either way it is stored first, so it is the one
					// ShowDeckMemberAnimation loads.
					if (null == skillCandidateList || 0 == skillCandidateList.Count) {
						// スキルを使う少女がいない場合は、全部から決める
						skillCandidateList = deckMemberList;
					}

					// Random.Range with int arguments excludes the maximum, so any candidate can
					// be picked, e.g. 0 to 2 for three.
					var skillMemberData = skillCandidateList[UnityEngine.Random.Range(0, skillCandidateList.Count)];
					allMemberDataList.Add(skillMemberData);
					tmpPostMemberIndexList.Add(totalMemberIndex);
					if (skillMemberData.execute_skill) {
						tmpSkillMemberIndexList.Add(totalMemberIndex);
					}

					totalMemberIndex++;

					// 他、デッキの箱に追加していく
					foreach (var memberData in deckMemberList) {
						// The reference check skips the featured member so it is not posted twice;
						// the others keep their deck order.
						if (memberData == skillMemberData) {
							// スキル抽出少女は追加済なので除く
							continue;
						}

						allMemberDataList.Add(memberData);
						tmpPostMemberIndexList.Add(totalMemberIndex);
						if (memberData.execute_skill) {
							tmpSkillMemberIndexList.Add(totalMemberIndex);
						}

						totalMemberIndex++;
					}

					// postとskillのインデックスリストを抽出
					postMemberIndexList.Add(tmpPostMemberIndexList);
					skillMemberIndexList.Add(tmpSkillMemberIndexList);
				}
			}

			// skip系ボタン
			skipAllButton.gameObject.SetActive(true);
			// EventDelegate.Set replaces the button's handlers, so calling PlayAnimation again
			// does not stack them.
			EventDelegate.Set(skipAllButton.onClick, () => { SkipDeckMemberAnimations(); });
			skipStepButton.gameObject.SetActive(true);
			EventDelegate.Set(skipStepButton.onClick, () => {
				if (disableStepSkipTimeRest > 0f) {
					return;
				}

				// A burst of taps advances at most one deck per 0.33 seconds.
				disableStepSkipTimeRest = 0.33f;
				SkipToNextDeckMember();
			});

			// 演出終了ボタン
			finishEffectButton.gameObject.SetActive(false);
			EventDelegate.Set(finishEffectButton.onClick, () => {
				finishEffectButton.gameObject.SetActive(false);
				PlayAnimationByIndex(AnimationIndex.FINISH);
			});

			// View初期化
			snsView.Initialize(effectData.heroine_data, allMemberDataList);
			// The goal starts at initial_hurdle_point and progress starts at what was already
			// cleared, e.g. 1000 and 400 remaining give 600 shown with 400 left; the heroine's
			// total_param is added later by Anim_Start_AddFooterPoint.
			footerView.Initialize(
				effectData.enemy_data.initial_hurdle_point,
				effectData.enemy_data.initial_hurdle_point - effectData.enemy_data.hurdle_point,
				false);
			snsView.CreateFirstHeroinePost();

			// データ少女画像表示
			charaView.LoadImage(effectData.heroine_data, true);

			// 即座に始める
			PlayAnimationByIndex(AnimationIndex.START);
		}

		/// <summary>
		/// 指定したindexのデッキの演出を行う
		/// </summary>
		/// <param name="deckIndex">デッキindex</param>
		private void ShowDeckMemberAnimation(int deckIndex) {
			currentDeckIndex = deckIndex;
			currentPostIndex = 0;
			currentSkillIndex = 0;
			// The first entry of the deck's post list is the featured member chosen in
			// PlayAnimation.
			var firstMemberData = allMemberDataList[postMemberIndexList[deckIndex][0]];
			charaView.LoadImage(firstMemberData, true);
			skillCutinView.SetMemberData(firstMemberData);
			PlayAnimationByIndex(AnimationIndex.SHOW_MEMBER);
		}

		/// <summary>
		/// 次のデッキアニメーションへスキップ
		/// </summary>
		private void SkipToNextDeckMember() {
			// 1つ先に飛ばす
			currentDeckIndex++;
			// Stepping past the last deck turns into a full skip.
			if (currentDeckIndex >= postMemberIndexList.Count) {
				SkipDeckMemberAnimations();
				return;
			}

			// post部分の処理状況も変える
			int setPointCount = 0;
			// setPointCount counts the members of all earlier decks, which is also the first index
			// of the target deck; decks of 3 and 4 give 3 when jumping to deck 1, so posts are
			// created up to index 2.
			for (int i = 0; i < currentDeckIndex; ++i) {
				setPointCount += postMemberIndexList[i].Count;
			}

			snsView.CreateMemberPosts(setPointCount - 1, true);
			// footer部分にポイント計算して変更もかける
			int currentPoint = effectData.enemy_data.initial_hurdle_point - effectData.enemy_data.hurdle_point + effectData.heroine_data.total_param;
			int destPoint = effectData.enemy_data.initial_hurdle_point;
			for (int d = 0; d < currentDeckIndex; ++d) {
				currentPoint += GetTotalIncleasePointByDeck(d);
				destPoint -= GetTotalDecreasePointByDeck(d);
			}
			footerView.Initialize(destPoint, currentPoint, true);
			// Posts of earlier members get their final value, base plus skill up, straight away.
			for (int i = 0; i < setPointCount; ++i) {
				var memberData = allMemberDataList[i];
				snsView.SetMemberPoint(i, memberData.base_param + memberData.card_skill_up_param);
			}

			// 指定インデックスのデッキのスタートを実行
			ShowDeckMemberAnimation(currentDeckIndex);
		}

		/// <summary>
		/// アニメーションのスキップを行う
		/// </summary>
		private void SkipDeckMemberAnimations() {
			// Does the same rebuild as SkipToNextDeckMember but over every deck, then plays the
			// skipped variant of the last-heroine clip; both skip buttons are hidden first.
			skipAllButton.gameObject.SetActive(false);
			skipStepButton.gameObject.SetActive(false);

			// リスト表示
			snsView.CreateMemberPosts(allMemberDataList.Count - 1, true);
			// print値も加算させてしまう
			int currentPoint = effectData.enemy_data.initial_hurdle_point - effectData.enemy_data.hurdle_point + effectData.heroine_data.total_param;
			int destPoint = effectData.enemy_data.initial_hurdle_point;
			for (int d = 0; d < postMemberIndexList.Count; ++d) {
				currentPoint += GetTotalIncleasePointByDeck(d);
				destPoint -= GetTotalDecreasePointByDeck(d);
			}
			footerView.Initialize(destPoint, currentPoint, true);
			for (int i = 0; i < allMemberDataList.Count; ++i) {
				var memberData = allMemberDataList[i];
				snsView.SetMemberPoint(i, memberData.base_param + memberData.card_skill_up_param);
			}

			PlayAnimationByIndex(AnimationIndex.SHOW_LAST_HEROINE_SKIPPED);
		}

		/// <summary>
		/// 指定インデックスのデッキの増加するポイント合計値を算出する
		/// </summary>
		/// <param name="deckIndex">デッキインデックス</param>
		/// <returns>総計値</returns>
		private int GetTotalIncleasePointByDeck(int deckIndex) {
			// Sums base_param over the whole deck, then card_skill_up_param over the skill list,
			// which holds only executing members; bases 100, 80 and 60 with one skill up of 40
			// give 280.
			var totalPoint = 0;
			// 通常
			foreach (var memberIndex in postMemberIndexList[deckIndex]) {
				totalPoint += allMemberDataList[memberIndex].base_param;
			}

			// スキル
			foreach (var memberIndex in skillMemberIndexList[deckIndex]) {
				var memberData = allMemberDataList[memberIndex];
				if (memberData.execute_skill) {
					totalPoint += memberData.card_skill_up_param;
				}
			}

			return totalPoint;
		}

		/// <summary>
		/// 指定インデックスのデッキの減少するポイント合計値を算出する
		/// </summary>
		/// <param name="deckIndex">デッキインデックス</param>
		/// <returns>総計値</returns>
		private int GetTotalDecreasePointByDeck(int deckIndex) {
			// The result lowers the footer goal instead of adding progress.
			var totalPoint = 0;
			foreach (var memberIndex in skillMemberIndexList[deckIndex]) {
				var memberData = allMemberDataList[memberIndex];
				if (memberData.execute_skill) {
					totalPoint += memberData.card_skill_down_param;
				}
			}

			return totalPoint;
		}

		/*
		 Animationから呼ばれるメソッド達
		 */

		/// <summary>
		/// [開始アニメ] 約束の日PTを表示
		/// </summary>
		private void Anim_Start_ShowPointView() {
			// 初期pt
			var basePoint = effectData.heroine_data.total_param;
			gainPointView.ShowBasePoint(basePoint);
		}

		/// <summary>
		/// [開始アニメ] 約束の日PTを表に反映
		/// </summary>
		private void Anim_Start_AddFooterPoint() {
			// 初期pt
			var basePoint = effectData.heroine_data.total_param;
			// The skip methods rebuild the footer with Initialize and include total_param
			// themselves, so this add is not counted twice.
			footerView.AddPoint(basePoint);
			snsView.SetHeroinePoint(basePoint);
		}

		/// <summary>
		/// [開始アニメ] 約束の日PTを消す
		/// </summary>
		private void Anim_Start_HidePointView() {
			gainPointView.Disappear();
		}

		/// <summary>
		/// [開始アニメ] 約束の日PT表示演出終了後、開始アニメ終了として次に繋げる
		/// </summary>
		private void Anim_Start_EndAnimation() {
			// With no kept decks, the member phase is skipped and the last-heroine clip plays
			// directly.
			if (postMemberIndexList.Count > 0) {
				ShowDeckMemberAnimation(0);
			} else {
				// デッキサイズ0対策
				PlayAnimationByIndex(AnimationIndex.SHOW_LAST_HEROINE);
			}
		}

		/// <summary>
		/// [メンバー登場アニメ] リスト部を指定indexまで増やす
		/// </summary>
		private void Anim_ShowMember_CreateMemberPosts() {
			// The largest index in the deck's consecutive run is its last member, so every post of
			// this deck is created here; later steps scroll to each post and show its message in
			// turn.
			var maxIndex = postMemberIndexList[currentDeckIndex].Max();
			snsView.CreateMemberPosts(maxIndex, false);
		}
		
		/// <summary>
		/// [メンバー登場アニメ] snsViewをスクロールする
		/// </summary>
		private void Anim_ShowMember_ScrollSnsView() {
			// The scroll, message and point steps all read the same cursor, which only
			// Anim_ShowMember_CheckNextPostMember advances.
			var memberIndex = postMemberIndexList[currentDeckIndex][currentPostIndex];
			snsView.ScrollToMemberPost(memberIndex);
		}

		/// <summary>
		/// [メンバー登場アニメ] snsViewのメッセージを出す
		/// </summary>
		private void Anim_ShowMember_ShowMessage() {
			var memberIndex = postMemberIndexList[currentDeckIndex][currentPostIndex];
			snsView.ShowPostMessage(memberIndex);
		}

		/// <summary>
		/// [メンバー登場アニメ] 基礎ptを出してsnsにも適用する
		/// </summary>
		private void Anim_ShowMember_ShowBasePointView() {
			var memberIndex = postMemberIndexList[currentDeckIndex][currentPostIndex];
			var basePoint = allMemberDataList[memberIndex].base_param;
			// The first member starts the gain display at its base and later ones add onto it, so
			// it shows the deck's running base total, e.g. 100, then 180, then 240.
			if (0 == currentPostIndex) {
				// 最初のやつ
				gainPointView.ShowBasePoint(basePoint);
			} else {
				// 追加するやつ
				gainPointView.ShowAddPoint(basePoint);
			}

			snsView.SetMemberPoint(memberIndex, basePoint);
		}

		/// <summary>
		/// [メンバー登場アニメ] 次があれば追加の動作、終わっていればその後の動作へ
		/// </summary>
		private void Anim_ShowMember_CheckNextPostMember() {
			// Advances the post cursor, then picks another member, the skill sequence when the
			// deck has skill members, or the end of the deck.
			currentPostIndex++;
			if (postMemberIndexList[currentDeckIndex].Count > currentPostIndex) {
				// 次があればPTを増やしつつ
				PlayAnimationByIndex(AnimationIndex.CONTINUE_MEMBER);
			} else if (skillMemberIndexList[currentDeckIndex].Count > 0) {
				// 終わってスキル実行があれば
				PlayAnimationByIndex(AnimationIndex.SHOW_MEMBER_SKILL);
			} else {
				// スキル実行が無かったら終わり
				PlayAnimationByIndex(AnimationIndex.END_MEMBER);
			}
		}

		/// <summary>
		/// [メンバースキル演出] 初期化 少女スキル名の表示兼初期化
		/// </summary>
		private void Anim_MemberSkill_Init() {
			var memberData = allMemberDataList[skillMemberIndexList[currentDeckIndex][currentSkillIndex]];
			// When this is the featured member already on screen, CharaView's same-member check
			// leaves the image and the slide untouched.
			charaView.LoadImage(memberData, true);
			skillCutinView.SetMemberData(memberData);
		}

		/// <summary>
		/// [メンバースキル演出] ポイント増減の表示演出を行う
		/// </summary>
		private void Anim_MemberSkill_ShowSkillPointView() {
			var memberIndex = skillMemberIndexList[currentDeckIndex][currentSkillIndex];
			var memberData = allMemberDataList[memberIndex];
			var addPoint = memberData.card_skill_up_param;
			// A zero value skips its display and sound; the up value adds onto the gain display,
			// and the post shows base plus up.
			if (0 != addPoint) {
				gainPointView.ShowAddPoint(addPoint);
				snsView.SetMemberPoint(memberIndex, memberData.base_param + memberData.card_skill_up_param);
			}

			var reducePoint = memberData.card_skill_down_param;
			if (0 != reducePoint) {
				footerView.DecreaseDestPoint(reducePoint);
			}
		}

		/// <summary>
		/// [メンバースキル演出] 次があれば繰り返し、終わっていればループを終了させる
		/// </summary>
		private void Anim_MemberSkill_CheckNextMemberSkill() {
			currentSkillIndex++;
			if (skillMemberIndexList[currentDeckIndex].Count > currentSkillIndex) {
				// まだスキル実行メンバーがいたら続ける
				PlayAnimationByIndex(AnimationIndex.CONTINUE_MEMBER_SKILL);
			} else {
				PlayAnimationByIndex(AnimationIndex.END_MEMBER_SKILL);
			}
		}

		/// <summary>
		/// [メンバー終了演出] 約束の期限を進める
		/// </summary>
		private void Anim_EndMember_AddFooterPoint() {
			// The deck's full increase, base plus skill gains, is added to the footer once at the
			// end of the deck, the same amount the skip paths add per deck.
			var addPoint = GetTotalIncleasePointByDeck(currentDeckIndex);
			footerView.AddPoint(addPoint);
		}

		/// <summary>
		/// [終了演出] ポイント表示を消す
		/// </summary>
		private void Anim_EndMember_DisappearPointView() {
			gainPointView.Disappear();
		}

		/// <summary>
		/// [終了演出] 終了処理及び演出継続判定
		/// </summary>
		private void Anim_EndMember_EndAnimation() {
			// 次のデッキが無ければ終わらせる
			currentDeckIndex++;
			// The cursor was advanced before this check, so after the last deck it equals the deck
			// count.
			if (currentDeckIndex >= postMemberIndexList.Count) {
				// おわれ
				PlayAnimationByIndex(AnimationIndex.SHOW_LAST_HEROINE);
			} else {
				// デッキが残っていれば続ける
				ShowDeckMemberAnimation(currentDeckIndex);
			}
		}

		/// <summary>
		/// [最終ポスト] 少女表示
		/// </summary>
		private void Anim_LastHeroine_Init() {
			// Loading the heroine with false stops the slide and clears the member that CharaView
			// remembers.
			charaView.LoadImage(effectData.heroine_data, false);
			// この時点で演出スキップは出来ないようにしておく
			skipAllButton.gameObject.SetActive(false);
			skipStepButton.gameObject.SetActive(false);
		}

		/// <summary>
		/// [最終ポスト] ポスト生成
		/// </summary>
		private void Anim_LastHeroine_CreatePost() {
			// The post creation runs as a coroutine on this component, so it can continue over
			// several frames while the clip plays.
			StartCoroutine(snsView.CreateLastHeroinePost());
		}

		/// <summary>
		/// [最終ポスト] 生成したポストにスクロールして移動
		/// </summary>
		private void Anim_LastHeroine_ScrollSnsView() {
			snsView.ScrollToLastHeroinePost();
		}

		/// <summary>
		/// [最終ポスト] 成功・失敗判定
		/// </summary>
		private void Anim_LastHeroine_EndAnimation() {
			// The outcome comes from success_flag in the data, not from the footer's computed
			// points.
			if (effectData.success_flag) {
				// 成功
				PlayAnimationByIndex(AnimationIndex.SUCCESS);
			} else {
				// 失敗
				PlayAnimationByIndex(AnimationIndex.FAILED);
			}
		}

		/// <summary>
		/// [結果アニメ] 終わる
		/// </summary>
		private void Anim_Result_EndAnimation() {
			finishEffectButton.gameObject.SetActive(true);
		}

		/// <summary>
		/// 演出終了 終了時にコールバック
		/// </summary>
		private void Anim_Finish_EndAnimation() {
			// The callback is optional; a null one just ends the effect quietly.
			if (null != completeCallback) {
				completeCallback();
			}
		}

		/// <summary>
		/// SE 演出開始
		/// </summary>
		private void PlaySE_Start() {
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_EVENT_OFFER_01);
		}

		/// <summary>
		/// SE 少女スライドイン
		/// </summary>
		private void PlaySE_Chara_Appear() {
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_NEWCARD_02);
		}

		/// <summary>
		/// SE sns位置スライド
		/// </summary>
		private void PlaySE_Scroll_Sns() {
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_RESULT_01);
		}

		/// <summary>
		/// SE 少女スキル
		/// </summary>
		private void PlaySE_Skill() {
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_BATTLE_EFFECT_02);
		}

		/// <summary>
		/// SE 不発1
		/// </summary>
		private void PlaySE_Failed_01() {
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_EVENT_OFFER_05);
		}

		/// <summary>
		/// SE 不発2
		/// </summary>
		private void PlaySE_Failed_02() {
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_EVENT_OFFER_06);
		}

		/// <summary>
		/// SE 成功
		/// </summary>
		private void PlaySE_Success() {
			AnimationSoundPlayer.PlaySE(ResourceSE.SE_EVENT_OFFER_07);
		}

		/// <summary>
		/// indexを基にアニメーションを再生する
		/// </summary>
		/// <param name="index">対象インデックス</param>
		private void PlayAnimationByIndex(AnimationIndex index) {
			// The name list is built once from thisAnimation's enumeration order and then indexed
			// by the enum value; Rewind restarts the clip from the beginning even if it is already
			// playing.
			if (null == animationNameList || 0 == animationNameList.Count) {
				// 初期化
				animationNameList = new List<string>();
				foreach (AnimationState state in thisAnimation) {
					animationNameList.Add(state.name);
				}
			}

			var animName = animationNameList[(int) index];
			thisAnimation.Rewind();
			thisAnimation.Play(thisAnimation[animName].clip.name);
		}
	}
}
