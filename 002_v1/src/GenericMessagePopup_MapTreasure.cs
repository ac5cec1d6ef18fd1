/*
 * Runs a chest countdown popup: Start finds the timer text and sets the localized text, and every
 * Update after SetupChestData redraws the chest's remaining time. The popup closes itself once
 * that time runs out.
 */
using UnityEngine;
using v1;

public class GenericMessagePopup_MapTreasure : GenericMessagePopup
{
	private tk2dTextMesh timer;

	private ChestUnitController chestData;

	protected override void Start()
	{
		base.Start();
		timer = transform.Find("TransformNode/Timer/time").GetComponent<tk2dTextMesh>();
		SetupLocalization();
		JCGenericEvents.Inst().EnterPopup("MapChestPopup");
	}

	public void SetupChestData(ChestUnitController chestData)
	{
		this.chestData = chestData;
	}

	private void SetupLocalization()
	{
		SetDescriptionText(Localization.res.RETENTION_ComeBackChestText);
		SetOKButtonText(Localization.res.OK);
	}

	private void UpdateCountdownText()
	{
		System.TimeSpan remainingTime = chestData.GetRemainingTime();
		timer.text = SeasonalUtils.ConvertTimeSpanToNumberFormat(remainingTime);
		// Zero or negative time closes the popup, so a chest that has already expired closes it on
		// the first Update.
		if (remainingTime.TotalSeconds <= 0.0)
		{
			ClosePopup();
		}
	}

	public override void Update()
	{
		if (chestData != null)
		{
			UpdateCountdownText();
		}
		base.Update();
	}
}
