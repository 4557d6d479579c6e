/*
 * Collects the game's user-facing Japanese text as static read-only IVFMessage fields, each a
 * VFMessage built from a literal, so screens and popups refer to a message by field name instead
 * of repeating its text. Besides the words, the strings carry bracket tags (a hex code in
 * brackets, [-], [b], [/b]) and literal \n breaks that fix where each line wraps. Three fields
 * splice SiteSettings.SiteColor into the same bracket form while the class initializes. Several
 * strings hold {0} or {1} placeholders that a caller must fill.
 */
using LANNEZO.Core;

/// <summary>
/// As a static class, its field initializers run once, in textual order, when the type is first
/// used. A throw in any initializer, such as a null SiteSettings.SiteColor reaching Replace, would
/// raise a TypeInitializationException and make every field of this class unreachable, not just the
/// one that failed.
/// </summary>
public static class Message
{
    /// <summary>
    /// Low-storage warning. The opening bracketed code is closed by [-] before the blank line, so
    /// only the first sentence sits inside that tag and the advice lines after \n\n do not.
    /// </summary>
    public static readonly IVFMessage ShortageDiskSpaceAlert = new VFMessage("[000000]端末の容量がひっ迫しています[-]\n\n十分な用量を確保しないと\n正常にプレイできない可能性が\nあります");
    
    public static readonly IVFMessage ShortageDiskSpaceError = new VFMessage("端末の空き容量が\n不足しています");
    
    public static readonly IVFMessage ShortageDiskSpaceAdvice = new VFMessage("使用していないアプリや\n写真、動画を削除して\n容量を確保してください");
    
    /// <summary>
    /// Unsupported-device notice made of two tagged segments, each with its own hex code and its
    /// own closing [-]. The blank line between them comes from the \n\n, not from the tags.
    /// </summary>
    public static readonly IVFMessage UnsupportedAlert = new VFMessage("[000000]お客様の端末は非対応端末のため\n正常に動作しない可能性があります[-]\n\n[E3007D]最新OSへアップデートをお願いします[-]");

    public static readonly IVFMessage BackToTop = new VFMessage("TOPページに戻ります");

    /// <summary>
    /// Heading for the terms-of-use screen. The [b] tag has no matching close in this string, so it
    /// applies to the end of the text.
    /// </summary>
    public static readonly IVFMessage PolicyTitle = new VFMessage("[b]利用規約");

    /// <summary>
    /// Body shown under the terms heading. The triple \n leaves two empty lines between its
    /// paragraphs. The quoted button name in the second paragraph is the same text as ButtonAgree,
    /// so renaming that button means editing this sentence as well.
    /// </summary>
    public static readonly IVFMessage PolicyText = new VFMessage("このアプリをご利用いただくには、\n「利用規約」に同意いただく\n必要があります。\n\n\n「利用規約」をご確認のうえ、\n「同意する」ボタンを押して、\nゲームをお楽しみください。");

    public static readonly IVFMessage PolicyDisagree = new VFMessage("「利用規約」に同意いただけないと\nゲームを開始できません");

    public static readonly IVFMessage ButtonAgree = new VFMessage("同意する");

    public static readonly IVFMessage ButtonDisagree = new VFMessage("同意しない");

    public static readonly IVFMessage PolicyAgree = new VFMessage("[b]利用規約に同意する");

    public static readonly IVFMessage PrivacyPolicyAgree = new VFMessage("[b]プライバシーポリシーに同意する");
    
    public static readonly IVFMessage ButtonOk = new VFMessage("OK");
    
    public static readonly IVFMessage ButtonCancel = new VFMessage("キャンセル");

    public static readonly IVFMessage Unregist = new VFMessage("未登録");

    /// <summary>
    /// Asks the player to press 「OK」, the same text as ButtonOk and PopupOkButtonLabel. Changing
    /// those labels would leave this instruction pointing at a button name that no longer appears.
    /// </summary>
    public static readonly IVFMessage InitDownloadPopup = new VFMessage("[000000]ゲームデータを取得します[-]\n\n電波の良い場所で\n「OK」を押してください");
    
    public static readonly IVFMessage DataBroken = new VFMessage("アプリ素材の一部が\n不足しております\nTOPページへ戻り\n再ダウンロードを行います");
    
    public static readonly IVFMessage NoticeGetEvidence = new VFMessage("証拠を獲得しました");

    public static readonly IVFMessage NoticeUnreadMessage = new VFMessage("未読メッセージがあります");

    public static readonly IVFMessage MemoWrite = new VFMessage("メモに追加されました");
    
