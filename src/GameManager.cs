/*
 * Runs a character-raising game from one singleton component, loading and saving all progress in
 * PlayerPrefs and driving screens, characters, the stroke gauge, currency, shop purchases,
 * endings, audio, ads and analytics. Awake restores saved state and re-applies purchased upgrades,
 * then Start rebuilds the home, story and ending views from that state. A repeating addStroke
 * timer, started by confirmStroke, refills the stroke gauge and counts down the balloon, link and
 * ad timers. Character display runs through coroutines that share tempID, tempStage, selectChara
 * and fadeFlag with the fade and animation methods. While the home pop-up plays, scMoveLock blocks
 * screen changes.
 */
using DG.Tweening;
using System.Collections;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

public class GameManager : SingletonMonoBehaviourFast<GameManager>
{
#region 変数
	//カレシの名前
	[SerializeField] public string charaName;
    /// <summary>
    /// Store addresses; only URL_ANDROID is read, by OpenURL.
    /// </summary>
    [SerializeField]
    private string URL_ANDROID;
    [SerializeField]
    private string URL_IOS;
    [SerializeField]
    private AdfurikunUtility adfuri;

    [SerializeField]
    private AdfurikunMovieRewardUtility movie;
    //カレシ
    public enum MyScreen {
		/// <summary>
		/// Member order matters: ShowScreen casts the value to an index into scManagers, so that
		/// array must list its managers in this same order.
		/// </summary>
		home,
		story,
		create,
		select,
		detail,
		shop,
		setting,
		none
	};
	/// <summary>
	/// Cast to an index into ptSP by ShowScreen, so ptSP needs an entry for every member, including
	/// none.
	/// </summary>
	public enum MyPt {
		blue,
		red,
        none
    };
	/// <summary>
	/// The ordinal indexes clipBGM in ChangeBGM; stop has no clip and only pauses the BGM source.
	/// </summary>
	public enum PlayAudio {
		bgmOP,
		bgm1,
		bgm2,
		bgm3,
		bgm4,
		bgmED2,
		stop
	};
	//カノジョリンク
	[HideInInspector] public string linkSt;
	//チュートリアル
	[SerializeField] public	bool	TutorialFlag;
	//EDクリアフラグ
	[SerializeField] public	bool	clearFlag;
	/// <summary>
	/// Saved under PlayerPrefsLINK and true by default; OpenKanojoURL clears it for good, which
	/// hides linkBtn and stops the link balloon in addStroke.
	/// </summary>
	[SerializeField] public bool linkFlag;
	/// <summary>
	/// Loaded true by default but forced false once any of the three upgrades is owned, and each
	/// upgrade purchase clears it again.
	/// </summary>
	[SerializeField] public bool tripleFlag;
	//エンディング
	[SerializeField] private bool[] endings;
	//サウンドBGMオフオン
	public bool bgmFlag;
	//サウンドSEオフオン
	public bool seFlag;
	//サウンドVOICEオフオン
	public bool voiceFlag;
	//プッシュ通知
	public bool pushFlag;
	//セーブデータリセット
	public bool resetFlag;
	/// <summary>
	/// True until the shop or create screen is first opened outside the tutorial; that first visit
	/// shows the intro dialog and saves 0.
	/// </summary>
	public bool initShop;
	public bool initCreate;

	/// <summary>
	/// World-space screen bounds, taken in Start from the top and bottom anchors and the left and
	/// right home buttons.
	/// </summary>
	public float X_L;
	public float X_R;
	public float Y_T;
	public float Y_B;

	public Transform hartTarget;
    //起動時の開始回数
    int loginCount;
	//所持ポイント
	public	int		currency_free;
	//アドの開始時間
	[SerializeField]int adsTime;
    //プッシュ関連
	[SerializeField] public bool timeStampFlag;
	/// <summary>
	/// Cap for strokePoint; OnBuyConfirmNonConsume1 doubles it once when the gauge upgrade is
	/// owned, so the saved strokePoint default is the value before doubling.
	/// </summary>
	[SerializeField] float maxStrokePoint;
	/// <summary>
	/// Multiplier that useStroke applies to spent stroke seconds: 1 without the speed upgrade, 2
	/// with it.
	/// </summary>
	[SerializeField] float sUP;

	/// <summary>
	/// Seconds until the next link balloon; addStroke counts it down on the home screen, a shown
	/// balloon resets it to 120, and -1 stops it.
	/// </summary>
	public 	float	linkTime;
	/// <summary>
	/// Seconds until the home reward-video button may show; HideUnityAdsDialog sets 220 and
	/// addStroke counts it down.
	/// </summary>
	public 	float	movieBPTime;
	//なでタップポイント
	public 	float	strokePoint;
	//カレシ
	public int selectCharaID;
	/// <summary>
	/// Running unread and read story counters; OnConfirmReadCount moves one from unread to read and
	/// shows the new marker while any stay unread.
	/// </summary>
	public float notYetReadCount;
	public float alreadyReadCount;
	//アイテムショップ
	public int selectItem;
	/// <summary>
	/// Quantity chosen in the shop; getItemValue multiplies by it for every item but index 5.
	/// </summary>
	public int selectItemBuyCount;					//購入個数
	//　非消耗型　ゲージ増加 速度増加 カレシ増加
	public bool gaugeUP;
	public bool strokeUP;
	/// <summary>
	/// Purchased upgrades, each saved as 1 or 0 and re-applied in Awake.
	/// </summary>
	public bool bottiPlus;
	public bool adDeleteFlag;
	//なでアイテム数
	public int[] consumeItems;
	/// <summary>
	/// Running total bought per item; getItemValue raises the price of item 5 by 30 for each one
	/// already bought.
	/// </summary>
	public int[] consumeBuyCount;
	public int[] selectWordID;
	//カレシ解禁ストーリー
	[SerializeField] public int[] anLockStoryArray;
	//カレシ取得ステージ
	[SerializeField] public int[] charaStageArray;
	//創造済カレシ人数
	[SerializeField] public	int		createCount;
	//カレシ数値->創造　/　創造->カレシ数値
	[SerializeField] public int[] createNumArray;
	/// <summary>
	/// Inverse maps between character ID and creation order, -1 when unused: the third character
	/// created, ID 7, gives createIdArray[2] = 7 and createNumArray[7] = 2. Index 10 is the special
	/// character, seeded to 10 in both.
	/// </summary>
	[SerializeField] public int[] createIdArray;
	//エン　エンランク
	[SerializeField] int eveRank;
	/// <summary>
	/// Set when GameClear raises eveRank to 3; this code does not read it back.
	/// </summary>
	[SerializeField] public bool eveRankFlag;
	//エンディング分岐
	[SerializeField] int selectEnd;
	//エンポイント
	[SerializeField] float EP;
	//トークアニメーションパーセント表示値
	[SerializeField] float[] tStoryPercents;
	//LP値
	//リアルタイム更新
	[SerializeField] float[] LPArray1;
	/// <summary>
	/// Per-stage affection arrays indexed by character ID, each value held between its start and 1
	/// by addCharacterLP; Awake puts the same array objects into LPArrays.
	/// </summary>
	[SerializeField] float[] LPArray2;
	[SerializeField] float[] LPArray3;

	/// <summary>
	/// Per-character taste table; likes[item] of 0, 1 or 2 picks a 1.5, 1.0 or 0.5 multiplier in
	/// useSelectConsumeItem.
	/// </summary>
	[SerializeField] Like[] foodLikes;
    [SerializeField] public TapTalk[] tapTalks;
    [SerializeField] public string[] words;
    [SerializeField] public string[] sWords;

    [SerializeField] public string[] names;
	[SerializeField] public string[] itemName;
	/// <summary>
	/// Base prices and LP effects of the six consumable items, indexed like consumeItems.
	/// </summary>
	[SerializeField] int[] itemValue;
	[SerializeField] float[] itemEffect;
	[SerializeField] public	int		createValue;

	/// <summary>
	/// Currency given per heart by getHart: 2 + eveRank, doubled when bottiPlus is owned, set by
	/// OnBuyConfirmNonConsume3.
	/// </summary>
	[SerializeField] int 	hartPoint;

	/// <summary>
	/// Set in the inspector as the seconds of stroking needed to fill LP; Awake turns each entry
	/// into its reciprocal, so 50 becomes 0.02 LP per second.
	/// </summary>
	[SerializeField] float[] riseLPArray1;
	[SerializeField] float[] riseLPArray2;
	[SerializeField] float[] riseLPArray3;

	//表示用
	[SerializeField] UILabel cFreeLabel;
	[SerializeField] UILabel userName;
    [SerializeField] UISprite strokeGauge;
    [SerializeField] UISprite strokeIcon;
	//回復
	[SerializeField] float strokeRecoveryTime;
	//バルーン
	[SerializeField] float balloonTime;
	/// <summary>
	/// balloonTime counts down by strokeRecoveryTime each addStroke tick and is reset to
	/// balloonTimeFix; balloonCount keeps at most two character balloons open at once.
	/// </summary>
	[SerializeField] float balloonTimeFix;
	[SerializeField] int balloonCount;
	//現在のスクリーン
	[SerializeField] public MyScreen myScreen;
	/// <summary>
	/// Screen to return to when the settings screen is closed.
	/// </summary>
	[SerializeField] MyScreen tempScreen;
	/// <summary>
	/// While true, every Show/Hide screen method returns at once; ShowHomeCharacter sets it and the
	/// last tween of the home pop-up clears it.
	/// </summary>
	[SerializeField] public bool scMoveLock;

	public DialogManager dialogManager;
	[SerializeField] public LoadingManager loadManager;
	[SerializeField] UISprite loadFrameSP;
	/// <summary>
	/// One manager per MyScreen member, indexed by the enum ordinal.
	/// </summary>
	public ScreenManager[] scManagers;
	public GameObject common;
	public GameObject menu;
    public TutorialManager tutorialManager;
    public HomeManager homeManager;
	public StoryManager storyManager;
	public CreateManager createManager;
	public SelectManager selectManager;
	public DetailManager detailManager;
	public ShopManager shopManager;
    public HartManager[] hartManager;
    public PurcharseManager purcharManager;

    [SerializeField] GameObject settingBtn;
	[SerializeField] GameObject newSP;
	[SerializeField] GameObject linkBtn;
	/// <summary>
	/// The menu button last disabled by OnMenuBtn, re-enabled when another menu button or home is
	/// chosen.
	/// </summary>
	[SerializeField] UIButton tempBtn;
	[SerializeField] MyPt myPt;
	[SerializeField] SpriteRenderer ptSPR_L;
	[SerializeField] SpriteRenderer ptSPR_R;
	/// <summary>
	/// Marker sprites indexed by MyPt ordinal; blue, red and none all need entries.
	/// </summary>
	[SerializeField] Sprite[] ptSP;

	/// <summary>
	/// Special-character sprites, one per stage, swapped onto a shared SpriteRenderer instead of
	/// using separate objects.
	/// </summary>
	[SerializeField] Sprite[] eveSP;

    [SerializeField] public Pool hartEffectPool;
	[SerializeField] Transform background;
	/// <summary>
	/// Children 0 to 2 are stage groups holding one child per character ID; child 3 is the special
	/// character's sprite object.
	/// </summary>
	[SerializeField] Transform charaParent;
	[SerializeField] UISprite balloon;
	[SerializeField] UILabel balloonLabel;
	[SerializeField] string balloonText;
	/// <summary>
	/// Set when the home pop-up came from a balloon; OnHideCharacter then gives 20 currency and
	/// frees a balloon slot.
	/// </summary>
	[SerializeField] bool addBalloonFlag;
	[SerializeField] int faceAnimeNum;
	[SerializeField] int bodyAnimeNum;
	[SerializeField] int voiceNum;

