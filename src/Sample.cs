/*
 * Motion-preview panel. Awake fills tables of face and body motion captions for ten characters on
 * two stages. OnEnable takes the character id and stage from GameManager, captions the face and
 * body buttons from the matching rows and disables the spare buttons. The button handlers store an
 * index parsed from the pressed button's name, and Play fires the matching Animator triggers. The
 * speed buttons change Time.timeScale, which OnDisable resets to 1.
 */
using UnityEngine;

public class Sample: MonoBehaviour {
	[SerializeField]float speed;
	[SerializeField]int bodyNum;
	[SerializeField]int faceNum;
	[SerializeField]int id;
	[SerializeField]int stage;

	[SerializeField] UILabel bodyLB;
	[SerializeField] UILabel faceLB;
	[SerializeField] UILabel speedLB;
	[SerializeField] UIButton[] faceBtns;
	[SerializeField] UIButton[] bodyBtns;
	[SerializeField] UILabel[] faceBLB;
	[SerializeField] UILabel[] bodyBLB;

	/// <summary>
	/// Each table has ten rows indexed by character id; stage 1 reads the ...2 tables and any other
	/// stage reads the ...3 tables.
	/// </summary>
	[SerializeField]string[][] fMotionNames2 = new string[10][];
	string[][] bMotionNames2 = new string[10][];
	string[][] fMotionNames3 = new string[10][];
	string[][] bMotionNames3=new string[10][];
	
	public void OnBack(){
		
		// Loads the scene at build index 0.
		Application.LoadLevel(0);
	}
	void Awake () {
		
		// A caption's position in its row is the index later sent as the "Face"+index or
		// "Body"+index trigger.
		fMotionNames2 [0] = new string[]{"待機","疑問","照れ","笑顔","驚く","考える","呆れる"};//タロピ
		bMotionNames2 [0] = new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames2 [1] = new string[]{"待機","疑問","なるほど","笑顔","驚く","相槌"};//フーレン
		bMotionNames2 [1] = new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames2 [2] = new string[]{"待機","疑問","よっしゃ","笑顔","驚く","トホホ"};//歌月
		bMotionNames2 [2] = new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames2 [3] = new string[]{"待機","疑問","ぽや〜","笑顔","驚く","話しかける"};//アロエリン
		bMotionNames2 [3] = new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames2 [4] = new string[]{"待機","疑問","落ち込む","笑顔","驚く","考える"};//明日葉
		bMotionNames2 [4] = new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames2 [5] = new string[]{"待機","疑問","微笑む","笑顔","驚く（困る）"};//ミスニャ
		bMotionNames2 [5] = new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames2 [6] = new string[]{"待機","疑問","笑顔","呆れ","諦め","驚く"};//ニスデ
		bMotionNames2[6]= new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames2 [7] = new string[]{"待機","疑問","笑顔","黙視","微笑む","考える"};//メイヴィ
		bMotionNames2[7]= new string[]{"ポーズ1","ポーズ2","ポーズ3"};
		fMotionNames2 [8] = new string[]{"待機","疑問","笑顔","ご機嫌","苦笑い","驚く"};//ロマン
		bMotionNames2 [8] =new string[]{"ポーズ1","ポーズ2","驚く"};
		fMotionNames2 [9] = new string[]{"待機","疑問","笑顔","キョトン","微笑む","喜ぶ","驚く"};//天葉10
		bMotionNames2 [9] = new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		
		fMotionNames3[0] = new string[]{"待機","疑問","胃痛","笑顔","申し訳ない","心配","安心","照れ"};//ヴァニー
		bMotionNames3[0] = new string[]{"ポーズ1","ポーズ2","ポーズ3"};
		fMotionNames3 [1] = new string[]{"待機","疑問","笑顔","苦笑","驚く","ひたる","嫌悪"};//ポロロ
		bMotionNames3[1]= new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames3 [2] = new string[]{"待機","疑問","照れ","笑顔","驚く","ニヤリ"};//ピピリカ
		bMotionNames3[2] =new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames3 [3] = new string[]{"待機","疑問","照れ","笑顔","驚く","もじもじ"};//ヤグルマ
		bMotionNames3[3] =new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames3 [4] = new string[]{"待機","疑問","カチン","笑顔","驚く","微笑む","照れ"};//ハルニレ
		bMotionNames3[4] =new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames3 [5] = new string[]{"待機","疑問","笑顔","驚く","語る","喜ぶ"};//キンカ
		bMotionNames3[5] =new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames3 [6] = new string[]{"待機","疑問","笑う1","笑う2","困る","怒る","驚く","否定"};//ツキヨ
		bMotionNames3[6] =new string[]{"ポーズ1","ポーズ2","ポーズ3","驚く"};
		fMotionNames3 [7] = new string[]{"待機","疑問","笑う","怒る","落ち込む","微笑む","不機嫌"};//タロピ改
		bMotionNames3[7] =new string[]{"ポーズ1","ポーズ2","ポーズ3"};
		fMotionNames3 [8] = new string[]{"待機","疑問","笑顔","苦笑い","微笑む","落ち込む"};//ムーン
		bMotionNames3[8] =new string[]{"ポーズ1","ポーズ2","ポーズ3"};
		fMotionNames3 [9] = new string[]{"待機","疑問","笑顔","ドヤ顔","キョトン","ツン","微笑む"};//ダイダラ
		bMotionNames3[9] =new string[]{"ポーズ1","ポーズ2","ポーズ3"};
	}