    /// <summary>
    /// Builds an opening tag from SiteSettings.SiteColor with every '#' removed, so a value like
    /// '#ff3366' becomes '[ff3366]', the same bracket form the literal codes here use. SiteColor is
    /// read only once, at type initialization, so later changes to it are not picked up. {0} and
    /// {1} take two values in that order, separated by a space.
    /// </summary>
    public static readonly IVFMessage NameSettingConfirmUserName = new VFMessage("[" +
                                                                                 SiteSettings.SiteColor.Replace("#", string.Empty) +
                                                                                 "] {0} {1} [-][/b]");
    
    public static readonly IVFMessage NameSettingConfirm = new VFMessage("この名前でよろしいですか？");
    
    /// <summary>
    /// Starts with two line breaks, so the visible sentence sits two lines below the top of its
    /// text area. PurchaseUserCancel, NoTwitterAccount and NoGranted use the same leading \n\n.
    /// </summary>
    public static readonly IVFMessage ChangeCompletion = new VFMessage("\n\n変更が完了しました");
    
    public static readonly IVFMessage TransferComplete = new VFMessage("データ引継ぎが\n完了しました");
    
    /// <summary>
    /// Confirmation shown before save data moves to this device. The tagged note after the blank
    /// line warns that the old device can no longer be used. It has no [-], so the tag runs to the
    /// end of the string.
    /// </summary>
    public static readonly IVFMessage TransferConfirm = new VFMessage("データを引継ぎます\nよろしいですか？\n\n[000000]※元の端末では\nご利用できなくなります");
    
    /// <summary>
    /// TransferInputFailed, TransferIdFailed and TransferNoChangeFailed share the same first line.
    /// They differ only in the tagged reason after the blank line: no ID entered, the ID needs
    /// rechecking, or an ID was entered outside a reinstall or device change.
    /// </summary>
    public static readonly IVFMessage TransferInputFailed = new VFMessage("データ引継ぎに失敗しました\n\n[000000]引継ぎIDが入力されていません");

    public static readonly IVFMessage TransferIdFailed = new VFMessage("データ引継ぎに失敗しました\n\n[000000]引継ぎIDの入力を見直してください");

    /// <summary>
    /// The two literals joined by + form one string; the split is only for source layout. The \n\n
    /// at the start of the second piece is what separates the failure line from the reason.
    /// </summary>
    public static readonly IVFMessage TransferNoChangeFailed = new VFMessage("データ引継ぎに失敗しました" +
                                                        "\n\n[000000]引継ぎIDはアプリを\n再インストールした時か\n機種変更した時に\n入力してください");

    public static readonly IVFMessage MailAddressSection = new VFMessage("お客様のアドレスを記入してください");

    public static readonly IVFMessage MailSubjectSection = new VFMessage("「ダウト～嘘つきオトコは誰？～」引継ぎ情報メール");

    /// <summary>
    /// Mail body prefix that ends right after the transfer-ID label and its colon, with no trailing
    /// space or newline. Any value appended to it therefore follows the colon directly.
    /// </summary>
    public static readonly IVFMessage MailBodySection = new VFMessage("お客様の引継ぎ情報は以下の通りです\n\n引継ぎID:");

    public static readonly IVFMessage TransferAfterNoPlay1 = new VFMessage("[b]データが引継がれたため\nご利用できなくなりました");

    public static readonly IVFMessage TransferAfterNoPlay2 = new VFMessage("はじめからプレイする場合は、\nアプリの再インストールを\n行ってください");

    public static readonly IVFMessage TransferAfterNoPlay3 = new VFMessage("引継ぎせずこの画面が表示された方は\n下記よりお問い合わせ下さい");

    /// <summary>
    /// Holds only the first character of the re-download heading; ReDownloadTitle holds the rest.
    /// Each piece opens its own [b], so the full heading reads correctly only when the two are
    /// shown one after the other.
    /// </summary>
    public static readonly IVFMessage ReDownloadTitleCapital = new VFMessage("[b]ア");

    public static readonly IVFMessage ReDownloadTitle = new VFMessage("[b]プリ素材の再ダウンロード");

    public static readonly IVFMessage ReDownloadLabelTop = new VFMessage("アプリ素材の再ダウンロードを\n行うことで、\nゲーム進行不可の問題が\n解消できる場合があります。\n");

    public static readonly IVFMessage ReDownloadAttention = new VFMessage("※プレイ中のゲームデータは\n消去されません");

    public static readonly IVFMessage ReDownloadLabelBottom = new VFMessage("すべての素材が\n再ダウンロードされますので、\n通信環境の良い所で行うことを\nおすすめいたします。\n\n再ダウンロードしますか？");

    public static readonly IVFMessage ReDownloadOkButtonLabel = new VFMessage("はい");

    public static readonly IVFMessage ReDownloadNoButtonLabel = new VFMessage("いいえ");

