/*
 * Shows one popup at a time inside a shared frame. Each dialog is the child of dContent at its
 * dialogEnum index, and the frame is sized from dWidth and dHeight at that same index. The public
 * Show and button handlers funnel into ShowDialog, which hides the current popup, records the new
 * one in dEnum, and turns on the frame, the dark background and, optionally, the close button.
 * OnCloseDialog clears dEnum and hides all of these. Counters limit how often the hint and review
 * popups appear, and the review path ends either in the Kanojo link popup or in closing.
 */
using UnityEngine;
using DG.Tweening;

///<summary>ダイアログの管理クラス</summary>
public class DialogManager : MonoBehaviour {

	///<summary>ダイアログの配列番号（Inspectorの配列の順番と一致させる必要がある）</summary>
	[System.Serializable]
	public enum dialogEnum {
		/// <summary>
		/// The order here is the index into the children of dContent and into dWidth and dHeight,
		/// so inserting a value shifts every later dialog.
		/// </summary>
		dCredit,           
		dSelectItem,
		dGiftItem,
		dBuyConfirm,
		dBuySuccess,
		dBuyFailed,
		dCreateConfirm,
		dCreateFailed,
		dCreateSuccess,
		dLPMax,            
		dCreateFailedEffect,
		dCreateHint,       
		dOrderRead,
		dInit,
		dHowTo,
		dChoices,
		dTutoEnd,          
		dClear,            
		dEveMax,
		dTop10,
		dUnityAds,
		dCharaMax,
		dShare,
		dReview,
		dCreateItem,       
		dEveRank,
		dUpdate,
		dKanojo,
		dPromo,
		/// <summary>
		/// none means no popup is open. Because ShowDialog returns early when asked for the dialog
		/// already recorded, requesting none while nothing is open does nothing.
		/// </summary>
		none,
	};

	///<summary>ダイアログの配列番号</summary>
	[SerializeField] private dialogEnum dEnum = dialogEnum.none;        

	///<summary>表示中のダイアログのオブジェクト</summary>
	private GameObject dialog;											 

	///<summary>ダイアログの描画パーツ</summary>
	[SerializeField] private UISprite dFrame;							 
	///<summary>ダイアログの中身</summary>
	[SerializeField] private Transform dContent;                        

	///<summary>ダイアログを動かすtransform</summary>
	[SerializeField] private Transform myTrans;							 

	///<summary>ダイアログの閉じるボタン</summary>
	[SerializeField] public Transform closeBtn;							 

	///<summary>ダイアログの横幅（Inspectorの配列の順番と一致させる必要がある）</summary>
	[SerializeField] private int[] dWidth;								 
	///<summary>ダイアログの縦幅（Inspectorの配列の順番と一致させる必要がある）</summary>
	[SerializeField] private int[] dHeight;								 

    ///<summary>名前ゲームの名前を入力するフォーム</summary>
    public GameObject startUP;											 

	///<summary>初回起動した時のダイアログのラベル</summary>
	[SerializeField] private UILabel initLabel;							 

	///<summary>初回起動した時のダイアログのラベルに当てはめるtext配列</summary>
	[SerializeField,Multiline] private string[] initText;

	///<summary>ダイアログのポップアップ回数</summary>
	private int count;													 

	///<summary>レビューダイアログの抑制（後でするを選んだ後、３回ごとに１度出すためのカウント）</summary>
	private int reviewCount;											 

	///<summary>ダイアログの背景（タッチで閉じられる）</summary>
	[SerializeField] private GameObject black;                         
    #region ボタンイベント

    ///<summary>名前ゲームのフォーム</summary>
    public GameObject nameForm;											 

	///<summary>名前フォームを出す</summary>
	public void ShowNameForm() {
        // The settings screen is hidden while the name form is open, and HideNameForm shows it
        // again. Both check myScreen at the moment they are called.
        if(GameManager.Instance.myScreen == GameManager.MyScreen.setting) {
            GameManager.Instance.scManagers[(int)GameManager.MyScreen.setting].gameObject.SetActive(false);
        }
        nameForm.SetActive(true);
	}

