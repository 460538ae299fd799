/*
 * Loading screen that shows a percentage passed in through ActionWithParam and a random config
 * tip. It parks the shared left panel off-screen and fades the overlay in step with the view
 * transitions.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingView : View
{
	public Text tipText;
	InventoryLeft loadingLeft;
	public Text processText;

	private float timeFake;

	void Awake()
	{
		loadingLeft = SingletonMono<StartGameManager>.instance.left;
	}

	public override void ActionWithParam(object param)
	{
		// param must be a boxed float; any other type throws on the unboxing cast. The "00" format
		// pads to two digits, so 7.6 shows as "08%" and 100 shows as "100%".
		float process = (float)param;
        processText.text = process.ToString("00")+"%";
        base.ActionWithParam(param);
	}

	protected override void SetupBasicComponents()
	{
		loadingLeft.GetComponent<RectTransform>().localPosition = new Vector3(-1500f - SingletonMono<StartGameManager>.instance.actualLeftWidth / 2,
			loadingLeft.GetComponent<RectTransform>().localPosition.y, 0);
		base.SetupBasicComponents();
	}

	public override bool PreWalkIn()
	{
		processText.text = "00%";
		// No tip is shown in the scene named "BootScene"; in other scenes a tip is picked from the
		// config records.
		if (SceneManager.GetActiveScene().name == "BootScene")
		{
			tipText.text = string.Empty;
		}
		else
		{
			// Random.Range with ints excludes the upper bound, so any record index can be chosen.
			ConfigTipsRecord tips = ConfigManager.configTips.records[UnityEngine.Random.Range(0, ConfigManager.configTips.records.Count)];
			tipText.text = "Tips: " + tips.description;
		}
		SingletonMono<StartGameManager>.instance.fadeImage.FadeOut(0.5f);
		return base.PreWalkIn();
	}

	public override bool PreWalkOut()
	{
		SingletonMono<StartGameManager>.instance.fadeImage.FadeIn(0.5f);
		return base.PreWalkOut();
	}
}