    public static readonly IVFMessage StorySnsHeaderHome = new VFMessage("ホーム");
    
    public static readonly IVFMessage StorySnsFriend = new VFMessage("友達");
    
    public static readonly IVFMessage StorySnsHeaderTimeline = new VFMessage("タイムライン");
    
    /// <summary>
    /// {0} takes the comment count, and the counter word follows it directly: a count of 3 gives
    /// 'コメント3件'. StorySnsFriendCount and StoryChatTalkCount follow the same pattern for friend
    /// counts.
    /// </summary>
    public static readonly IVFMessage StorySnsPostComment = new VFMessage("コメント{0}件");
    
    public static readonly IVFMessage StorySnsFriendCount = new VFMessage("共通の友達{0}人");
    
    public static readonly IVFMessage StorySnsWallProfile = new VFMessage("基本データ");

    public static readonly IVFMessage StoryChatReadMark = new VFMessage("既読");

    /// <summary>
    /// Holds only the parentheses around {0}. An unread count of 5 is shown as '(5)'.
    /// </summary>
    public static readonly IVFMessage StoryChatUnreadCount = new VFMessage("({0})");

    public static readonly IVFMessage StoryChatTalkCount = new VFMessage("友達{0}人");

    public static readonly IVFMessage StoryChatTalk = new VFMessage("友だち");

    public static readonly IVFMessage ConfirmAttensionTitle = new VFMessage("未成年の方へ");
    
    public static readonly IVFMessage ConfirmAttension = new VFMessage("未成年の方は必ず\n保護者の方の同意を得てから\n購入してください");

    /// <summary>
    /// {0} is the required coin count and {1} the current count, each on its own line. NowCoin
    /// repeats only the second line, with the current amount moved to {0}, so the placeholder index
    /// shifts from 1 to 0 between the two.
    /// </summary>
    public static readonly IVFMessage RequireAndNowCoin = new VFMessage("必要なコイン：{0}\n現在のコイン：{1}");

    public static readonly IVFMessage NowCoin = new VFMessage("現在のコイン：{0}");
    
    public static readonly IVFMessage PurchaseUserCancel = new VFMessage("\n\n購入をキャンセルしました");
    
    public static readonly IVFMessage PurchasePaymentInvalid = new VFMessage("この商品は現在購入できません");
    
    public static readonly IVFMessage PurchaseComplete = new VFMessage("アイテムの購入が\n完了しました");
    
    /// <summary>
    /// The three item-failure messages here (purchases not allowed by device settings, no server
    /// response, network trouble) share one first line and add a two-line hint. The PurchaseTicket
    /// fields further down repeat the same wording, with 'ticket' in place of 'item'.
    /// </summary>
    public static readonly IVFMessage PurchasePaymentNotAllowed = new VFMessage("アイテムの購入に失敗しました\n" +
                                                               "お使いの端末の設定で\n購入が許可されていません");
    
    public static readonly IVFMessage PurchaseUnresponseWeb = new VFMessage("アイテムの購入に失敗しました\n" +
                                                           "時間を空けて\n再度お試しください");
    
    public static readonly IVFMessage PurchaseNetworkError = new VFMessage("アイテムの購入に失敗しました\n" +
                                                          "通信環境の良いところで\n再度お試しください");
    
    /// <summary>
    /// PurchaseFailed and the three receipt and double-request messages after it open with a single
    /// \n. The item-failure messages just above start directly on their first line.
    /// </summary>
    public static readonly IVFMessage PurchaseFailed = new VFMessage("\nアイテムの購入に失敗しました\n予期せぬエラーが発生しました");

    public static readonly IVFMessage PurchaseUsedReceipt = 
        new VFMessage("\nアイテムの購入に失敗しました\nこのアイテムは反映済みです");

    public static readonly IVFMessage PurchaseFraudReceipt = 
        new VFMessage("\nアイテムの購入に失敗しました\nレシートが不正です");

    public static readonly IVFMessage PurchaseDoubleRequest = 
        new VFMessage("\nアイテムの購入に失敗しました\n前回の購入処理が終了していません");

    /// <summary>
    /// Shown while a purchase waits for family approval. It tells the player that the item is not
    /// granted until that approval comes through.
    /// </summary>
    public static readonly IVFMessage PurchaseStateDefer = new VFMessage("購入にはご家族の承認が必要です\n承認されるまでアイテムは\n反映されません");

    public static readonly IVFMessage PurchaseClientInvalid = new VFMessage("お使いの端末では\nご購入いただけません");

    public static readonly IVFMessage PurchaseTicketPaymentNotAllowed = new VFMessage("チケットの購入に失敗しました\n" +
                                                               "お使いの端末の設定で\n購入が許可されていません");
    
