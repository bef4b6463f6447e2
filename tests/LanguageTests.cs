using Xunit;

public class LanguageTests {
	[Fact]
	public void FirstLaunchGoesFromTheLanguageScreenIntoTheTutorial(){
		using(Play p = new Play()){
			Assert.Contains("language: ENGLISH", p.Show());
			p.Do("tap next", "wait 300");
			Assert.Contains("radar_hint: TAP THE RADAR TO SPOT THE ENEMIES", p.Show());
			Assert.Equal(0, initScript.currentLevel);
		}
	}
}
