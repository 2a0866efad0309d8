/*
 * Round-trips each PlayerPrefsX array and vector kind through a saved file, checks what a missing
 * key returns for a given default and size, and checks that an empty array is refused. Parallel
 * runs are off for the assembly because Application.persistentDataPath is shared static state.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The save helpers: arrays written through PlayerPrefs and read back.
public class PlayerPrefsXTests
{
	public PlayerPrefsXTests()
	{
		// xUnit builds a new instance for every test, so each test gets its own empty save folder.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "prefsx-" + Path.GetRandomFileName());
	}

	[Fact]
	public void ArraysOfEachKindComeBackAfterSave()
	{
		PlayerPrefsX.SetIntArray("i", 3, -1, 7);
		PlayerPrefsX.SetFloatArray("f", 0.25f, 1.5f);
		PlayerPrefsX.SetBoolArray("b", true, false, true);
		// The space and the bar inside these values must come back whole under the default
		// separator.
		PlayerPrefsX.SetStringArray("s", "a b", "c|d");
		// This overload splits on a comma, so the read-back must pass the same comma.
		PlayerPrefsX.SetStringArray("t", ',', "x", "y");
		PlayerPrefsX.SetVector3("v3", new Vector3(1, 2, 3));
		PlayerPrefsX.SetVector2("v2", new Vector3(4, 5, 6));
		PlayerPrefs.Save();
		string dir = Application.persistentDataPath;
		Application.persistentDataPath = dir; // read back from the file

		Assert.Equal(new[] { 3, -1, 7 }, PlayerPrefsX.GetIntArray("i"));
		// The size argument only matters for a missing key: asking for 5 still returns the 2
		// stored floats, and asking for 1 bool below still returns 3.
		Assert.Equal(new[] { 0.25f, 1.5f }, PlayerPrefsX.GetFloatArray("f", 0f, 5));
		Assert.Equal(new[] { true, false, true }, PlayerPrefsX.GetBoolArray("b", false, 1));
		Assert.Equal(new[] { "a b", "c|d" }, PlayerPrefsX.GetStringArray("s"));
		Assert.Equal(new[] { "x", "y" }, PlayerPrefsX.GetStringArray("t", ','));
		Vector3 v3 = PlayerPrefsX.GetVector3("v3");
		Assert.Equal((1f, 2f, 3f), (v3.x, v3.y, v3.z));
		Vector3 v2 = PlayerPrefsX.GetVector2("v2", Vector3.zero);
		// Only x and y round-trip; for a stored Vector2 the test expects z to read 1.
		Assert.Equal((4f, 5f, 1f), (v2.x, v2.y, v2.z));
	}

	[Fact]
	public void MissingKeyGivesDefaultsOfTheAskedSize()
	{
		// A missing key gives an array of the asked size filled with the default, here three -1s.
		Assert.Equal(new[] { -1, -1, -1 }, PlayerPrefsX.GetIntArray("none", -1, 3));
		Assert.Equal(new[] { 0.5f, 0.5f }, PlayerPrefsX.GetFloatArray("none", 0.5f, 2));
		Assert.Equal(new[] { true }, PlayerPrefsX.GetBoolArray("none", true, 1));
		Assert.Equal(new[] { "z", "z" }, PlayerPrefsX.GetStringArray("none", "z", 2));
		Assert.Empty(PlayerPrefsX.GetIntArray("none"));
		Vector3 v = PlayerPrefsX.GetVector2("none", new Vector3(9, 9, 9));
		Assert.Equal(9f, v.z);
		Assert.Equal(0f, PlayerPrefsX.GetVector3("none").x);
	}

	[Fact]
	public void EmptyArrayIsNotWritten()
	{
		// Each setter given no values returns false and writes nothing, so the key stays absent
		// and the default-size path applies.
		Assert.False(PlayerPrefsX.SetIntArray("e"));
		Assert.False(PlayerPrefsX.SetBoolArray("e"));
		Assert.False(PlayerPrefsX.SetStringArray("e"));
		Assert.False(PlayerPrefs.HasKey("e"));
		Assert.Equal(new[] { 4, 4 }, PlayerPrefsX.GetIntArray("e", 4, 2));
	}
}