    public static readonly IVFMessage PurchaseTicketUnresponseWeb = new VFMessage("チケットの購入に失敗しました\n" +
                                                           "時間を空けて\n再度お試しください");
    
    public static readonly IVFMessage PurchaseTicketNetworkError = new VFMessage("チケットの購入に失敗しました\n" +
                                                          "通信環境の良いところで\n再度お試しください");
    
    public static readonly IVFMessage PurchaseTicketFailed = new VFMessage("\nチケットの購入に失敗しました\n予期せぬエラーが発生しました");
    
    public static readonly IVFMessage BargainAppLaunchConfirm = new VFMessage("アプリを起動しますか？");

    /// <summary>
    /// Uses the same SiteColor splicing as NameSettingConfirmUserName. The color with its '#'
    /// stripped becomes the opening tag, and [-] closes it after the two lines of movie-finished
    /// text.
    /// </summary>
    public static readonly IVFMessage BargainMoviePlayEnd = new VFMessage("[" +
                                                         SiteSettings.SiteColor.Replace("#", string.Empty) +
                                                         "]ムービーの再生が\n完了しました[-]");

    /// <summary>
    /// Splices the stripped SiteColor into the middle of the first note, so only the present-box
    /// name sits between that tag and [-]. The second note, about a delay of around five minutes,
    /// has no tag of its own.
    /// </summary>
    public static readonly IVFMessage BargainGetCoinComment = new VFMessage("※プレゼントはマイページの\n[" +
                                                           SiteSettings.SiteColor.Replace("#", string.Empty) +
                                                           "]プレゼントBOX[-]からお受け取りください\n" +
                                                           "※プレゼントBOXに表示されるまで、" +
                                                           "\n5分ほどお時間かかる場合がございます");

    public static readonly IVFMessage ShowWebSite = new VFMessage("WEBサイトを表示しますか？");

    public static readonly IVFMessage FacebookShareComplete = new VFMessage("シェアが完了しました");
    
    public static readonly IVFMessage FacebookShareFailed = new VFMessage("シェアに失敗しました");

    public static readonly IVFMessage FollowComplete = new VFMessage("フォローが完了しました");

    public static readonly IVFMessage FollowFailed = new VFMessage("フォローに失敗しました");

    public static readonly IVFMessage NoTwitterAccount = new VFMessage("\n\nTwitterのアカウントがありません");

    public static readonly IVFMessage NoTwitterAppli = new VFMessage("フォローに失敗しました\n\n\n[000000]Twitter公式アプリが必要です");

    public static readonly IVFMessage NoGranted = new VFMessage("\n\nアクセスが拒否されました");
    
    public static readonly IVFMessage GameClose = new VFMessage("ゲームを終了しますか？");
    
    public static readonly IVFMessage GainEvidenceLabel = new VFMessage("獲得した証拠");
    
    public static readonly IVFMessage EvidenceBoxTitleLabel = new VFMessage("獲得した証拠");
    
    public static readonly IVFMessage BackToStory = new VFMessage("ストーリーへ戻る");
    
    /// <summary>
    /// NetworkMissed, ConnectionFailed, ConnectErrorAndBackToTop and ApplicationRestart share the
    /// same first line. Only the second line differs, naming the outcome: no network, a reconnect
    /// prompt, a return to the top page, or an app restart.
    /// </summary>
    public static readonly IVFMessage NetworkMissed = new VFMessage("通信に失敗しました" +
                                                   "\nネットワークに接続できません"
                                                    );
    
    public static readonly IVFMessage ConnectionFailed = new VFMessage("通信に失敗しました" +
                                                      "\n再接続しますか？"
                                                    );

    public static readonly IVFMessage ConnectErrorAndBackToTop = new VFMessage("通信に失敗しました" +
                                                      "\nTOPページに戻ります"
                                                    );
    
    public static readonly IVFMessage ApplicationRestart = new VFMessage("通信に失敗しました" +
                                                        "\nアプリを再起動します"
                                                    );
    
    /// <summary>
    /// Four literal pieces joined into one four-line message. It names the close button with the
    /// Latin word 'close', which differs from the Japanese text in PopupCloseButtonLabel.
    /// </summary>
    public static readonly IVFMessage WebViewDisplayFailed = new VFMessage("ポップアップの表示に" +
                                                            "\n失敗しました" +
                                                            "\ncloseボタンを押して" +
                                                            "\nポップアップを閉じてください"); 
    
    public static readonly IVFMessage DownloadError = new VFMessage("ダウンロードに失敗しました" +
                                                   "\nリトライしますか？");

