/*
 * Drives one level entry on the level screen. InitLevel must run first: it stores the level and
 * highest-level values, picks the sky model and rotating icon from level data, and sets the name
 * number and the saved star count. SetIconRotate relies on the index that SetIcon saved.
 * SetStarMovie replays newly earned stars after a delay set by LevelView, and HideStarMovie stops
 * those tweens and particles.
 */
using UnityEngine;
using Joyment;
using Howin;


public class LevelViewItem : MonoBehaviour {
	[HideInInspector]
	public int		levelInd;

	public UILabel	levelName;

	public LevelViewItemModel[]	modelList; 

	public GameObject[] rotIconList;

	public GameObject[] starList;
	public GameObject[] starBackList;
	public Material diZuoLockMat;
	public Material diZuoUnLockMat;

	public GameObject[] starParticle;

	private int listInd		= 0;
	private int levelMax	= 0;

	private bool isStarMovieShow = false;

	public int curStarNum1 = 0;
	public int curStarNum2 = 1;
	public int curStarNum3 = 2;
	private int curStar = 0;
	private int _preStar = 0;

	
	private TweenScale[] tweenList;
	public GameObject levelObj;

    public void InitLevel(int ind, string levelNameTag, int levelMaxVal) {
		levelMax = levelMaxVal;
		levelInd = ind;

		DataLevelVO dataLevel = DataCenter.GetDataLevel(levelInd);
		SetIcon(dataLevel.skyInd);

		SetLevelInd(ind, levelNameTag);
		SetStar(DataItemCenter.GetLevelStar(ind));
	}

	private void SetIcon(int skyInd) {
		for(int i=0; i<modelList.Length; i++) {
			modelList[i].modelList.SetActive(i == skyInd);
			rotIconList[i].SetActive(i == skyInd);
			
			// A level is locked only beyond levelMax+1: with levelMax 4, level 6 gets lock
			// materials and level 5 stays unlocked. LockMat and UnLockMat are read at the same
			// index as childModelList.
			if(levelInd > levelMax+1) {
				modelList[i].modelList.renderer.material = diZuoLockMat;
				for(int k=0; k<modelList[i].childModelList.Length; k++ ) {
					modelList[i].childModelList[k].renderer.material = modelList[i].LockMat[k];
				}
			}
			else {
				modelList[i].modelList.renderer.material = diZuoUnLockMat;
				for(int k=0; k<modelList[i].childModelList.Length; k++ ) {
					modelList[i].childModelList[k].renderer.material = modelList[i].UnLockMat[k];
				}
			}

		}

		listInd = skyInd;
	}

	public void HideIcon() {
		for(int i=0; i<modelList.Length; i++) {
			modelList[i].modelList.SetActive(false);
		}
	}

	public void SetIconRotate(bool rotate, Quaternion qua) {
		if(rotate) {
			rotIconList[listInd].transform.localRotation = qua;
		}
		else {
			rotIconList[listInd].transform.localRotation = Quaternion.identity;
		}
	}
	
	public void SetStar(int count) {
		for(int i=0; i<3; i++) {
			// Star backs need levelInd below levelMax+1, so with levelMax 4 level 4 shows them
			// while unlocked level 5 does not. A count of 2 lights stars 0 and 1. The loop reads
			// three entries from both arrays.
			starBackList[i].SetActive(levelInd < levelMax + 1);
			starList[i].SetActive(i < count);
		}	
	}
	public void SetStarMovie(){
		isStarMovieShow = true;
		// Built before the early return, so HideStarMovie finds the tweens whenever this has run.
		tweenList = new TweenScale[starList.Length];
		for (int i = 0; i < starList.Length; i++) {
			tweenList [i] =  starList [i].GetComponent<TweenScale> ();
		}
		int levelStar = DataItemCenter.GetLevelStar(levelInd);
		// When nothing was gained since preStars, the stars set by SetStar stay as they are.
		if (levelStar <= UILocalData.preStars)
			return;
		for (int i = 0; i < starList.Length; i++) {
			starList [i].SetActive (false);
			tweenList [i].SetStartToCurrentValue ();
		}
		if( levelStar  >   UILocalData.preStars ) {
			curStar = levelStar;
			Invoke("ShowNewStars", LevelView.instance.showStarDelay);
		}
		
	}
	
	public void HideStarMovie(){
		if(isStarMovieShow){
			// Uses tweenList's length to index starParticle, so starParticle needs at least as
			// many entries as starList.
			for (int i = 0; i < tweenList.Length; i++) {
				tweenList[i].enabled = false;
				starParticle[i].SetActive(false);
			}
			
		}
	}

	private void SetLevelInd(int ind, string levelNameTag) {
		levelObj.GetComponent<UINum>().SetValue(levelNameTag, ind);
	}
	
	private void ShowNewStars(){
		ShowParticleStar(_preStar);
		ShowStarParticle(_preStar);
	}

	public void ShowParticleStar(int _num){
		if(_num >= curStar)
			return;
		starList[_num].SetActive(true);
		((UITweener)starList[_num].GetComponent<TweenScale>()).PlayForward();
		
	}

	public void ShowStarParticle(int _num){
		if(_num >= curStar)
			return;
		starParticle[_num].SetActive(true);
		starParticle[_num].particleSystem.Play();
		
	}
}
