/*
 * Builds the offer battle scene. Its Dao callback stores the ready data, the boost list and the
 * points still needed to reach the hurdle. PanelList builds a header, a footer, a background and a
 * control panel. Init picks a boost index from the stored values unless the session marks a
 * redraw. The event battle unit prefab is initialized and given the stored ready data when its
 * game object is created.
 */
using System.Collections.Generic;
using CardDetail;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// [HINT] 星オファーバトルシーン.
/// </summary>
public class EventBattleOfferScene : AbstractStoryScene
{
    /// <summary>
    /// Depth順.
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// バトル背景.
        /// </summary>
        Background,

        /// <summary>
        /// イベントバトルUnit
        /// </summary>
        EventBattleUnit,

        /// <summary>
        /// カード詳細Unit
        /// </summary>
        CardDetailUnit,
    }

    /// <summary>
    /// イベントバトルユニットコントローラ.
    /// </summary>
    private EventOfferBattle.EventBattleOfferUnit EventBattleOfferUnitCtrl;

    /// <summary>
    /// 必要スタミナ.
    /// </summary>
    private IDictionary<string, int> OfferStaminaList = new Dictionary<string, int>();

    /// <summary>
    /// ストーリーシーンのBGMを返す.
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM13; }
    }

    /// <summary>
    /// オファーバトル準備データ.
    /// </summary>
    public EventBattleOfferReadyDto EventBattleOfferReadyData;

    /// <summary>
    /// 最も消費が少ない上限ギリギリのスコア数.
    /// </summary>
    private int BattleOfferTargetPointRemain;

    /// <summary>
    /// シーンで使用するDaoの取得.
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            // A new Dao is built on each get, and its success callback is the only place the three
            // fields below are filled.
            return new EventBattleOfferReadyDao
            (
                (EventBattleOfferReadyDto dto) =>
                {
                    EventBattleOfferReadyData = dto;
                    OfferStaminaList = dto.boost_deck_power_list;
                    // Points left to reach the hurdle: for example, hurdle_point 1000 and
                    // player_offer_point 700 give 300. GetBoostIndex compares list values against
                    // this number.
                    BattleOfferTargetPointRemain = dto.hurdle_point - dto.player_offer_point;
                },
                null
            );
        }
    }

    /// <summary>
    /// スコアオファーバトルで必要なパネルを情報を出す.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // Each get builds a fresh list in this order: common header, footer, background panel,
            // control panel.
            return new List<IVFPanelBuilder>
            {
                EventHeaderBuildHelper.CreateCommonHeaderPanel(false),
                FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory,FooterBuildHelper.AllButtonsEnableState,false),
                this.CreateBackgroundPanel(),
                this.CreateControlPanel()
            };
        }
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    public override void Init()
    {
        // On a redraw the BoostIndex already in the session is kept; otherwise it is recomputed
        // from the Dao data.
        if (!SessionManager.EventBattleOffer.isRedraw)
        {
            SessionManager.EventBattleOffer.BoostIndex = this.GetBoostIndex();
        }

        // The flag is cleared on every Init, so a redraw keeps the BoostIndex for one Init only.
        SessionManager.EventBattleOffer.isRedraw = false;
    }

    /// <summary>
    /// 倍速スポット出力　生成.
    /// </summary>
    /// <returns>スポットできる倍速段階.</returns>
    private int GetBoostIndex()
    {
        // Starts at 0, which is also the result when the list is empty, as it is before the Dao
        // callback fills it.
        int idx = 0;
        foreach (var e in OfferStaminaList)
        {
            int num = e.Value;
            // idx is set before the test, so the result is the key minus one of the first entry
            // whose value exceeds the remaining points, or of the last entry if none does. With
            // entries 1:100, 2:250, 3:400 and 300 remaining, the loop stops at key 3 and returns
            // 2. Keys must parse as integers or int.Parse throws.
            idx = int.Parse(e.Key) - 1;
            if (num > this.BattleOfferTargetPointRemain)
            {
                break;
            }
        }

        return idx;
    }

    /// <summary>
    /// 背景パネルの生成.
    /// </summary>
    private IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.SceneBase,
            Children = {
                CreateBackgroundBuilder()
            }
        };
    }

    /// <summary>
    /// 背景ビルダー生成.
    /// </summary>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // Hover and Pressed are both white, so the background button shows no tint change when
        // touched.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.Background,
            Hover = Color.white,
            Pressed = Color.white,
        };
    }

    /// <summary>
    /// コントロールパネルの生成.
    /// </summary>
    /// <returns>コントロールパネル</returns>
    private IVFPanelBuilder CreateControlPanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = NewPanelDepth.Control,
            Children =
            {
                CreateEventBattleUnit(),
                CreateCardDetailUnit()
            }
        };
    }

    /// <summary>
    /// スコアオファーバトル画面を生成.
    /// </summary>
    private IVFGameObjectBuilder CreateEventBattleUnit()
    {
        return new VFPrefabBuilder
        (
            (gameObject) =>
            {
                // Initialize is called before SetData, and SetData receives whatever
                // EventBattleOfferReadyData holds at the moment the prefab is created.
                EventBattleOfferUnitCtrl = gameObject.GetComponent<EventOfferBattle.EventBattleOfferUnit>();
                this.EventBattleOfferUnitCtrl.Initialize();
                this.EventBattleOfferUnitCtrl.SetData(this.EventBattleOfferReadyData);
            }
        )
        {
            NameAndDepth = Depth.EventBattleUnit,
            Prefab = new EventBattleOfferUnitPrefab(),
            LocalPosition = new VFPosition(0, 0, 0)
        };
    }

    /// <summary>
    /// カード詳細ユニットを生成.
    /// </summary>
    private IVFGameObjectBuilder CreateCardDetailUnit()
    {
        return new VFPrefabBuilder
        (
            (gameObject) =>
            {
                // The card detail unit only gets InitUnit and receives no data from this scene.
                CardDetailUnit cardDetailUnit = gameObject.GetComponent<CardDetailUnit>();
                cardDetailUnit.InitUnit();
            }
        )
        {
            NameAndDepth = Depth.CardDetailUnit,
            Prefab = new CardDetailUnitPrefab()
        };
    }
}
