/*
 * Checks that the text cleanup strips spaces, quotes, semicolons and line breaks from typed text,
 * and returns empty text unchanged.
 */
using Xunit;

public class QCOM_RulesTests
{
	[Fact]
	public void CleanUpTextBoxTextStringRemovesCharactersThatTruncateTheString()
	{
		QCOM_GUIClass gui = QCOM_Access.Unstarted();

		Assert.Equal("QM1001-note", QCOM_Access.Call(gui, "QCOM_CleanUpTextBoxTextString", "  QM1001 -'note';\n"));
		Assert.Equal("", QCOM_Access.Call(gui, "QCOM_CleanUpTextBoxTextString", ""));
	}
}
