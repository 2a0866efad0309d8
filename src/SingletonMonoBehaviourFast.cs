/*
 * Generic base that gives each MonoBehaviour subclass T one shared static instance. Instance fills
 * the cache on first use by searching GameObjects tagged "GameController" for a T component. Awake
 * registers the first object to wake and destroys the T component on any later duplicate, leaving
 * its GameObject alive.
 */
using UnityEngine;
using System;

/// <summary>
/// MonoBehaviourを継承した、Singletonパターンを実装するための抽象クラス
/// </summary>
/// <typeparam name='T'>シングルトンクラス</typeparam>
public abstract class SingletonMonoBehaviourFast<T> : MonoBehaviour where T : SingletonMonoBehaviourFast<T> // MonoBehaviour派生元を限定
{
  protected static T instance; // インスタンス

    /// <summary>
    /// Singletonを使用するときは引数がタグ名のGameObjectがシーン内に存在する必要があるという仕様によるバリデーション
    /// </summary>
  protected static readonly string[] findTags = { "GameController" }; // FindGameObjectsWithTagを使用するために必要です


    /// <summary>
    /// インスタンスを取得する。
    /// </summary>
  public static T Instance
  {
    get
    {
      // The search runs only while nothing is cached; if no tagged object has a T, a warning is
      // logged and null is returned, so the search repeats on every access.
      if (instance == null)
      {
        Type t = typeof(T);
            

        foreach (string tag in findTags)
        {
            GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(tag); // 引数の指定したタグをもったGameObjectの配列（シーン中のすべてのGameObject分）
          for (int i = 0; i < gameObjects.Length;i++)
          {
            // GetComponent gives null when the object lacks T, so the loop moves on to the next
            // tagged object.
            instance = (T)gameObjects[i].GetComponent(t);
            if (instance != null)
            {
              return instance;
            }
          }
        }

        Debug.LogWarning(string.Format("{0} is not found", t.Name)); // クラス名を取得するために使う
      }

      return instance;
    }
  }

  /// <summary>
  /// インスタンスがまだなければ代入しておく
  /// </summary>
  protected virtual void Awake()
  {
    CheckInstance();
  }
 

  /// <summary>
  /// インスタンスがすでにあるかどうかをチェック
  /// 
  /// true：とりあえずインスタンスがある状態で返す
  /// false：すでに別のインスタンスがあり、このコンポーネントを破棄する
  /// </summary>
  /// <returns>インスタンスがすでにあるかどうかを示す真偽値</returns>
  protected bool CheckInstance()
  {
    // インスタンスがまだなければ代入しておく
    if (instance == null)
    {
      instance = (T)this;
      return true;
    }

    // インスタンスが自分だったときはそのままで
    if (Instance == this)
    {
      return true;
    }

    // ここまできたら自分以外のインスタンスがあるのでこれ以上生かしておけない
    Destroy(this); // ゲームオブジェクトごと消すとインスタンスを持っているオブジェクトを消してしまう
    return false;
  }
}
