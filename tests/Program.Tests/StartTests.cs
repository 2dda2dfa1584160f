using bririlin.unity.ui;
using Xunit;

namespace Program.Tests
{
	public class StartTests
	{
		[Fact]
		public void BootReachesTheTitleOnARegisteredSave()
		{
			Game.Boot();
			Assert.Equal(1, Game.Top.GetId());
			Assert.Contains("ﾃﾞｰﾀ1", Game.Screen());
			Assert.NotNull(Game.Data.cropData_);
		}

		[Fact]
		public void FirstBootWithoutRegistrationEndsInTheError()
		{
			Game.Boot(false);
			Assert.True(Game.FramesUntil(() => Game.Forms.GetFormsNum() == 0 || Game.Top is form.SubForm));
			if(Game.Top is form.SubForm)
			{
				Game.Frames(1);
				Assert.Contains("通信に失敗しました", Game.Screen());
				Game.Press(1 << 20);
			}
			Assert.Equal(0, Game.Forms.GetFormsNum());
			Assert.True(Game.Data.sysSave_.ints[5] <= 0);
		}
	}
}
