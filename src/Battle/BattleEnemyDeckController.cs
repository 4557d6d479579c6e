/*
 * Fills in and animates the enemy side of a battle screen. SetData stores the leader, the member
 * dictionary and the deck info from a MissionBattleMainDto, then fills the labels and images.
 * Members are looked up by string keys "1", "2" and so on, made from a zero-based slot index plus
 * one. SetEnemyDeck starts a coroutine that shows a card's bust-up, lowers the card and records
 * which slot and object were picked. EraseDeckCard depends on that record, so it needs a finished
 * pick, and it also uses the start positions saved during SetData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public class BattleEnemyDeckController : MonoBehaviour
    {
        //===============================================================
        // メンバー変数　const readonly
        //===============================================================
        private const string POP_WIN = "object_battle_win_small";
        private const string POP_LOSE = "object_battle_lose_small";
        //===============================================================
        // メンバー変数　SerializeFieldアノテーション付き　プライベート
        //===============================================================
        [SerializeField]
        private BattlePhaseMainController battleMainController;
        [SerializeField]
        private BattleVSAreaController battleVSAreaController;

        [SerializeField]
        private UILabel EnemyDeckNameLabel;
        [SerializeField]
        private UITexture EnemyHeroineTexture;
        [SerializeField]
        private List<UITexture> EnemyCardTextureList;

        [SerializeField]
        private UIButton EnemyHeroineButton;
        [SerializeField]
        private List<UIButton> EnemyCardButtonList;
        [SerializeField]
        private List<UILabel> EnemyCardStatusLabelList;
        [SerializeField]
        private List<UISprite> EnemyCardStatusWinLoseList;
        [SerializeField]
        private UILabel TeamTotalStatusLabel;
        [SerializeField]
        private UILabel TeamTotalStatusAddLabel;
        [SerializeField]
        private UILabel EnemyHeroineNameLabel;
        //===============================================================
        // メンバー変数　SerializeFieldアノテーション無し　プライベート
        //===============================================================
        private EnemyDeckCardDto EnemyDeck;
        private MissionBattleLeaderData BattleEnemyLeaderData;
        /// <summary>
        /// Keyed by one-based slot number as a string; SetData replaces the whole dictionary with
        /// the DTO's one.
        /// </summary>
        private Dictionary<string, MissionBattleMemberData> BattleEnemyCardDataList = new Dictionary<string, MissionBattleMemberData>();
        private MissionBattleDeckInfo DeckInfo;
        /// <summary>
        /// Filled by SetViewSelectedEnemyCard, indexed by zero-based slot; it keeps x and y only,
        /// so z is 0.
        /// </summary>
        private List<Vector3> CardInitialLocalPositionList;

        /// <summary>
        /// Cleared when a pick starts and set only once the card has finished moving, so outside
        /// code can wait for the pick animation.
        /// </summary>
        public bool CardSelectedFlag;
        /// <summary>
        /// Set at the end of ShotEnemyDeckCard; EraseDeckCard needs it and fails on null if no pick
        /// has finished.
        /// </summary>
        private GameObject EraseDeckCardObject;
        /// <summary>
        /// Zero-based slot of the last pick, set as soon as ShotEnemyDeckCard starts.
        /// </summary>
        private int TempEnemyNo;

        //===============================================================
        // MonoBehaviour メソッド
        //===============================================================
        private void Awake()
        {
            this.CardSelectedFlag = false;
        }


        /// <summary>
        /// Must run before the other public methods, which all read the stored data.
        /// </summary>
        public void SetData (MissionBattleMainDto dto)
        {
            this.BattleEnemyLeaderData = dto.enemy_leader_data;
            this.BattleEnemyCardDataList = dto.enemy_member_data_list;
            this.DeckInfo = dto.deck_info;

            this.SetView ();
        }

        /// <summary>
        /// SetViewSelectedEnemyCard records card positions here, before any pick moves a card down.
        /// </summary>
        private void SetView()
        {
            this.SetViewDeckName ();

            this.SetViewEnemyHeroine ();
            this.SetViewEnemyCardTexture ();

            this.SetViewSelectedEnemyCard ();
            this.SetViewTeamTotalStatus ();
            this.SetViewEnemyAnonymous ();
            this.SetViewEnemyHeroineName ();
        }
        private void SetViewDeckName ()
        {
            if(this.DeckInfo != null)
            {
                this.EnemyDeckNameLabel.text = this.DeckInfo.enemy_deck_name;
            }
        }
        private void SetViewTeamTotalStatus()
        {
            if(this.DeckInfo != null)
            {
                // "[000000]" is an NGUI colour tag that draws the number in black.
                this.TeamTotalStatusLabel.text = "[000000]" + this.DeckInfo.enemy_total_power;
            }
        }

        /// <summary>
        /// Coroutine that adds the enemy members' team skill boosts to the shown total power and
        /// counts the label up. It reads keys "1" to Count, so a gap in the keys throws
        /// KeyNotFoundException.
        /// </summary>
        public IEnumerator DrawTeamSkillValueAnimation()
        {
            //-------
            //取得した総合力の合計値に対してチームスキルの合計値を加算する。

            //チームスキルの合計値を取得
            float teamSkillSum = 0;
            for (int i = 0; i < this.BattleEnemyCardDataList.Count; i++)
            {
                teamSkillSum += this.BattleEnemyCardDataList[(i + 1).ToString()].passion_team_skill_boost;
                teamSkillSum += this.BattleEnemyCardDataList[(i + 1).ToString()].cool_team_skill_boost;
                teamSkillSum += this.BattleEnemyCardDataList[(i + 1).ToString()].pure_team_skill_boost;
            }

            // With no positive boost the label keeps its value and nothing is animated.
            if(teamSkillSum > 0)
            {
                int valueFrom = this.DeckInfo.enemy_total_power;
                int valueTo = valueFrom + (int)teamSkillSum;
                string labelColor = "[d0001f]";
                string direction = "+";
                if (valueFrom > valueTo)
                {
                    labelColor = "[0000ff]";
                    direction = "-";
                }
                // The fraction is cut off, so a sum of 1230.7 shows "(+1230)" in grey.
                this.TeamTotalStatusAddLabel.text = "[777777](" + direction + (int)teamSkillSum + ")";

                //アニメーション
                float animeFrames = 50;
                // Each frame adds Mathf.Round(sum / 50) times i. A sum of 1230 gives a step of 25,
                // so the label runs from +0 up to +1225 over 50 frames of 0.02 s. A sum below 25
                // rounds to a step of 0 and the number only jumps at the end.
                for (int i = 0; i < animeFrames; i++)
                {
                    this.TeamTotalStatusLabel.text = labelColor + (valueFrom + Mathf.Round(teamSkillSum / animeFrames) * i);
                    yield return new WaitForSeconds(0.02f);
                }
                // Sets the exact target, since the rounded steps stop short of it.
                this.TeamTotalStatusLabel.text = labelColor + valueTo;
            }
            yield return 0;
        }
        private void SetViewEnemyHeroine ()
        {
            // The image path is SrcServer.Battle followed by the leader's icon file name.
            SingletonBehaviour<ImageLoader>.Instance.LoadGeneralImage (
                this.EnemyHeroineTexture, 
                SrcServer.Battle + this.BattleEnemyLeaderData.icon_image_file_name, 
                null, 
                ImageLoader.SaveDirectoryType.PERSISTENT
            );
        }

        private void SetViewEnemyCardTexture ()
        {
            if(this.BattleEnemyCardDataList != null)
            {
                // Always loads four slots, keys "1" to "4", so both the texture list and the
                // dictionary need all four.
                for (int i = 0; i < 4; i++)
                {
                    SingletonBehaviour<ImageLoader>.Instance.LoadCardImage (
                        ImageLoader.CardImageType.THUMB_SQUARE, 
                        this.EnemyCardTextureList [i], 
                        this.BattleEnemyCardDataList [(i + 1).ToString()].card_id, 
                        this.BattleEnemyCardDataList [(i + 1).ToString()].evolved
                    );
                }
            }
        }
        private void SetViewEnemyAnonymous ()
        {
            // Resets the overlay to transparent and fades it in over one second. It runs from
            // SetView and again after each card is erased.
            battleVSAreaController.EnemyAnonymous.alpha = 0f;
            TweenAlpha.Begin(this.battleVSAreaController.EnemyAnonymous.gameObject, 1.0f, 1.0f);
        }
        private void SetViewEnemyHeroineName()
        {
            if(this.BattleEnemyLeaderData != null)
            {
                this.EnemyHeroineNameLabel.text = this.BattleEnemyLeaderData.name;
            }
        }
        private void SetViewSelectedEnemyCard()
        {
            //-------
            //演出のため、Tweenで移動させているため、その初期ポジションを記憶しておく。
            this.CardInitialLocalPositionList = new List<Vector3>();
            // Saves each card's resting x and y so EraseDeckCard can put its dimmed copy back
            // where the card started.
            foreach (UITexture texture in EnemyCardTextureList)
            {
                float locX = texture.gameObject.transform.localPosition.x;
                float locY = texture.gameObject.transform.localPosition.y;

                this.CardInitialLocalPositionList.Add(new Vector3(locX, locY));
            }
        }
        //--- カードステータス取得
        private string GetEnemyCardStatus(int index)
        {
            string result = string.Empty;
            if(this.BattleEnemyCardDataList != null)
            {
                if(this.BattleEnemyCardDataList[(index + 1).ToString()].card_id != 0)
                {
                    result = string.Format (SingletonBehaviour<ExternalTextController>.Instance.GetText ("common_label_level"), 
                        this.BattleEnemyCardDataList [(index + 1).ToString ()].level) 
                               + "\n"
                               + string.Format (SingletonBehaviour<ExternalTextController>.Instance.GetText ("common_label_dance"), 
                        this.BattleEnemyCardDataList [(index + 1).ToString ()].passion)
                            + string.Format (SingletonBehaviour<ExternalTextController>.Instance.GetText ("common_label_vocal"), 
                        this.BattleEnemyCardDataList [(index + 1).ToString ()].cool)
                            + string.Format (SingletonBehaviour<ExternalTextController>.Instance.GetText ("common_label_performance"), 
                        this.BattleEnemyCardDataList [(index + 1).ToString ()].pure);
                }
            }
            return result;
        }

        /// <summary>
        /// matchupEnemyNo is one-based (1 to 4) and is turned into a zero-based list index here.
        /// </summary>
        public void SetEnemyDeck (int matchupEnemyNo)
        {
            this.CardSelectedFlag = false;
            StartCoroutine (this.ShotEnemyDeckCard (
                    this.EnemyCardTextureList [matchupEnemyNo - 1].gameObject,
                    matchupEnemyNo - 1));
        }

        /// <summary>
        /// Coroutine behind SetEnemyDeck. It hides the bust-up and clears its status, loads the
        /// chosen card's bust-up, fades the bust-up in over 1 s and the anonymous overlay out over
        /// 0.5 s, then lowers the card. The parameter hides the component's own gameObject.
        /// </summary>
        private IEnumerator ShotEnemyDeckCard (GameObject gameObject, int cardNo)
        {
            this.TempEnemyNo = cardNo;

            battleVSAreaController.EnemyBustupTexture.alpha = 0;
            battleVSAreaController.EnemyBustupStatusLabel.text = string.Empty;
            SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(
                ImageLoader.CardImageType.BUSTUP,
                battleVSAreaController.EnemyBustupTexture,
                this.BattleEnemyCardDataList [(cardNo + 1).ToString ()].card_id,
                this.BattleEnemyCardDataList [(cardNo + 1).ToString ()].evolved
            );
            TweenAlpha.Begin(this.battleVSAreaController.EnemyBustupTexture.gameObject, 1.0f, 1.0f);
            TweenAlpha.Begin(this.battleVSAreaController.EnemyAnonymous.gameObject, 0.5f, 0.0f);

            int animeFrameCount = 8;
            Vector3 startPos = gameObject.transform.localPosition;
            // The target is 15 units below the card's current position, with z forced to 0.
            Vector3 destPos = new Vector3 (startPos.x, startPos.y - 15.0f, 0f);


            float px = startPos.x;
            float py = startPos.y;
            // Moves one eighth of the way each frame, which is -1.875 in y per frame, over 8
            // frames.
            for (int i = 0; i < animeFrameCount; i++)
            {
                px += ((destPos.x - startPos.x) / animeFrameCount);
                py += ((destPos.y - startPos.y) / animeFrameCount);

                gameObject.transform.localPosition = new Vector3 (px, py);
                yield return null;
            }
            // Snaps to the exact target so float rounding in the steps leaves no drift.
            gameObject.transform.localPosition = destPos;

            // The status text shows only after the card has landed.
            battleVSAreaController.EnemyBustupStatusLabel.text = this.GetEnemyCardStatus(cardNo);

            this.CardSelectedFlag = true;
            this.EraseDeckCardObject = gameObject;
        }

        /// <summary>
        /// Marks the slot's result with the enemy-side sprite, then leaves a darkened copy of the
        /// card at its saved resting spot and hides the lowered original. Finally it clears the
        /// bust-up and fades the anonymous overlay back in.
        /// </summary>
        public void EraseDeckCard (bool isPlayerWin)
        {
            if (isPlayerWin)
                EnemyCardStatusWinLoseList [TempEnemyNo].spriteName = POP_LOSE;
            else
                EnemyCardStatusWinLoseList [TempEnemyNo].spriteName = POP_WIN;
            // Moves the result marker to a fixed local spot.
            EnemyCardStatusWinLoseList [TempEnemyNo].gameObject.transform.localPosition = new Vector3 (14.0f, -30.0f, 0f);

            //-------
            //デッキからカードがなくなる演出
            //-------
            //元あったTextureをコピー
            UITexture baseTexture = this.EraseDeckCardObject.GetComponent<UITexture> ();
            // The clone copies the UITexture along with its texture.
            GameObject copyObject = GameObject.Instantiate(this.EraseDeckCardObject) as GameObject;
            // Setting transform.parent keeps the world transform, so local position and scale are
            // set again right after.
            copyObject.transform.parent = baseTexture.parent.gameObject.transform;   
            copyObject.transform.localPosition = new Vector3(this.CardInitialLocalPositionList[TempEnemyNo].x, this.CardInitialLocalPositionList[TempEnemyNo].y);
            copyObject.transform.localScale = new Vector3(1, 1, 1);

            //コピーしたTextureを前面に配置し、暗い色に
            UITexture copyTexture = copyObject.GetComponent<UITexture> ();
            // A higher NGUI depth draws the copy over widgets with lower depth in the same panel.
            copyTexture.depth = 6;
            copyTexture.color = new Color (0.3f, 0.3f, 0.3f);
            
            //-------
            //元のオブジェクト非表示
            this.EraseDeckCardObject.SetActive(false);
            battleVSAreaController.EnemyBustupTexture.alpha = 0;
            battleVSAreaController.EnemyBustupTexture.mainTexture = null;
            this.SetViewEnemyAnonymous ();
        }
    }
}