	///<summary>名前フォームを消す</summary>
	public void HideNameForm() {
        if(GameManager.Instance.myScreen == GameManager.MyScreen.setting) {
            GameManager.Instance.scManagers[(int)GameManager.MyScreen.setting].gameObject.SetActive(true);
        }
        nameForm.SetActive(false);
	}

	///<summary>クレジットダイアログを出す</summary>
	public void ShowCredit() {
		ShowDialog(dialogEnum.dCredit,true);
	}

	///<summary>アイテム描画ダイアログを出す</summary>
	public void ShowSelectItem() {
		ShowDialog(dialogEnum.dSelectItem,true);
	}

	///<summary>ギフトアイテムダイアログを出す</summary>
	public void ShowGiftItem() {
		// dialog is only assigned in ShowDialog, so this and similar hide calls need some popup to
		// have been shown earlier.
		dialog.SetActive(false);
		ShowDialog(dialogEnum.dGiftItem,false);
	}

	///<summary>アイテム購入確認ダイアログを出す</summary>
	public void ShowBuyConfirm() {
		ShowDialog(dialogEnum.dBuyConfirm,false);
	}

	///<summary>購入成功ダイアログを出す</summary>
	public void ShowBuySuccess() {
		dialog.SetActive(false);
		ShowDialog(dialogEnum.dBuySuccess,true);
	}

	///<summary>購入失敗ダイアログを出す</summary>
	public void ShowBuyFailed() {
		dialog.SetActive(false);
		ShowDialog(dialogEnum.dBuyFailed,true);
	}

	///<summary>アイテム作成確認ダイアログを出す</summary>
	public void ShowCreateConfirm() {
		ShowDialog(dialogEnum.dCreateConfirm, false);
    }

    ///<summary>作成失敗ダイアログを出す</summary>
    public void ShowCreateFailed() {
		dialog.SetActive(false);
		// The sprite may have been left disabled by ShowCreateFailedEffect, so it is re-enabled
		// here before the failure text is shown.
		dFrame.enabled = true;
		ShowDialog(dialogEnum.dCreateFailed,false);
	}

	///<summary>作成成功ダイアログを出す</summary>
	public void ShowCreateSuccess() {
		dialog.SetActive(false);
		ShowDialog(dialogEnum.dCreateSuccess,true);
	}

	///<summary>LP最大数ダイアログを出す</summary>
	public void ShowLPMax() {
		ShowDialog(dialogEnum.dLPMax,true);
	}

    ///<summary>アイテム作成失敗エフェクトダイアログを出す</summary>
    public void ShowCreateFailedEffect() {
		dialog.SetActive(false);
		// This disables only the frame's sprite component while its GameObject stays active, so
		// the effect plays without the frame drawn.
		dFrame.enabled = false;
		ShowDialog(dialogEnum.dCreateFailedEffect,false);
	}

    ///<summary>アイテム作成ヒントダイアログを出す</summary>
    public void ShowCreateHint() {
        // Example: the first two calls close the popup and start the ELP update. The third call
        // resets count to 0 and shows the hint, unless createCount is 10, in which case count
        // keeps rising and the hint waits for a later call.
        count++;
		if(count >= 3 && GameManager.Instance.createCount != 10) {
			count = 0;
			dialog.SetActive(false);
			ShowDialog(dialogEnum.dCreateHint, false);
		}else {
			OnCloseDialog();
			GameManager.Instance.detailManager.StartELPUPdate();
		}
	}

    ///<summary>人物設定ダイアログを出す</summary>
    public void ShowOrderRead() {
		ShowDialog(dialogEnum.dOrderRead,true);
	}

	///<summary>イニシャルダイアログを出す</summary>
	public void ShowInit(int num) {
		// num must be a valid index into initText, or the lookup throws.
		initLabel.text = initText[num];
		ShowDialog(dialogEnum.dInit,true);
	}

	///<summary>ヒントダイアログを出す</summary>
	public void ShowHowTo() {
		ShowDialog(dialogEnum.dHowTo,true);
	}

