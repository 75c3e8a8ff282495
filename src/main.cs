/*
 * Runs one stage. While a finger is held, touchPoint follows it on the ground. A release more than
 * 0.5 from the player, with flgHitBlock unset, moves goal there and starts a detour probe at the
 * player. Walkers are counted at Start and on each getHelp, plusAri counts them out, and the last
 * one out ends the stage. While the tutorial shows, presses only turn its pages.
 */
using System;
using UnityEngine;

/*
main.js
系：ステージ制御系

ステージの進行管理。線（line）の敷設、蟻の数とスコアの管理、
指（touchPoint）の入力、チュートリアル、回避（kaihi）の起動。
*/
[Serializable]
public class main : MonoBehaviour
{
	public GameObject linePre;
	public GameObject ariPre;
	public GameObject tutorialPre;
	public GameObject kaihiPre;
	public GameObject player;
	public GameObject rootObj;
	public GameObject touchPosObj;
	public GameObject goalObj;
	public GameObject tutorialObj;
	public GameObject helpAri;
	public rootScript rt;
	public int maxLine;
	public int score;
	public int cntAri;
	public int cntOutAri;
	public bool flgHitBlock;
	public bool flgTutorial;

	public virtual void Start()
	{
		rootObj = GameObject.Find("rootScript");
		rt = (rootScript)rootObj.GetComponent(typeof(rootScript));
		touchPosObj = GameObject.Find("touchPoint");
		goalObj = GameObject.Find("goal");
		maxLine = 0;
		score = 0;
		cntOutAri = 0;
		flgHitBlock = false;
		// The stage is over once every walker counted here, and every helper added later, is out.
		cntAri = GameObject.FindGameObjectsWithTag("ari").Length;
		flgTutorial = rt.flgTutorial;
		if (flgTutorial) tutorialObj = (GameObject)Instantiate(tutorialPre);
	}

	public virtual void Update()
	{
		if (flgTutorial)
		{
			if (Input.GetMouseButtonDown(0) && tutorialObj) tutorialObj.SendMessage("nextPage");
			return;
		}
		if (Input.GetMouseButton(0))
		{
			// kabeHitter slides the player toward the finger and lays the line.
			Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Keeps the point on the ground plane whatever height the camera gives.
			touchPos.y = 0;
			touchPosObj.transform.position = touchPos;
		}
		else if (Input.GetMouseButtonUp(0) && !flgHitBlock && Vector3.Distance(player.transform.position, touchPosObj.transform.position) > 0.5f)
		{
			// Released behind a block: the probe looks for a way round to the finger.
			goalObj.transform.position = touchPosObj.transform.position;
			// Goal holds the release point before the probe starts; kaihiOk later moves the player
			// there.
			Instantiate(kaihiPre, player.transform.position, Quaternion.identity);
		}
	}

	public virtual void line1to2(Vector3 p)
	{
		GameObject ln = (GameObject)Instantiate(linePre, p, Quaternion.identity);
		// Pieces are named line0, line1 and so on; after the third, every walker gets setMaxNo(3).
		ln.name = "line" + maxLine;
		maxLine++;
		foreach (GameObject ari in GameObject.FindGameObjectsWithTag("ari")) ari.SendMessage("setMaxNo", maxLine);
	}

	public virtual int getLastAri()
	{
		int last = 0;
		int n;
		foreach (GameObject ari in GameObject.FindGameObjectsWithTag("ari"))
		{
			// Names that don't parse after "ari", such as ariPre(Clone), are skipped; with ari0
			// and ari1 this gives 1, with none 0.
			if (ari.name.StartsWith("ari") && int.TryParse(ari.name.Substring(3), out n) && n > last) last = n;
		}
		return last;
	}

	public virtual void delWithTag(string tg)
	{
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag(tg))
		{
			// Renamed and retagged first because Destroy takes effect only after the frame's
			// updates, so later finds in the same frame already miss them.
			obj.name = "del";
			obj.tag = "del";
			Destroy(obj);
		}
	}

	public virtual void plusScore()
	{
		score++;
	}

	public virtual void stopedAri()
	{
	}

	public virtual void plusAri()
	{
		cntOutAri++;
		// With ari0 and one helper, cntAri is 2: the first call returns here, the second ends the
		// stage.
		if (cntOutAri < cntAri) return;
		rt.nowClearScore = score;
		// A score of 0 saves nothing and keeps the stage; otherwise the higher score is kept and
		// the stage rises, at most to rt.maxStage.
		if (score > 0)
		{
			string hiScoreKey = "hiScore" + rt.stage;
			if (score > PlayerPrefs.GetInt(hiScoreKey, 0)) PlayerPrefs.SetInt(hiScoreKey, score);
			if (rt.stage < rt.maxStage) rt.stage++;
		}
		rt.loadScene("title");
	}

	public virtual void getHelp(GameObject col)
	{
		helpAri = (GameObject)Instantiate(ariPre, col.transform.position, Quaternion.identity);
		helpAri.name = "ari" + (getLastAri() + 1);
		helpAri.tag = "ari";
		cntAri++;
	}

	public virtual void setNextNo(int n)
	{
		helpAri.SendMessage("setNextNo", n);
	}

	public virtual void endTutorial()
	{
		flgTutorial = false;
	}

	public virtual void kaihiOk()
	{
		player.transform.position = goalObj.transform.position;
	}

	public virtual void kaihiNg()
	{
		touchPosObj.transform.position = player.transform.position;
	}
}