    /// <summary>
    /// Shares its second line with ConnectErrorAndBackToTop but opens with a communication-error
    /// sentence instead of the communication-failure one.
    /// </summary>
    public static readonly IVFMessage UnexpectedErrorAndGoToTop =  new VFMessage("通信エラーが発生しました" +
                                                                        "\nTOPページに戻ります");
    
    /// <summary>
    /// Opens [b] and then a hex tag. The closing [-] ends only the hex tag; the [b] stays open to
    /// the end of the string.
    /// </summary>
    public static readonly IVFMessage ForceUpdateTitle = new VFMessage("[b][d0001f]アプリが更新されています[-]");
    
    public static readonly IVFMessage ForceUpdate = new VFMessage("重要な更新なので必ず\nアップデートをお願いいたします");
    
    public static readonly IVFMessage MaintenanceTitle = new VFMessage("[b]メンテナンスのお知らせ");
    
    /// <summary>
    /// MaintenanceTop and MaintenanceBottom both begin with the same bracketed code and mention the
    /// game title in Japanese quotation marks. The triple \n here leaves two empty lines before the
    /// maintenance notice.
    /// </summary>
    public static readonly IVFMessage MaintenanceTop = new VFMessage("[000000]いつも「フェイク」を\nお楽しみいただき\nありがとうございます" +
                                                    "\n\n\n現在メンテナンスを\n行っております");
    
    public static readonly IVFMessage MaintenanceBottom = new VFMessage("[000000]ご迷惑をおかけしますが\n復旧まで今しばらくお待ち下さい" +
                                                       "\n\n今後とも「フェイク」を\nよろしくお願いいたします");
    
    public static readonly IVFMessage MaintenanceAttention = new VFMessage("[336666]※終了日時は予告なく変更することがございます");

    public static readonly IVFMessage ApplicationFinish = new VFMessage("アプリを終了します" +
                                                        "\nよろしいですか？"
                                                    );

    /// <summary>
    /// Despite the field name, the text reports a shortage of coins, the same currency named in
    /// RequireAndNowCoin and NowCoin.
    /// </summary>
    public static readonly IVFMessage ShortageTrainingPoint = new VFMessage("コインが足りません");
    
    /// <summary>
    /// The support, re-download and data-transfer button labels each contain a \n, so every label
    /// wraps onto two lines.
    /// </summary>
    public static readonly IVFMessage UserSupportButton = new VFMessage("お問い\n合わせ");
    
    public static readonly IVFMessage RedownloadButton = new VFMessage("再ダウン\nロード");
    
    public static readonly IVFMessage TransferButton = new VFMessage("データ\n引き継ぎ");
    
    public static readonly IVFMessage FixButton = new VFMessage("決定");
    
    public static readonly IVFMessage DataTransferTitle = new VFMessage("[b]データ引き継ぎ");
    
    /// <summary>
    /// The Active and NoActive tab labels hold the same words. The Active version breaks the line
    /// after 'インストール', while the NoActive version keeps the text on one line.
    /// TransferRestoreTabLabelActive and TransferRestoreTabLabelNoActive follow the same pattern.
    /// </summary>
    public static readonly IVFMessage TransferRegistTabLabelActive  = new VFMessage("[b]初めてインストール\nした方へ");

    public static readonly IVFMessage TransferRegistTabLabelNoActive = new VFMessage("[b]初めてインストールした方へ");

    public static readonly IVFMessage TransferRestoreTabLabelActive = new VFMessage("[b]再インストール\nした方へ");

    public static readonly IVFMessage TransferRestoreTabLabelNoActive = new VFMessage("[b]再インストールした方へ");

    public static readonly IVFMessage TransferRegistFormTitle = new VFMessage("[d0001f]IDとパスワードを登録する（必須）");

    public static readonly IVFMessage TransferRegistFormBody = new VFMessage("[000000]引き継ぎに必要なIDとパスワードを\n" +
                                                               "下記フォームから登録してください");

    public static readonly IVFMessage GoogleTransferTitle = 
        new VFMessage("[d0001f]Googleアカウント連携（任意）");

    public static readonly IVFMessage GoogleTransferBody = new VFMessage("[000000]IDをGoogleアカウントに保存することができます\n" +
                                                         "連携したアカウントはパスワードのみでデータを\n引き継ぐことができます");

    public static readonly IVFMessage TransferRegistButton = new VFMessage("IDとパスワードを登録する");

    public static readonly IVFMessage GoogleTransferRegistButton = new VFMessage("アカウントを連携する");

    public static readonly IVFMessage GoogleTransferRegistAttention = new VFMessage("[333333]※ご利用頂くには[Google+]の登録が必要です");

    public static readonly IVFMessage TransferAttentionTitle = new VFMessage("[d0001f]<注意事項>");