	/// <summary>
	/// Read-story flags: RSArrays[id][num] with 11 arrays of 11, each saved under
	/// PlayerPrefsStoryRS plus the id.
	/// </summary>
	[SerializeField] public bool[][] RSArrays = new bool[11][];
	/// <summary>
	/// LPArrays[stage][charaID] shares storage with LPArray1..3, so changes here are what
	/// saveCharacterLP writes.
	/// </summary>
	[SerializeField] float[][] LPArrays = new float[3][];
	/// <summary>
	/// Reciprocal rise rates per stage and character, indexed by creation number, or by 10 for the
	/// special character.
	/// </summary>
	[SerializeField] float[][] riseLPArrays = new float[3][];

	[SerializeField] GameObject selectChara;
	Vector3 defPosi;
	[SerializeField] public Animator selectCharaAnimator;
	/// <summary>
	/// True while the character material is faded or about to fade in; the fade methods return
	/// early when it is already in the wanted state.
	/// </summary>
	[SerializeField] bool fadeFlag;
	[SerializeField] Material charaMaterial;
	/// <summary>
	/// Hash of the wait state on the body layer; the coroutines poll the animator until it returns
	/// there before swapping or hiding.
	/// </summary>
	[SerializeField] int waitState;
	[SerializeField] int tempTrigger;
	/// <summary>
	/// ID and stage of the character now on screen; ShowSelectCharacter reloads the object only
	/// when either changes.
	/// </summary>
	[SerializeField] public int tempID;
	[SerializeField] public int tempStage;
	/// <summary>
	/// Rise rate of the character on screen, taken from riseLPArrays when the character or stage
	/// changes.
	/// </summary>
	[SerializeField] float tempRiseLP;

	[SerializeField] public PlayAudio playAudio;
	[SerializeField] AudioSource audioBGM;
	[SerializeField] AudioSource audioSE;
	[SerializeField] AudioSource audioVOICE;
	/// <summary>
	/// Indexed by PlayAudio ordinal, so the clips must follow the enum order.
	/// </summary>
	[SerializeField] AudioClip[] clipBGM;
	[SerializeField] AudioClip showSE;
	[SerializeField] AudioClip levelUPSE;
	[SerializeField] AudioClip goodSE;
	[SerializeField] AudioClip badSE;
	[SerializeField] AudioClip bottiSE;
	[SerializeField] AudioClip lpupSE;
	/// <summary>
	/// Voice clips per character ID: voices2 for stage 1 and voices3 for stage 2, picked in
	/// OnVoice.
	/// </summary>
	[SerializeField] public Voices[] voices2;
	[SerializeField] public Voices[] voices3;

    [SerializeField]
    Camera mainCamera;
    [SerializeField]
    Transform tapPartcleTrans;
    [SerializeField]
	Transform BPPartcleTrans;
    [SerializeField]
    public ParticleSystem tapPartcle;
    [SerializeField]
    public ParticleSystem BPPartcle;
    [SerializeField]
    public ParticleSystem BadItemPartcle;
	[SerializeField]
	public ParticleSystem GoodItemPartcle;
	[SerializeField]
	public ParticleSystem LPUPPartcle1;
	[SerializeField]
	public ParticleSystem LPUPPartcle2;
	[SerializeField]
	public ParticleSystem FeatherPartcle;
	[SerializeField]
	public ParticleSystem CreatePartcle;
	[SerializeField]
	public ParticleSystem showEvePartcle;

	/// <summary>
	/// Character names used in the stage-0 share texts, indexed by tempID.
	/// </summary>
	[SerializeField]string[] defName;
	#endregion
	#region その他関数
	/// <summary>
	/// Order matters here: prefs must load before the reciprocal rise tables and jagged arrays are
	/// built, and the four OnBuyConfirmNonConsume calls need the loaded upgrade flags to re-apply
	/// purchases.
	/// </summary>
	protected override void Awake ()
	{
		Debug.Log ("GameManager : Awake");

		// Inspector switch that wipes every saved preference before loading.
		if (resetFlag) {
			PlayerPrefs.DeleteAll ();
		}

		//プレイヤー設定読み込み
		GetPlayerPrefs ();

		// Each rate becomes its reciprocal in place, so this conversion must run once per load or
		// rates flip back.
		for (int i=0; i < riseLPArray1.Length; i++) {
			riseLPArray1 [i] = 1.0f / riseLPArray1 [i];
		}
		for (int j=0; j < riseLPArray2.Length; j++) {
			riseLPArray2 [j] = 1.0f / riseLPArray2 [j];
		}
		for (int k=0; k < riseLPArray3.Length; k++) {
			riseLPArray3 [k] = 1.0f / riseLPArray3 [k];
		}
		// The jagged arrays keep references to the same arrays, so later writes through LPArrays
		// change LPArray1..3 too.
		riseLPArrays [0] = riseLPArray1;
		riseLPArrays [1] = riseLPArray2;
		riseLPArrays [2] = riseLPArray3;
		LPArrays[0] = LPArray1;
		LPArrays[1] = LPArray2;
		LPArrays[2] = LPArray3;

		//購入したアイテムを再確認
		OnBuyConfirmNonConsume1 ();
		OnBuyConfirmNonConsume2 ();
		OnBuyConfirmNonConsume3 ();
		OnBuyConfirmNonConsume4 ();
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
	}

	// Use this for initialization
	void Start ()
	{
		// Start runs after every Awake, so the other managers exist when home characters, stories
		// and endings are rebuilt here.
		Debug.Log ("GameManager : Start");

        // Registers this object to receive MovieRewardCallback from the reward-video utility.
        movie.setMovieRewardSrcObject(this.gameObject);

        // Applies offline recovery from the saved pause time before the views are built.
        GetTimeStamp ();

		// These child paths must stay valid in the hierarchy; a missing one makes FindChild return
		// null and Start throws.
		Y_T = transform.FindChild ("MainCamera/Common/Anchor(Top)").position.y;
		Y_B = transform.FindChild ("MainCamera/Common/Anchor(Bottom)").position.y;
		X_L = transform.FindChild ("MainCamera/Home/HomeUI/LeftButton").position.x;
		X_R = transform.FindChild ("MainCamera/Home/HomeUI/RightButton").position.x;


		//カレシを作成済なら、表示にする
		for (int i = 0; i < 10; i++) {
			// Index i is the character ID and -1 means not created; only the first ten IDs are
			// checked, with the special character handled next.
			int charaNum = createNumArray [i];
			if (charaNum != -1) {
				createManager.HideFixWord (i);
				homeManager.OnCharacterActive (charaNum, i, charaStageArray[i]);
			}
		}
		//タケルがアクテイブ中
		if (charaStageArray [10] == 2) {
			// Special character shows on home only after it reaches stage 2.
			homeManager.OnCharacterActive (10, 10, 1);
		}
		//ストーリー解禁してあるカレシ
		for (int j = 0; j < createIdArray.Length; j++) {
			// For each created character, unlock stories 0 through its saved count; the saved
			// default of -1 unlocks none.
			int id = createIdArray [j];
			if(0 <= id){
				for (int k = 0; k <= anLockStoryArray [id]; k++) {
					storyManager.OnAnLockStory (createNumArray [id], k);
				}
			}
		}
		//エンディング解禁してある時
		if (endings [0]) {
			storyManager.OnAnLockEnding (0);
		}
		if (endings [1]) {
			storyManager.OnAnLockEnding (1);
		}

		// Passing false only refreshes the read percent and unread marker without moving counts.
		OnConfirmReadCount(false);

		cFreeLabel.text = currency_free.ToString ("#,0");
		audioBGM.mute = !bgmFlag;
		audioSE.mute = !seFlag;
		audioVOICE.mute = !voiceFlag;

        adfuri.addCustomCenter("YOUR_ADFURIKUN_APP_ID", false);


        // NGUI's global volume mirrors the SE flag.
        if (seFlag) {
			NGUITools.soundVolume = 1.0f;
		} else {
			NGUITools.soundVolume = 0.0f;
		}

		// During the tutorial the opening runs and banners stay hidden; otherwise the start-up
		// dialog shows and names[11] holds the player name.
		if (TutorialFlag) {
			//チュートリアルへ
			tutorialManager.showOP ();
			HideAdBanner ();
		} else {
			//通常
			dialogManager.startUP.gameObject.SetActive (true);
			userName.text = string.Format ("ぼっちゆーユーザー名：{0}", charaName);
			names [11] = charaName;
            linkBtn.SetActive(linkFlag);
			ShowAdBanner ();
		}
	}

