/*
 * Checks that an InputMethod value stored outside the enum's range loads as its nearest end: too
 * high gives the last member, negative the first.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : Scene
{
	[Fact]
	public void StoredInputMethodOutOfRangeIsClampedIntoTheEnum()
	{
		PlayerPrefs.SetInt("InputMethod", 5);
		Assert.Equal((inputMethods)(System.Enum.GetNames(typeof(inputMethods)).Length - 1), G.LoadInputMethod());
		PlayerPrefs.SetInt("InputMethod", -3);
		Assert.Equal((inputMethods)0, G.LoadInputMethod());
	}
}