    /// <summary>
    /// Switches between two bracketed codes inside one sentence, so only the words for ID and
    /// password sit after the second code, and the first code resumes after each of them.
    /// </summary>
    public static readonly IVFMessage TransferAttentionBodyTop = new VFMessage("[000000]データの引き継ぎには登録した[d0001f]ID[000000]と[d0001f]パスワード[000000]が\n" +
                                                          "必要です。必ず事前に登録してください。");
    /// <summary>
    /// Line breaks fall mid-word, splitting the word for password across lines, because every \n
    /// position is fixed in the literal. Changing the wording means placing each \n again by hand.
    /// </summary>
    public static readonly IVFMessage TransferAttentionBodyBottom = new VFMessage("[000000]お客様が設定したIDとパスワードは暗号化される\n" +
                                                       "ため、本アプリ事務局でも[d0001f]お客様のIDとパスワー\n" +
                                                       "ドを照合できません。[000000]登録した情報は事前にお客\n" +
                                                       "様ご自身で保管して頂くようお願いします。");

    public static readonly IVFMessage TransferRestoreTitle = new VFMessage("[d0001f]IDとパスワードで引き継ぐ");

    public static readonly IVFMessage TransferRestoreBody = new VFMessage("[000000]事前にお客様が登録したIDとパスワードを\n下記フォーム内に入力してください");

    public static readonly IVFMessage GoogleTransferRestoreTitle = new VFMessage("[d0001f]「Googleアカウント連携」で引き継ぐ");

    public static readonly IVFMessage GoogleTransferRestoreBody = new VFMessage("[000000]事前にお客様がGoogleアカウントにIDを連携して\nいる場合、下記ボタンをタップしてください\n[d0001f]※「Googleアカウント連携」には登録した\nパスワードが必要です");

    public static readonly IVFMessage GoogleTransferRestoreButton = new VFMessage("アカウント連携で引き継ぐ");

    public static readonly IVFMessage TransferRestoreAttentionBodyTop = new VFMessage("[000000]異なるOS[iOS⇔Android]へ引き継ぎを行うと\n[d0001f]無料有料ダイヤ・プレゼントBOXのアイテムが\n" +
                                                                    "消滅します。[000000]予めご了承ください。");

    /// <summary>
    /// Matches the first part of TransferAttentionBodyBottom, with the same mid-word break, but
    /// stops before its request that players keep their ID and password.
    /// </summary>
    public static readonly IVFMessage TransferRestoreAttentionBodyBottom = new VFMessage("[000000]お客様が設定したIDとパスワードは暗号化される\n" +
                                                                        "ため、本アプリ事務局でも[d0001f]お客様のIDとパスワー\n" +
                                                                        "ドを照合できません。");

    public static readonly IVFMessage TransferRestoreButton = new VFMessage("引き継ぐ");

    public static readonly IVFMessage GoogleTransferRegistCompleteTitle = new VFMessage("[b]アカウント連携が\n完了しました");

    public static readonly IVFMessage GoogleTransferRegistCompleteBody = new VFMessage("引き継ぎにはパスワードが必要です\n" +
                                                         "必ず登録をお願いします");

    public static readonly IVFMessage GoogleTransferRegistError =
        new VFMessage("[d0001f]連携に失敗しました\n\n[000000]アカウント連携には\nGoogleアカウントへのアクセスを\n承認する必要があります");

    /// <summary>
    /// The 6–15 ID length stated here is repeated in IdCountError, and the 6–24 password length in
    /// InputPasswordAttention is repeated in PasswordCountError. Changing either limit means
    /// editing both strings of that pair.
    /// </summary>
    public static readonly IVFMessage InputPrivateCodeAttention = new VFMessage("[333333]※半角英数字「6文字」以上「15文字」以下");

    public static readonly IVFMessage InputPasswordAttention = new VFMessage("[333333]※半角英数字「6文字」以上「24文字」以下");

    /// <summary>
    /// The ID and password Title fields end with the word for 'input' before the colon. The
    /// matching ModifyTitle fields drop that word and otherwise use the same label text.
    /// </summary>
    public static readonly IVFMessage InputPrivateCodeTitle = new VFMessage("[d0001f]ID入力：");

    public static readonly IVFMessage InputPasswordTitle = new VFMessage("[d0001f]パスワード入力：");

    public static readonly IVFMessage InputConfirmPasswordTitle = new VFMessage("[d0001f]パスワード入力（確認）：");

    public static readonly IVFMessage InputPrivateCodeModifyTitle = new VFMessage("[d0001f]ID：");

    public static readonly IVFMessage InputPasswordModifyTitle = new VFMessage("[d0001f]パスワード：");

    public static readonly IVFMessage InputConfirmPasswordModifyTitle = new VFMessage("[d0001f]パスワード（確認）：");