	///<summary>選択肢ダイアログを出す</summary>
	public void ShowChoises() {
        // The background is made fully opaque for the choice popup. Both choice handlers put it
        // back to 0.4 before reporting the ending and closing.
        black.GetComponent<UISprite>().alpha = 1f;
        ShowDialog(dialogEnum.dChoices,false);
	}

	///<summary>１つ目の選択肢を選んだ</summary>
	public void SelectChoises1() {
        black.GetComponent<UISprite>().alpha = 0.4f;
        GameManager.Instance.OnSelectEnding(0);
		OnCloseDialog();
	}

    ///<summary>２つ目の選択肢を選んだ</summary>
    public void SelectChoises2() {
        black.GetComponent<UISprite>().alpha = 0.4f;
        GameManager.Instance.OnSelectEnding(1);
		OnCloseDialog();
	}

	///<summary>チュートリアル終了ダイアログを出す</summary>
	public void ShowTutoEnd() {
		ShowDialog(dialogEnum.dTutoEnd,true);
	}

	///<summary>クリアダイアログを出す</summary>
	public void ShowClear() {
		ShowDialog(dialogEnum.dClear,false);
	}

	///<summary>イベント最大数ダイアログを出す</summary>
	public void ShowEveMax() {
		ShowDialog(dialogEnum.dEveMax,true);
	}

	///<summary>ランキングtop10ダイアログを出す</summary>
	public void ShowTop10() {
		ShowDialog(dialogEnum.dTop10,true);
	}

	///<summary>Unity広告ダイアログを出す</summary>
	public void ShowUnityAds() {
		ShowDialog(dialogEnum.dUnityAds,false);
	}

	///<summary>キャラ最大数ダイアログを出す</summary>
	public void ShowCharaMax() {
		ShowDialog(dialogEnum.dCharaMax,true);
	}

    ///<summary>シェアダイアログを出す</summary>
    public void ShowShare() {
		ShowDialog(dialogEnum.dShare,true);
	}

	///<summary>レビューダイアログを出す</summary>
	public void ShowReview() {
		// reviewCount starts at 0, so the first call drops it to -1 and shows the popup if
		// PrefsReview is still 0. After "later" sets it to 3, the next two calls go straight to
		// the link step and the third reaches 0 and shows the popup again.
		reviewCount--;
		if(PlayerPrefs.GetInt("PrefsReview",0) == 0 && reviewCount <= 0) {
			dialog.SetActive(false);
			ShowDialog(dialogEnum.dReview,false);
		}else {
			ReviewAfterLink();
		}
	}

	///<summary>レビューダイアログでレビューするを選択した</summary>
	public void OnReview() {
		// Once set to 1 and saved, PrefsReview keeps ShowReview from ever showing the popup again,
		// even after a restart.
		PlayerPrefs.SetInt("PrefsReview",1);
		PlayerPrefs.Save();

        GameManager.Instance.OpenURL();

        ReviewAfterLink();

        // Each analytics event is built in the same order: create the hit, set its category and
        // action, then send it.
        GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("レビューダイアログ");
		GoogleAnalytics.Client.SetEventAction("レビューする");
		GoogleAnalytics.Client.Send();
	}

	///<summary>レビューダイアログで後でするを選択した</summary>
	public void OnAfterReview() {
		reviewCount = 3;
		ReviewAfterLink();

		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("レビューダイアログ");
		GoogleAnalytics.Client.SetEventAction("後でする");
		GoogleAnalytics.Client.Send();
	}

	///<summary>レビューダイアログでレビューしないを選択した</summary>
	public void OnNoReview() {
		PlayerPrefs.SetInt("PrefsReview",1);
		PlayerPrefs.Save();
		ReviewAfterLink();

		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("レビューダイアログ");
		GoogleAnalytics.Client.SetEventAction("レビューしない");
		GoogleAnalytics.Client.Send();
	}

