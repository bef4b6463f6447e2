/*
 * Starts from a blank Play session with no saved settings, which opens on the language screen. It
 * checks that the first launch goes into the tutorial and that the chosen language is saved and
 * restored after a restart.
 */
using System.Text.RegularExpressions;
using Xunit;

public class LanguageTests {
	[Fact]
	public void FirstLaunchGoesFromTheLanguageScreenIntoTheTutorial(){
		using(Play p = new Play()){
			Assert.Contains("language: ENGLISH", p.Show());
			p.Do("tap next", "wait 300");
			Assert.Contains("radar_hint: TAP THE RADAR TO SPOT THE ENEMIES", p.Show());
			Assert.Equal(0, initScript.currentLevel);
			// only the language screen shows the banner; the skipped menu keeps it hidden
			Assert.Single(Regex.Matches(p.Printed, "banner shown"));
			p.Restart();
			// After Restart the language screen leads to the title menu instead of the tutorial.
			Assert.Contains("play_normal: PLAY", p.Do("tap next", "show"));
		}
	}

	[Fact]
	public void ArrowsCycleTheLanguagesAndNextSavesTheChoice(){
		using(Play p = new Play()){
			// Two languages cycle: right from English gives Thai with its flag and font, and right
			// again wraps back to English.
			string s = p.Do("tap arrow_right", "show");
			Assert.Contains("language: ภาษาไทย", s);
			Assert.Contains("choose_language: เลือกภาษา", s);
			Assert.Contains("next: ถัดไป", s);
			Assert.Equal("thai", initScript.instance.flag.texture.name);
			Assert.Equal("font_thai", initScript.instance.nextText.guiText.font.name);
			Assert.Contains("language: ENGLISH", p.Do("tap arrow_right", "show"));
			Assert.Equal("font_default", initScript.instance.nextText.guiText.font.name);
			Assert.Contains("language: ภาษาไทย", p.Do("tap arrow_left", "show"));
			p.Do("tap next");
			Assert.Contains("activeLangID=1", p.Saved);
			p.Restart();
			Assert.Contains("language: ภาษาไทย", p.Show());
		}
	}
}