    public static readonly IVFMessage ModifyPrivateCodePopupTitle = 
        new VFMessage("[b][d0001f]IDを変更する");

    public static readonly IVFMessage ModifyPrivateCodeBody = new VFMessage("[000000]変更したいIDを入力してください");

    public static readonly IVFMessage ModifyPasswordPopupTitle = 
        new VFMessage("[b][d0001f]パスワードを変更する");

    public static readonly IVFMessage InputPasswordBody = new VFMessage("[000000]現在のパスワードを入力してください");

    public static readonly IVFMessage InputNewPasswordBody = new VFMessage("[000000]新しいパスワードを入力してください");

    public static readonly IVFMessage PrivateCodeTitle = new VFMessage("[000000]入力したID");

    public static readonly IVFMessage CurrentPrivateCodeTitle = new VFMessage("[000000]現在のID");

    public static readonly IVFMessage InputNewPrivateCodeTitle = new VFMessage("[000000]新しいID");

    public static readonly IVFMessage CurrentPasswordTitle = new VFMessage("[000000]現在のパスワード");

    public static readonly IVFMessage InputPasswordDisplayTitle = new VFMessage("[000000]入力したパスワード");
    
    public static readonly IVFMessage InputNewPasswordTitle = new VFMessage("[000000]新しいパスワード");

    public static readonly IVFMessage ScreenShotAttention = new VFMessage("[333333]この画面をスクリーンショット等で\n必ず保管してください");

    /// <summary>
    /// The three confirmation titles below put a bracketed code before [b], the reverse of the
    /// [b]-first order used in fields such as ForceUpdateTitle, and none of them closes either tag.
    /// </summary>
    public static readonly IVFMessage ConfirmPopupPasswordTitle = 
        new VFMessage("[000000][b]パスワードを変更します\nよろしいですか？");

    public static readonly IVFMessage ConfirmPopupPrivateCodeTitle = 
        new VFMessage("[000000][b]IDを変更します\nよろしいですか？");

    public static readonly IVFMessage ConfirmPopupRegistTitle = 
        new VFMessage("[000000][b]下記の内容で登録します\nよろしいですか？");

    public static readonly IVFMessage RegistedIdAndPassword = new VFMessage("[000000]IDとパスワードは登録済みです");

    /// <summary>
    /// Closes [b] with [/b] and then restarts the first bracketed code, so only the word for
    /// re-linking is bold and the text after it returns to the first code.
    /// </summary>
    public static readonly IVFMessage RegistInfoModifyAttention = new VFMessage("[000000]※Googleアカウント連携済のIDかパスワードの変更を\n行った場合、Googleアカウントの[b][d0001f]再連携[/b][000000]が必要です");

    public static readonly IVFMessage RegistTransferInfoCompleteTitle = new VFMessage("[d0001f]IDとパスワードの\n登録が完了しました");

    public static readonly IVFMessage ModifyPrivateCodeCompleteTitle = new VFMessage("[d0001f]IDの変更が完了しました");

    public static readonly IVFMessage ModifyPasswordCompleteTitle = new VFMessage("[d0001f]パスワードの変更が\n完了しました");
    
    /// <summary>
    /// Carries the same cross-OS warning as TransferRestoreAttentionBodyTop, except for a slash
    /// between the free and paid labels. RestoreAttentionBodyBottom repeats this exact text. Each
    /// field is a separate VFMessage, so editing one does not change the others.
    /// </summary>
    public static readonly IVFMessage RestoreAttentionBodyTop = new VFMessage("[000000]異なるOS[iOS⇔Android]へ引き継ぎを行うと\n[d0001f]無料/有料ダイヤ・プレゼントBOXのアイテムが\n" +
                                                            "消滅します。[000000]予めご了承ください。");
    
    public static readonly IVFMessage RestoreAttentionBodyBottom = new VFMessage("[000000]異なるOS[iOS⇔Android]へ引き継ぎを行うと\n[d0001f]無料/有料ダイヤ・プレゼントBOXのアイテムが\n" +
                                                               "消滅します。[000000]予めご了承ください。");

    public static readonly IVFMessage PrivateCodeModifyButton = new VFMessage("[ffffff]IDを変更する");

    public static readonly IVFMessage PasswordModifyButton = new VFMessage("[ffffff]パスワードを変更する");

    /// <summary>
    /// All the ID and password error messages from here to PasswordIncorrectError open with the
    /// same eight-digit bracketed code, not the six-digit form used elsewhere in this class.
    /// </summary>
    public static readonly IVFMessage IdCountError = new VFMessage("[ff0000ff]IDは半角英数「6文字」以上「15文字」以下で\n入力してください");