	///<summary>レビュー後のフラグを判定して、カノジョリンクのダイアログを出す</summary>
	public void ReviewAfterLink() {
		// linkFlag decides whether the review flow continues to the Kanojo link popup. linkSt
		// records where that popup was opened from, here after the review.
		if(GameManager.Instance.linkFlag){
			GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
			GoogleAnalytics.Client.SetEventCategory("カノジョリンク表示");
			GoogleAnalytics.Client.SetEventAction("レビュー後");
			GoogleAnalytics.Client.Send();
			GameManager.Instance.linkSt = "レビュー後";
			ShowKanojo();
		}else {
			OnCloseDialog();
		}
	}

	///<summary>アイテム作成成功時のダイアログを出す</summary>
	public void ShowCreateItem() {
		ShowDialog(dialogEnum.dCreateItem,true);
	}

	///<summary>イベントランクダイアログを出す</summary>
	public void ShowEveRank() {
		ShowDialog(dialogEnum.dEveRank,true);
	}

	///<summary>アップデートダイアログを出す</summary>
	public void ShowUpdateChange() {
		ShowDialog(dialogEnum.dUpdate,true);
	}

	///<summary>カノジョリンクダイアログを出す　キャラ選択画面から</summary>
	public void ShowKanojoSelectSc() {       
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("カノジョリンク表示");
		GoogleAnalytics.Client.SetEventAction("キャラ選択画面");
		GoogleAnalytics.Client.Send();
		// This labels the link popup as opened from the character select screen, in contrast with
		// the label set in ReviewAfterLink.
		GameManager.Instance.linkSt = "キャラ選択画面";
		ShowKanojo();
	}

	///<summary>カノジョリンクダイアログを出す</summary>
	public void ShowKanojo() {
		// The home screen's link balloon is hidden before the popup appears.
		GameManager.Instance.homeManager.OnHideLinkBalloon();
		ShowDialog(dialogEnum.dKanojo,false);
	}
    
    ///<summary>プロモダイアログを出す</summary>
    public void ShowPromo() {
        // The triple flag is cleared both in memory and in PlayerPrefs before the promo popup is
        // shown.
        GameManager.Instance.tripleFlag = false;
        PlayerPrefs.SetInt("PlayerPrefsTriple",0);
        ShowDialog(dialogEnum.dPromo,false);
    }
    #endregion

    ///<summary>開かれているポップアップを閉じて、新しく指定したポップアップを開く</summary>
    ///<param name="d">開くポップアップのenum</param>
    ///<param name="close">開くポップアップにバツボタンをつけるかどうか</param>
    public void ShowDialog(dialogEnum d,bool close) {
		// Asking for the popup already open does nothing, including the resize and close button
		// setup. Reopening it requires OnCloseDialog first.
		if(d == dEnum) {
			return;
		}
		if(dialog != null && dialog.activeSelf) {
			dialog.SetActive(false);
		}
		dEnum = d;
        int num = (int)dEnum;
        // dContent must have a child at num, and dWidth and dHeight must each hold at least num+1
        // entries.
        dialog = dContent.GetChild(num).gameObject;

		int width = dWidth[num];
		int height = dHeight[num];
        // Only the item select popup is raised by 20 units; every other popup sits at 0.
        myTrans.localPositionY(num == (int)dialogEnum.dSelectItem ? 20f : 0f); //選択画面の位置を調整
        dFrame.SetDimensions(width,height);
        dFrame.gameObject.SetActive(true);
        dialog.SetActive(true);
        black.SetActive(true);
		if(close) {
			closeBtn.gameObject.SetActive(true);
			// The close button goes in the top-right corner, inset by 5. For example, a 400×300
			// frame puts it at (195, 145). Because width/2 is integer division, a width of 401
			// also gives 195.
			closeBtn.localPositionXY(width/2-5f,height/2-5f);
		}else {
			closeBtn.gameObject.SetActive(false);
		}

	}

    ///<summary>ポップアップを閉じる処理</summary>
    public void OnCloseDialog() {
		// Resetting dEnum lets the same popup be reopened. The dialog reference is kept, so later
		// calls that hide it still have an object to act on.
		dEnum = dialogEnum.none;
		dialog.SetActive(false);
        dFrame.gameObject.SetActive(false);
		black.SetActive (false);
	}

}
