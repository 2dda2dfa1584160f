using Xunit;

namespace Program.Tests
{
	public class GameTests
	{
		[Fact]
		public void NewGameReachesTheMapWithMoneyAndDate()
		{
			Game.NewGame();
			Game.Frames(60);
			Assert.IsType<form.GameForm>(Game.Top);
			Assert.NotNull(Game.Data.map_);
			Assert.True(Game.Data.save_.lngs[0] > 0);
		}
	}
}