    public static readonly IVFMessage IdDuplicateError = new VFMessage("[ff0000ff]入力したIDは既に使用されています");
    
    public static readonly IVFMessage IdEmptyError = new VFMessage("[ff0000ff]IDが入力されていません");

    public static readonly IVFMessage IdSameError = new VFMessage("[ff0000ff]現在のIDと入力したIDが同一です\n別のIDを入力してください");

    public static readonly IVFMessage IdNotExistError = new VFMessage("[ff0000ff]入力したIDは存在しません\n再度お確かめください");

    public static readonly IVFMessage PasswordCountError = new VFMessage("[ff0000ff]パスワードは半角英数「6文字」以上「24文字」以下で\n入力してください");

    public static readonly IVFMessage PasswordEmptyError = new VFMessage("[ff0000ff]パスワードが入力されていません");

    public static readonly IVFMessage PasswordDiffError = new VFMessage("[ff0000ff]パスワードと確認パスワードの\n入力内容が違います");

    public static readonly IVFMessage PasswordIncorrectError = new VFMessage("[ff0000ff]パスワードが違います");

    public static readonly IVFMessage TransferErrorTitle = new VFMessage("引き継ぎに失敗しました");
    
    public static readonly IVFMessage TransferInvalidMessage = new VFMessage("一定時間操作が行われなかったため\n登録を完了できませんでした\n再度やり直してください");

    public static readonly IVFMessage GoogleTransferPasswordError = new VFMessage("[000000]入力したパスワードに\n不備があります");

    public static readonly IVFMessage TransferSuccessBody = new VFMessage("データ引き継ぎが\n完了しました");

    /// <summary>
    /// Reports that the entered transfer ID is the same as the current one. IdSameError, used with
    /// the ID-change form, says something similar in its own wording.
    /// </summary>
    public static readonly IVFMessage TransferAccountErrorTitle = new VFMessage("現在の引き継ぎIDと\n入力した引き継ぎIDが同一です");

    public static readonly IVFMessage GoogleTransferLoadErrorTitle = new VFMessage("[d0001f]連携に失敗しました");

    public static readonly IVFMessage GoogleTransferLoadErrorBody = new VFMessage("[000000]Googleアカウントに\n保存データがありませんでした\n\nアカウントをご確認ください");

    /// <summary>
    /// Same text as ReDownloadOkButtonLabel, and PopupNoButtonLabel matches
    /// ReDownloadNoButtonLabel, just as PopupOkButtonLabel matches ButtonOk. Each field holds its
    /// own VFMessage instance, so editing one of a pair leaves the other unchanged.
    /// </summary>
    public static readonly IVFMessage PopupYesButtonLabel = new VFMessage("はい");

    public static readonly IVFMessage PopupNoButtonLabel = new VFMessage("いいえ");

    public static readonly IVFMessage PopupCloseButtonLabel = new VFMessage("閉じる");

    public static readonly IVFMessage PopupOkButtonLabel = new VFMessage("OK");
    
    /// <summary>
    /// The texts from here to the end of the class are short promotional lines. They contain
    /// pictograph characters and no bracket tags. ThreeDaysLeft, SevenDaysLeft and TenDaysLeft each
    /// split into two lines with \n.
    /// </summary>
    public static readonly IVFMessage StaminaRecover = 
        new VFMessage("スタミナが全回復したよ✨お仕事をプレイしよう❤");

    public static readonly IVFMessage ThreeDaysLeft = new VFMessage("嘘つきだらけの芸能界で、アナタは夢を掴めるか⁉\nまずはストーリーを読んでみよう✨");

    public static readonly IVFMessage SevenDaysLeft = new VFMessage("アナタはもう、芸能人の嘘に気づいた❓\nアヤシイ疑惑を暴いてスッキリしよう✨");

    public static readonly IVFMessage TenDaysLeft = new VFMessage("篤史「やっぱり他の男より俺が良いだろ？ヨリは戻さないけどな」\nムカつく業界人をダウト❗");

    public static readonly IVFMessage TicketRemain = new VFMessage("今すぐストーリーを読めるチケットがあるよ❤アナタの目で嘘を見抜こう✨");

    public static readonly IVFMessage EventStaminaRecover = 
        new VFMessage("Ｅスタミナが全回復したよ❤今すぐイベントお仕事をプレイしよう✨");

    /// <summary>
    /// This is the only field in the class built with a second constructor argument, 11. What that
    /// value controls lies in VFMessage; nothing else in this class passes or reads it.
    /// </summary>
    public static readonly IVFMessage EventBattleOfferStaminaRecover = 
       new VFMessage("オファースタミナが全回復したよ❤今すぐイベントに参加して、オファーを成功させよう✨", 11);
}
