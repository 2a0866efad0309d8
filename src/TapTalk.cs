///<summary>ホームでタップした時のセリフ（[0]はバルーン付きの時）と表情・動き・ボイス番号</summary>
[System.Serializable]
public class TapTalk {
	/// <summary>
	/// Stage 1 has only lines; face, body and voice numbers exist just for stages 2 and 3.
	/// </summary>
	public string[] talkStage1;
	public string[] talkStage2;
	public string[] talkStage3;
	//ステージ2
	public int[] face2;
	public int[] body2;
	public int[] voice2;
	//ステージ3
	public int[] face3;
	public int[] body3;
	public int[] voice3;
}
