/*
 * Builds a vertical feed of post views under contentRoot: a first heroine post shown at once,
 * member posts added in data order (animated or immediate), and a last heroine post appended at
 * the end. Initialize must run first, since it stores the heroine and member data and creates
 * memberPostViewList, which the member methods read. Every frame Update restacks the posts by
 * their heights, so posts that arrive or change height are laid out without explicit calls. Only
 * one member-creation coroutine runs at a time, and the scroll methods tween scrollRoot's local y
 * to the negative of a post's y.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EventOfferPlayEffect
{
    public class EventOfferPlayEffectSnsView : MonoBehaviour
    {
        [SerializeField] private GameObject contentPrefab;
        [SerializeField] private GameObject scrollRoot;
        [SerializeField] private GameObject contentRoot;

        private EventOfferPlayEffectSnsPostView firstHeroinePostView;
        private EventOfferPlayEffectSnsPostView lastHeroinePostView;
        private List<EventOfferPlayEffectSnsPostView> memberPostViewList;

        private EventBattleEffectHeroineData heroineData;
        private List<EventBattleEffectMemberData> allMemberDataList;

        private Coroutine runningCreateMemberPostCoroutine;

        public void Initialize(EventBattleEffectHeroineData heroineData, List<EventBattleEffectMemberData> allMemberDataList)
        {
            this.heroineData = heroineData;
            this.allMemberDataList = allMemberDataList;
            this.memberPostViewList = new List<EventOfferPlayEffectSnsPostView>();
        }

        private void Update()
        {
            AdjustPostPositions();
        }

        /// <summary>
        /// Stacks posts top-down. Members start below the first heroine post, each one sits below
        /// the previous one by its ContentHeight, and the last heroine post follows. For example,
        /// heights of 120, 100 and 80 put the members at -120 and -220 and the last post at -300.
        /// The first heroine post keeps the position CreatePostView gave it.
        /// </summary>
        private void AdjustPostPositions()
        {
            // ちょっと強引かも
            int currentY = 0;
            if (firstHeroinePostView != null)
            {
                currentY = -1 * firstHeroinePostView.ContentHeight;
            }
            if (memberPostViewList != null)
            {
                foreach (var memberPostView in memberPostViewList)
                {
                    memberPostView.transform.localPosition = new Vector3(0, currentY, 0);
                    currentY -= memberPostView.ContentHeight;
                }
            }
            if (lastHeroinePostView != null)
            {
                lastHeroinePostView.transform.localPosition = new Vector3(0, currentY, 0);
            }
        }
        
        public void CreateFirstHeroinePost()
        {
            if (heroineData == null)
            {
                return;
            }
            
            // ヒロインの一枚目を表示
            var heroineInitPictureFile = !string.IsNullOrEmpty(heroineData.first_post_image_file_name) ? 
                SrcServer.EventOfferBattle + heroineData.first_post_image_file_name : null;

            // 返信先やスタンプ数は一旦なし
            firstHeroinePostView = CreatePostView();
            // No reply target, and the good-point area is shown so SetHeroinePoint can count it
            // up.
            firstHeroinePostView.SetData(heroineData.heroine_name, heroineData.first_post_date, heroineData.first_post_message, heroineInitPictureFile, null, true);               
            firstHeroinePostView.SetIcon(SrcServer.Player + heroineData.icon_image_file_name);
            // Shown fully at once, with the picture only when a file name was given.
            firstHeroinePostView.ShowImmedialte(heroineInitPictureFile != null);          // いきなり出しておいていいんじゃないか
        }

        // 最後のセリフ
        public IEnumerator CreateLastHeroinePost()
        {
            if (heroineData == null)
            {
                yield break;
            }
            
            string imagePath = null;
            if (!string.IsNullOrEmpty(heroineData.last_post_image_file_name))
            {
                imagePath = SrcServer.EventOfferBattle + heroineData.last_post_image_file_name;
            }

            // ここは画像も表示する
            lastHeroinePostView = CreatePostView();
            lastHeroinePostView.SetData(heroineData.heroine_name, heroineData.last_post_date, heroineData.last_post_message, imagePath, null, false);               
            lastHeroinePostView.SetIcon(SrcServer.Player + heroineData.icon_image_file_name);
            // Positioned right away so it is not drawn at the origin until the next Update.
            AdjustPostPositions();
            
            // The reveal runs in sequence: the post fades in, then its message, then its picture,
            // but only when an image path exists.
            yield return StartCoroutine(lastHeroinePostView.AppearAnimation());
            yield return StartCoroutine(lastHeroinePostView.ShowMessageAnimation());
            
            if (imagePath != null)
            {
                yield return StartCoroutine(lastHeroinePostView.ShowPictureAnimation());
            }
        }
        
        // 指定までまとめて表示する
        public void CreateMemberPosts(int toIndex, bool immediate)
        {
            if (immediate)
            {
                // In immediate mode every existing post, including one an interrupted coroutine
                // was still animating, is snapped to its shown state first.
                foreach (var postView in memberPostViewList) 
                {
                    postView.ShowImmedialte(false);
                }
            }
            
            // 別のやつがもし動いていれば止める
            if (runningCreateMemberPostCoroutine != null)
            {
                StopCoroutine(runningCreateMemberPostCoroutine);
            }

            // Stopping the old coroutine before starting this one keeps a single creator running;
            // the reference is cleared when a run reaches its end.
            runningCreateMemberPostCoroutine = StartCoroutine(CreateMemberPostsCoroutine(toIndex, immediate));
        }
        
        // 指定までまとめて表示する
        private IEnumerator CreateMemberPostsCoroutine(int toIndex, bool immediate)
        {
            if (allMemberDataList == null)
            {
                yield break;
            }
            
            // The number of posts needed to reach toIndex: with 2 posts and toIndex 4 it creates 3
            // (indices 2, 3, 4); a toIndex below the current count creates none.
            var createNum = toIndex - memberPostViewList.Count + 1;
            for (int i = 0; i < createNum; ++i)
            {
                // 全員分表示していたら終わる
                if (allMemberDataList.Count <= memberPostViewList.Count)
                {
                    yield break;
                }
                
                // The next data entry is chosen by the current post count, so posts follow the
                // data order and an interrupted run resumes where it stopped.
                var targetMemberData = allMemberDataList[memberPostViewList.Count];

                // メンバーカード発言の返信先はヒロインで
                var replyTargetName = heroineData != null ? heroineData.heroine_name : string.Empty;
                
                var postView = CreatePostView();
                memberPostViewList.Add(postView);   // 1個目から生成順で追っていく
                
                // Member posts never get a picture, and an empty reply name (no heroine data)
                // means no reply line.
                postView.SetData(targetMemberData.card_name, targetMemberData.post_date, targetMemberData.post_message, null, replyTargetName, true);               
                postView.SetIcon(targetMemberData.card_id, targetMemberData.evolved);
                if (immediate)
                {
                    postView.ShowImmedialte(false);         // 画像は出さない
                }
                else
                {
                    // Animated mode waits for each post's AppearAnimation, about 0.1s, before
                    // creating the next one.
                    yield return StartCoroutine(postView.AppearAnimation());
                }
            }
            
            if (immediate)
            {
                // immediate指定で作ったときは位置調整が必要
                AdjustPostPositions();
            }

            runningCreateMemberPostCoroutine = null;
        }

        // 該当メンバーのところが見えるようにスクロールする
        public void ScrollToMemberPost(int index)
        {
            // Out-of-range indexes are ignored, including any index before a member post exists.
            if (index < 0 || index >= memberPostViewList.Count)
            {
                return;
            }
            
            var localY = memberPostViewList[index].transform.localPosition.y;

            // Any running tween on scrollRoot is stopped first so two scrolls do not overlap.
            iTween.Stop(scrollRoot);
            // Moves scrollRoot over 0.5s with a cubic ease-out, offsetting it by the post's local
            // y.
            iTween.MoveTo(scrollRoot,
                          iTween.Hash("y", -1.0f * localY,
                                      "time", 0.5f,
                                      "isLocal", true,
                                      "easeType", iTween.EaseType.easeOutCubic));
            // スクロール音
            AnimationSoundPlayer.PlaySE(ResourceSE.SE_RESULT_01);
        }
        
        public void ScrollToLastHeroinePost()
        {
            if (lastHeroinePostView == null)
            {
                return;
            }
            
            var localY = lastHeroinePostView.transform.localPosition.y;
            iTween.Stop(scrollRoot);
            iTween.MoveTo(scrollRoot,
                          iTween.Hash("y", -1.0f * localY,
                                      "time", 0.5f,
                                      "isLocal", true,
                                      "easeType", iTween.EaseType.easeOutCubic));
            // スクロール音
            AnimationSoundPlayer.PlaySE(ResourceSE.SE_RESULT_01);
        }
        
        public void ShowPostMessage(int index)
        {
            // index must refer to a member post already created; its message then fades in over
            // 0.3s.
            StartCoroutine(memberPostViewList[index].ShowMessageAnimation());            
        }
        
        public void SetMemberPoint(int index, int point)
        {
            // Counts up from the post's last shown value to point over 10 frames.
            StartCoroutine(memberPostViewList[index].CountUpPoint(point));
        }
        
        public void SetHeroinePoint(int point)
        {
            // Needs CreateFirstHeroinePost to have run so that the first heroine post exists.
            StartCoroutine(firstHeroinePostView.CountUpPoint(point));
        }
        
        private EventOfferPlayEffectSnsPostView CreatePostView()
        {
            // Instantiated under contentRoot with a reset local transform; AdjustPostPositions
            // places it afterwards.
            GameObject go = Instantiate(contentPrefab, contentRoot.transform) as GameObject;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            var controller = go.GetComponent<EventOfferPlayEffectSnsPostView>();

            return controller;
        }
    }
}
