/*
 * Plays an offer appearance effect. Create instantiates the prefab from Resources under the given
 * parent, or under the scene's UIRoot, and returns the controller inside it. PlayAnimation stores
 * the callbacks and offer type and starts SetData. SetData sets sprite names, picks the normal or
 * special clip, shows the comment, activates the objects for the card's attribute, requests the
 * bust-up images and plays the clip. OnAniamtionEnd runs the finish callback and destroys the
 * whole instance. In tutorial mode, StopAnimation halts playback and ResumeAnimation restarts from
 * RESUME_FRAME.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventOfferAppearEffectController : MonoBehaviour
{
	const string PREFAB_PATH = "EventOfferAppearEffect";
	/// <summary>
	/// The AnimationState time in seconds that ResumeAnimation seeks to before replaying.
	/// </summary>
	const float RESUME_FRAME = 3.3f;

	Action OnAnimationFinish;
	GameObject RootObject;
	AnimationIndex animationIndex;
	
	[SerializeField] private Animation AnimRoot;
	[SerializeField] private UITexture CharaImage;
	[SerializeField] private UITexture CharaShadowImage;
	[SerializeField] private UISprite OfferTypeText;
	[SerializeField] private UISprite OfferTypeTitleBase;
	[SerializeField] private UILabel CharaComment;
	
	int OfferType = 1;

	enum AnimationIndex
	{
		NORMAL = 0,
		SPECIAL = 1,
	}
	
	/// <summary>
	/// Holds clip names in AnimRoot's state order; NORMAL=0 and SPECIAL=1 index into it.
	/// </summary>
	List<string> animationNameList = new List<string> ();

	[SerializeField] List<GameObject> PassionObjects = new List<GameObject>();
	[SerializeField] List<GameObject> CoolObjects = new List<GameObject>();
	[SerializeField] List<GameObject> PureObjects = new List<GameObject>();

	enum Attribute
	{
		PASSION = 1,
		COOL,
		PURE
	}
	
	/// <summary>
	/// Marks which attribute group's objects SetAttribute leaves active.
	/// </summary>
	bool isPssion;
	bool isCool;
	bool isPure;
	bool changeColorFlag;
	bool tutorialFlag;
	Action OnTutorialStop;

	public static EventOfferAppearEffectController Create (GameObject parentObj = null)
	{
		if (null == parentObj)
		{
			// Falls back to the scene's UIRoot when no parent is passed.
			var uiRoot = FindObjectOfType<UIRoot>();
			if (null != uiRoot)
			{
				parentObj = uiRoot.gameObject;
			}
		}

		GameObject prefab = (GameObject)Resources.Load (PREFAB_PATH);
		// If no parent is passed and no UIRoot is found, parentObj is still null here.
		var obj = Instantiate(prefab, Vector3.zero, Quaternion.identity, parentObj.transform) as GameObject;
		obj.name = PREFAB_PATH;
		
		var controller = obj.GetComponentInChildren<EventOfferAppearEffectController>();
		// The controller may sit on a child, so the prefab root is kept to destroy the whole
		// effect.
		controller.RootObject = obj;
		
		return controller;

	}

	public void PlayAnimation (EventBattleOffer data, Action endCallback, bool tutorialFlag = false, Action tutorialCallback = null)
	{
		OnAnimationFinish = endCallback;
		OfferType = data.offer_type;
		this.tutorialFlag = tutorialFlag;
		OnTutorialStop = tutorialCallback;
		StartCoroutine( SetData ( data.m_card_id, data.attribute, data.evolve_illust_flag, data.comment ) );
	}

	public IEnumerator SetData (long cardId, int attribute, bool evolvedFlag, string charaComment)
	{
		// Sprite names end with the offer type, so type 2 uses
		// object_event_offer_appear_effect_text_2.
		OfferTypeText.spriteName = string.Format ("object_event_offer_appear_effect_text_{0}", OfferType);
		OfferTypeTitleBase.spriteName = string.Format ("object_offer_event_offer_appear_effect_title_base_{0}", OfferType);
		// Offer type 2 selects the special clip, and any other value selects the normal one.
		switch (OfferType) {
			case 1:
				animationIndex = AnimationIndex.NORMAL;
				break;
			case 2:
				animationIndex = AnimationIndex.SPECIAL;
				break;
			default:
				animationIndex = AnimationIndex.NORMAL;
				break;
		}

		CharaComment.text = charaComment;

		SetAttribute (attribute);

		// SetCharaImage only issues the loads and yields one frame, so the clip starts a frame
		// later, not once the images arrive.
		yield return StartCoroutine (SetCharaImage (cardId, evolvedFlag));
		PlayAnimation (animationIndex);
	}

	IEnumerator SetCharaImage (long cardId, bool evolvedFlag)
	{
		SingletonBehaviour<ImageLoader>.Instance.LoadCardImage (ImageLoader.CardImageType.BUSTUP, CharaImage, cardId, evolvedFlag, delegate (bool isComplete) {
		});

		SingletonBehaviour<ImageLoader>.Instance.LoadCardImage (ImageLoader.CardImageType.BUSTUP, CharaShadowImage, cardId, evolvedFlag, delegate (bool isComplete) {
		});
		yield return null;
	}

	void SetAttribute (int attribute)
	{
		// Values 1 to 3 select an attribute group, and any other value shows the passion objects.
		switch ((Attribute)attribute) {
			case Attribute.PASSION:
				isPssion = true;
				break;
			case Attribute.COOL:
				isCool = true;
				break;
			case Attribute.PURE:
				isPure = true;
				break;

			default:
				isPssion = true;
				break;
		}

		SetActiveListObj (PassionObjects, isPssion);
		SetActiveListObj (CoolObjects, isCool);
		SetActiveListObj (PureObjects, isPure);
	}

	void SetActiveListObj (List<GameObject> objList, bool isActive)
	{
		foreach (var obj in objList) {
			obj.SetActive (isActive);
		}
	}

	void OnAniamtionEnd ()
	{
		// Without a finish callback the effect is also not destroyed.
		if (OnAnimationFinish == null) {
			return;
		}

		OnAnimationFinish ();

		Destroy (RootObject);
	}

	void PlaySE_01 ()
	{
		AnimationSoundPlayer.PlaySE (ResourceSE.SE_POWERUP_05);
	}

	void PlaySE_02 ()
	{
		AnimationSoundPlayer.PlaySE (ResourceSE.SE_NEWCARD_02);
	}

	void PlayAnimation (AnimationIndex animIndex)
	{
		// Clip names are collected once, on the first play.
		if (animationNameList == null || animationNameList.Count == 0) {
			animationNameList = new List<string> ();
			foreach (AnimationState animIterator in AnimRoot) {
				animationNameList.Add (animIterator.name);
			}
		}

		animationIndex = animIndex;
		var animKey = animationNameList [(int)animIndex];

		AnimRoot.Play (AnimRoot [animKey].clip.name);
	}

	void StopAnimation ()
	{
		// Acts only in tutorial mode with a stop callback set.
		if (!tutorialFlag || OnTutorialStop == null) {
			return;
		}
		
		AnimRoot.Stop ();
		OnTutorialStop ();
	}

	public void ResumeAnimation ()
	{
		if (!tutorialFlag) {
			return;
		}
		
		var animKey = animationNameList [(int)animationIndex];
		// The time is set before replaying so playback continues from RESUME_FRAME instead of the
		// clip's start.
		AnimRoot [animKey].time = RESUME_FRAME;
		PlayAnimation (animationIndex);
	}
}
