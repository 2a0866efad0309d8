/*
 * Stores vectors and bool, int, float and string arrays in Unity PlayerPrefs by joining the
 * elements into one string, with '|' for numbers and bools and a chosen separator (newline by
 * default) for strings. The getters split the stored string and convert each piece back. A missing
 * key gives an empty array, or an array of defaultSize copies of defaultValue in the overloads
 * that take them. The vector helpers go through the float-array pair, and every setter returns
 * false for an empty array or when SetString throws.
 */
using UnityEngine;
using System.Text;
using System;


public static class PlayerPrefsX
{
	public static bool SetVector3(string key, Vector3 vector)
	{
		// Saved as text such as "1|2.5|0" for (1, 2.5, 0) and read back by GetVector3.
		return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
	}
	
	public static Vector3 GetVector3(string key)
	{
		float[] array = GetFloatArray(key);
		// A missing key returns an empty array, so it also falls into this zero case.
		if (array.Length < 3)
		{
			return Vector3.zero;
		}
		return new Vector3(array[0], array[1], array[2]);
	}

	/// <summary>
	/// Takes a Vector3 but stores only x and y; z is not saved.
	/// </summary>
	public static bool SetVector2(string key, Vector3 vector)
	{
		return SetFloatArray(key, new float[] { vector.x, vector.y });
	}
	
	public static Vector3 GetVector2(string key,Vector3 defaultVec)
	{
		float[] array = GetFloatArray(key);
		if (array.Length < 2)
		{
			return defaultVec;
		}
		// z is not stored, so it always comes back as 1 (for example, a saved "3|4" reads as (3,
		// 4, 1)).
		return new Vector3(array[0], array[1],1f);
	}


	public static bool SetBoolArray(string key, params bool[] boolArray)
	{
		if (boolArray.Length == 0)
		{
			return false;
		}
		StringBuilder builder = new StringBuilder();
		// Writes every element but the last followed by '|', then adds the last one alone, so
		// [true, false] becomes "True|False" with no trailing separator.
		for (int i = 0; i < (boolArray.Length - 1); i++)
		{
			builder.Append(boolArray[i]).Append("|");
		}
		builder.Append(boolArray[boolArray.Length - 1]);
		try
		{
			PlayerPrefs.SetString(key, builder.ToString());
		}
		catch (Exception)
		{
			return false;
		}
		return true;
	}
	
	
	public static bool[] GetBoolArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] texts = PlayerPrefs.GetString(key).Split(new char[] { '|' });
			bool[] flags = new bool[texts.Length];
			for (int i = 0; i < texts.Length; i++)
			{
				// Parses the "True"/"False" text that SetBoolArray writes; any other piece throws,
				// and nothing here catches it.
				flags[i] = Convert.ToBoolean(texts[i]);
			}
			return flags;
		}
		return new bool[0];
	}

	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			// An existing key takes priority, even when its stored length differs from
			// defaultSize.
			return GetBoolArray(key);
		}
		// A defaultSize of 0 gives an empty array.
		bool[] flags = new bool[defaultSize];
		for (int i = 0; i < defaultSize; i++)
		{
			flags[i] = defaultValue;
		}
		return flags;
	}
	
	public static bool SetIntArray(string key, params int[] intArray)
	{
		if (intArray.Length == 0)
		{
			return false;
		}
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < (intArray.Length - 1); i++)
		{
			builder.Append(intArray[i]).Append("|");
		}
		builder.Append(intArray[intArray.Length - 1]);
		try
		{
			PlayerPrefs.SetString(key, builder.ToString());
		}
		catch (Exception)
		{
			return false;
		}
		return true;
	}
	
	
	public static int[] GetIntArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] texts = PlayerPrefs.GetString(key).Split(new char[] { '|' });
			int[] nums = new int[texts.Length];
			for (int i = 0; i < texts.Length; i++)
			{
				// Each piece must parse as an int; for example, "3|7" gives [3, 7].
				nums[i] = Convert.ToInt32(texts[i]);
			}
			return nums;
		}
		return new int[0];
	}
	
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetIntArray(key);
		}
		int[] nums = new int[defaultSize];
		for (int i = 0; i < defaultSize; i++)
		{
			nums[i] = defaultValue;
		}
		return nums;
	}
	
	public static bool SetFloatArray(string key, params float[] floatArray)
	{
		if (floatArray.Length == 0)
		{
			return false;
		}
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < (floatArray.Length - 1); i++)
		{
			builder.Append(floatArray[i]).Append("|");
		}
		builder.Append(floatArray[floatArray.Length - 1]);
		try
		{
			PlayerPrefs.SetString(key, builder.ToString());
		}
		catch (Exception)
		{
			return false;
		}
		return true;
	}
	

	public static float[] GetFloatArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] texts = PlayerPrefs.GetString(key).Split(new char[] { '|' });
			float[] floats = new float[texts.Length];
			for (int i = 0; i < texts.Length; i++)
			{
				// Floats are parsed with Convert.ToSingle, matching the text StringBuilder.Append
				// wrote for them.
				floats[i] = Convert.ToSingle(texts[i]);
			}
			return floats;
		}
		return new float[0];
	}
	
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetFloatArray(key);
		}
		float[] floats = new float[defaultSize];
		for (int i = 0; i < defaultSize; i++)
		{
			floats[i] = defaultValue;
		}
		return floats;
	}


	public static bool SetStringArray(string key, char separator, params string[] stringArray)
	{
		if (stringArray.Length == 0)
		{
			return false;
		}
		try
		{
			// string.Join puts the separator only between elements; an element that itself
			// contains the separator splits into extra elements when read back.
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		}
		catch (Exception)
		{
			return false;
		}
		return true;
	}
	
	
	public static bool SetStringArray(string key, params string[] stringArray)
	{
		// Uses newline as the separator, which pairs with the one-argument GetStringArray.
		if (!SetStringArray(key, '\n', stringArray))
		{
			return false;
		}
		return true;
	}

	public static string[] GetStringArray(string key, char separator)
	{
		if (PlayerPrefs.HasKey(key))
		{
			// Reading with a separator other than the one used when writing returns the whole
			// string as a single element.
			return PlayerPrefs.GetString(key).Split(new char[] { separator });
		}
		return new string[0];
	}
	
	public static string[] GetStringArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(new char[] { '\n' });
		}
		return new string[0];
	}
	
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(new char[] { separator });
		}
		// Missing key: the array is filled with defaultValue, for example ["", "", ""] for
		// defaultValue "" and defaultSize 3.
		string[] texts = new string[defaultSize];
		
		for (int i = 0; i < defaultSize; i++)
		{
			texts[i] = defaultValue;
		}
		
		return texts;
	}

	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		// Newline-separated version that pairs with SetStringArray(key, stringArray).
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	}
}
