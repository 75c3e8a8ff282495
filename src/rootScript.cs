/*
 * Game-wide manager that persists across scene loads and holds the current stage, tutorial state,
 * sound settings and language-specific textures. Awake picks Japanese or English assets from the
 * system language. Start then restores the saved stage and sound state, waits one second and
 * requests the title scene. Scene changes go through loadScene, which saves the stage, updates the
 * tutorial flags and spawns a single fade-out object that receives the target scene name. Each
 * frame, Update follows the main camera and applies any volume fade started by soundOnOff.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public class rootScript : MonoBehaviour
{

	public int stage;

	public GameObject fadeOut;
	
	public AudioClip thankYouClip, starClip, scoreClip, buttonClip, titleBtnClip;
	public AudioClip goalClip0, goalClip1, goalClip2, goalClip3, goalClip4;
	/// <summary>
	/// Start fills this from the five goal clips in order, so playGoal accepts indices 0 to 4 only
	/// after Start has run.
	/// </summary>
	public UnityScript.Lang.Array goalClip;

	public bool flgTutorial;
	/// <summary>
	/// Page pair set by setTutorialPage: stage 1 uses (0, 1) and stage 10 uses (1, 1).
	/// </summary>
	public int tutorialStart, tutorialPage;

	public int maxStage;
	public int nowClearScore;

    public bool flgSoundChang;
    /// <summary>
    /// Direction and speed of the volume fade: -1 fades out, 1 fades in, and 0 means no fade is
    /// running.
    /// </summary>
    public float soundPm;
    public float gameTime;

	public Texture text_back;
	public Material text_help;
	public Material text_thanks;
	public Texture text_pt;
	public Texture text_stage;
	public Texture text_next;
	public Texture text_retry;
	public Texture text_selectStg;
	public Texture text_totalScore;
	public Texture text_saikai;
	public Texture text_back_jp;
	public Material text_help_jp;
	public Material text_thanks_jp;
	public Texture text_pt_jp;
	public Texture text_stage_jp;
	public Texture text_next_jp;
	public Texture text_retry_jp;
	public Texture text_selectStg_jp;
	public Texture text_totalScore_jp;
	public Texture text_saikai_jp;
	public Texture text_back_en;
	public Material text_help_en;
	public Material text_thanks_en;
	public Texture text_pt_en;
	public Texture text_stage_en;
	public Texture text_next_en;
	public Texture text_retry_en;
	public Texture text_selectStg_en;
	public Texture text_totalScore_en;
	public Texture text_saikai_en;

	public Texture nekoOtoshiIcon_jp;
	public Texture desktopNekoIcon_jp;
	public Texture soraIcon_jp;
	public Texture aquaIcon_jp;
	public Texture nekoOtoshiIcon_en;
	public Texture desktopNekoIcon_en;
	public Texture soraIcon_en;
	public Texture aquaIcon_en;

	public Texture nekoOtoshiIcon;
	public Texture desktopNekoIcon;
	public Texture soraIcon;
	public Texture aquaIcon;
	public Texture comingsoonIcon_android;
	public Texture comingsoonIcon_ios;
	public Texture comingsoonIcon;

	public virtual void playGoal( int n )
	{
		// The array holds objects, so the entry is cast back to AudioClip.
		audio.PlayOneShot( (AudioClip)goalClip[n] );
	}
	public virtual void playSound( string snd )
	{
		// A name that matches no case plays nothing.
		switch( snd )
		{
			case "thankYou" :
				audio.PlayOneShot( thankYouClip );
				break;
			case "star" :
				audio.PlayOneShot( starClip );
				break;
			case "score" :
				audio.PlayOneShot( scoreClip );
				break;
			case "button" :
				audio.PlayOneShot( buttonClip );
				break;
			case "titleBtn" :
				audio.PlayOneShot( titleBtnClip );
				break;
		}
	}

	public virtual void Awake()
	{
		Localization();
		// Keeps this component alive across scene loads, so stage and sound state carry over.
		DontDestroyOnLoad( this );
	}


	public virtual IEnumerator Start()
	{
		goalClip = new UnityScript.Lang.Array( new object[] { goalClip0, goalClip1, goalClip2, goalClip3, goalClip4 } );

		// The stage defaults to 1 when none has been saved.
		stage = PlayerPrefs.GetInt( "nowStage", 1 );

		gameTime = -1;
		maxStage = 50;
		nowClearScore = 0;
		flgTutorial = true;
		// A stored 0 starts muted; any other value, or no stored value, starts at full volume.
		int snd = PlayerPrefs.GetInt( "soundOn", 1 );
		if( snd == 0 )
			audio.volume = 0;
		else
			audio.volume = 1;
		flgSoundChang = false;
		soundPm = 0;
		
		yield return new WaitForSeconds( 1.0f );
		loadScene( "title" );
	}
	
	public virtual void loadApp( int n )
	{
		stage = n;
		setTutrial();
	}
	public virtual void loadScene( string sc )
	{
		// If a fade object already exists, a transition is under way, so repeat requests are
		// ignored until that object is gone.
		if( GameObject.Find( "fadeOut" ) ) return;
		setTutrial();
		GameObject b = (GameObject)Instantiate( fadeOut, new Vector3( 0, 0, 5 ), transform.rotation );
		// This name must match the Find check above for that guard to work.
		b.name = "fadeOut";
		b.SendMessageUpwards( "setLoadName", sc );
		
	} // function loadScene

	public virtual void setTutrial()
	{
		// Saving the stage here lets Start resume from it on the next launch.
		PlayerPrefs.SetInt( "nowStage", stage );
		flgTutorial = false;
		switch( stage )
		{
			case 1 :
				setTutorialPage( 0, 1 );
				// The tutorial is on only while no high score is stored for the stage. For
				// example, stage 10 with "hiScore10" still 0 gives true, and every stage other
				// than 1 and 10 gives false.
				flgTutorial = PlayerPrefs.GetInt( "hiScore"  + stage, 0 ) == 0;
				break;
			case 10 :
				setTutorialPage( 1, 1 );
				flgTutorial = PlayerPrefs.GetInt( "hiScore"  + stage, 0 ) == 0;
				break;
		}
	}
	public virtual void Update()
	{
		// The camera is looked up by name every frame, so each scene needs an object called
		// MainCamera.
		GameObject cam = GameObject.Find( "MainCamera" );
		transform.position = cam.transform.position;
		transform.rotation = cam.transform.rotation;

		if( soundPm != 0 )
		{
			// Moves volume by soundPm per unscaled second, so the fade speed stays the same when
			// the game is slowed or stopped. The fade takes about one second from 0 to 1.
			audio.volume = audio.volume + soundPm * Time.unscaledDeltaTime;
			// Ends the fade once the volume reaches either end. For example, fading out from 1
			// with soundPm at -1 stops when the volume hits 0.
			if( audio.volume <= 0 || !(audio.volume < 1) )
			{
				soundPm = 0;
			}
		}
		
	}
	public virtual void setTutorialPage( int p1, int p2 )
	{
		tutorialStart = p1;
		tutorialPage = p2;
	}

	public virtual void soundOnOff()
	{
		// Reads the preference without writing it, so the caller must store the new "soundOn"
		// value before calling.
		soundPm = PlayerPrefs.GetInt( "soundOn", 1 ) == 0 ? -1 : 1;
	}

	public virtual void Localization()
	{
		// Compares the enum's name, so only SystemLanguage.Japanese selects the _jp assets; every
		// other language gets the _en ones.
		if(Application.systemLanguage.ToString() == "Japanese")
		{
			text_back = text_back_jp;
			text_help = text_help_jp;
			text_thanks = text_thanks_jp;
			text_pt = text_pt_jp;
			text_stage = text_stage_jp;
			text_next = text_next_jp;
			text_retry = text_retry_jp;
			text_selectStg = text_selectStg_jp;
			text_totalScore = text_totalScore_jp;
			text_saikai = text_saikai_jp;
			desktopNekoIcon = desktopNekoIcon_jp;
			nekoOtoshiIcon = nekoOtoshiIcon_jp;
			soraIcon = soraIcon_jp;
			aquaIcon = aquaIcon_jp;
		}
		else
		{
			text_back = text_back_en;
			text_help = text_help_en;
			text_thanks = text_thanks_en;
			text_pt = text_pt_en;
			text_stage = text_stage_en;
			text_next = text_next_en;
			text_retry = text_retry_en;
			text_selectStg = text_selectStg_en;
			text_totalScore = text_totalScore_en;
			text_saikai = text_saikai_en;
			desktopNekoIcon = desktopNekoIcon_en;
			nekoOtoshiIcon = nekoOtoshiIcon_en;
			soraIcon = soraIcon_en;
			aquaIcon = aquaIcon_en;
		}
	}

	public virtual void Main()
	{
		// Any operating system string without "Android" gets the iOS icon.
		if( SystemInfo.operatingSystem.Contains("Android") )
			comingsoonIcon = comingsoonIcon_android;
		else
			comingsoonIcon = comingsoonIcon_ios;
	}
}
