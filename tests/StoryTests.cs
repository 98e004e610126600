/*
 * Each test starts a fresh game through Play and drives it by frames and host commands, checking
 * that story pictures advance by timer and arrow before the main menu, and that the analytics
 * session spans start to quit.
 */
using com;
using Xunit;

public class StoryTests
{
	[Fact]
	public void Pictures_advance_on_their_timer_and_on_the_arrow_then_the_main_menu_loads()
	{
		Play play = new Play();
		play.Frames(1);
		Assert.Contains("Texture [Story_1]", play.Screen());
		play.Frames(10 * 30 + 2);
		Assert.Contains("Texture [Story_2]", play.Screen());
		play.Do("tapbutton Story_Arrow");
		Assert.Contains("Texture [Story_3]", play.Screen());
		Assert.Equal("Story", play.Scene);
		// After the last picture, the arrow leaves the story; the two frames give the main menu
		// scene time to load.
		play.Do("tapbutton Story_Arrow", "frames 2");
		Assert.Equal("Mainmenu", play.Scene);
		Assert.Empty(play.Errors);
	}

	[Fact]
	public void Analytics_session_starts_with_the_game_and_ends_on_quit()
	{
		Play play = new Play();
		play.Frames(1);
		Assert.True(FlurryAgent.Instance.SessionActive);
		play.Do("quit");
		Assert.False(FlurryAgent.Instance.SessionActive);
		Assert.True(play.Host.HasQuit);
	}
}
