/*
 * Holds tutorial popup texts for an event flow as shared read-only message objects, and also wraps
 * a single Japanese string as a message of this class. The base class reads the text through the
 * two overridden properties at the end. The static fields are built as VFMessage instances, so
 * this class's own fields and properties do not apply to them.
 */
using UnityEngine;
using LANNEZO.Core;

public class EventTutorialMessage : AbstractVFMessage {
	private string _Japanese;
	private string _English;

	/// <summary>
	/// Passing the Japanese string twice means the English property returns the same text, so no
	/// separate translation is needed.
	/// </summary>
	public EventTutorialMessage (string japanese) : this(japanese, japanese)
	{}

	private EventTutorialMessage (string japanese, string english) {
		_Japanese = japanese;
		_English = english;
	}

	/// <summary>
	/// Each text keeps its bracketed markers, [-] closers and \n line breaks inline, and is passed
	/// to VFMessage unchanged.
	/// </summary>
	public static readonly IVFMessage EventPlayPopup =
		new VFMessage("[ffffff]さっそくイベントを\nプレイしてみましょう\n\nまずは[d0001f]【チーム編成】[-]をTap");

	public static readonly IVFMessage EventDeckEditPopup =
		new VFMessage("[ffffff]ここでは[d0001f]イベントメンバー[-]を\n選ぶ事ができます\n今回はおまかせで\n[d0001f]チームを編成[-]しましょう");

	public static readonly IVFMessage EventDeckFixPopup =
		new VFMessage("[ffffff]チームの編成が出来ました！\nあなたと一緒に\n[d0001f]イベントお仕事[-]にいく[d0001f]メンバー[-]を\n選びましょう");

	public static readonly IVFMessage EventDeckEditAutoButton =
		new VFMessage("[ffffff]おまかせ");

	public static readonly IVFMessage EventRoutineMemberSelectPopup =
		new VFMessage("[ffffff]メンバー[d0001f]4人[-]を\nTapして選びましょう");

	public static readonly IVFMessage EventRoutinePopup =
		new VFMessage("[ffffff]浮いているカプセルを\n[d0001f]Tap[ffffff]して全て集めよう！");
	public static readonly IVFMessage EventRoutinePopupSpecial =
		new VFMessage("[ffffff]ときどきスペシャルな\n[d0001f]虹色のカプセル[ffffff]が登場☆\n\n他のカプセルよりも\nたくさんの報酬がもらえます！");

	public static readonly IVFMessage EventOfferOccurPopup =
		new VFMessage("[ffffff]イベントお仕事をすると\nたまに[d0001f]オファー[-]へ\n挑戦することができます");

	public static readonly IVFMessage OfferGoodCountPopup =
		new VFMessage("[ffffff][d0001f]予想いいね♪数[-]が\n[5acdc8]目標いいね♪数[-]を\n超えられるようにしましょう");

	public static readonly IVFMessage OfferStaminaPopup =
		new VFMessage("[ffffff]オファー体力の消費数によって\n[d0001f]予想いいね♪数[-]が\n上昇します");

	public static readonly IVFMessage BigOfferPopup =
		new VFMessage("[ffffff]さらにランダムで\n[d0001f]ビッグオファー[-]に\n挑戦することができます\n\nビッグオファーは大量にイベントptを\nGETできるチャンスです");

	public static readonly IVFMessage EventTutorialEndPopup =
		new VFMessage("[ffffff]お仕事とオファーで\nイベントptを\nたくさん貯めましょう");

	/// <summary>
	/// Both getters return exactly what the constructor stored, null included.
	/// </summary>
	protected override string Japanese {
		get {
			return _Japanese;
		}
	}

	protected override string English {
		get {
			return _English;
		}
	}
}
