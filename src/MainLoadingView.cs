/*
 * Animates a loading bar's width and an effect transform's x position from start to end values,
 * and shows a random tip. When Loader reports no previous or current level, it uses
 * startupProSpeed instead.
 */
using System;
using UnityEngine;
using Howin;

public class MainLoadingView : MonoBehaviour
{
	public UISprite bar;
	public Transform effect;

	public float barFrom ;
	public float barTo;
	public float effectFrom ;
	public float effectTo ;

	[HowinInspectorLabel("进度条速度")]
	public float proSpeed = 0.3f;
	[HowinInspectorLabel("初始化进度条速度")]
	public float startupProSpeed = 0.2f;
	private float proCount = 0;

	public UILabel tipLab;
	public string[] tipList;

	void Awake()
	{
		tipLab.text = tipList[UnityEngine.Random.Range(0, tipList.Length)];
		InitPro();
	}

	void Update()
	{
		// Progress grows by proSpeed per second and is clamped at 1, so at 0.3 the bar fills in
		// about 3.3 seconds.
		proCount += proSpeed * Time.deltaTime;
		proCount = Mathf.Clamp01(proCount);
		bar.width = Mathf.RoundToInt( Mathf.Lerp(barFrom, barTo, proCount));

		Vector3 effectPos = effect.localPosition;
		effectPos.x = Mathf.Lerp(effectFrom, effectTo, proCount);
		effect.localPosition = effectPos;
	}

	private void InitPro()
	{
		if (Loader.GetLastLevel().Length == 0)
		{
			if (Loader.GetLevel().Length == 0)
			{
				proSpeed = startupProSpeed;
			}
		}
	}
}
