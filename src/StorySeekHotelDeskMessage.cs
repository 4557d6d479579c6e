/*
 * Defines a message type that returns a stored Japanese or English text through the property
 * overrides of AbstractVFMessage, and holds a set of static read-only messages for the hotel desk
 * scene, each built as a VFMessage from a single Japanese string.
 */
using LANNEZO.Core;

public class StorySeekHotelDeskMessage : AbstractVFMessage
{
	private string _Japanese;
	private string _English;

	/// <summary>
	/// Passes the one string as both texts, so English yields the same Japanese text; only the
	/// private constructor can set the two apart.
	/// </summary>
	public StorySeekHotelDeskMessage (string japanese) : this(japanese, japanese)
	{}

	private StorySeekHotelDeskMessage (string japanese, string english)
	{
		_Japanese = japanese;
		_English = english;
	}

	public static readonly IVFMessage Plot1 = new VFMessage (
		"（次回作のあらすじが書いてある）");

	public static readonly IVFMessage Plot2 = new VFMessage (
		"（『天才科学者ＶＳ天才心理学者。古都で起きる殺人事件。食い違う推理…どちらが真相を見抜けるか』…）");

	public static readonly IVFMessage Plot3 = new VFMessage (
		"（お、おもしろそう！）");

	public static readonly IVFMessage Novel1 = new VFMessage (
		"（『城崎剛渾身のデビュー作』…）");
	
	public static readonly IVFMessage Novel2 = new VFMessage (
		"（これってゴーストライターだって名乗りを上げてる人だよね。なんでここにあるんだろう…）");
	
	public static readonly IVFMessage Novel3 = new VFMessage (
		"（まさか…気になって読んでるとか？）");

	public static readonly IVFMessage Memo1 = new VFMessage (
		"（『京都、普通、23000』って書いてある…）");

	public static readonly IVFMessage Memo2 = new VFMessage (
		"（これはもしや銀行の口座番号！？）");

	public static readonly IVFMessage Clock = new VFMessage (
		"（部屋に備え付けのシンプルな置時計。意外と加賀美さんも時間を気にしてるのかな？）");

	public static readonly IVFMessage NotePc = new VFMessage (
		"（これで執筆してるんだ。電源は落ちてる…）");
	
	protected override string Japanese {get{ return _Japanese; } }
	protected override string English { get { return _English; } }
}
