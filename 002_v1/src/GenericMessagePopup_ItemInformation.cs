/*
 * Shows the title, description and animation clip of one reward type, each looked up from the type
 * through SeasonalUtils, with a localized OK close button.
 */
using UnityEngine;
using v1;

public class GenericMessagePopup_ItemInformation : GenericMessagePopup
{
	[SerializeField]
	private tk2dSpriteAnimator mainSprite;

	protected override void Start()
	{
		base.Start();
		SetCloseButtonText(Localization.res.OK.ToUpper());
	}

	public void SetupPopup(RewardType type)
	{
		Localization.setLocalizeText(node, "Title", SeasonalUtils.GetTitle(type));
		Localization.setLocalizeText(node, "Text", SeasonalUtils.GetDescription(type));
		mainSprite.Play(SeasonalUtils.GetClipString(type));
	}
}