	void GetPlayerPrefs(){
        // A missing or 0 tutorial key means a fresh player, which wipes all prefs, so the key
        // TutorialEnd saves is what keeps progress.
        TutorialFlag = PlayerPrefs.GetInt("PlayerPrefsTutorial", 0) == 0;
		//チュートリアルフラグをリセットする場合、プレイヤー設定をすべて初期化
		if (TutorialFlag) {
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.Save ();
		}
        loginCount = PlayerPrefs.GetInt("PlayerPrefsLoginCount", 0);
        charaName = PlayerPrefs.GetString ("PlayerPrefsUserName", "チハル");
        linkFlag = PlayerPrefs.GetInt("PlayerPrefsLINK", 1) == 1;
        clearFlag = PlayerPrefs.GetInt("PlayerPrefsClear", 0) == 1;
		endings [0] = PlayerPrefs.GetInt ("PlayerPrefsEnding0", 0) == 1;
		endings [1] = PlayerPrefs.GetInt ("PlayerPrefsEnding1", 0) == 1;
		currency_free = PlayerPrefs.GetInt ("PlayerPrefsCurrency_free", 0);
		adsTime = PlayerPrefs.GetInt ("PlayerPrefsAdsTime", 0);
		eveRank = PlayerPrefs.GetInt ("PlayerPrefsEveRank", 0);
		EP = PlayerPrefs.GetFloat ("PlayerPrefsEvePoint", 0.0f);
		// Default is the un-upgraded cap because the gauge upgrade doubles maxStrokePoint only
		// afterwards in Awake.
		strokePoint = PlayerPrefs.GetFloat ("PlayerPrefsStrokePoint", maxStrokePoint);
        //非消費型
		gaugeUP = PlayerPrefs.GetInt ("PlayerPrefsGaugeUP", 0) == 1;
		strokeUP = PlayerPrefs.GetInt ("PlayerPrefsStrokeUP", 0) == 1;
		bottiPlus = PlayerPrefs.GetInt ("PlayerPrefsBottiPlus", 0) == 1;
		adDeleteFlag = PlayerPrefs.GetInt ("PlayerPrefsADelete", 0) == 1;
		tripleFlag = PlayerPrefs.GetInt ("PlayerPrefsTriple", 1) == 1;
		// The set offer stays only while none of the three upgrades is owned.
		tripleFlag = tripleFlag && !gaugeUP && !strokeUP && !bottiPlus;
		//アイテム消費
		consumeItems = PlayerPrefsX.GetIntArray ("PlayerPrefsConsumeItems", 0, 6);
		// Six items; the arrays default to zeros.
		consumeBuyCount = PlayerPrefsX.GetIntArray ("PlayerPrefsConsumeBuyCount", 0, 6);
		//カレシ創造済み数
		createCount = PlayerPrefs.GetInt ("PlayerPrefsCreateCount", 0);
		// Character tables hold 11 entries, IDs 0 to 9 plus the special character at 10.
		createNumArray = PlayerPrefsX.GetIntArray("PlayerPrefsCreateNum",-1,11);
		createIdArray = PlayerPrefsX.GetIntArray("PlayerPrefsCreateID",-1,11);
		//カレシステージ
		charaStageArray = PlayerPrefsX.GetIntArray("PlayerPrefsCharaStage",0,11);
		//アンロックしたストーリー
		anLockStoryArray = PlayerPrefsX.GetIntArray("PlayerPrefsAnLockStory",-1,11);
		//カレシlp
		LPArray1 = PlayerPrefsX.GetFloatArray ("PlayerPrefsCharaLP1", 0.0f, 11);
        LPArray2 = PlayerPrefsX.GetFloatArray ("PlayerPrefsCharaLP2", 0.0f, 11);
		LPArray3 = PlayerPrefsX.GetFloatArray ("PlayerPrefsCharaLP3", 0.0f, 11);
        RSArrays[0] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS0", false, 11);
        RSArrays[1] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS1", false, 11);
        RSArrays[2] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS2", false, 11);
        RSArrays[3] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS3", false, 11);
        RSArrays[4] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS4", false, 11);
        RSArrays[5] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS5", false, 11);
        RSArrays[6] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS6", false, 11);
        RSArrays[7] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS7", false, 11);
        RSArrays[8] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS8", false, 11);
        RSArrays[9] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS9", false, 11);
        RSArrays[10] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS10", false, 11);
		bgmFlag = PlayerPrefs.GetInt ("PlayerPrefsBgm", 1) == 1;
		seFlag = PlayerPrefs.GetInt ("PlayerPrefsSE", 1) == 1;
		voiceFlag = PlayerPrefs.GetInt ("PlayerPrefsVoice", 1) == 1;
		pushFlag = PlayerPrefs.GetInt ("PlayerPrefsPush", 1) == 1;
		initCreate = PlayerPrefs.GetInt ("PlayerPrefsInitCreate", 1) == 1;
		initShop = PlayerPrefs.GetInt ("PlayerPrefsInitShop", 1) == 1;

		// A new player starts with one each of items 4 and 5.
		if (TutorialFlag) {
        	consumeItems[4] = 1;
        	consumeItems[5] = 1;
		}
		//特別なカレノジョ
		if (charaStageArray [10] == 0) {
			// First run, or after a wipe: registers the special character as created, at stage 1
			// with full stage-1 LP, and saves at once.
			createIdArray[10] = 10;
			createNumArray[10] = 10;
			charaStageArray[10] = 1;
			LPArray1[10] = 1;
			PlayerPrefsX.SetIntArray ("PlayerPrefsCreateID", createIdArray);
			PlayerPrefsX.SetIntArray ("PlayerPrefsCreateNum", createNumArray);
			PlayerPrefsX.SetIntArray ("PlayerPrefsCharaStage", charaStageArray);
			PlayerPrefsX.SetFloatArray ("PlayerPrefsCharaLP1", LPArray1);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Runs only on the first clear: unlocks the ending chosen in OnSelectEnding, raises eveRank to
	/// 3 and reapplies hartPoint.
	/// </summary>
	public	void	GameClear(){
		if (!clearFlag) {
			clearFlag = true;
			endings [selectEnd] = true;
			storyManager.OnAnLockEnding (selectEnd);

			PlayerPrefs.SetInt ("PlayerPrefsEnding" + selectEnd, 1);
			PlayerPrefs.SetInt ("PlayerPrefsClear", 1);
			if (eveRank != 3) {
				eveRankFlag = true;
				eveRank = 3;
				OnBuyConfirmNonConsume3 ();
				PlayerPrefs.SetInt ("PlayerPrefsEveRank", eveRank);
			}
			PlayerPrefs.Save ();
			dialogManager.ShowClear ();
			//google analytics
			GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
			GoogleAnalytics.Client.SetEventCategory ("進行状況");
			GoogleAnalytics.Client.SetEventAction ("ゲームクリア");
			GoogleAnalytics.Client.Send ();
		}
	}
	/// <summary>
	/// Home entry after the start-up dialog: starts the stroke timer, counts the login and shows
	/// the link dialog on the second login while linkFlag is set.
	/// </summary>
	public	void	GameStart(){
		ShowHome ();
		homeManager.eve.gameObject.SetActive (true);
		confirmStroke ();
		common.SetActive (true);
		homeManager.myUI.SetActive (true);
        loginCount ++;
        PlayerPrefs.SetInt("PlayerPrefsLoginCount", loginCount);
        if(linkFlag && loginCount == 2 ){
			SingletonMonoBehaviourFast<GameManager>.Instance.linkSt = "起動時";
            dialogManager.ShowKanojo ();
        }
        //google analytics
        GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
        GoogleAnalytics.Client.SetEventCategory ("Game");
        GoogleAnalytics.Client.SetEventAction ("Start" + loginCount);
        GoogleAnalytics.Client.Send ();
	}
	/// <summary>
	/// After the opening, returns to home and starts the tutorial steps.
	/// </summary>
	public	void	EndOP(){
		ShowHome ();
		tutorialManager.showTutorial ();
	}
	/// <summary>
	/// Spawns five hearts from the first heart manager.
	/// </summary>
	public	void	HomeTutorial(){
		hartManager [0].showHart ();
        hartManager[0].showHart();
        hartManager[0].showHart();
        hartManager[0].showHart();
        hartManager[0].showHart();
    }
	//ホーム画面にて、チュートリアル終了
	public	void	TutorialEnd(){
		//チュートリアルダイアログ表示
		dialogManager.ShowTutoEnd();
        //ボーチャンアニメ
        for (int i = 0; i < 3; i++)
        {
			// Five hearts from each of the three managers, 15 in all.
			int j = 5;
            while(j-- > 0)
            {
				hartManager[i].showHart();
			}
        }
        //消費アイテム
        consumeItems[0] = 1;
        // Grants one of each consumable, overwriting any counts held.
        consumeItems[1] = 1;
        consumeItems[2] = 1;
        consumeItems[3] = 1;
        consumeItems[4] = 1;
        consumeItems[5] = 1;
        PlayerPrefsX.SetIntArray("PlayerPrefsConsumeItems", consumeItems);
		PlayerPrefs.Save ();
		//創造ポイント
		addCurrencyFree (500);

		//なでタップ
		strokePoint = maxStrokePoint;
		// Refills the gauge and starts the repeating stroke timer.
		confirmStroke ();
		//チュートリアルフラグ
		TutorialFlag = false;
		homeManager.myUI.SetActive (true);
		linkBtn.SetActive (linkFlag);
		// Saving this key stops GetPlayerPrefs from treating the next launch as new and wiping
		// progress.
		PlayerPrefs.SetInt ("PlayerPrefsTutorial", 1);
		PlayerPrefs.Save ();
		//google analytics
		GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory ("進行状況");
		GoogleAnalytics.Client.SetEventAction ("チュートリアルクリア");
		GoogleAnalytics.Client.Send ();
	}
    #endregion
    //アプリ　タップパーティクル
    #region SceneChange
    // Update is called once per frame
    void Update ()
    {
        // Every left click or touch plays two tap particles at the matching world point.
        if (Input.GetMouseButtonDown(0)) {
            tapPartcleTrans.position = mainCamera.ScreenToWorldPoint (Input.mousePosition);
            tapPartcle.Emit (2);
        }
    }
    /// <summary>
    /// Saves time and stroke state on pause and applies the elapsed time on resume.
    /// </summary>
    void OnApplicationPause (bool pauseStatus)
    { //ポーズ、復帰時処理
        if (pauseStatus) {
            SetTimeStamp ();
        } else {
			GetTimeStamp ();
        }
    }

    /// <summary>
    /// Skipped during the tutorial; timeStampFlag keeps a pause followed by quit from saving twice.
    /// </summary>
    void SetTimeStamp ()
    {
		if (TutorialFlag)
			return;
		if (timeStampFlag)
			return;
		// Cleared again by GetTimeStamp once the timestamp is read.
		timeStampFlag = true;
		//アドの時間
		PlayerPrefs.SetInt ("PlayerPrefsAdsTime", adsTime);
        //なでなで
		PlayerPrefs.SetFloat ("PlayerPrefsStrokePoint", strokePoint);
		//時間保存
		PlayerPrefs.SetString ("PrefsTimeStamp", System.DateTime.Now.ToString ());
        PlayerPrefs.Save ();
        // A local notification 30 * 60 = 1800 seconds after leaving, when pushes are on.
        if(pushFlag){
            //プッシュ通知
			SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification("理想のカレシ","なでなでゲージが回復してます\nカレシをなでなでしましょう！",30 * 60);
        }
    }
	//起動時間取得
    void GetTimeStamp ()
    {
		// Scheduled notifications are cancelled on each start or resume.
		SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
		// Empty means no pause was saved, so nothing is applied.
		string timestamp = PlayerPrefs.GetString ("PrefsTimeStamp", string.Empty);
		//アドの時間
		if (!string.IsNullOrEmpty (timestamp)) {
			timeStampFlag = false;

			// Clearing the timestamp stops a later resume from counting the same gap again.
			PlayerPrefs.SetString ("PrefsTimeStamp", string.Empty);
			// DateTime.Now.ToString and DateTime.Parse both use the current culture, so the saved
			// text is parsed back in the same format.
			int gapSecond = (int)(System.DateTime.Now - System.DateTime.Parse (timestamp)).TotalSeconds;
			//アドの時間
			adsTime -= gapSecond;
			// Once the ad cooldown runs out, shop ad availability is checked again.
			if (adsTime <= 0) {
				adsTime = 0;
				isReadyShopUnityAds ();
			}
			//なでなで
			if(60 <= gapSecond){
				// 60 seconds or more away refills the gauge and spawns five hearts per manager.
				strokePoint = maxStrokePoint;
				//イメージフィルビュー変数
				strokeGauge.fillAmount = 1.0f;
				for (int i = 0; i < 3; i++) {
					hartManager [i].showHart ();
					hartManager [i].showHart ();
					hartManager [i].showHart ();
					hartManager [i].showHart ();
					hartManager [i].showHart ();
				}
			}else{
				// Under 60 seconds, one point per 6 seconds: 45 seconds gives 7 points, capped at
				// max, and min(7, 4) = 4 hearts per manager.
				int loopCount = gapSecond / 6;
				strokePoint = Mathf.Min(maxStrokePoint,strokePoint + loopCount);

				int particleCount = Mathf.Min (loopCount, 4);
				for (int i = 0; i < 3; i++) {
					for (int j = 0; j < particleCount; j++) {
						hartManager [i].showHart ();
					}
				}
            }
		}

    }

    void OnApplicationQuit ()
    { 
        //ボタンなどでアプリを消した場合の時間
		SetTimeStamp ();
    }

    //メニューボタン「ホーム」を押す、テルート（スタート）からホームへ
	public	void	ShowHome(){
		// Each Show method returns at once while the home pop-up holds scMoveLock.
		if( scMoveLock ) return;

		//戻る暇にタップ解除
		if (tempBtn)		tempBtn.isEnabled = true;
		//BGM変更
		ChangeBGM (PlayAudio.bgm1, true);
		//メニューボタンを表示
        menu.SetActive (true);
        ShowAdBanner();
		//スクリーン表示
        ShowScreen (MyScreen.home, MyPt.none);
     	isReadyHomeUnityAds();
    }
	//メニューボタン「主人公」を押す
	public	void	ShowStory(){
		if( scMoveLock ) return;
		ChangeBGM (PlayAudio.bgm1, true);
		menu.SetActive (true);
		OnMenuBtn ();
		HideAdBanner ();
		ShowScreen (MyScreen.story, MyPt.red);
		//google analytics
		GoogleAnalytics.Client.SendScreenHit ("ストーリー画面");
	}
	//メニューボタン「創造」を押す
	public	void	ShowCreate(){
		if (scMoveLock)
			return;
		// First visit outside the tutorial shows intro dialog 1 once and saves that it has been
		// seen.
		if (!TutorialFlag && initCreate) {
			initCreate = false;
			dialogManager.ShowInit (1);
			PlayerPrefs.SetInt ("PlayerPrefsInitCreate", 0);
			PlayerPrefs.Save ();
		}
		ChangeBGM (PlayAudio.bgm2, true);
		menu.SetActive (false);
		HideAdBanner ();
		ShowScreen (MyScreen.create, MyPt.blue);

		homeManager.OnHideMovieBP ();
		//google analytics
		GoogleAnalytics.Client.SendScreenHit ("カレシ創造画面");
        
    }
	//メニューボタン「理想」を押す
	public	void	ShowSelect(){
		if( scMoveLock  ) return;
		menu.SetActive (true);
		OnMenuBtn ();
        ShowAdBanner();
		ShowScreen (MyScreen.select, MyPt.red);

        homeManager.OnHideMovieBP();
        //google analytics
		GoogleAnalytics.Client.SendScreenHit ("カレシ選択画面");
	}
	//カレシ選択ボタンを押す
	public	void	ShowDetail(int id){
		// Stores selectCharaID before OnShowDetailCharacter, which reads its stage through
		// getSelectCharaStage.
		if( scMoveLock ) return;
		ChangeBGM (PlayAudio.bgm4, true);
		menu.SetActive (false);
		//カレシID保存
		selectCharaID = id;
		OnMenuBtn ();
		HideAdBanner ();
		OnShowDetailCharacter ();
		ShowScreen (MyScreen.detail, MyPt.red);
		//google analytics
		GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory ("画面遷移");
		GoogleAnalytics.Client.SetEventAction ("カレシ詳細画面");
		GoogleAnalytics.Client.SetEventLabel (names[id]);
		GoogleAnalytics.Client.Send ();
	}
	//カレシから戻る押す
	public	void	HideDetail(){
		if( scMoveLock )return;
		// Returns to the select screen keeping the current marker colour.
		menu.SetActive (true);
		OnHideDetailCharacter ();
		//history.go(-1)の代わり
		ShowScreen (MyScreen.select, myPt);
		ChangeBGM (PlayAudio.bgm1, true);
	}
	//メニューボタン「ショップ」を押す
	public	void	ShowShop(){
		if( scMoveLock ) return;
		if (!TutorialFlag && initShop) {
			initShop = false;
			dialogManager.ShowInit (2);
			PlayerPrefs.SetInt ("PlayerPrefsInitShop", 0);
			PlayerPrefs.Save ();
		}
		ChangeBGM (PlayAudio.bgm1, true);
		HideAdBanner ();
		menu.SetActive (true);
		OnMenuBtn ();
		ShowScreen (MyScreen.shop, MyPt.red);
	}
	//歯車　設定ボタンを押す
	public	void	ShowSetting(){
		// Remembers the screen so HideSetting can go back to it.
		if( scMoveLock ) return;
		//temp screen
		tempScreen = myScreen;
		menu.SetActive (false);
		settingBtn.SetActive (false);
		ShowScreen (MyScreen.setting, myPt);
		// Lifts the shown character 10 units, undone by HideSetting.
		if (selectChara) {
            selectChara.transform.addLocalPositionY (10);
		}
	}
	//戻るボタンを押す
	public	void	HideSetting(){
		if( scMoveLock ) return;
		// The create screen keeps the menu hidden, and detail refreshes its view instead of
		// showing the menu.
		ShowScreen (tempScreen, myPt);
		settingBtn.SetActive (true);
		if (selectChara) {
			selectChara.transform.addLocalPositionY (-10);
		}
		if (tempScreen == MyScreen.create)
			return;
		if (tempScreen == MyScreen.detail) {
			detailManager.ShowUpdate (clearFlag);
			return;
		}
		menu.SetActive (true);
	}
	/// <summary>
	/// Re-enables the previously disabled menu button, then disables the one just pressed if it is
	/// tagged MenuButton, so the current tab cannot be pressed again.
	/// </summary>
	void	OnMenuBtn(){
		//タップ解除
		if (tempBtn)	tempBtn.isEnabled = true;
		//タップ追加
		if (UIButton.current && UIButton.current.tag.Equals("MenuButton")) {
			tempBtn = UIButton.current;
			tempBtn.isEnabled = false;
		}
	}
	//スクリーン表示
	void	ShowScreen(MyScreen screen, MyPt pt){
		// The old screen is hidden only when it differs, and the new one is always shown again.
		if(myScreen != screen){
			scManagers [(int)myScreen].HideScreen ();
        }
		myScreen = screen;
		scManagers [(int)screen].ShowScreen ();
        // Markers change only when the colour differs; both sides get the same sprite.
        if (myPt != pt){
			myPt = pt;
            if( myPt == MyPt.none){
                ptSPR_L.sprite = ptSP[(int)MyPt.none];
                ptSPR_R.sprite = ptSP[(int)MyPt.none];
            }else{
				ptSPR_L.sprite = ptSP[(int)pt];
				ptSPR_R.sprite = ptSP[(int)pt];
            }
		}
	}
	#endregion
	//ストーリー、壁紙　で使う
	//戻り値　→　カレシ名
	#region カレシ関数
	//選択中ステージ
	//メニューボタンを押す、詳細で使用	（ステージ１～３）
	public	string	getCharacterName(int num)
	{
		// num is a creation number; unused slots return a placeholder name.
		int id = createIdArray[num];
		if(id == -1) {
			return "？？？";
		}else{
			return names[id];
		}
	}
	/// <summary>
	/// Stages are saved from 1; this returns the 0-based stage, so stage 1 gives 0 and not created
	/// gives -1.
	/// </summary>
	public	int		getSelectCharaStage(){
		return charaStageArray [selectCharaID] - 1;
	}
	//どのカレシステージ？　　ストーリーで使う（ステマネから引っ張ってくる）
	public	int		getSelectCharaStage(int num){
		return charaStageArray [num] - 1;
	}
	//表示中のステージかどうか
	public	bool	getNowStageCharaConfirm(){
		// True when the stage on screen is the character's highest reached stage.
		return tempStage == getSelectCharaStage ();
	}
	//カレシＬＰ　ステマネで使う
	public	float	getSelectCharaLPPercent(){
		return GetCharacterLPPercent (tempID, tempStage);
	}
	public	float	GetCharacterLPPercent(int charaID, int stage){
		return LPArrays [stage][charaID];
	}
    //カレシ詳細画面でなでるとき
    //カレシ詳細画面に戻る時にここからの値を反映させればよし
	public	float	addSelectCharacterLP(float addTime){
		// Converts stroke seconds to LP using the on-screen character's rise rate.
		return addCharacterLP (tempID, tempStage, tempRiseLP * addTime);
	}
	public	float	addCharacterLP(int charaID, int stage, float add){
        LPArrays[stage][charaID] += add;
        // LP is capped at 1 and the cap is returned once reached.
        if (LPArrays[stage][charaID] >= 1)
        {
			LPArrays[stage][charaID] = 1;
            return 1;
        }
		return LPArrays[stage][charaID];
	}
	//表示中ステージのLPを保存
	public	void	saveCharacterLP(){
		// Only the array of the stage on screen is saved; stages outside 0 to 2 save nothing new.
		switch (tempStage) {
			case 0:				
			PlayerPrefsX.SetFloatArray ("PlayerPrefsCharaLP1", LPArrays[0]);
				break;
			case 1:
			PlayerPrefsX.SetFloatArray ("PlayerPrefsCharaLP2", LPArrays[1]);
				break;
			case 2:
			PlayerPrefsX.SetFloatArray ("PlayerPrefsCharaLP3", LPArrays[2]);
				break;
		}
		PlayerPrefs.Save();
	}
    #endregion

    #region エンディング関数
		//0.05∧1.0
        public	float	getEP(){
			return EP;
		}
        public	void	addEP(){
			// Adds 0.05 up to 1, so 20 calls fill it from 0.
			EP = Mathf.Min (1, EP + 0.05f);
			PlayerPrefs.SetFloat ("PlayerPrefsEvePoint", EP);
			PlayerPrefs.Save ();
		}

		public	int		getEveRank(){
			return eveRank;
		}

		/// <summary>
		/// Each rank up raises hartPoint through OnBuyConfirmNonConsume3; EP resets to 0 except
		/// when rank 3 is reached.
		/// </summary>
		public	void	addEveRank(){
			eveRank++;
			OnBuyConfirmNonConsume3 ();
			PlayerPrefs.SetInt ("PlayerPrefsEveRank", eveRank);
			if (eveRank != 3) {
				EP = 0;
				PlayerPrefs.SetFloat ("PlayerPrefsEvePoint", 0);
			}
			PlayerPrefs.Save ();
		}
	#endregion

    #region 脚本関数
		//エンディング分岐
		//ED1→0
		//ED2→1
		public	void	OnSelectEnding(int num){
			// Kept for GameClear, which unlocks this ending; 0 plays ED1 and any other value ED2.
			selectEnd = num;
			OnHidePreEndStoryCharacter ();
			//google analytics
			GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
			GoogleAnalytics.Client.SetEventCategory ("エンディング分岐");
			if (num == 0) {
				tutorialManager.showED1 (true);
				GoogleAnalytics.Client.SetEventAction ("ED1");
			} else {
				tutorialManager.showED2 (true);
				GoogleAnalytics.Client.SetEventAction ("ED2");
			}
			GoogleAnalytics.Client.Send ();
		}
	#endregion


	#region LPと未読関数
		//詳細画面にステージ増加、で使う
        public void addStoryAnLock(int charaID){
            // Normal characters get their next story and the story screen; the special character
            // at ID 10 unlocks an ending instead.
            if( charaID != 10 ) {
				anLockStoryArray[charaID]++;
				storyManager.OnAnLockStory(createNumArray[charaID], anLockStoryArray[charaID]);
				if (!TutorialFlag) {
					//ローディング中にダイアログが出るので止める
					DOTween.Pause("LPUP");
					// Hides the common UI while the unlock sequence plays.
					common.SetActive (false);
					ShowStory ();
					storyManager.OnSelectInitStory (charaID, tempStage + 1);
					storyManager.OnTalkInit ();
					StartCoroutine ("ShowAnLockStory");
				}
			}else{
				// Unlocks ending 1 if ending 0 is already open, otherwise ending 0.
				dialogManager.ShowEveMax();
				//どっちかのエンド解禁があるなら反対を解禁
				if (endings [0]) {
					endings [1] = true;
					storyManager.OnAnLockEnding (1);
					PlayerPrefs.SetInt ("PlayerPrefsEnding1", 1);
				} else {
					endings [0] = true;
					storyManager.OnAnLockEnding (0);
					PlayerPrefs.SetInt ("PlayerPrefsEnding0", 1);
                }
			}

			PlayerPrefsX.SetIntArray ("PlayerPrefsAnLockStory", anLockStoryArray);
			PlayerPrefs.Save ();
		}
		IEnumerator ShowAnLockStory(){
			// Waits for the character to return to the wait state, fades the frame in over 1
			// second, holds 2 seconds, then fades out after a 1-second delay and starts the talk.
			loadFrameSP.alpha = 0.1f;
			loadManager.LoadingActive ();
			//カレシがストーリー開始モーションをするまで待つ
			if (tempStage > 0 && tempID != 10) {
				yield return new WaitForEndOfFrame ();
				while (selectCharaAnimator.GetCurrentAnimatorStateInfo (0).nameHash != waitState) {
					yield return new WaitForEndOfFrame ();
				}
			}
			DOTween.To (() => 0f, (alpha) => loadFrameSP.alpha = alpha, 1, 1);

			yield return new WaitForSeconds(2f);

			DOTween.To (() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1).SetDelay(1).OnComplete (() => {
				storyManager.TalkStart ();
				loadManager.NotActive ();
			});
		}

	//未読関数 作業3　トーク進行中-->未読既読--> show
		//作業1　未読追加
		public	void	addNotYetReadCount(){
			newSP.SetActive (true);
			notYetReadCount++;
		}
		//作業2　既読追加
		public	void	addAlreadyReadCount(){
			alreadyReadCount++;
		}

		//作業3　トーク進行中-->未読既読--> show
		public	void	OnConfirmReadCount(bool valueFlag){
			if (valueFlag) {
				notYetReadCount--;
				alreadyReadCount++;
			}

			storyManager.ConfirmPercent ();
			// The unread marker stays visible while the count is not zero.
			newSP.SetActive (!(notYetReadCount == 0));
//			ストーリー解禁してなかったら、エンド解禁する
//			判定方法は、エンド解禁フラグが立ってないこと　かつ　既読ストーリー数103以上
			if (alreadyReadCount >= 103 && !endings [0] && !endings [1]) {
				// With 103 or more read stories and no ending unlocked, the link balloon timer
				// stops and the special character's balloon shows.
				linkTime = -1.0f;
				homeManager.OnHideLinkBalloon ();
				homeManager.eve.OnShowBalloon ();
			}
		}
		public	void	OnSelectStoryReadComp(int id, int num){
			// Marks story num of character id as read and saves that one array.
			RSArrays[id][num] = true;
			PlayerPrefsX.SetBoolArray("PlayerPrefsStoryRS"+id,RSArrays[id]);
			PlayerPrefs.Save ();
		}
		//ストーリーアンロック　詳細画面（ストーリーアンロックのダイアログorストーリーダイアログを開くときに）に使う
		public	bool	OnConfirmTStoryPercents(){

			// Returns true while the special character has under 2 unlocks and read stories reach
			// the next threshold: at 0 unlocks, tStoryPercents[1] is checked.
			if (anLockStoryArray [10] >= 2) {
				return false;
			} else {
				return tStoryPercents [SingletonMonoBehaviourFast<GameManager>.Instance.anLockStoryArray [10] + 1] <= 
				SingletonMonoBehaviourFast<GameManager>.Instance.alreadyReadCount;
			}
		}
	#endregion

    #region ストローク関数
		    
	//ボーチャン生成、ストローク回復　数とスピードを指定して
	void addStroke(){
		// Runs every strokeRecoveryTime seconds, from confirmStroke; each tick spawns one heart
		// per manager.
		hartManager [0].showHart ();
		hartManager [1].showHart ();
		hartManager [2].showHart ();
		
		// When the balloon timer expires it resets, and a random created character may get a
		// balloon if fewer than two are open.
		balloonTime -= strokeRecoveryTime;
		if (balloonTime <= 0) {
			balloonTime = balloonTimeFix;
			if (createCount > 0 && balloonCount < 2) {
				// Random.Range with ints excludes the top, so creation numbers 0 to createCount -
				// 1 are chosen.
				int id = createIdArray [Random.Range (0, createCount)];
				if (homeManager.OnShowCharacterBalloon (createNumArray [id])) {
					balloonCount++;
				}
			}
		}
		// Counts down until the home reward button may show and rechecks each tick while the count
		// is not negative.
		if(movieBPTime >= 0){
			movieBPTime -= strokeRecoveryTime;
			isReadyHomeUnityAds ();
		}
		// The ad cooldown counts down in whole seconds; reaching 0 rechecks shop ad availability.
		if(adsTime >= 0){
			adsTime -= (int)strokeRecoveryTime;
			if (adsTime <= 0) {
				//アド回数回復
				isReadyShopUnityAds ();
			}
		}
		if (linkFlag) {
			if (myScreen == MyScreen.home) {
				if (linkTime >= 0) {
					linkTime -= strokeRecoveryTime;
					if (linkTime <= 0) {
						if (homeManager.OnLinkBalloon ()) {
							// Reset only when the balloon really showed, otherwise it retries next
							// tick.
							linkTime = 120;
						}
					}
				}
			}
		}
		
		//なでタップ　回復
		if (strokePoint >= maxStrokePoint)
			return;
		// One point per tick until the cap, when the gauge shows full.
		strokePoint++;
        if (strokePoint >= maxStrokePoint) {
			strokePoint = maxStrokePoint;
			strokeGauge.fillAmount = 1;
		} else {
			strokeGauge.fillAmount = strokePoint / maxStrokePoint;
		}
	}

	/// <summary>
	/// Spends stroke seconds and gives LP for what was actually available: with 3 points and 5
	/// seconds, strokePoint goes to -2, second becomes 3, the gauge empties, and 3 * sUP goes to
	/// LP.
	/// </summary>
	public	float		useStroke(float second){
//なでタップ　＊使う、詳細画面
		strokePoint -= second;
		if(strokePoint > 0) {
			strokeGauge.fillAmount = strokePoint / maxStrokePoint;
		} else {
			strokeGauge.fillAmount = 0;
			second += strokePoint;//＊大事　マイナスの削る
			strokePoint = 0;
		}
		return addSelectCharacterLP (second * sUP);
	}
    //なでタップ初期化
    public void confirmStroke()
    {
		// Syncs the gauge and starts the repeating timer.
		strokeGauge.fillAmount = strokePoint / maxStrokePoint;
		//起動
		if (IsInvoking ("addStroke")) {
			// Already running, so no second repeating timer is stacked.
			return;
		} else {
			InvokeRepeating ("addStroke", strokeRecoveryTime, strokeRecoveryTime);
        }
    }
	#endregion
	#region　アイテムショップ関数
	//食べ物受け取った時
	public	void	getHart(){
		// Adds hartPoint currency per heart received.
		addCurrencyFree (hartPoint);
	}
	public	string	getSelectItemName(){
		return itemName[selectItem];
	}
	public	int		getItemValue(int num){
		// Item 5 ignores the quantity and costs its base plus 30 per one already bought: base 100
		// after two buys gives 160. Others cost base times quantity.
		if(num == 5) {
			return itemValue[5] + consumeBuyCount[5] * 30;
		} else {
			return itemValue [num] * selectItemBuyCount;
		}
	}

	//ショップでアイテムを購入する
	public	void	addSelectConsumeItem(){
		// Adds the chosen quantity to both the bought total and the owned count.
		consumeBuyCount[selectItem] += selectItemBuyCount;
		PlayerPrefsX.SetIntArray("PlayerPrefsConsumeBuyCount", consumeBuyCount);
		addConsumeItem (selectItem);
	}
	private	void	addConsumeItem(int num){
		consumeItems [num] += selectItemBuyCount;
		PlayerPrefsX.SetIntArray ("PlayerPrefsConsumeItems", consumeItems);
		PlayerPrefs.Save ();
	}
	//カレシ詳細画面にてアイテムで編集　＊購入は組込済
	//ハープレゼントあげる
	public	void	useSelectConsumeItem(){
		// One is used first; item 5 evolves the character instead of giving LP.
		useConsumeItem (selectItem);
		//進化キャンディ
		if(selectItem == 5) {
			NextStageCharacter (tempID);
			dialogManager.OnCloseDialog ();
		} else {
			// Unlisted taste values leave the rate at 0, so no LP is added.
			float likeRate = 0.0f;
			int likeNum = foodLikes [tempID].likes [selectItem];
			switch(likeNum){
				case 0:
				likeRate = 1.5f;
					break;
			case 1:
				likeRate = 1.0f;
					break;
			case 2:
				likeRate = 0.5f;
					break;
			}
			// Effect times taste rate times rise rate: effect 10, liked (1.5), rate 0.02 gives 0.3
			// LP.
			addSelectCharacterLP(itemEffect[selectItem] * likeRate);
			dialogManager.OnCloseDialog ();
			// The second argument folds in the stage: taste 1 at stage 2 gives 7.
			detailManager.OnGiftItem (likeNum, likeNum + tempStage * 3);
			saveCharacterLP ();
		}
	}
	//使用、について
    void useConsumeItem(int num)
    {
        consumeItems[num]--;
        PlayerPrefsX.SetIntArray("PlayerPrefsConsumeItems", consumeItems);
		PlayerPrefs.Save ();
    }
	//アイテムショップでアイテムを購入する
	//　ハートで購入
	public	void	OnBuySelectItem(){
		// Charges only if the balance covers the cost; otherwise the failure dialog shows.
		if (useCurrencyFree (getItemValue (selectItem))) {
			addSelectConsumeItem ();
			dialogManager.ShowBuySuccess ();
			//どのアイテムを開いても数を更新する
			shopManager.OnUpdateItemCount ();
		} else {
			dialogManager.ShowBuyFailed ();
		}
	}
	#endregion
	#region　非消耗ショップ関数
	/// <summary>
	/// Buying any upgrade ends the set offer; the confirm method applies the effect.
	/// </summary>
	public	void	OnBuyNonConsume1(){
		if (gaugeUP)	return;
			gaugeUP = true;
		tripleFlag = false;
		OnBuyConfirmNonConsume1 ();
		PlayerPrefs.SetInt ("PlayerPrefsGaugeUP", 1);
		PlayerPrefs.Save ();
	}
	/// <summary>
	/// Also run from Awake, where it returns at once unless the upgrade is owned, so the cap
	/// doubles once per load.
	/// </summary>
	public	void	OnBuyConfirmNonConsume1(){
		if (!gaugeUP)	return;
		strokeGauge.spriteName = "nade_gauge_3";
        // Keeps the speed icon from being replaced by the gauge icon when both are owned.
        if (strokeIcon.spriteName != "item_16")
        {
            strokeIcon.color = Color.white;
            strokeIcon.spriteName = "item_15";
        }
		maxStrokePoint *= 2;
		strokeGauge.fillAmount = strokePoint / maxStrokePoint;
		shopManager.nonConsumeBtns [0].isEnabled = false;
		// The set button (index 4) is disabled once all three upgrades are owned; each confirm
		// method checks the other two.
		if (strokeUP && bottiPlus) {
			shopManager.nonConsumeBtns [4].isEnabled = false;
		}
	}
	public	void	OnBuyNonConsume2(){
		if (strokeUP)
			return;
		strokeUP = true;
		tripleFlag = false;
		OnBuyConfirmNonConsume2 ();
		PlayerPrefs.SetInt ("PlayerPrefsStrokeUP", 1);
		PlayerPrefs.Save ();
	}
	//速度アップ
	public	void	OnBuyConfirmNonConsume2(){
		// Sets the multiplier every time so sUP is right before and after purchase.
		if (!strokeUP)	sUP = 1;
		else {
			sUP = 2;
			strokeIcon.color = Color.white;
			strokeIcon.spriteName = "item_16";
			shopManager.nonConsumeBtns[1].isEnabled = false;
			if (gaugeUP && bottiPlus) {
				shopManager.nonConsumeBtns [4].isEnabled = false;
			}
		}	
	}
	public	void	OnBuyNonConsume3(){
		if (bottiPlus)	return;
			bottiPlus = true;
		tripleFlag = false;
		OnBuyConfirmNonConsume3 ();
		PlayerPrefs.SetInt ("PlayerPrefsBottiPlus", 1);
		PlayerPrefs.Save ();
	}
	public	void	OnBuyConfirmNonConsume3(){
		if(bottiPlus){
			// With bottiPlus and eveRank 1, (2 + 1) * 2 = 6 currency per heart.
			hartPoint = (2 + eveRank) * 2;
			shopManager.nonConsumeBtns [2].isEnabled = false;

			hartManager [0].changeHart ();
			hartManager [1].changeHart ();
			hartManager [2].changeHart ();

			if (gaugeUP && strokeUP) {
				shopManager.nonConsumeBtns [4].isEnabled = false;
			}
		}else{
			// Without bottiPlus, 2 + eveRank, such as 3 at rank 1.
			hartPoint = 2 + eveRank;
		}
	}
	public	void	OnBuyNonConsume4(){
		if (adDeleteFlag)	return;
			adDeleteFlag = true;
			// Ad removal also grants 500 currency.
			addCurrencyFree (500);
		OnBuyConfirmNonConsume4 ();
		PlayerPrefs.SetInt ("PlayerPrefsADelete", 1);
		PlayerPrefs.Save ();
	}
	public	void	OnBuyConfirmNonConsume4(){
		if (!adDeleteFlag)	return;
			// Also runs from Awake so banners stay hidden on later launches.
			HideAdBanner ();
			shopManager.nonConsumeBtns[3].isEnabled = false;
	}
	#endregion

	#region フリー通貨関数
	//create関係-->カレシ創造

	//確認
	public	bool	confirmCurrencyFreeCreate(){
		// Creating is free during the tutorial.
		if (TutorialFlag) return true;
		return confirmCurrencyFree (createValue);
	}
	//ハートで購入
	public	bool	confirmCurrencyFree(int cost){
		// Compares with the absolute cost, so negative costs are checked as positive.
		if (currency_free < Mathf.Abs(cost)) {
			return false;
		} else {
			return true;
		}
	}
	//購入時に消費
	private	bool	useCurrencyFree(int use){
		if (currency_free < Mathf.Abs(use)) {
			return false;
		} else {
			// Negative amount subtracts from the balance.
			addCurrencyFree (-use);
			return true;
		}
	}
	/// <summary>
	/// Saves without PlayerPrefs.Save, so the value persists when another call saves.
	/// </summary>
	public	void	addCurrencyFree(int add){
		currency_free += add;
		PlayerPrefs.SetInt ("PlayerPrefsCurrency_free", currency_free);
		cFreeLabel.text = currency_free.ToString ("#,0");
	}
	#endregion

	#region　カレシ創造

	//否決
		public	void	FailedCreateCharacter(){
			//google analytics
			GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
			// Charges the create cost even on failure, unlocks the special character if still at
			// stage 0 and shows its detail screen.
			GoogleAnalytics.Client.SetEventCategory ("創造失敗");
			GoogleAnalytics.Client.Send ();
			//ハートはある前提で
			addCurrencyFree (-createValue);

			if (charaStageArray [10] == 0) {
				charaStageArray [10] = 1;
			//selectmanager
			selectManager.ChangeBtnIcon (10, 1);
			PlayerPrefsX.SetIntArray ("PlayerPrefsCharaStage", charaStageArray);
			PlayerPrefs.Save ();
			}
			ShowDetail (10);
			dialogManager.ShowCreateFailedEffect ();
		}


	//ストーリー解禁したタイミングで同時にカレシ創造する
	//ステージ管理の配列　＊創造数を足して、ステータスを1にする
		public	void	CreateCharacter(int charaID){
		// Only characters not yet created; each creation takes the next creation number.
		if (charaStageArray [charaID] == 0) {
			if (!TutorialFlag) {
				addCurrencyFree (-createValue);
			}
			// Fills the inverse maps: createIdArray[creation number] = ID and createNumArray[ID] =
			// creation number.
			charaStageArray [charaID] = 1;
			createIdArray [createCount] = charaID;
			createNumArray [charaID] = createCount;
						//about character list
						homeManager.OnCharacterActive (createCount, charaID, 1);
						//selectmanager
						selectManager.ChangeBtnIcon (charaID, 1);
						//add count
						createCount++;
						//add story
						anLockStoryArray [charaID]++;
			PlayerPrefs.SetInt ("PlayerPrefsCreateCount", createCount);

						PlayerPrefsX.SetIntArray ("PlayerPrefsCreateID", createIdArray);
						PlayerPrefsX.SetIntArray ("PlayerPrefsCreateNum", createNumArray);
						PlayerPrefsX.SetIntArray ("PlayerPrefsCharaStage", charaStageArray);
						PlayerPrefsX.SetIntArray ("PlayerPrefsAnLockStory", anLockStoryArray);
			PlayerPrefs.Save ();
						dialogManager.OnCloseDialog ();
			//カレシ登場アニメーションから、1話のアンロック
            ShowStory ();
			// createCount has already been raised, so this story list uses the character's number
			// from the inverse map and unlocks story 0.
			storyManager.OnAnLockStory (createNumArray [charaID], anLockStoryArray [charaID]);
			storyManager.OnSelectInitStory (charaID, 1);
			OnShowCreateCharacter (charaID, 0);
			//google analytics
			GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
			GoogleAnalytics.Client.SetEventCategory ("創造成功");
			GoogleAnalytics.Client.SetEventAction (names[charaID]);
			GoogleAnalytics.Client.Send ();
			GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
			GoogleAnalytics.Client.SetEventCategory ("カレシ創造数");
			GoogleAnalytics.Client.SetEventAction (createCount.ToString());
			GoogleAnalytics.Client.Send ();
		}
	}
	//2 3 ステージ進化
		private	void	NextStageCharacter(int charaID){
			// Evolves to the next saved stage and updates the select icon and home view.
			charaStageArray [charaID]++;
			int stage = charaStageArray [charaID];
			selectManager.ChangeBtnIcon (charaID, stage);
			homeManager.OnCharacterActive (createNumArray[charaID], charaID, stage);
		common.SetActive (false);
		// The special character gets no story unlock.
		if (charaID != 10) {
			anLockStoryArray [charaID]++;
			ShowStory ();
			storyManager.OnAnLockStory (createNumArray [charaID], anLockStoryArray [charaID]);
			storyManager.OnSelectInitStory (charaID, stage);
		}
			//cross fade 進化
			StartCoroutine ("ChangeDetailCharacter","evo");
			// Saved after the evolution coroutine is started; the coroutine itself waits before
			// swapping the character.
			PlayerPrefsX.SetIntArray ("PlayerPrefsCharaStage", charaStageArray);
			PlayerPrefsX.SetIntArray ("PlayerPrefsAnLockStory", anLockStoryArray);
			PlayerPrefs.Save ();
			//google analytics
			GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
			GoogleAnalytics.Client.SetEventCategory ("進化");
			GoogleAnalytics.Client.SetEventAction (names[charaID]+stage);
			GoogleAnalytics.Client.Send ();
		}
		#endregion


	#region　カレシSHADER SCENE CHANGE
	/// <summary>
	/// fadeFlag gates these so a fade already under way is not started again.
	/// </summary>
	public		void		OnCharaFadeOut(){
		if( fadeFlag )return;
		fadeFlag = true;
		// This ID lets OnResetTrigger complete the fade-out early.
		charaMaterial.DOFade (0, 1).SetId ("CharaFadeOut");
	}
	public		void		OnCharaFadeIn(){
		if (!fadeFlag)	return;
		fadeFlag = false;
		charaMaterial.DOFade (1, 1).SetId ("CharaFadeIn");
	}
	/// <summary>
	/// Starts fully clear and fades in after 2.5 seconds; callers set fadeFlag first or this
	/// returns.
	/// </summary>
	public		void		OnCharaClearFadeIn(){
		if( !fadeFlag )	return;
		fadeFlag = false;
		charaMaterial.color = new Color (1f, 1f, 1f, 0f);
		charaMaterial.DOFade (1, 1).SetDelay(2.5f);
	}
	/// <summary>
	/// Saves the position so OnCharaScaleDown can restore it.
	/// </summary>
	public		void		OnCharaScaleUP(){
		common.SetActive (false);
		defPosi = selectChara.transform.position;
		selectChara.transform.ScaleUP (0.1f);
	}
	public		void		OnCharaScaleDown(){
		common.SetActive (true);
		selectChara.transform.position = defPosi;
		selectChara.transform.ScaleDown (0.1f);
		OnResetTrigger ();
	}
	/// <summary>
	/// The pressed button's name must parse as an int: name "2" plays Face3 with Body0.
	/// </summary>
	public		void		OnMotion(){
		//表情と動き
		SingletonMonoBehaviourFast<GameManager>.Instance.OnAnimation (int.Parse (UIButton.current.name)+1, 0);
	}
	public		void		OnAnimation(int faceNum,int bodyNum){
		// Only characters above stage 0 and not the special character have animators.
		if (tempStage <= 0 || tempID == 10)
			return;
		selectCharaAnimator.SetTrigger ("Face" + faceNum);
		selectCharaAnimator.SetTrigger ("Body" + bodyNum);
	}
	/// <summary>
	/// 1 fades out, 2 fades in, other values do nothing.
	/// </summary>
	public		void		OnExtraAnime(int num){
		//フェードアウト
		if (num == 1) {
			OnCharaFadeOut ();
			return;
		} else if (num == 2) {
		//フェードイン
			OnCharaFadeIn ();
			return;
		}
	}
	#endregion
	//食べ物とカレシレベルアップの時の初期アニメ
	//カレシ詳細画面の初期モーション
	public		void		OnChangeDetailCharacter(){
		StartCoroutine ("ChangeDetailCharacter","normal");
	}
	/// <summary>
	/// Shows the next stage the character has reached, wrapping to 0; "evo" also plays the clear
	/// fade-in and effect.
	/// </summary>
	IEnumerator	ChangeDetailCharacter(string type){
		loadFrameSP.alpha = 1;
		loadManager.LoadingActive ();
		//カレシがストーリー開始モーションをするまで待つ
		if (tempStage > 0 && tempID != 10) {
			// Waits for the character to return to the wait state before swapping.
			yield return new WaitForEndOfFrame ();
			while (selectCharaAnimator.GetCurrentAnimatorStateInfo (0).nameHash != waitState) {
				yield return new WaitForEndOfFrame ();
			}
		}
		yield return new WaitForSeconds(0.5f);
		if (selectChara != null) {
			selectChara.SetActive (false);
		}
		if (fadeFlag) {
			fadeFlag = false;
			charaMaterial.color = Color.white;
		}
		yield return new WaitForEndOfFrame ();
		// Stage wraps past the highest reached: with charaStage 3, max is 2, so 2 goes to 0. After
		// evolving, the old stage plus 1 lands on the new one.
		tempStage++;
		if (tempStage > getSelectCharaStage ()) {
			tempStage = 0;
		}
		if (tempID != 10) {
			// Normal characters have an object per stage and ID; the special character keeps one
			// object and swaps its sprite.
			tempRiseLP = riseLPArrays [tempStage] [createNumArray [tempID]];
			selectChara = charaParent.GetChild (tempStage).GetChild (tempID).gameObject;
		} else {
			tempRiseLP = riseLPArrays [tempStage] [10];
			selectChara.GetComponent<SpriteRenderer> ().sprite = eveSP [tempStage];
		}
		yield return new WaitForEndOfFrame ();

		if (tempStage > 0 && tempID != 10) {
			selectCharaAnimator = selectChara.GetComponent<Animator> ();
			waitState = Animator.StringToHash ("Body Layer.Body0_Wait");
		}
		if (selectChara != null) {
			selectChara.SetActive (true);
		}
		yield return new WaitForSeconds(0.5f);
		switch(type){
		case "normal":
			DOTween.To (() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1).OnComplete (() => {
				loadManager.NotActive();
				detailManager.ChangeShowUpdate (clearFlag);
			});
			break;
		case "evo":
			// Sets fadeFlag so OnCharaClearFadeIn below does not return early.
			yield return new WaitForSeconds(1f);
			//エフェクト
			fadeFlag = true;
			if(tempID != 10) storyManager.OnTalkInit ();
			else		detailManager.myUI.SetActive (false);
			OnCharaClearFadeIn ();
			loadManager.ShowCreateEffect (false);
			break;
		}
	}
	
	//ホームトゥインクスボタン
	//飛び出すドコカレ（ホームシーンで使う）
	public	void		ShowHomeCharacter(int num, bool flag){
            // num is a creation number; the special character with flag set opens its pre-ending
            // story instead of the pop-up.
            if (flag && num == 10) {
				ShowStory ();
				instance.storyManager.OnPreEnding ();
			} else {
				addBalloonFlag = flag;
				scMoveLock = true;
				HideAdBanner ();
				//飛び出すドコカレ（ホームシーンで使う）
				int id = createIdArray [num];
				// 0-based stage of the chosen character, which picks the talk set.
				int stage = getSelectCharaStage (id);
				menu.SetActive (false);
				// Balloon starts almost invisible and is faded in by OnShowCharacter.
				balloon.alpha = 0.01f;
				balloon.gameObject.SetActive (true);
				balloonLabel.text = string.Empty;
				switch (stage) {
					case 0:
						if (flag) {
							balloonText = string.Format (tapTalks [id].talkStage1 [0], charaName);
						} else {
						int talkCount = tapTalks [id].talkStage1.Length;
							balloonText = string.Format (tapTalks [id].talkStage1 [Random.Range (1, talkCount)], charaName);
						}
						// Stage 0 has no face, body or voice, so 0 makes OnVoice and OnAnimation
						// do nothing.
						faceAnimeNum = 0;
						bodyAnimeNum = 0;
						voiceNum = 0;
						break;
					case 1:
						if (flag) {
							balloonText = string.Format (tapTalks [id].talkStage2 [0], charaName);
							faceAnimeNum = tapTalks [id].face2 [0];
							bodyAnimeNum = tapTalks [id].body2 [0];
							voiceNum = tapTalks [id].voice2 [0];
						} else {
						int talkCount = tapTalks [id].talkStage2.Length;
						// The same index picks the text, face, body and voice, so those arrays
						// must match in length.
						int talkIndex = Random.Range (1, talkCount);
							balloonText = string.Format (tapTalks [id].talkStage2 [talkIndex], charaName);
							faceAnimeNum = tapTalks [id].face2 [talkIndex];
							bodyAnimeNum = tapTalks [id].body2 [talkIndex];
							voiceNum = tapTalks [id].voice2 [talkIndex];
						}
						break;
					case 2:
						if (flag) {
							balloonText = string.Format (tapTalks [id].talkStage3 [0], charaName);
							faceAnimeNum = tapTalks [id].face3 [0];
						bodyAnimeNum = tapTalks[id].body3[0];
							voiceNum = tapTalks [id].voice3 [0];
						} else {
						int talkCount = tapTalks [id].talkStage3.Length;
						int talkIndex = Random.Range (1, talkCount);
							balloonText = string.Format (tapTalks [id].talkStage3 [talkIndex], charaName);
							faceAnimeNum = tapTalks [id].face3 [talkIndex];
							bodyAnimeNum = tapTalks [id].body3 [talkIndex];
							voiceNum = tapTalks [id].voice3 [talkIndex];
						}
						break;
				}

				homeManager.myUI.SetActive (false);
				homeManager.myContent.SetActive (false);

				// Moved off screen; OnShowCharacter slides it in to -320.
				charaParent.localPositionY(-1000);
				loadFrameSP.alpha = 1;
				loadManager.LoadingActive ();
				ShowSelectCharacter (id, stage, "home");
			}
	}
	//帰る時のバルーンが消える処理
	public	void		HideHomeCharacter(){
		// Ignored until the pop-up's text has finished and cleared scMoveLock.
		if( scMoveLock )	return;
		balloon.gameObject.SetActive (false);
		StartCoroutine ("OnHideCharacter","home");
	}

	//詳細画面の時
	void	OnShowDetailCharacter(){
		loadFrameSP.alpha = 1;
		loadManager.LoadingActive ();
		ShowSelectCharacter (selectCharaID, getSelectCharaStage (), "detail");
	}
	//ストーリー変え
	public void OnShowStoryCharacter(int id, int stage){
        common.SetActive(false);
        loadFrameSP.alpha = 1;
		loadManager.LoadingActive ();
		ShowSelectCharacter (id, stage, "story");
	}
	//創造画面の時（創造１で第１話ストーリー表示）
	public	void		OnShowCreateCharacter(int id, int stage){
        common.SetActive(false);
        loadFrameSP.alpha = 1;
		loadManager.CreateActive ();
		ShowSelectCharacter (id, stage, "create");
	}

	void	ShowSelectCharacter(int id, int stage, string type){
		// The object and rise rate are reloaded only when the character or stage changed; the show
		// coroutine always runs.
		if (tempID != id || tempStage != stage) {
			tempID = id;
			tempStage = stage;
			if (tempID == 10) {
				tempRiseLP = riseLPArrays [tempStage] [10];
				selectChara = charaParent.GetChild (3).gameObject;
				selectChara.GetComponent<SpriteRenderer>().sprite = eveSP[tempStage];
			} else {
				tempRiseLP = riseLPArrays [tempStage] [createNumArray [tempID]];
				selectChara = charaParent.GetChild (tempStage).GetChild (tempID).gameObject;
			}
			if (tempStage > 0 && tempID != 10) {
				selectCharaAnimator = selectChara.GetComponent<Animator> ();

				waitState = Animator.StringToHash ("Body Layer.Body0_Wait");
			}
		}
				// type picks what happens after the show: home, story, detail or create.
				StartCoroutine ("OnShowCharacter", type);
	}
	IEnumerator	OnShowCharacter (string type){
		yield return new WaitForEndOfFrame ();
		if (selectChara != null) {
			selectChara.SetActive (true);
		}
		if (type.Equals ("create")) {
            // After 1.5 seconds fadeFlag is set so OnCharaClearFadeIn runs, then the create effect
            // plays.
            yield return new WaitForSeconds(1.5f);
            //エフェクト
            fadeFlag = true;
			storyManager.OnTalkInit ();
			OnCharaClearFadeIn ();
			loadManager.ShowCreateEffect (true);
			
		} else {
			yield return new WaitForSeconds(1f);
			DOTween.To (() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1).OnComplete (() => {
				switch (type) {
				case "home":
					ShowSE ();
					// Slides in over 0.25 seconds, fades in the balloon over 0.5, plays voice and
					// motion, types the text over 0.8 seconds, then releases scMoveLock.
					charaParent.DOLocalMoveY (-320, 0.25f).OnComplete (() => {
						DOTween.To (() => balloon.alpha, (p) => balloon.alpha = p, 1, 0.5f).OnComplete (() => {
							OnVoice (voiceNum);
							OnAnimation (faceAnimeNum, bodyAnimeNum);
							DOTween.To (() => string.Empty, (txt) => balloonLabel.text = txt, balloonText, 0.8f).SetEase (Ease.Linear).OnComplete (() => {
								Debug.Log ("show tap text complete");
								scMoveLock = false;
							});
						});
					});
					loadManager.NotActive ();
					break;
				case "story":
					storyManager.TalkStart ();
					loadManager.NotActive ();
					break;
				case "detail":
					detailManager.ShowUpdate (clearFlag);
					loadManager.NotActive ();
					break;
				}
			});
		}
	}
	//詳細画面から戻る時
	void	OnHideDetailCharacter(){
		StartCoroutine ("OnHideCharacter","detail");
	}

	//戻る時
	public	void	OnHideStoryCharacter(){
		StartCoroutine ("OnHideCharacter","story");
	}
	//エンディング開始直前
	public	void	OnHidePreEndStoryCharacter(){
		StartCoroutine ("OnHideCharacter","ending");
	}
	public	void	OnContinueStory(){
		// Sets the special character at stage 1 before the coroutine hides the current one and
		// shows it.
		tempID = 10;
		tempStage = 1;
		StartCoroutine ("OnHideCharacter","takeru");
	}

	//アニメーションが終わったはずの時間に呼び出す
	IEnumerator	OnHideCharacter(string type){
		loadFrameSP.alpha = 1;
		loadManager.LoadingActive ();
		//表情と動きが終わるまで待つ
		if (tempStage > 0 && tempID != 10) {
			// Waits for any motion to finish and the animator to return to the wait state.
			yield return new WaitForSeconds (0.25f);
			while (selectCharaAnimator.GetCurrentAnimatorStateInfo (0).nameHash != waitState) {
				yield return new WaitForEndOfFrame ();
			}
		}
		// Hides the character and resets any fade so the next character starts opaque.
		yield return new WaitForSeconds (0.25f);
		//見えなくする
		if (selectChara != null) {
			selectChara.SetActive (false);
		}
		if (fadeFlag) {
			fadeFlag = false;
			charaMaterial.color = Color.white;
		}
		switch(type){
		case "home":
			homeManager.myUI.SetActive (true);
			homeManager.myContent.SetActive (true);
			ShowAdBanner ();
			menu.SetActive (true);
			// A balloon pop-up gives 20 currency and frees its slot for addStroke.
			if (addBalloonFlag) {
				balloonCount--;
				addBalloonFlag = false;
				addCurrencyFree (20);
			}
			DOTween.To (() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1).OnComplete (() => {
				loadManager.NotActive();
				common.SetActive (true);
			});
			break;
		case "detail":
			DOTween.To (() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1).OnComplete (() => {
				loadManager.NotActive();
				common.SetActive (true);
			});
			break;
		case "story":
			storyManager.TalkEnd ();
			DOTween.To (() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1).OnComplete (() => {
				loadManager.NotActive();
				common.SetActive (true);
			});
			break;
		case "takeru":
			// Shows the special character's shared object and starts its talk after 1 second.
			tempRiseLP = riseLPArrays [tempStage] [10];
			selectChara = charaParent.GetChild (3).gameObject;
			selectChara.SetActive (true);
			yield return new WaitForSeconds (1f);
			DOTween.To (() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1).OnComplete (() => {
				storyManager.TalkStart ();
				loadManager.NotActive ();
			});
			break;
		case "ending":
			DOTween.To (() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1).OnComplete (() => {
				loadManager.NotActive();
				common.SetActive (true);
			});
			break;
		}
	}
    #region other fade
	//なでる開始から終了までのトリガーリセット
	public	void		OnResetTrigger(){
		// Finishes a fade-out early and restores full opacity.
		if (fadeFlag) {
			DOTween.Complete ("CharaFadeOut");
			fadeFlag = false;
			charaMaterial.color = Color.white;
		}
	}
	#endregion
	/// <summary>
	/// Shows a given stage and character directly, without the fade or ID checks of
	/// ShowSelectCharacter.
	/// </summary>
	public	void	OnMotionTest(int id, int stage){
		tempID = id;
		tempStage = stage;
		StartCoroutine ("MotionTest");
	}
	IEnumerator	MotionTest(){
		loadFrameSP.alpha = 1;
		loadManager.LoadingActive ();
		selectChara = charaParent.GetChild (tempStage).GetChild(tempID).gameObject;
		selectCharaAnimator = selectChara.GetComponent<Animator> ();
		yield return new WaitForEndOfFrame ();

		waitState = Animator.StringToHash ("Body Layer.Body0_Wait");
		if (selectChara != null) {
			selectChara.SetActive (true);
		}
		yield return new WaitForSeconds(1.5f);
		loadManager.NotActive ();
	}
	#region　パーティクル・背景
    /// <summary>
    /// Takes a pooled heart effect at the point and emits four particles there.
    /// </summary>
    public		void		OnBPParticle(Vector3 vec){
        hartEffectPool.GetInstance(vec);
        BPPartcleTrans.position = vec;
        BPPartcle.Emit(4);
    }
	//背景移動（詳細とストーリー画面）
	public		void		OnBGMove(float x, float time){
		background.DOLocalMoveX (x, time);
	}
	#endregion

	#region　アドモブ

    void ShowAdBanner()
    {
        // Banners stay hidden while ad removal is owned or the tutorial runs.
        if (adDeleteFlag || TutorialFlag)
			return;
        adfuri.showCustomSizeAd(0);
    }
	void HideAdBanner()
    {
        adfuri.hideCustomSizeAd(0);
	}
	// ******** INTERSTITIAL ***********
	public	void	ShowInter(){
		if (adDeleteFlag || TutorialFlag)
			return;
        // Random.Range(0, 100) gives 0 to 99, so values below 18 show the interstitial 18% of the
        // time.
        if (UnityEngine.Random.Range(0, 100) < 18)
        {
            adfuri.showIntersAd(gameObject, 0);
		}
	}
    //詳細一覧の移動ボタンを押した時
    public void ShowMoveInter(){
        if (adDeleteFlag || TutorialFlag)
            return;
        // 65% chance, delayed by 0.2 to 1 second.
        if (UnityEngine.Random.Range(0, 100) < 65)
        {
            Invoke("OnDelayShowInter", UnityEngine.Random.Range(0.2f,1f));
        }
    }
	void		OnDelayShowInter(){
		adfuri.showIntersAd(gameObject, 0);
	}

	#endregion

	#region 設定

	public	void	PUSH_ONOFF(){
		pushFlag = !pushFlag;
		if(pushFlag)	PlayerPrefs.SetInt ("PlayerPrefsPush", 1);
		else			PlayerPrefs.SetInt ("PlayerPrefsPush", 0);
	}

	public	void	UserNameChange(string name,bool save){
		charaName = name;
		// names[11] holds the player name for the rest of the game; saving to prefs is optional.
		names [11] = charaName;
		userName.text = string.Format ("ぼっちゆーユーザー名：{0}", name);
		if (save) {
			PlayerPrefs.SetString ("PlayerPrefsUserName", charaName);
			PlayerPrefs.Save ();
		}
		//google analytics
		GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory ("名前");
		GoogleAnalytics.Client.SetEventLabel (charaName);
		GoogleAnalytics.Client.Send ();
	}

	public	void	BGM_ONOFF(){
		bgmFlag = !bgmFlag;
		audioBGM.mute = !bgmFlag;
		if (bgmFlag)
			PlayerPrefs.SetInt ("PlayerPrefsBgm", 1);
		else
			PlayerPrefs.SetInt ("PlayerPrefsBgm", 0);
	}

	public	void	SE_ONOFF(){
		seFlag = !seFlag;
		audioSE.mute = !seFlag;
		// NGUI sound volume follows the SE setting, like in Start.
		if (seFlag) {
			NGUITools.soundVolume = 1.0f;
			PlayerPrefs.SetInt ("PlayerPrefsSE", 1);
		} else {
			NGUITools.soundVolume = 0f;
			PlayerPrefs.SetInt ("PlayerPrefsSE", 0);
		}
	}

	public	void	VOICE_ONOFF(){
		voiceFlag = !voiceFlag;
		audioVOICE.mute = !voiceFlag;
		if (voiceFlag)
			PlayerPrefs.SetInt ("PlayerPrefsVoice", 1);
		else
			PlayerPrefs.SetInt ("PlayerPrefsVoice", 0);
	}

	#endregion

	#region　オーディオ
	// BGM
	public	void	ChangeBGM(PlayAudio audio,bool play){
		// Choosing the track already set does nothing, so it is not restarted.
		if (playAudio == audio)
			return;
		if (audio == PlayAudio.stop) {
			audioBGM.Pause ();
		} else {
			// With play false the clip is set but paused until PlayBGM.
			audioBGM.clip = clipBGM [(int)audio];
			if (play) {
				audioBGM.Play ();
			} else {
				audioBGM.Pause ();
			}
		}
		playAudio = audio;
	}


	/// <summary>
	/// Resumes the current track unless stopped.
	/// </summary>
	public	void	PlayBGM(){
		if (playAudio != PlayAudio.stop) {
			audioBGM.Play ();
		}
	}

	// SE
	public	void	ShowSE(){
		audioSE.PlayOneShot (showSE);
	}
	public	void	LevelUPSE(){
		audioSE.PlayOneShot (levelUPSE);
	}
	public	void	GoodSE(){
		audioSE.PlayOneShot (goodSE);
	}
	public	void	BadSE(){
		audioSE.PlayOneShot (badSE);
	}
	public	void	BottiYouSE(){
		audioSE.PlayOneShot (bottiSE);
	}
	public	void	LPUPSE(){
		audioSE.PlayOneShot (lpupSE, 0.7f);
	}
	//Extra
	public		void	OnVoice(int num){
		// 0 means no voice; 99 is mapped to 19.
		if (num == 0)
			return;
		if (num == 99)
			num = 19;
		// Stage 1 uses voices2 from 1 and other stages use voices3 from 10: at stage 2, voice 12
		// plays voices3[tempID].voice[2].
		if (tempStage == 1) {
			audioVOICE.PlayOneShot (voices2 [tempID].voice [num - 1]);
		} else {
			audioVOICE.PlayOneShot (voices3 [tempID].voice [num - 10]);
		}
	}
	#endregion

	#region unityAds
    public		void		ShowUnityAds(){
        // Only plays when a video is prepared; the analytics event records whether it came from
        // the shop or home.
        if (!movie.isPreparedMovieReward())
            return;
        // google analytics
        GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
        GoogleAnalytics.Client.SetEventCategory ("UnityAds");
        if(myScreen == MyScreen.shop){
            GoogleAnalytics.Client.SetEventAction ("ShowShopUnityAds");
		}else{
            GoogleAnalytics.Client.SetEventAction ("ShowHomeUnityAds");
		}
        movie.playMovieReward();
        GoogleAnalytics.Client.Send ();
    }
    private void MovieRewardCallback(System.Collections.ArrayList vars)
    {
        // The first element is the movie status as an int.
        int statusValue = (int)vars[0];
		AdfurikunMovieRewardUtility.ADF_MovieStatus status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)statusValue;

        switch (status) {
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAY_START:
            break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAY_FINISH:
            break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAY_STOP:
            // Reward is given on PLAY_STOP: 60 in the shop with a 1200-second cooldown, 30
            // elsewhere.
            if (myScreen == MyScreen.shop) {
                addCurrencyFree(60);
				shopManager.UnityAds (false);
				adsTime = 1200;
				PlayerPrefs.SetInt ("PlayerPrefsAdsTime", 1200);
				PlayerPrefs.Save ();
			}else{
				addCurrencyFree(30);
			}
            break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAY_ERROR:
            break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_ERROR:
            break;
        default:
            return;
        }
    }


	//レポートしない
	public	void	isReadyHomeUnityAds(){
		// The home button shows only after the countdown on the home screen, with a video prepared
		// and network reachable.
		if (movieBPTime <= 0 && myScreen == MyScreen.home) {
			Debug.Log ("isReadyHomeUnityAds");
			if (movie.isPreparedMovieReward() && Application.internetReachability != NetworkReachability.NotReachable) {
                homeManager.OnShowMovieBP ();
            }
		}
	}
    //レポートしない
    public	void	isReadyShopUnityAds(){
		Debug.Log ("isReadyUnityAds");
        // The shop button is enabled only when a video is prepared, the network is reachable and
        // the cooldown has run out.
        shopManager.UnityAds(
            movie.isPreparedMovieReward()
		&& Application.internetReachability != NetworkReachability.NotReachable
			 && !(adsTime > 0));
	}
	public	void	HideUnityAdsDialog(){
		if (myScreen == MyScreen.home) {
			// Closing the dialog on home starts a 220-second wait before the button returns.
			movieBPTime = 220;
		}
		dialogManager.OnCloseDialog ();		
	}

	public	void	OndTweet(){
		dialogManager.OnCloseDialog ();
		OnTweet ();
		//google analytics
		GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory ("シェアダイアログ");
		GoogleAnalytics.Client.SetEventAction ("Twitter");
		GoogleAnalytics.Client.Send ();
	}
	public	void	OndFaceBook(){
		dialogManager.OnCloseDialog ();
		OnFace ();
		//google analytics
		GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory ("シェアダイアログ");
		GoogleAnalytics.Client.SetEventAction ("LINE");
		GoogleAnalytics.Client.Send ();
	}
    public void OnTweet()
    {
		StartCoroutine("PostTwitterImage");
    }
	public void OnFace(){
		StartCoroutine("PostFaceImage");
	}
	//unityよく読み込まれないので、ファイル存在確認
    IEnumerator PostTwitterImage()
    {
		yield return new WaitForEndOfFrame ();
        string fileName = null;
        string shareText = null;
        // The image and text depend on the stage on screen; stage 0 uses the character's default
        // name.
        switch (tempStage)
        {
            case 0:
                fileName = "/share_logo.jpg";
                shareText = string.Format("カレシを想像して「{0}」が創造されました！\nアプリ配信中！\niPhoneはこちら→https://app.example/ios \nAndroidはこちら→https://app.example/android", defName [tempID]);
                break;
            case 1:
				fileName = string.Format ("/share{0}_1.jpg", tempID);
                shareText = "新しいカレシができました！\nアプリ配信中！\niPhoneはこちら→https://app.example/ios \nAndroidはこちら→https://app.example/android\n＃創造カレシ ＃ぼっち";
                break;
            case 2:
				fileName = string.Format ("/share{0}_2.jpg", tempID);
				shareText = "理想のカレシになりました！\nアプリ配信中！\niPhoneはこちら→https://app.example/ios \nAndroidはこちら→https://app.example/android \n＃創造カレシ ＃ぼっち";
                break;
        }
		// WWW reads the bundled image from streaming assets, which are not plain files on every
		// platform, then saves it as a file once for the share call.
		string filePath = Application.persistentDataPath + fileName;
		if (!System.IO.File.Exists (filePath)) {
			WWW www = new WWW (Application.streamingAssetsPath + fileName);
			yield return www;
			System.IO.File.WriteAllBytes (filePath, www.bytes);
		}
        SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, shareText, string.Empty, filePath);
    }
	IEnumerator PostFaceImage(){
        yield return new WaitForEndOfFrame();
        string shareText = null;
        switch (tempStage)
        {
            case 0:
				shareText = string.Format("カレシを想像して「{0}」が創造されました！\nアプリ配信中！\niPhoneはこちら→https://app.example/ios \nAndroidはこちら→https://app.example/android", defName[tempID]);
                break;
            case 1:
                shareText = "新しいカレシができました！\nアプリ配信中！\niPhoneはこちら→https://app.example/ios \nAndroidはこちら→https://app.example/android";
                break;
            case 2:
                shareText = "理想のカレシになりました！\nアプリ配信中！\niPhoneはこちら→https://app.example/ios \nAndroidはこちら→https://app.example/android";
                break;
        }
		// Opens a share URL with the text escaped in UTF-8.
		Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(shareText, Encoding.UTF8));
    }
	#endregion

	#region　ADFURI
	//promotion
	public	void	OnPromotion(){
		// Hides the detail character, opens the shop and moves to the set page.
		OnHideDetailCharacter ();
		dialogManager.OnCloseDialog ();
		ShowShop ();
		shopManager.OnTripleSetPage ();
		GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory ("トリプルセットダイアログ");
		GoogleAnalytics.Client.SetEventLabel ("ストア移動");
		GoogleAnalytics.Client.Send ();
	}
	public	void	NotPromotion(){
		dialogManager.OnCloseDialog ();
		GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory ("トリプルセットダイアログ");
		GoogleAnalytics.Client.SetEventLabel ("やめる");
		GoogleAnalytics.Client.Send ();
    }
#endregion

	#region その他
	public	void	OpenURL(){
		Application.OpenURL (URL_ANDROID);
	}

    public void OpenKanojoURL()
    {
        // Turns the link off for good and saves it before opening the store.
        linkFlag = false;
        linkBtn.SetActive(false);
        PlayerPrefs.SetInt("PlayerPrefsLINK", 0);
        PlayerPrefs.Save();
        //アプリを起動
		GoogleAnalytics.Client.CreateHit (GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory ("カノジョリンク遷移");
		GoogleAnalytics.Client.SetEventLabel ("アンドロイド : "+SingletonMonoBehaviourFast<GameManager>.Instance.linkSt);
            Application.OpenURL("https://app.example/kanojo");
		GoogleAnalytics.Client.Send ();
        dialogManager.OnCloseDialog();
    }


#endregion
}
