using UnityEngine;
using Xunit;

public class StartJobsTests
{
	[Fact]
	public void GuestLogsInAndEntersTheGameToTheMainMenu()
	{
		TestGame.StartMainGame();
		Assert.IsType<StartGameController>(TestGame.Current<BaseController>());
		var menu = TestGame.EnterGame();
		Assert.NotNull(menu);
		Assert.NotNull(Global.USER_DATA);
	}
}