	void OnDisable(){
		// Puts time back to normal speed, so a preview speed does not carry over once the panel
		// closes.
		Time.timeScale = 1f;
	}
	void OnEnable () {
		// Starts from the current timeScale rather than 1, so the label shows whatever speed is
		// already in effect.
		speed = Time.timeScale;
		speedLB.text = speed.ToString("f1");
		// id must be 0 to 9 to index the motion tables; any other value throws when the rows are
		// read below.
		id = GameManager.Instance.tempID;
		stage = GameManager.Instance.tempStage;
		faceNum = 0;
		bodyNum = 0;
		string[] fM = (stage ==1) ? fMotionNames2[id] : fMotionNames3 [id];
		string[] bM = (stage ==1) ? bMotionNames2 [id] : bMotionNames3 [id];
		

		// Buttons past the row length are captioned "無し" and disabled; for example, a 6-entry row
		// with 8 buttons disables buttons 6 and 7. faceBLB must be at least as long as faceBtns.
		for (int i = 0; i < faceBtns.Length; i++) {
			if(i <fM.Length){
				faceBLB[i].text = fM[i];
				faceBtns[i].isEnabled = true;
			}else{
				faceBLB[i].text = "無し";
				faceBtns[i].isEnabled = false;
			}
		}
		
		for (int j = 0; j < bodyBtns.Length; j++) {
			if(j < bM.Length){
				bodyBLB[j].text = bM[j];
				bodyBtns[j].isEnabled = true;
			}else{
				bodyBLB[j].text = "無し";
				bodyBtns[j].isEnabled = false;
			}
		}

		// Both indices were just reset to 0, so the labels show the first caption of each row.
		faceLB.text = faceBLB[faceNum].text;
		bodyLB.text = bodyBLB[bodyNum].text;
	}

	public void OnBody(){
		// The pressed button's GameObject name must be an integer index such as "2", or int.Parse
		// throws; that index also selects the caption.
		faceNum = int.Parse (UIButton.current.name);
		faceLB.text = faceBLB[faceNum].text;
	}
	public void OnFace(){
		// Same parsing rule as above: the button's name is used as the index into bodyBLB.
		bodyNum = int.Parse (UIButton.current.name);
		bodyLB.text = bodyBLB[bodyNum].text;
	}

	public void Play(){
		// Sets both triggers in one call; for example, faceNum 2 and bodyNum 1 set "Face2" and
		// "Body1".
		GameManager.Instance.selectCharaAnimator.SetTrigger("Face" + faceNum);
		GameManager.Instance.selectCharaAnimator.SetTrigger("Body" + bodyNum);
	}
	
	public void SpeedUP(){
		// Steps by 0.1 within 0.5 to 2.0; for example, 1.95 + 0.1 is clamped to 2.0, and the label
		// shows one decimal place ("2.0").
		speed = Mathf.Clamp(speed + 0.1f, 0.5f,2f);
		Time.timeScale = speed;
		speedLB.text = speed.ToString("f1");
	}
	public void SpeedDown(){
		// Mirror of SpeedUP; for example, 0.55 - 0.1 is clamped to 0.5.
		speed = Mathf.Clamp(speed - 0.1f, 0.5f,2f);
		Time.timeScale = speed;
		speedLB.text = speed.ToString("f1");
	}
}
