/*
 * Checks that saved values pass through MD5Code both ways and survive a restart on the same prefs
 * file. The assembly attribute turns off parallel tests, since every test sets the static
 * PlayerPrefs.FilePath and loads the one scene.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedValuesTests
{
	[Fact]
	public void StoredValueGoesThroughMD5CodeBothWaysAndLastsToTheNextStart()
	{
		string prefs = Play.NewPrefs();
		Play.Start(prefs);

		PersistValues.self.CryStal = 1234;

		// Setting CryStal writes prefs at once, under the encoded key "00000_amount", holding the
		// encoded value.
		string stored = PlayerPrefs.GetString(MD5Code.Encode("00000_amount"), null);
		Assert.Equal(MD5Code.Encode("1234"), stored);
		Assert.NotEqual("1234", stored);
		Play.Start(prefs);
		Assert.Equal(1234, PersistValues.self.CryStal);
		Assert.Contains("crystals: 1234", Play.Do("show"));
	}

	[Fact]
	public void EncodingRoundTripsEveryTailLength()
	{
		// Covers lengths 1, 2, 3 and 4 and one longer string.
		foreach (string value in new[] { "7", "42", "123", "-1", "0.35", "http://www.studio.example" })
		{
			Assert.Equal(value, MD5Code.Decode(MD5Code.Encode(value)));
		}
	}
}
