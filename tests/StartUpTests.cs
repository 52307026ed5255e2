/*
 * Runs the game from start-up and checks that the logo, intro and main scenes appear in that
 * order, and that the logo object is gone.
 */
using Xunit;

namespace Tests
{
	public class StartUpTests
	{
		[Fact]
		public void TheLogoLeadsToTheIntroAndTheIntroToMainThenTheLogoFadesAway()
		{
			string output = PlayerRun.Play("wait 8; find ZenleTixLogo");

			int logo = output.IndexOf("scene: logo");
			int intro = output.IndexOf("scene: Intro");
			int main = output.IndexOf("scene: main");
			Assert.True(logo >= 0 && intro > logo && main > intro, output);
			Assert.Contains("ZenleTixLogo: none", output);
			Assert.DoesNotContain("error:", output);
		}
	}
}
