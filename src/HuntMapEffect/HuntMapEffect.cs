/*
 * Shows the treasure-hunt map for one hunt event and plays the heroine's walk across newly reached
 * spots. HuntMapEffectController.Create instantiates the prefab. SetData then loads the
 * background, spawns a MapSpot for each entry of spot_list, picks the heroine's start and end
 * spots, places the markers, and locks spot taps and scrolling. PlayAnimation must come after
 * SetData: its MoveHeroine coroutine walks MapHeroine from spot to spot and reveals present boxes.
 * It then unlocks taps and scrolling, shows the next-spot balloon or the goal effect, and calls
 * back. Update keeps the scroll clip on the heroine while she moves and clamps manual scrolling
 * otherwise.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HuntMapEffect
{
    /// <summary>
    /// Map state read by SetData; spot_list is ordered, with its first entry treated as the start
    /// and its last as the goal.
    /// </summary>
    public class HuntEventMypageDto
    {
        public int m_hunt_event_id;
        public bool hunt_open_flag;
        public string title_image_file_name;
        public string background_image_file_name;
        public int background_image_height;
        public bool complete_flag;
        public int spot_count;
        public int clear_count;
        public int current_item_count;
        public int next_hurdle_item_count;
        public bool how_to_play_popup_notice_flag;
        public List<HuntEventMypageSpotDto> spot_list;
        public string heroine_image_file_name;
    }

    /// <summary>
    /// position_x and position_y place the spot, and y is negated in MapSpot.Initialize.
    /// get_notice_flag marks a spot whose present box is revealed during the walk instead of being
    /// shown at once. current_spot_flag marks where the heroine ends.
    /// </summary>
    public class HuntEventMypageSpotDto
    {
        public string item_image_file_name;
        public int position_x;
        public int position_y;
        public bool clear_flag;
        public bool receive_flag;
        public int hurdle_item_count;
        public bool get_notice_flag;
        public string item_name;
        public string item_detail;
        public bool current_spot_flag;
        public int hunt_bonus_id;
        public bool receive_time_over_flag;
    }
    
    /// <summary>
    /// 宝探しミニゲーム：マップエフェクトフィールド
    /// </summary>
    public class HuntMapEffectController : MonoBehaviour
    {
        // 共通系
        const string PREFAB_PATH = "HuntMapEffect";
        const string OBJECT_NAME = "HuntMapEffect";
        const float HEROINE_HEIGHT = 30.0f;

        // コンポーネント
        [Header("Components")]
        [SerializeField] UITexture bgTexture = null;
        [SerializeField] GameObject spotRoot = null;
        [SerializeField] MapHeroine heroine = null;
        [SerializeField] GameObject nextBalloon = null;
        [SerializeField] GameObject startMark = null;
        [SerializeField] GameObject goalMark = null;
        [SerializeField] GameObject goalStageEffect = null;

        // プレハブ
        [Header("Prefabs")]
        [SerializeField] GameObject spotPrefab = null;

        // スクロールビュー
        [Header("Scroll")]
        [SerializeField] UIScrollView scrollView = null;
        [SerializeField] UIWidget scrollContent = null;

        // ワーク変数
        HuntEventMypageDto effectData = null;
        /// <summary>
        /// Holds one MapSpot per spot_list entry, in the same order. It stays null until SetData
        /// finds at least one spot, and the tap and box helpers check for that.
        /// </summary>
        List<MapSpot> mapSpotList = null;
        /// <summary>
        /// These are the index the heroine walks from and the index she stops at; equal values mean
        /// no walk.
        /// </summary>
        int startHeroineSpotIndex = 0;
        int endHeroineSpotIndex = 0;
        /// <summary>
        /// True only while MoveHeroine is walking; this makes Update follow the heroine instead of
        /// clamping the scroll.
        /// </summary>
        bool moveHeroineFlag = false;
        Action completeAnimationCallback = null;

        /// <summary>
        /// HuntMapEffectをインスタンス化する
        /// </summary>
        public static HuntMapEffectController Create(GameObject parentObj = null)
        {
            var originObj = (GameObject)Resources.Load(PREFAB_PATH);
            var instancedObj = GameObject.Instantiate(originObj);
            instancedObj.name = OBJECT_NAME;
            // Without a parent, the first UIRoot found in the scene is used.
            if (null == parentObj)
            {
                UIRoot uiRoot = GameObject.FindObjectOfType<UIRoot>();
                if (null != uiRoot)
                    parentObj = uiRoot.gameObject;
            }
            instancedObj.transform.parent = parentObj.transform;
            // Assigning transform.parent keeps the world scale, so the local scale is reset to one
            // under the new parent.
            instancedObj.transform.localScale = Vector3.one;
            var result = instancedObj.GetComponent<HuntMapEffectController>();;
            return result;
        }

        /// <summary>
        /// データの設定
        /// </summary>
        public void SetData(HuntEventMypageDto effectData, Action<HuntEventMypageSpotDto> onTapSpot)
        {
            this.effectData = effectData;
            
            // 背景設定
            SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(SrcServer.HuntEvent + effectData.background_image_file_name, (tex) =>
            {
                // The image loads asynchronously; a missing or empty texture leaves the background
                // as it was.
                if (tex == null || tex.width == 0 || tex.height == 0)
                {
                    return;
                }

                bgTexture.mainTexture = tex;
                bgTexture.width = tex.width;
                bgTexture.height = tex.height;
            });
            // The scroll height comes from the DTO, not the texture, so it is set before the image
            // arrives; for example, a height of 0 gives 2.
            scrollContent.height = Math.Max(effectData.background_image_height, 2);

            // スポットデータがない場合は実装すらしない
            if (effectData.spot_list == null || effectData.spot_list.Count == 0)
            {
                // With no spots nothing else is built, and mapSpotList stays null.
                return;
            }
            var spotCount = effectData.spot_list.Count;
            
            // ヒロインの移動処理を決定
            this.startHeroineSpotIndex = -1;
            // The walk starts at the spot just before the first one flagged get_notice_flag, and
            // index 0 is never tested. For example, flags on spots 3 and 4 give start 2.
            for (var i = 1 ; i < spotCount ; ++i)
            {
                var spotData = effectData.spot_list[i];
                if (spotData.get_notice_flag)
                {   
                    this.startHeroineSpotIndex = i - 1;
                    break;
                }
            }

            // 最初にイベントに参加した時の処理
            this.endHeroineSpotIndex = effectData.spot_list.FindIndex((spotData) => spotData.current_spot_flag);
            // 全未プレイの場合
            if (this.endHeroineSpotIndex == -1)
            {
                this.endHeroineSpotIndex = 0;
            }
            // 自動プレイ分がない場合
            if (startHeroineSpotIndex == -1) {
                // No spot is flagged here, so start equals end and MoveHeroine skips the walk.
                startHeroineSpotIndex = this.endHeroineSpotIndex;
            }

            // スポット
            mapSpotList = new List<MapSpot>();
            for (int spotIndex = 0; spotIndex < spotCount ; ++spotIndex) 
            {
                var spotData = effectData.spot_list[spotIndex];

                var spotObject = GameObject.Instantiate(spotPrefab);
                spotObject.transform.parent = spotRoot.transform;
                spotObject.transform.localScale = Vector3.one;
                var spotType = MapSpot.SpotType.NORMAL;
                // Index 0 is tested for START before the GOAL test, so a single spot is a START
                // with no GOAL.
                if (spotIndex == 0) spotType = MapSpot.SpotType.START;
                else if (spotIndex == (spotCount - 1)) spotType = MapSpot.SpotType.GOAL;
                var spot = spotObject.GetComponent<MapSpot>();
				this.mapSpotList.Add(spot);
                spot.Initialize(this, spotData, spotType, spotIndex, onTapSpot);
            }

            // ヒロインの初期化
            heroine.Initialize(SrcServer.HuntEvent + effectData.heroine_image_file_name, this.mapSpotList[this.startHeroineSpotIndex]);
            this.moveHeroineFlag = false;

            //配置
            if (this.endHeroineSpotIndex < this.mapSpotList.Count - 1)
            {
                // The balloon marks the spot after the end spot; when the end is the last spot,
                // the balloon is left where it was.
                var endSpot = this.mapSpotList[this.endHeroineSpotIndex + 1];
                this.nextBalloon.transform.localPosition = endSpot.transform.localPosition;
            }
            this.nextBalloon.SetActive(false); // ヒロイン移動を待つため

            var startSpotPos = this.mapSpotList[0].transform.localPosition;
            // The start and goal marks sit at fixed pixel offsets from the first and last spot.
            startMark.transform.localPosition = new Vector3(startSpotPos.x + 61, startSpotPos.y - 17, 0);
            // The start mark animates only while the heroine's end spot is the start itself.
            if (this.endHeroineSpotIndex == 0)
            {
                Animation startMarkAnim = this.startMark.GetComponent<Animation>(); 
                if (startMarkAnim != null) startMarkAnim.Play();
            }

            var goalSpotPos = this.mapSpotList[this.mapSpotList.Count - 1].transform.localPosition;
            goalMark.transform.localPosition = new Vector3(goalSpotPos.x - 64, goalSpotPos.y + 29, 0);
            // start can equal the last index only when it was copied from end, so this plays the
            // goal effect when no walk will happen. MoveHeroine plays it again later.
            if (this.startHeroineSpotIndex == spotCount - 1)
            {
                this.PlayGoalAnimation();
            }
            
            // 獲得時やその前やあとにスポットを触れなくする
            this.SetTapEnabled(false);

            // ヒロインの位置にフォーカス
            this.FocusScrollToHeroine();
            // Manual scrolling stays off until MoveHeroine decides the background is tall enough
            // to scroll.
            this.scrollView.enabled = false;
        }

        void Update()
        {
            if (this.moveHeroineFlag)
            {
                this.FocusScrollToHeroine();
            }
            else
            {
                // restTopY is how far the content can scroll, and zero or less means it fits the
                // view. For example, content 2000 and view 1136 give 864, so a clip offset y of
                // -1000 is clamped to a topY of 864.
                var restTopY = this.scrollContent.height - this.scrollView.panel.GetViewSize().y;                
                if (restTopY <= 0) return;
                var topY = Mathf.Clamp(-this.scrollView.panel.clipOffset.y, 0, restTopY);
                this.scrollView.panel.clipOffset = new Vector2(0.0f, -topY);
                // Setting the panel position and the clip offset to opposite values keeps the clip
                // window fixed on screen while the content shifts by topY.
                this.scrollView.transform.localPosition = new Vector3(0, topY);
            }    
        }

        void FocusScrollToHeroine()
        {
            var restTopY = this.scrollContent.height - this.scrollView.panel.GetViewSize().y;
            if (restTopY <= 0) return;

            var heroinePos = this.heroine.transform.localPosition;
            // Heroine y is negative going down the map, and the top edge is chosen so that the
            // point HEROINE_HEIGHT above her sits at mid-view. For example, with heroine y -1200
            // and view 1136: 1170 - 568 = 602, which is then clamped to 0..restTopY.
            var targetTopY = -1.0f * (heroinePos.y + HEROINE_HEIGHT) - this.scrollView.panel.GetViewSize().y / 2.0f;
            targetTopY = Mathf.Clamp(targetTopY, 0, restTopY);
            this.scrollView.panel.clipOffset = new Vector2(0.0f, -targetTopY);
            this.scrollView.transform.localPosition = new Vector3(0, targetTopY);            
        }

        /// <summary>
        /// 再生後はコールバック待ち
        /// プレイアウトしてしまうと、データー的にヒロインが最後のポイントにいるため、N点プレイしていない扱いになる
        /// のでアニメーションを全部再生できる仕様にした
        /// </summary>
        public void PlayAnimation(Action completeCallback)
        {
            // Stored for MoveHeroine, which calls it once the walk and the 0.2-second pause are
            // over.
            this.completeAnimationCallback = completeCallback;
            StartCoroutine(this.MoveHeroine());
        }

        void PlayGoalAnimation()
        {
            Animation goalMarkAnim = this.goalMark.GetComponent<Animation>();
            if (goalMarkAnim != null) goalMarkAnim.Play();
            // Used both by SetData, for a heroine already at the goal, and by MoveHeroine after a
            // walk that ends on the last spot.
            this.goalStageEffect.SetActive(true);
        }

        IEnumerator MoveHeroine()
        {
            this.SetTapEnabled(false);
            if (this.startHeroineSpotIndex < this.endHeroineSpotIndex)
            {
                this.moveHeroineFlag = true;
                // Takes the spots after start, up to and including end. For example, start 2 and
                // end 4 give GetRange(3, 2), which is spots 3 and 4.
                var moveSpotList = this.mapSpotList.GetRange(this.startHeroineSpotIndex + 1, this.endHeroineSpotIndex - this.startHeroineSpotIndex);
                foreach (var spot in moveSpotList)
                {
                    // Yielding the IEnumerator runs MoveTo as a nested coroutine, so the box
                    // reveal waits until the heroine has arrived.
                    yield return heroine.MoveTo(spot);
                    if (spot.spotData.get_notice_flag) 
                    {
                        spot.AppearPresentBox();
                    }
                    yield return new WaitForSeconds(0.3f);
                }
                this.moveHeroineFlag = false;
            }
            
            this.SetTapEnabled(true);

            // スポットへタップ不可のため、スワイプ可能にする
            Debug.Log(this.scrollView.panel.baseClipRegion);
            // baseClipRegion.w is the clip height, and scrolling is allowed only if the background
            // is taller than it.
            if (this.effectData.background_image_height > this.scrollView.panel.baseClipRegion.w)
            {
                this.scrollView.enabled = true;
            }

            if (this.endHeroineSpotIndex < this.mapSpotList.Count - 1)
            {
                this.nextBalloon.SetActive(true);
            }
            else
            {
                this.PlayGoalAnimation();
            }
            // Picks COMPLETE at the goal spot and IDLE elsewhere, replacing the MOVE clip left
            // over from the walk.
            this.heroine.StayTo(this.mapSpotList[this.endHeroineSpotIndex]);

            // インターバル
            yield return new WaitForSeconds(0.2f);
            if (this.completeAnimationCallback != null) 
            {
                this.completeAnimationCallback();
            }
        }

        public void PlayGetPresentBoxAnimation(HuntEventMypageSpotDto spotData)
        {
            if (this.mapSpotList == null) return;
            // The match is by reference, so the caller must pass the same DTO instance held in
            // spot_list, such as the one given to onTapSpot.
            var targetSpot = this.mapSpotList.Find((spot) => spot.spotData == spotData);
            if (targetSpot != null) targetSpot.GetPresentBox();
        }

		void SetTapEnabled(bool enabled)
		{
            if (this.mapSpotList == null) return;
			foreach (var spot in this.mapSpotList)
            {
                spot.SetTapEnabled(enabled);
            }
		}
    }

    /// <summary>
    /// マップヒロイン
    /// </summary>
    public class MapHeroine : MonoBehaviour
    {
        /// <summary>
        /// Values index the Animation component's states in enumeration order, so the component
        /// must hold at least four states in this order.
        /// </summary>
        enum AnimationIndex
        {
            STOP,
            IDLE,
            MOVE,
            COMPLETE,
        }

        [SerializeField] UITexture heroineTextureNormal = null;
        [SerializeField] UITexture heroineTexturePleasure = null;
        [SerializeField] Animation thisAnimation = null;
        /// <summary>
        /// Filled from the Animation component on first use and reused afterwards.
        /// </summary>
        List<string> animationNameList = null;


        public void Initialize(string imagePrefix, MapSpot currentSpot)
        {
            // Both textures share the prefix, with _1.png or _2.png appended, and no completion
            // callback is given.
            SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(this.heroineTextureNormal, imagePrefix + "_1.png", null);
            SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage(this.heroineTexturePleasure, imagePrefix + "_2.png", null);
            this.transform.localPosition = currentSpot.transform.localPosition;
            this.PlayAnimationByIndex(AnimationIndex.STOP);
        }

        /// <summary>
        /// 指定したスポットに移動
        /// </summary>
        public IEnumerator MoveTo(MapSpot targetSpot)
        {
            this.PlayAnimationByIndex(AnimationIndex.MOVE);
            AnimationSoundPlayer.PlaySE(ResourceSE.SE_HUNT_MAP_01);
            // The sound leads the tween by 8 frames at 60 fps (about 0.133 s), then the tween runs
            // 22 frames (about 0.367 s), for 0.5 s in all.
            var seStartDuration = 8.0f / 60.0f;
            yield return new WaitForSeconds(seStartDuration);
            var duration = 22.0f / 60.0f;
            TweenPosition.Begin(gameObject, duration, targetSpot.transform.localPosition);
            // Waiting for the tween's length lets a caller yielding this coroutine resume once the
            // heroine reaches the spot.
            yield return new WaitForSeconds(duration);
        }

        /// <summary>
        /// 指定したスポットに固定する
        /// </summary>
        public void StayTo(MapSpot targetSpot)
        {
            if (targetSpot.spotType == MapSpot.SpotType.GOAL)
            {
                this.PlayAnimationByIndex(AnimationIndex.COMPLETE);
            }
            else
            {
                this.PlayAnimationByIndex(AnimationIndex.IDLE);
            }
        }

        void PlayAnimationByIndex(AnimationIndex index)
        {
            if (this.animationNameList == null || this.animationNameList.Count == 0)
            {
                this.animationNameList = new List<string>();
                foreach (AnimationState a in this.thisAnimation)
                {
                    this.animationNameList.Add(a.name);
                }
            }

            string animationName = this.animationNameList[(int)index];
            // Rewind restarts the clip from its beginning, even when it is the clip already
            // playing.
            this.thisAnimation.Rewind();
            this.thisAnimation.Play(thisAnimation[animationName].clip.name);
        }
    }

    /// <summary>
    /// マップスポット
    /// </summary>
    public class MapSpot : MonoBehaviour
    {
        /// <summary>
        /// スポットの種別
        /// </summary>
        public enum SpotType 
        {
            NORMAL,
            START,
            GOAL,
        }

        /// <summary>
        /// アライメーション
        /// </summary>
        enum AnimationIndex
        {
            /// <summary>
            /// Positions map to Animation states in enumeration order: 0 is idle, 1 is the box
            /// appearing and 2 is the box being taken.
            /// </summary>
            IDLE,
            APPEAR_PRESENT_BOX,
            GET_PRESENT_BOX,
        }

        [SerializeField] UIButton button = null;
        [SerializeField] GameObject clearedMark = null;
        [SerializeField] GameObject presentBox = null;
        [SerializeField] UISprite presentBoxSprite = null;
        [SerializeField] Animation thisAnimation = null;
        /// <summary>
        /// 親
        /// </summary>
        HuntMapEffectController parentController = null;
        /// <summary>
        /// Set in Initialize and invoked with this spot's DTO when its button is clicked, except at
        /// the start spot.
        /// </summary>
        Action<HuntEventMypageSpotDto> tapSpotCallback = null;

        public HuntEventMypageSpotDto spotData 
        {
            get;
            private set;
        }

        public SpotType spotType
        {
            get;
            private set;
        }

        List<string> animationNameList = null;

        public void Initialize(HuntMapEffectController parentController, HuntEventMypageSpotDto spotData, SpotType spotType, int spotIndex, Action<HuntEventMypageSpotDto> tapSpotCallback)
        {
            this.parentController = parentController;
            this.spotData = spotData;
            this.spotType = spotType;
            this.tapSpotCallback = tapSpotCallback;

            // DTO y grows downward while local y grows upward, so it is negated; for example,
            // position_y 400 puts the spot at y -400.
            transform.localPosition = new Vector3(spotData.position_x, spotData.position_y * -1, 0);

            // 再生
            this.PlayAnimationByIndex(AnimationIndex.IDLE);

            if (spotType == SpotType.START)
            {
                presentBox.SetActive(false);
                clearedMark.SetActive(false);
            }
            else
            {
                // A box shows on a cleared spot not yet received, unless get_notice_flag holds; in
                // that case AppearPresentBox reveals it during the walk.
                presentBox.SetActive(spotData.clear_flag && !spotData.get_notice_flag && !spotData.receive_flag);
                clearedMark.SetActive(spotData.receive_flag);
            }

            // イベント登録
            EventDelegate.Set(button.onClick, () =>
                {
                    if (spotType == SpotType.START) return;
                    if (this.tapSpotCallback != null) this.tapSpotCallback(spotData);
                });

            // Earlier spots get a higher depth: index 0 gives 200, index 30 gives 170, and index
            // 100 or more stays at 100.
            this.presentBoxSprite.depth = Mathf.Max(100, 200 - spotIndex); // 装飾品の後にレンダリングする
        }

        /// <summary>
        /// ボックスを登場させる
        /// </summary>
        public void AppearPresentBox()
        {
            // Start spots never show a box, so both box animations are ignored there.
            if (this.spotType == SpotType.START) return;
            this.PlayAnimationByIndex(AnimationIndex.APPEAR_PRESENT_BOX);
            AnimationSoundPlayer.PlaySE(ResourceSE.SE_HUNT_MAP_02);
        }

        /// <summary>
        /// ボックスを獲得させる
        /// </summary>
        public void GetPresentBox()
        {
            if (this.spotType == SpotType.START) return;
            this.PlayAnimationByIndex(AnimationIndex.GET_PRESENT_BOX);
            AnimationSoundPlayer.PlaySE(ResourceSE.SE_RESULT_10);
        }

        public void SetTapEnabled(bool enabled)
        {
            this.button.gameObject.SetActive(enabled);
        }

        /// <summary>
        /// ボックス登場アニメーション終了
        /// </summary>
        void Anim_AppearPresentBox_EndAnimation()
        {
            this.PlayAnimationByIndex(AnimationIndex.IDLE);
        }

        /// <summary>
        /// ボックス入手アニメーション終了
        /// </summary>
        void Anim_GetPresentBox_EndAnimation()
        {
            this.PlayAnimationByIndex(AnimationIndex.IDLE);
        }


        void PlayAnimationByIndex(AnimationIndex index)
        {
            if (this.animationNameList == null || this.animationNameList.Count == 0)
            {
                this.animationNameList = new List<string>();
                foreach (AnimationState a in this.thisAnimation)
                {
                    this.animationNameList.Add(a.name);
                }
            }

            string animationName = this.animationNameList[(int)index];
            this.thisAnimation.Rewind();
            this.thisAnimation.Play(thisAnimation[animationName].clip.name);
        }
    }
}
