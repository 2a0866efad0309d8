///<summary>食べ物の好み（アイテム番号ごと 0:好き 1:普通 2:嫌い）</summary>
[System.Serializable]
public class Like {
	public int[] likes;
}
