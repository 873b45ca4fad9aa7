/*
 * Checks that adding a MyString component fills its static strings in English under the host's
 * default language, and in Chinese for each of the three Chinese system languages, once one host
 * step has run.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StringsTests {
	[Fact]
	public void AwakeGivesEnglishByDefaultAndChineseForAChineseSystem () {
		Host.Reset();
		new GameObject("Strings").AddComponent<MyString>();
		Host.Step();
		Assert.Equal("Play", MyString.STRING92);
		Assert.Equal("Start!", MyString.STRING14);

		// All three Chinese variants must give MyLanguage.Chinese and the same strings, including
		// the two answer strings.
		foreach (SystemLanguage chinese in new[] { SystemLanguage.Chinese, SystemLanguage.ChineseSimplified, SystemLanguage.ChineseTraditional }) {
			Host.Reset();
			Host.SetLanguage(chinese);
			new GameObject("Strings").AddComponent<MyString>();
			Host.Step();
			Assert.Equal("开始", MyString.STRING92);
			Assert.Equal(MyLanguage.Chinese, MyString.LANGUAGE);
			Assert.Equal(new[] { "是", "否" }, new[] { MyString.STRING111, MyString.STRING112 });
		}
	}
}
