using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedValuesTests
{
	[Fact]
	public void StoredValueGoesThroughMD5CodeBothWays()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = null;
		new GameObject("PersistValues").AddComponent<PersistValues>();
		Engine.Load();

		PersistValues.self.CryStal = 1234;

		string stored = PlayerPrefs.GetString(MD5Code.Encode("00000_amount"), null);
		Assert.Equal(MD5Code.Encode("1234"), stored);
		Assert.NotEqual("1234", stored);
		Assert.Equal(1234, PersistValues.self.CryStal);
	}
}
