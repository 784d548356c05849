using Xunit;

namespace Game.Tests
{
	// The start: the host's commands on standard input.
	public class StartTests
	{
		[Fact]
		public void Start_shows_the_tree_and_reports_a_missing_path()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("show\nwait 1\nclick Canvas/nothing\nbogus\nshow\nquit\n");
				Assert.Contains("no active object at Canvas/nothing", output);
				Assert.Contains("unknown command: bogus", output);
				Assert.Equal(2, output.Split("Canvas\n  Viewport\n").Length - 1);
			}
		}
	}
}
