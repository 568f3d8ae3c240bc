using Xunit;

public class CreditsTests
{
	[Fact]
	public void Credits_pages_from_first_to_last_and_stop_at_both_ends()
	{
		using (Scene scene = new Scene(boot: false))
		{
			CreditsHandler credits = scene.get<CreditsHandler>();
			credits.initiate_my_stuff();
			credits.show_credits(1);
			Assert.Equal("CREDITS PAGE 1 OF 6", scene.text("Headertext"));
			Assert.False(credits.PrevBtn.activeSelf);
			for (int page = 2; page <= 6; page++)
			{
				credits.next_creditspage();
				Assert.Equal("CREDITS PAGE " + page + " OF 6", scene.text("Headertext"));
			}
			Assert.False(credits.NextBtn.activeSelf);
			Assert.True(credits.PrevBtn.activeSelf);
			credits.prev_creditspage();
			Assert.Equal("CREDITS PAGE 5 OF 6", scene.text("Headertext"));
			Assert.True(credits.NextBtn.activeSelf);
		}
	}
}
