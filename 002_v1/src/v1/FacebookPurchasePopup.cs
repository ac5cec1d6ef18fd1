/*
 * Shows a popup describing a purchase event from a colon-separated message. The message is handed
 * to Init, and Start reads it afterwards, so Init must run first. Start fills in default reward
 * texts, then uses the first field to pick one of four event kinds. Each kind sets the title,
 * body, checkmark animation, gold tint and signed gold amount. The third field is shown as the
 * reference number, and the close and OK buttons both despawn the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using jsonDict = System.Collections.Generic.Dictionary<string, object>;

namespace v1 {
public class FacebookPurchasePopup : BaseBigPopup {

	private Button buttonOK;
	private Button buttonClose;

	private tk2dTextMesh titleText;
	private tk2dTextMesh detailText;
	private tk2dTextMesh refId;
	private tk2dTextMesh refTitle;

	/// <summary>
	/// Message from Init: field 0 is the event kind, field 1 the gold amount and field 2 the
	/// reference; Start reads all three.
	/// </summary>
	private string rawMessage;

	public FacebookPurchasePopup() {

	}

	private void Start() {
		node = transform.Find("TransformNode");
		buttonClose = node.Find("ButtonClose").gameObject.GetComponent<Button>();
		buttonOK = node.Find("ButtonOK").gameObject.GetComponent<Button>();
		buttonOK.SetText(Localization.res.OK.ToUpper());

		// These default reward title and body texts stay only when the event kind matches none of
		// the cases below.
		Localization.setLocalizeText(node, "Title", Localization.res.RewardTitle.ToUpperInvariant());

		string detail = Localization.res.RewardDetail;
		// The "[Level]" placeholder becomes the player's current level id before the text is
		// upper-cased.
		detail = detail.Replace("[Level]", UserInfoManager.UserInfo.levelId.ToString());
		detail = detail.ToUpperInvariant();
		Localization.setLocalizeText(node, "Body", detail);

		Localization.setLocalizeText(node, "Ref", Localization.res.ReferenceNumber.ToUpperInvariant());

		tk2dAnimatedSprite checkmarkGraphic = node.Find("Bg2").Find("Checkmark").GetComponent<tk2dAnimatedSprite>();
		tk2dSprite goldChange = node.Find("Bg2").Find("Gold").GetComponent<tk2dSprite>();
		tk2dTextMesh goldChangePositive = node.Find("Bg2").Find("GoldPositive").GetComponent<tk2dTextMesh>();
		tk2dTextMesh goldChangeNegative = node.Find("Bg2").Find("GoldNegative").GetComponent<tk2dTextMesh>();

		// For example, "refund:50:R1" splits into {"refund","50","R1"}, so the negative text shows
		// "-50" and the reference shows "R1".
		string[] msgSplit = rawMessage.Split( ':' );
		switch(msgSplit[0]) {
			// Both credit kinds play "enable", show the gold icon at full colour and put the
			// amount in the positive text while clearing the negative one.
			case "charge":
				Localization.setLocalizeText(node, "Title", Localization.res.FacebookPurchaseSuccessTitle.ToUpper());
				Localization.setLocalizeText(node, "Body", Localization.res.FacebookPurchaseSuccess.ToUpper());
				checkmarkGraphic.Play("enable");
				goldChange.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
				goldChangePositive.text = msgSplit[1];
				goldChangePositive.Commit();
				goldChangeNegative.text = string.Empty;
				goldChangeNegative.Commit();
				break;
			case "chargeback_reversal":
				Localization.setLocalizeText(node, "Title", Localization.res.FacebookPurchaseSuccessTitle.ToUpper());
				Localization.setLocalizeText(node, "Body", Localization.res.FacebookPurchaseChargeBackReversal.ToUpper());
				checkmarkGraphic.Play("enable");
				goldChange.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
				goldChangePositive.text = msgSplit[1];
				goldChangePositive.Commit();
				goldChangeNegative.text = string.Empty;
				goldChangeNegative.Commit();
				break;
			// Both debit kinds play "disable", grey the gold icon and prefix the amount with "-"
			// in the negative text while clearing the positive one.
			case "chargeback":
				Localization.setLocalizeText(node, "Title", Localization.res.FacebookPurchaseChargeBackTitle.ToUpper());
				Localization.setLocalizeText(node, "Body", Localization.res.FacebookPurchaseChargeBack.ToUpper());
				checkmarkGraphic.Play("disable");
				goldChange.color = new Color( 0.5f, 0.5f, 0.5f, 1.0f );
				goldChangeNegative.text = "-" + msgSplit[1];
				goldChangeNegative.Commit();
				goldChangePositive.text = string.Empty;
				goldChangePositive.Commit();
				break;
			case "refund":
				Localization.setLocalizeText(node, "Title", Localization.res.FacebookPurchaseRefundTitle.ToUpper());
				Localization.setLocalizeText(node, "Body", Localization.res.FacebookPurchaseRefund.ToUpper());
				checkmarkGraphic.Play("disable");
				goldChange.color = new Color( 0.5f, 0.5f, 0.5f, 1.0f );
				goldChangeNegative.text = "-" + msgSplit[1];
				goldChangeNegative.Commit();
				goldChangePositive.text = string.Empty;
				goldChangePositive.Commit();
				break;
		}

		// The reference is set after the switch, so it appears even for an unmatched kind.
		refId = node.Find("RefID").gameObject.GetComponent<tk2dTextMesh>();
		refId.text = msgSplit[2];
		refId.Commit();

		btnList.Add(buttonClose);
		btnList.Add(buttonOK);

		toShow = true;
	}

	public override void Init(string param) {
		base.Init(param);
		rawMessage = param;
	}

	/// <summary>
	/// Returns true when the close or OK button consumed the input and despawned the popup, and
	/// false while it is already marked for destruction.
	/// </summary>
	public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray) {
		if(toDestroy) {
			return false;
		}

		if(buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray)) {
			PopupManager.inst.DespawnPopup(this, false);
			return true;
		}

		if(buttonOK != null && buttonOK.ProcessInput(pressed, hold, released, ray)) {
			PopupManager.inst.DespawnPopup(this, false);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Left empty, so this popup ignores scene-state messages.
	/// </summary>
	protected override void CheckSceneStateMessage() {
		return;
	}
}
}
